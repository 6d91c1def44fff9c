// Plain stand-in for the Unity engine, not Unity's code: the player loop, the physics step, the
// level list, input and the console. Engine is what the host (example/, the tests) drives.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    public static readonly List<GameObject> scene = new();
    static HashSet<(Collider, Collider)> touching = new();
    static (float x, float y)? queuedClick;
    static string queuedKey;

    /// <summary>Queues a mouse click at a screen point (origin top left) for the next frame.</summary>
    public static void Click(float x, float y) => queuedClick = (x, y);

    /// <summary>Queues a release of the key for the next frame.</summary>
    public static void ReleaseKey(string key) => queuedKey = key;

    /// <summary>Keeps the object out of the scene, as a prefab: not updated, collided or found.</summary>
    public static GameObject Prefab(GameObject obj)
    {
        scene.Remove(obj);
        return obj;
    }

    public static void RunSeconds(float seconds) => Run((int) Math.Round(seconds/Time.deltaTime));

    public static void Run(int frames)
    {
        for (var i = 0; i < frames; i++)
            Frame();
    }

    public static void Clear()
    {
        Remove(scene);
        touching.Clear();
    }

    static void Remove(IEnumerable<GameObject> gone)
    {
        foreach (var obj in gone.ToArray())
        {
            obj.destroyed = true;
            scene.Remove(obj);
        }
    }

    /// <summary>The scene view's stand-in: what the gizmo messages draw goes to Gizmos.lines.</summary>
    public static void DrawGizmos()
    {
        Gizmos.lines.Clear();
        foreach (var b in Behaviours())
        {
            Send(b, "OnDrawGizmos");
            Send(b, "OnDrawGizmosSelected");
        }
    }

    static void Frame()
    {
        Input.released = queuedKey;
        GUI.click = queuedClick;
        queuedKey = null;
        queuedClick = null;
        foreach (var b in Behaviours().Where(b => !b.woken))
        {
            b.woken = true;
            Send(b, "Awake");
        }
        foreach (var b in Behaviours().Where(b => b.enabled && !b.started))
        {
            b.started = true;
            Send(b, "Start");
        }
        Broadcast("FixedUpdate");
        Physics();
        Broadcast("Update");
        foreach (var b in Behaviours())
            foreach (var r in b.routines.ToArray())
                if (r.frame < Time.frameCount && Time.Reached(r.resumeAt))
                    b.Step(r);
        GUI.Begin();
        Broadcast("OnGUI");
        Remove(scene.Where(o => Time.Reached(o.destroyAt)));
        if (Application.pending >= 0)
        {
            Clear();
            Application.levels[Application.loadedLevel = Application.pending]();
            Application.pending = -1;
        }
        Time.frameCount++;
        Time.time = Time.frameCount*Time.deltaTime;
    }

    /// <summary>
    /// Moves each rigidbody, then tells both objects of each pair of boxes that starts or stops
    /// overlapping, where at least one of the two has a Rigidbody.
    /// </summary>
    static void Physics()
    {
        foreach (var body in scene.Select(o => o.GetComponent<Rigidbody>()).Where(r => r != null))
            body.transform.position = body.transform.position + body.velocity*Time.deltaTime;
        var colliders = scene.SelectMany(o => o.components).OfType<Collider>().ToArray();
        var now = new HashSet<(Collider, Collider)>();
        for (var i = 0; i < colliders.Length; i++)
            for (var j = i + 1; j < colliders.Length; j++)
                if ((colliders[i].rigidbody != null || colliders[j].rigidbody != null) && colliders[i].Overlaps(colliders[j]))
                    now.Add((colliders[i], colliders[j]));
        foreach (var (a, b) in now.Except(touching))
            Tell(a, b, a.isTrigger || b.isTrigger ? "OnTriggerEnter" : "OnCollisionEnter");
        foreach (var (a, b) in touching.Except(now))
            if (a && b && !a.isTrigger && !b.isTrigger)
                Tell(a, b, "OnCollisionExit");
        touching = now;
    }

    static MonoBehaviour[] Behaviours() => scene.SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray();

    static void Broadcast(string message)
    {
        foreach (var b in Behaviours())
            if (b.enabled && b.started)
                Send(b, message);
    }

    static void Tell(Collider a, Collider b, string message)
    {
        foreach (var (self, other) in new[] {(a, b), (b, a)})
            foreach (var m in self.gameObject.components.OfType<MonoBehaviour>().ToArray())
                Send(m, message, message == "OnTriggerEnter" ? other : new Collision {gameObject = other.gameObject});
    }

    /// <summary>Calls the message by name, whatever its access; what it throws is printed.</summary>
    static void Send(MonoBehaviour b, string message, params object[] arguments)
    {
        try
        {
            b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
             ?.Invoke(b, arguments);
        }
        catch (TargetInvocationException e)
        {
            Print(e.InnerException);
        }
    }

    internal static void Print(Exception e) => Console.WriteLine(e.GetType().Name + ": " + e.Message);
}

public static class Time
{
    public static float deltaTime => 1/60f;
    public static float time { get; internal set; }
    public static int frameCount { get; internal set; }

    internal static bool Reached(float at) => time + 1e-4f >= at;
}

public static class Application
{
    /// <summary>The build settings' list: the host registers a builder for each level index.</summary>
    public static Action[] levels;

    public static int loadedLevel { get; internal set; }

    // Set by Quit; the host reads it and stops.
    public static bool quit;

    internal static int pending = -1;

    /// <summary>At the end of the frame the scene is emptied and the level is built.</summary>
    public static void LoadLevel(int index) => pending = index;

    public static void Quit() => quit = true;
}

public static class Input
{
    internal static string released;

    public static bool GetKeyUp(string name) => released == name;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}
