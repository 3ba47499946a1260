// A plain stand-in for the Unity engine: its math types, with Unity's conventions (left-handed,
// degrees, Euler angles applied z, then x, then y).
namespace UnityEngine;

/// <summary>
/// Vector, quaternion, colour, Mathf and Random helpers in Unity's conventions, with quaternion
/// math done by System.Numerics and random numbers by System.Random.
/// </summary>
public struct Vector2 {
    public float x, y;

    public Vector2(float x, float y) { this.x = x; this.y = y; }

    public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
    public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
}

public struct Vector3 {
    public float x, y, z;

    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

    public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

    public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

    public static float Distance(Vector3 a, Vector3 b)
    {
        Vector3 d = a - b;
        return (float)System.Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
    }

    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
    {
        float distance = Distance(current, target);
        if (distance <= maxDistanceDelta)
            return target;
        return current + (target - current) * (maxDistanceDelta / distance);
    }

    public override string ToString()
    {
        return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }
}

public struct Quaternion {
    public float x, y, z, w;

    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

    public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

    System.Numerics.Quaternion Numerics { get { return new System.Numerics.Quaternion(x, y, z, w); } }

    static Quaternion From(System.Numerics.Quaternion q) { return new Quaternion(q.X, q.Y, q.Z, q.W); }

    // Yaw about y, pitch about x and roll about z, applied roll first: Unity's z, x, y order.
    public static Quaternion Euler(float x, float y, float z)
    {
        return From(System.Numerics.Quaternion.CreateFromYawPitchRoll(y / Mathf.Rad2Deg, x / Mathf.Rad2Deg, z / Mathf.Rad2Deg));
    }

    public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

    // Takes the shorter way and normalizes.
    public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
    {
        return From(System.Numerics.Quaternion.Lerp(a.Numerics, b.Numerics, Mathf.Clamp01(t)));
    }

    public static Quaternion operator *(Quaternion a, Quaternion b) { return From(a.Numerics * b.Numerics); }

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        System.Numerics.Vector3 r = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(v.x, v.y, v.z), q.Numerics);
        return new Vector3(r.X, r.Y, r.Z);
    }

    // The inverse of Euler, each angle in 0..360.
    public Vector3 eulerAngles
    {
        get
        {
            double pitch = System.Math.Asin(System.Math.Clamp(2 * (w * x - y * z), -1.0, 1.0));
            double yaw = System.Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
            double roll = System.Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
            return new Vector3(Degrees(pitch), Degrees(yaw), Degrees(roll));
        }
    }

    static float Degrees(double radians)
    {
        return (float)((radians * Mathf.Rad2Deg % 360 + 360) % 360);
    }
}

public struct Color {
    public float r, g, b, a;

    public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
}

public static class Mathf {
    public const float PI = (float)System.Math.PI;
    public const float Rad2Deg = 180f / PI;

    public static float Sin(float f) { return (float)System.Math.Sin(f); }
    public static float Cos(float f) { return (float)System.Math.Cos(f); }
    public static float Abs(float f) { return System.Math.Abs(f); }
    public static float Clamp(float value, float min, float max) { return System.Math.Clamp(value, min, max); }
    public static float Clamp01(float value) { return Clamp(value, 0, 1); }
    public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
}

public static class Random {
    static System.Random _random = new System.Random();

    // 0 to 1, both ends included.
    public static float value { get { return _random.Next(16777217) / 16777216f; } }

    public static float Range(float min, float max) { return min + value * (max - min); }

    // The max is left out.
    public static int Range(int min, int max) { return _random.Next(min, max); }
}
