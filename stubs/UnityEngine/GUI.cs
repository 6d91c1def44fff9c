// Plain stand-in for the Unity engine, not Unity's code: the immediate-mode GUI, recorded as text
// lines, the screen, art placeholders, GUIText, audio and gizmos.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public struct Rect
{
    public float x, y, width, height;

    public Rect(float x, float y, float width, float height) =>
        (this.x, this.y, this.width, this.height) = (x, y, width, height);

    public override string ToString() => $"({x}, {y}, {width}, {height})";
}

/// <summary>Art is a blank placeholder: a texture is only its name.</summary>
public class Texture : Object { }

public class Texture2D : Texture { }

public class GUISkin : Object { }

public static class Screen
{
    public static int width => 1024;
    public static int height => 768;
}

public static class GUI
{
    public static GUISkin skin;

    /// <summary>The widgets drawn in the last frame: kind, text or texture, rect on screen.</summary>
    public static readonly List<string> lines = new();

    internal static (float x, float y)? click;
    static readonly Stack<Rect> groups = new();

    internal static void Begin()
    {
        lines.Clear();
        groups.Clear();
    }

    /// <summary>What is drawn inside sits relative to the group's corner; groups nest.</summary>
    public static void BeginGroup(Rect position) => groups.Push(OnScreen(position));

    public static void EndGroup() => groups.Pop();

    public static void Box(Rect position, string text) => Draw("Box", text, position);

    public static void Label(Rect position, Texture image) => Draw("Label", image ? image.name : "none", position);

    /// <summary>True in the frame when a mouse click falls inside the button; the click is used up.</summary>
    public static bool Button(Rect position, string text)
    {
        var r = Draw("Button", text, position);
        var hit = click is var (x, y) && x >= r.x && x < r.x + r.width && y >= r.y && y < r.y + r.height;
        if (hit)
            click = null;
        return hit;
    }

    static Rect OnScreen(Rect p) =>
        groups.Count == 0 ? p : new Rect(groups.Peek().x + p.x, groups.Peek().y + p.y, p.width, p.height);

    static Rect Draw(string kind, string text, Rect position)
    {
        var r = OnScreen(position);
        lines.Add($"{kind} \"{text}\" {r}");
        return r;
    }
}

public class GUIText : Behaviour
{
    public string text = "";
}

/// <summary>The audio device's stand-in: playing prints a line.</summary>
public class AudioSource : Behaviour
{
    public bool isPlaying;

    public void Play()
    {
        isPlaying = true;
        Console.WriteLine(gameObject.name + " plays its audio");
    }
}

/// <summary>The scene view's stand-in: each call is recorded as a line.</summary>
public static class Gizmos
{
    public static Color color;
    public static readonly List<string> lines = new();

    public static void DrawCube(Vector3 center, Vector3 size) => lines.Add($"{color} cube at {center} size {size}");

    public static void DrawLine(Vector3 from, Vector3 to) => lines.Add($"{color} line {from} to {to}");
}
