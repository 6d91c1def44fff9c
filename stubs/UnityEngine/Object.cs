// Plain stand-in for the Unity engine, not Unity's code: objects, components, behaviours and
// transforms, with only the members that src calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    internal virtual bool dead => false;

    /// <summary>False for null and for a destroyed object, as in Unity.</summary>
    public static implicit operator bool(Object obj) => obj != null && !obj.dead;

    /// <summary>The object leaves the scene at the end of the frame in which t seconds have passed.</summary>
    public static void Destroy(Object obj, float t = 0)
    {
        if (obj is GameObject go)
            go.destroyAt = Time.time + t;
    }

    /// <summary>
    /// Copies original's object with all its components into the scene. References to the
    /// original's own object or components point at the copy's.
    /// </summary>
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
    {
        var from = original as GameObject ?? ((Component) original).gameObject;
        var copy = new GameObject(from.name + "(Clone)") {tag = from.tag, layer = from.layer};
        var map = new Dictionary<Object, Object> {{from, copy}};
        foreach (var c in from.components.Skip(1))
        {
            var clone = (Component) Activator.CreateInstance(c.GetType());
            clone.gameObject = copy;
            copy.components.Add(clone);
            map[c] = clone;
        }
        map[from.transform] = copy.transform;
        foreach (var c in from.components)
            // The engine's own bookkeeping in Object, Component and MonoBehaviour is not copied.
            for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                if (t != typeof(MonoBehaviour))
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public |
                                                  BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var value = f.GetValue(c);
                        f.SetValue(map[c], value is Object o && map.ContainsKey(o) ? map[o] : value);
                    }
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        return map[original];
    }
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public int layer;
    internal List<Component> components = new();
    internal float destroyAt = float.PositiveInfinity;
    internal bool destroyed;

    internal override bool dead => destroyed;

    /// <summary>A new object holds a Transform and is put in the scene.</summary>
    public GameObject(string name)
    {
        this.name = name;
        AddComponent<Transform>();
        Engine.scene.Add(this);
    }

    public Transform transform => (Transform) components[0];

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T {gameObject = this};
        components.Add(component);
        return component;
    }

    public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

    public T GetComponent<T>() where T : Component => (T) GetComponent(typeof(T));

    /// <summary>The first object of the scene with that name; prefabs are not in the scene.</summary>
    public static GameObject Find(string name) => Engine.scene.FirstOrDefault(o => o.name == name);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }

    internal override bool dead => !gameObject;

    public Transform transform => gameObject.transform;

    public string tag
    {
        get => gameObject.tag;
        set => gameObject.tag = value;
    }

    public Collider collider => gameObject.GetComponent<Collider>();
    public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
    public AudioSource audio => gameObject.GetComponent<AudioSource>();

    public Component GetComponent(Type type) => gameObject.GetComponent(type);

    public Component GetComponent(string type) => gameObject.components.FirstOrDefault(c => c.GetType().Name == type);
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool woken, started;
    internal List<Routine> routines = new();

    /// <summary>Runs the coroutine up to its first yield at once; the frame loop resumes it.</summary>
    public void StartCoroutine(IEnumerator routine)
    {
        var r = new Routine {body = routine};
        routines.Add(r);
        Step(r);
    }

    internal void Step(Routine r)
    {
        try
        {
            if (r.body.MoveNext())
            {
                r.frame = Time.frameCount;
                r.resumeAt = r.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
                return;
            }
        }
        catch (Exception e)
        {
            Engine.Print(e);
        }
        routines.Remove(r);
    }

    internal class Routine { public IEnumerator body; public int frame; public float resumeAt; }
}

public class WaitForSeconds
{
    internal float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public enum Space { World, Self }

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;

    public Vector3 forward => rotation*new Vector3(0, 0, 1);
    public Vector3 right => rotation*new Vector3(1, 0, 0);

    public void Rotate(Vector3 eulers, Space relativeTo) =>
        rotation = relativeTo == Space.World ? Quaternion.Euler(eulers)*rotation : rotation*Quaternion.Euler(eulers);

    /// <summary>Turns angle degrees about the local axis.</summary>
    public void Rotate(Vector3 axis, float angle) => rotation = rotation*Quaternion.AngleAxis(angle, axis);

    public Vector3 InverseTransformPoint(Vector3 point) => Quaternion.Inverse(rotation)*(point - position);
}
