using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class Powerups : MonoBehaviour
{
    // Use this for initialization

    public Powerups()
    {
    }

    public void Start()
    {
    }

    // Update is called once per frame
    public void Update()
    {
    }

    public void OnTriggerEnter(Collider col)
    {
        // Whatever enters collects the power-up, with no tag check, unlike Collection.
        Object.Destroy(gameObject);
    }
}
