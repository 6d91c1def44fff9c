/*
 * Holds a static fruit counter shared by all instances, which this class never changes.
 */
using System;
using UnityEngine;

[Serializable]
public class FruitCollectible : MonoBehaviour
{
    [NonSerialized]
    public static int num_of_fruits;

    public FruitCollectible()
    {
    }

    public void Start()
    {
    }

    public void Update()
    {
    }
}
