/*
 * Draws the title screen on each OnGUI pass: a logo, buttons that load scene 1 or quit, and a team
 * logo near the lower-left corner. Awake starts the attached AudioSource.
 */
using System;
using UnityEngine;

[Serializable]
public class Menu : MonoBehaviour
{
    public GUISkin newSkin;
    public Texture2D logoTexture;
    public Texture2D teamLogoTexture;

    public Menu()
    {
    }

    public void theFirstMenu()
    {
        GUI.BeginGroup(new Rect(Screen.width/2 - 300, Screen.height/2 - 300, 750, 700));
        GUI.Label(new Rect(65, 10, 481, 431), logoTexture);

        if (GUI.Button(new Rect(205, 450, 190, 40), "Start game"))
            Application.LoadLevel(1);

        if (GUI.Button(new Rect(205, 500, 190, 40), "Quit"))
            Application.Quit();
        GUI.EndGroup();

        // The group top is Screen.height - 65, so the 65-pixel band sits along the bottom edge of
        // the screen.
        GUI.BeginGroup(new Rect(0, Screen.height - 65, 350, 65));
        GUI.Label(new Rect(0, 0, 175, 59), teamLogoTexture);
        GUI.EndGroup();
    }

    public void OnGUI()
    {
        GUI.skin = newSkin;
        theFirstMenu();
    }

    public void Awake()
    {
        audio.Play();
    }
}
