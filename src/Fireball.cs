/*
 * Spawns a fireball copy at the object named FireballSpawn each time the f key is released, and
 * launches it along this object's forward direction.
 */
using System;
using UnityEngine;

[Serializable]
public class Fireball : MonoBehaviour
{
    public Transform fireballbullet;
    // Use this for initialization

    public Fireball()
    {
    }

    public void Start()
    {
    }

    // Update is called once per frame
    public void Update()
    {
        if (Input.GetKeyUp("f"))
        {
            var fireball =
                (Transform)
                Instantiate(fireballbullet, GameObject.Find("FireballSpawn").transform.position, Quaternion.identity);
            fireball.rigidbody.AddForce(transform.forward*10000.0f);
        }
    }
}
