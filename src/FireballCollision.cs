/*
 * Replaces the fireball with an explosion when it hits an object on the Bounds or Turtles layer.
 */
using System;
using UnityEngine;

[Serializable]
public class FireballCollision : MonoBehaviour
{
    public GameObject explosion;
    // Use this for initialization

    public FireballCollision()
    {
    }

    public void Start()
    {
    }

    // Update is called once per frame
    public void Update()
    {
    }

    public void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.layer == LayerMask.NameToLayer("Bounds") ||
            col.gameObject.layer == LayerMask.NameToLayer("Turtles"))
        {
            var blast = Instantiate(explosion, transform.position, Quaternion.identity);
            Destroy(gameObject);
            // The explosion copy is removed one second after it spawns.
            Destroy(blast, 1);
        }
    }
}
