// Stand-in for the Unity engine's Vector3: a 3D point or direction with Unity's approximate equality.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        /// <summary>
        /// These members, like magnitude and Scale below, are internal in this stub but public in
        /// Unity, so only code in this assembly can use them.
        /// </summary>
        internal static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        internal static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
        internal static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
        internal static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }

        internal float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

        // t is clamped to 0..1, as in Unity.
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude;
        }

        internal static Vector3 Scale(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator -(Vector3 a)
        {
            return new Vector3(-a.x, -a.y, -a.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3 operator *(float d, Vector3 a)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3 operator /(Vector3 a, float d)
        {
            return new Vector3(a.x / d, a.y / d, a.z / d);
        }

        // Equal when closer than 1e-5, as in Unity, so a Lerp that approaches its target ends up "at" it.
        public static bool operator ==(Vector3 lhs, Vector3 rhs)
        {
            Vector3 d = lhs - rhs;
            return d.x * d.x + d.y * d.y + d.z * d.z < 9.99999944E-11f;
        }

        public static bool operator !=(Vector3 lhs, Vector3 rhs)
        {
            return !(lhs == rhs);
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }
}
