// A plain stand-in for the Unity engine, not the engine: vectors, rotation, math, layer masks and the log.
using System;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y) => (this.x, this.y) = (x, y);

    public static Vector2 zero => new Vector2(0, 0);

    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);

    public static Vector2 operator *(Vector2 a, float f) => new Vector2(a.x * f, a.y * f);

    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z = 0) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

    public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);

    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

// A 2D stand-in keeps only the angle about z, in degrees.
public struct Quaternion
{
    internal float z;

    public static Quaternion Euler(Vector3 euler) => new Quaternion { z = euler.z };
}

public static class Mathf
{
    public static float Abs(float f) => Math.Abs(f);
}

public struct LayerMask
{
    public int value;

    public static implicit operator int(LayerMask mask) => mask.value;

    public static implicit operator LayerMask(int value) => new LayerMask { value = value };
}

public static class Debug
{
    /// <summary>
    /// Writes to standard output, whereas Unity's Debug.Log writes to its own console and log.
    /// </summary>
    public static void Log(object message) => Console.WriteLine(message);
}
