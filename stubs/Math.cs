// Stand-in for Unity's math: Vector3, Quaternion (Euler angles in degrees, applied z, then x,
// then y), Transform's pose and Random.
using System;
using System.Globalization;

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

        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
    }

    public struct Quaternion
    {
        System.Numerics.Quaternion q;

        // CreateFromYawPitchRoll turns about z, then x, then y: Unity's order.
        public static Quaternion Euler(Vector3 euler)
        {
            const float rad = MathF.PI / 180;
            return new Quaternion { q = System.Numerics.Quaternion.CreateFromYawPitchRoll(euler.y * rad, euler.x * rad, euler.z * rad) };
        }

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            System.Numerics.Vector3 v = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(point.x, point.y, point.z), rotation.q);
            return new Vector3(v.X, v.Y, v.Z);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.Euler(new Vector3(0, 0, 0));

        public Vector3 right => rotation * new Vector3(1, 0, 0);

        // The rotation as Euler angles in 0..360, read back in the order Euler applies them.
        public Vector3 eulerAngles
        {
            get
            {
                Vector3 forward = rotation * new Vector3(0, 0, 1);
                Vector3 up = rotation * new Vector3(0, 1, 0);
                return new Vector3(Degrees(MathF.Asin(Math.Clamp(-forward.y, -1, 1))), Degrees(MathF.Atan2(forward.x, forward.z)), Degrees(MathF.Atan2(right.y, up.y)));
            }
        }

        static float Degrees(float radians)
        {
            return (radians * 180 / MathF.PI + 360) % 360;
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 v;
                do
                {
                    v = new Vector3(Next(), Next(), Next());
                }
                while (v.magnitude > 1);
                return v;
            }
        }

        public static void InitState(int seed)
        {
            // Reseeding swaps in a System.Random, so a seed repeats this host's runs, but not the
            // numbers Unity's own generator gives for that seed.
            random = new System.Random(seed);
        }

        // Max is exclusive, as Unity's int Range.
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }

        static float Next()
        {
            return (float)random.NextDouble() * 2 - 1;
        }
    }
}
