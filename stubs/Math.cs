// Stand-in for the Unity engine's Vector3, Quaternion and Mathf, computed as Unity computes them; the
// arithmetic is handed to System.Numerics.
using System;
using Numerics = System.Numerics;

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

        public static Vector3 zero => new Vector3(0, 0, 0);
        public float magnitude => N(this).Length();

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 operator +(Vector3 a, Vector3 b) => V(N(a) + N(b));
        public static Vector3 operator -(Vector3 a, Vector3 b) => V(N(a) - N(b));
        public static Vector3 operator *(Vector3 a, float d) => V(N(a) * d);
        public static Vector3 operator /(Vector3 a, float d) => V(N(a) / d);

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";

        internal static Numerics.Vector3 N(Vector3 v) => new Numerics.Vector3(v.x, v.y, v.z);
        internal static Vector3 V(Numerics.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
    }

    public struct Quaternion
    {
        const float Deg = MathF.PI / 180;
        public float x, y, z, w;

        public static Quaternion identity => Q(Numerics.Quaternion.Identity);

        /// <summary>
        /// Rotates z degrees about the z axis, then x about the x axis, then y about the y axis; a
        /// positive x looks down.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z) => Q(Numerics.Quaternion.CreateFromYawPitchRoll(y * Deg, x * Deg, z * Deg));

        public static Quaternion LookRotation(Vector3 forward)
        {
            var length = forward.magnitude;
            return length == 0 ? identity : Euler(-MathF.Asin(forward.y / length) / Deg, MathF.Atan2(forward.x, forward.z) / Deg, 0);
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => Q(Numerics.Quaternion.Slerp(N(a), N(b), Mathf.Clamp01(t)));

        /// <summary>
        /// Degrees from 0 to 360: looking up wraps to near 360.
        /// </summary>
        public Vector3 eulerAngles
        {
            get
            {
                var forward = this * new Vector3(0, 0, 1);
                var right = this * new Vector3(1, 0, 0);
                var up = this * new Vector3(0, 1, 0);
                return new Vector3(Wrap(MathF.Asin(Math.Clamp(-forward.y, -1, 1))), Wrap(MathF.Atan2(forward.x, forward.z)), Wrap(MathF.Atan2(right.y, up.y)));
            }
        }

        public static Vector3 operator *(Quaternion rotation, Vector3 point) => Vector3.V(Numerics.Vector3.Transform(Vector3.N(point), N(rotation)));
        public static Quaternion operator *(Quaternion a, Quaternion b) => Q(N(a) * N(b));

        internal Quaternion Inverse() => Q(Numerics.Quaternion.Inverse(N(this)));
        internal Quaternion Normalized() => Q(Numerics.Quaternion.Normalize(N(this)));

        static float Wrap(float radians) => ((radians / Deg) % 360 + 360) % 360;
        static Numerics.Quaternion N(Quaternion q) => new Numerics.Quaternion(q.x, q.y, q.z, q.w);
        static Quaternion Q(Numerics.Quaternion q) => new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W };
    }

    public static class Mathf
    {
        /// <summary>
        /// System.Math.Clamp throws when min is greater than max, unlike Unity's Mathf.Clamp, which
        /// does not.
        /// </summary>
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static float Clamp01(float value) => Clamp(value, 0, 1);
        public static float Abs(float f) => Math.Abs(f);
    }
}
