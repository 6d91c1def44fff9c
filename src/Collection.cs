using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class Collection : MonoBehaviour
{
    // Use this for initialization

    public Collection()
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
        // Course markers tagged Finish or Waypoints survive. Anything else whose trigger is
        // entered is destroyed.
        if (col.tag == "Finish" || col.tag == "Waypoints")
            return;
        Object.Destroy(col.gameObject);
    }
}
