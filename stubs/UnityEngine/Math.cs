// Stand-in for the Unity engine (no engine runs here): vectors, rotations, curves and time.
using System;
using System.Globalization;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
        {
            t = Mathf.Clamp(t, 0, 1);
            return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        /// <summary>
        /// Any index other than 0 or 1 reads z here, whereas Unity throws for indexes outside 0 to
        /// 2.
        /// </summary>
        public float this[int i] => i == 0 ? x : i == 1 ? y : z;
        public Vector3 normalized => N.Vector3.Normalize(this);
        public static float Distance(Vector3 a, Vector3 b) => N.Vector3.Distance(a, b);

        public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
        public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => N.Vector3.Add(a, b);
        public static Vector3 operator -(Vector3 a, Vector3 b) => N.Vector3.Subtract(a, b);
        public static Vector3 operator *(Vector3 a, float d) => (N.Vector3)a * d;
        public static Vector3 operator *(float d, Vector3 a) => (N.Vector3)a * d;

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    /// <summary>
    /// Unity's rotation: Euler angles apply Z, then X, then Y, and read back as 0 to 360.
    /// </summary>
    public struct Quaternion
    {
        const float D = MathF.PI / 180;
        internal N.Quaternion q;

        Quaternion(N.Quaternion q)
        {
            this.q = q;
        }

        public static Quaternion identity => new Quaternion(N.Quaternion.Identity);
        public static Quaternion Euler(Vector3 e) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(e.y * D, e.x * D, e.z * D));
        public static Quaternion AngleAxis(float angle, Vector3 axis) => new Quaternion(N.Quaternion.CreateFromAxisAngle(axis.normalized, angle * D));
        public static Quaternion Inverse(Quaternion r) => new Quaternion(N.Quaternion.Inverse(r.q));
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Slerp(a.q, b.q, t));
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
        public static Vector3 operator *(Quaternion r, Vector3 v) => N.Vector3.Transform(v, r.q);

        public static Quaternion LookRotation(Vector3 forward)
        {
            // A zero vector normalizes to NaN here, so the rotation comes out NaN; Unity returns
            // the identity rotation for it.
            Vector3 f = forward.normalized;
            return Euler(new Vector3(-MathF.Asin(f.y) / D, MathF.Atan2(f.x, f.z) / D, 0));
        }

        public Vector3 eulerAngles
        {
            get
            {
                Vector3 f = this * Vector3.forward, r = this * Vector3.right, u = this * Vector3.up;
                float x = MathF.Asin(Mathf.Clamp(-f.y, -1, 1));
                if (MathF.Cos(x) < 1e-4f)
                {
                    return new Vector3(Wrap(x / D), Wrap(MathF.Atan2(-r.z, r.x) / D), 0);
                }
                return new Vector3(Wrap(x / D), Wrap(MathF.Atan2(f.x, f.z) / D), Wrap(MathF.Atan2(r.y, u.y) / D));
            }
        }

        static float Wrap(float a)
        {
            a = (a % 360 + 360) % 360;
            return a > 359.999f ? 0 : a;
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>
        /// max is never returned here because NextDouble stays below 1, whereas Unity's float Range
        /// can return max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Time
    {
        internal static double now;
        public static int frameCount;
        /// <summary>
        /// Every frame lasts exactly 1/60 second here; in Unity deltaTime is the measured frame
        /// time.
        /// </summary>
        public static float deltaTime => 1f / 60;
        public static float time => (float)now;
    }

    public struct Color
    {
        public float r, g, b, a;
        public static Color red => new Color { r = 1, a = 1 };
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }

    public struct Keyframe
    {
        public float time, value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    /// <summary>
    /// Keys made with Keyframe(time, value) have flat tangents, so each span eases in and out.
    /// </summary>
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public WrapMode preWrapMode, postWrapMode;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        public float Evaluate(float t)
        {
            Keyframe first = keys[0], last = keys[keys.Length - 1];
            float len = last.time - first.time;
            WrapMode mode = t < first.time ? preWrapMode : postWrapMode;
            if (mode == WrapMode.PingPong && len > 0 && (t < first.time || t > last.time))
            {
                float u = ((t - first.time) % (2 * len) + 2 * len) % (2 * len);
                t = first.time + (u > len ? 2 * len - u : u);
            }
            // Any wrap mode other than PingPong clamps here, so Loop holds the end value where
            // Unity would repeat the curve.
            t = Mathf.Clamp(t, first.time, last.time);
            for (int i = 1; i < keys.Length; i++)
            {
                if (t <= keys[i].time)
                {
                    float s = (t - keys[i - 1].time) / (keys[i].time - keys[i - 1].time);
                    return keys[i - 1].value + (keys[i].value - keys[i - 1].value) * s * s * (3 - 2 * s);
                }
            }
            return last.value;
        }
    }
}
