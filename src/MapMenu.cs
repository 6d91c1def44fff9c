/*
 * Draws a map selection screen with the assigned skin on each OnGUI pass. Start level loads scene
 * 1, and go back hands control to the Menu component on the same object.
 */
using System;
using UnityEngine;

[Serializable]
public class MapMenu : MonoBehaviour
{
    public GUISkin newSkin;
    public Texture2D mapTexture;

    public MapMenu()
    {
    }

    public void theMapMenu()
    {
        // The 400-pixel group is centred horizontally: on a 1280-pixel screen it starts at x 440.
        GUI.BeginGroup(new Rect(Screen.width/2 - 200, 50, 400, 300));

        GUI.Box(new Rect(96, 20, 200, 200), string.Empty);
        GUI.Box(new Rect(40, 222, 150, 20), "Test Level");
        GUI.Label(new Rect(0, 0, 150, 150), mapTexture);

        if (GUI.Button(new Rect(15, 250, 180, 40), "start level"))
            Application.LoadLevel(1);

        if (GUI.Button(new Rect(205, 250, 180, 40), "go back"))
        {
            // Enabling Menu before disabling this component makes the title screen draw instead.
            var script = (Menu) GetComponent("Menu");
            script.enabled = true;
            enabled = false;
        }
        GUI.EndGroup();
    }

    public void OnGUI()
    {
        GUI.skin = newSkin;
        theMapMenu();
    }
}
