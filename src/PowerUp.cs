using System;
using UnityEngine;

[Serializable]
public class PowerUp : MonoBehaviour
{
    // Use this for initialization

    public PowerUp()
    {
    }

    public void Start()
    {
    }

    // Update is called once per frame
    public void Update()
    {
        // The two rotations about world up and world left combine into a tumbling spin.
        transform.Rotate(Vector3.up*Time.deltaTime*180.0f, Space.World);
        transform.Rotate(Vector3.left*Time.deltaTime*90.0f, Space.World);
    }
}
