using System;
using UnityEngine;

[Serializable]
public class Fruit_Rotate : MonoBehaviour
{
    // Use this for initialization

    public Fruit_Rotate()
    {
    }

    public void Start()
    {
    }

    // Update is called once per frame
    public void Update()
    {
        // Spins at 180 degrees per second about world up, so one full turn takes two seconds.
        transform.Rotate(Vector3.up*Time.deltaTime*180.0f, Space.World);
    }
}
