// A stand-in for the Unity engine runtime, made for this project: the value types and maths that
// the scripts in src/ use.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2 (float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3 (float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3 (0f, 0f, 0f);

        public static Vector3 forward => new Vector3 (0f, 0f, 1f);

        public static Vector3 operator + (Vector3 a, Vector3 b)
        {
            return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator - (Vector3 a, Vector3 b)
        {
            return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator * (Vector3 a, float d)
        {
            return new Vector3 (a.x * d, a.y * d, a.z * d);
        }

        public static Vector3 operator * (float d, Vector3 a)
        {
            return a * d;
        }

        public override string ToString ()
        {
            return string.Format (CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion (float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion (0f, 0f, 0f, 1f);

        /// <summary>
        /// Degrees; as in Unity, z is applied first, then x, then y.
        /// </summary>
        public static Quaternion Euler (float x, float y, float z)
        {
            return Axis (y, 0f, 1f, 0f) * Axis (x, 1f, 0f, 0f) * Axis (z, 0f, 0f, 1f);
        }

        static Quaternion Axis (float degrees, float ax, float ay, float az)
        {
            float half = degrees * MathF.PI / 360f;
            float s = MathF.Sin (half);
            return new Quaternion (ax * s, ay * s, az * s, MathF.Cos (half));
        }

        public static Quaternion Inverse (Quaternion q)
        {
            return new Quaternion (-q.x, -q.y, -q.z, q.w);
        }

        public static Quaternion operator * (Quaternion a, Quaternion b)
        {
            return new Quaternion (
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        /// <summary>
        /// The point rotated by q.
        /// </summary>
        public static Vector3 operator * (Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3 (q.x, q.y, q.z);
            Vector3 t = Cross (u, v) * 2f;
            return v + t * q.w + Cross (u, t);
        }

        static Vector3 Cross (Vector3 a, Vector3 b)
        {
            return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }
    }

    public static class Mathf
    {
        public static float Clamp (float value, float min, float max)
        {
            return value < min ? min : value > max ? max : value;
        }

        /// <summary>
        /// t wrapped into 0..length.
        /// </summary>
        public static float Repeat (float t, float length)
        {
            return Clamp (t - MathF.Floor (t / length) * length, 0f, length);
        }

        public static float MoveTowards (float current, float target, float maxDelta)
        {
            if (MathF.Abs (target - current) <= maxDelta)
            {
                return target;
            }
            return current + Sign (target - current) * maxDelta;
        }

        /// <summary>
        /// 1 for zero and above, as in Unity.
        /// </summary>
        public static float Sign (float f)
        {
            return f >= 0f ? 1f : -1f;
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random ();

        /// <summary>
        /// A seed restarts System.Random's own sequence, so a seed gives different numbers here
        /// than the same seed gives in Unity, whose generator is not System.Random; tests that seed
        /// depend on this stub's sequence.
        /// </summary>
        public static void InitState (int seed)
        {
            generator = new System.Random (seed);
        }

        /// <summary>
        /// The top is left out; min when max is not above it.
        /// </summary>
        public static int Range (int minInclusive, int maxExclusive)
        {
            return maxExclusive <= minInclusive ? minInclusive : generator.Next (minInclusive, maxExclusive);
        }

        public static float Range (float minInclusive, float maxInclusive)
        {
            return minInclusive + (float)generator.NextDouble () * (maxInclusive - minInclusive);
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 v;
                do
                {
                    v = new Vector3 (Range (-1f, 1f), Range (-1f, 1f), Range (-1f, 1f));
                }
                while (v.x * v.x + v.y * v.y + v.z * v.z > 1f);
                return v;
            }
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color (float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color (1f, 1f, 1f, 1f);

        public static Color green => new Color (0f, 1f, 0f, 1f);
    }
}
