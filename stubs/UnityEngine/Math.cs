// Plain stand-in for the Unity engine, not Unity's code: vectors, rotations, colours and the
// maths helpers that src calls.
using System;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 left => new Vector3(-1, 0, 0);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b*-1;
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x*d, a.y*d, a.z*d);

    public float magnitude => (float) Math.Sqrt(x*x + y*y + z*z);
    public Vector3 normalized => magnitude > 1e-5f ? this*(1/magnitude) : zero;

    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

    public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
}

public struct Quaternion
{
    public float x, y, z, w;

    public Quaternion(float x, float y, float z, float w) => (this.x, this.y, this.z, this.w) = (x, y, z, w);

    public static Quaternion identity => new Quaternion(0, 0, 0, 1);

    public static Quaternion AngleAxis(float angle, Vector3 axis)
    {
        var half = angle*Math.PI/360;
        var v = axis.normalized*(float) Math.Sin(half);
        return new Quaternion(v.x, v.y, v.z, (float) Math.Cos(half));
    }

    /// <summary>As Unity: about z, then x, then y, in degrees.</summary>
    public static Quaternion Euler(Vector3 euler) =>
        AngleAxis(euler.y, Vector3.up)*AngleAxis(euler.x, new Vector3(1, 0, 0))*AngleAxis(euler.z, new Vector3(0, 0, 1));

    public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
        a.w*b.x + a.x*b.w + a.y*b.z - a.z*b.y,
        a.w*b.y - a.x*b.z + a.y*b.w + a.z*b.x,
        a.w*b.z + a.x*b.y - a.y*b.x + a.z*b.w,
        a.w*b.w - a.x*b.x - a.y*b.y - a.z*b.z);

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        var p = q*new Quaternion(v.x, v.y, v.z, 0)*Inverse(q);
        return new Vector3(p.x, p.y, p.z);
    }

    /// <summary>The angles that Euler turns back into this rotation, each 0..360.</summary>
    public Vector3 eulerAngles
    {
        get
        {
            // Entries of the rotation matrix Ry*Rx*Rz.
            float m02 = 2*(x*z + w*y), m22 = 1 - 2*(x*x + y*y), m12 = 2*(y*z - w*x);
            float m10 = 2*(x*y + w*z), m11 = 1 - 2*(x*x + z*z);
            return new Vector3(Degrees(Math.Asin(Math.Clamp(-m12, -1, 1))), Degrees(Math.Atan2(m02, m22)),
                               Degrees(Math.Atan2(m10, m11)));
        }
    }

    static float Degrees(double radians) => (float) ((radians*180/Math.PI + 360)%360);
}

public struct Color
{
    public float r, g, b, a;

    public static Color red => new Color {r = 1, a = 1};

    public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
}

public static class Mathf
{
    public static float SmoothStep(float from, float to, float t)
    {
        t = Math.Clamp(t, 0, 1);
        t = t*t*(3 - 2*t);
        return from + (to - from)*t;
    }
}

public static class Random
{
    // Seeded, so that runs repeat.
    static readonly System.Random random = new System.Random(1);

    /// <summary>
    /// Unity's Random.value can return 1.0 as well as 0.0, but NextDouble here never reaches 1.
    /// </summary>
    public static float value => (float) random.NextDouble();
}
