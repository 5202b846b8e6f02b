// Stand-in for Unity's value types (Vector3, Vector2, Quaternion, Color, LayerMask, Mathf, SerializeField).
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public Vector3(float x, float y) : this(x, y, 0) { }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        /// <summary>
        /// Only an exact zero length gives zero, unlike Unity, which also gives zero for a very
        /// small vector.
        /// </summary>
        public Vector3 normalized { get { float length = Distance(this, zero); return length > 0 ? this / length : zero; } }

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
        public static Vector3 operator *(float f, Vector3 a) { return a * f; }
        public static Vector3 operator /(Vector3 a, float f) { return new Vector3(a.x / f, a.y / f, a.z / f); }
        /// <summary>
        /// Components are compared exactly here, unlike Unity, where == is true for vectors that
        /// are only approximately equal.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static Vector2 operator *(Vector2 a, float f) { return new Vector2(a.x * f, a.y * f); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    // Holds the Euler angles it was made from; Turn applies them as Unity does: z, then x, then y.
    public struct Quaternion
    {
        public float x, y, z;

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { x = x, y = y, z = z };
        }

        internal Vector3 Turn(Vector3 v)
        {
            return AboutY(AboutX(AboutZ(v, z), x), y);
        }

        internal Vector3 TurnBack(Vector3 v)
        {
            return AboutZ(AboutX(AboutY(v, -y), -x), -z);
        }

        static Vector3 AboutZ(Vector3 v, float degrees)
        {
            float c = (float)Math.Cos(degrees / Mathf.Rad2Deg), s = (float)Math.Sin(degrees / Mathf.Rad2Deg);
            return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
        }

        static Vector3 AboutX(Vector3 v, float degrees)
        {
            float c = (float)Math.Cos(degrees / Mathf.Rad2Deg), s = (float)Math.Sin(degrees / Mathf.Rad2Deg);
            return new Vector3(v.x, v.y * c - v.z * s, v.y * s + v.z * c);
        }

        static Vector3 AboutY(Vector3 v, float degrees)
        {
            float c = (float)Math.Cos(degrees / Mathf.Rad2Deg), s = (float)Math.Sin(degrees / Mathf.Rad2Deg);
            return new Vector3(v.x * c + v.z * s, v.y, v.z * c - v.x * s);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color red { get { return new Color(1, 0, 0); } }
    }

    public struct LayerMask
    {
        public int value;
    }

    public static class Mathf
    {
        public const float Rad2Deg = 57.29578f;

        public static float Atan2(float y, float x)
        {
            return (float)Math.Atan2(y, x);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
