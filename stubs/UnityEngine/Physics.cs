// Plain stand-in for the Unity engine, not Unity's code: box colliders, rigidbodies without
// gravity, collisions and the layer table. The physics step is in Engine.
using System;
using System.Collections.Generic;

namespace UnityEngine;

/// <summary>An axis-aligned box of size centred on the object's position.</summary>
public class Collider : Component
{
    public bool isTrigger;
    public Vector3 size = new Vector3(1, 1, 1);

    internal bool Overlaps(Collider other)
    {
        Vector3 a = transform.position, b = other.transform.position;
        return Math.Abs(a.x - b.x) < (size.x + other.size.x)/2 && Math.Abs(a.y - b.y) < (size.y + other.size.y)/2 &&
               Math.Abs(a.z - b.z) < (size.z + other.size.z)/2;
    }
}

/// <summary>Mass 1; the physics step moves it by velocity x time.</summary>
public class Rigidbody : Component
{
    public Vector3 velocity;

    public void AddForce(Vector3 force) => velocity = velocity + force*Time.deltaTime;
}

public class Collision
{
    /// <summary>The other object.</summary>
    public GameObject gameObject;
}

public static class LayerMask
{
    static readonly List<string> layers = new() {"Default"};

    /// <summary>The layer's number; a new name gets the next number on first use.</summary>
    public static int NameToLayer(string layerName)
    {
        if (!layers.Contains(layerName))
            layers.Add(layerName);
        return layers.IndexOf(layerName);
    }
}
