// Stand-in for the Unity engine, written from the game scripts' calls (not Unity's code): vectors,
// rotations as angles about the axes, maths, random numbers, colours and text anchors.
using System;
using System.Globalization;

namespace UnityEngine {

    public struct Vector3 {

        public float x, y, z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 back => new Vector3(0, 0, -1);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => (x, y, z).GetHashCode();

        public static float Distance(Vector3 a, Vector3 b) {
            Vector3 d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        /// <summary>
        /// Moves from current toward target by at most maxDistance.
        /// </summary>
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistance) {
            float distance = Distance(current, target);
            return distance <= maxDistance ? target : current + (target - current) * (maxDistance / distance);
        }

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
    }

    /// <summary>
    /// Unity's Quaternion holds x, y, z and w; this one holds only Euler angles.
    /// </summary>
    public struct Quaternion {

        public Vector3 eulerAngles;

        /// <summary>
        /// The rotation about the up axis that faces the direction across the ground.
        /// </summary>
        public static Quaternion LookRotation(Vector3 forward) {
            // Only the turn about up is kept and forward.y is ignored, unlike Unity, which also
            // pitches toward forward.
            return new Quaternion { eulerAngles = new Vector3(0, (float)(Math.Atan2(forward.x, forward.z) * 180 / Math.PI), 0) };
        }
    }

    public static class Mathf {

        public const float Deg2Rad = (float)(Math.PI / 180);

        public static float Sin(float f) => (float)Math.Sin(f);

        public static float Cos(float f) => (float)Math.Cos(f);

        /// <summary>
        /// Turns the angle current toward target the short way round, by at most maxDelta degrees.
        /// </summary>
        public static float MoveTowardsAngle(float current, float target, float maxDelta) {
            // Within reach this gives current plus the short turn, so 350 toward 10 gives 370,
            // where Unity returns the target itself, 10.
            float delta = ((target - current) % 360 + 540) % 360 - 180;
            return current + Math.Clamp(delta, -maxDelta, maxDelta);
        }
    }

    public static class Random {

        static readonly System.Random Generator = new System.Random();

        //the upper bound is left out
        public static int Range(int min, int max) => Generator.Next(min, max);
    }

    public struct Color {

        public float r, g, b, a;

        public static Color red => new Color { r = 1, a = 1 };
        public static Color white => new Color { r = 1, g = 1, b = 1, a = 1 };
    }

    public enum TextAnchor { UpperCenter, MiddleLeft }
}
