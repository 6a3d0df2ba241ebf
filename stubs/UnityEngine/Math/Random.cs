// Stand-in for the Unity engine (UnityEngine), which can't be had here: Random, a seedable random number source.
using System;

namespace UnityEngine
{
    public static partial class Random
    {
        static System.Random rng = new System.Random(Environment.TickCount);
        static int s_Seed;

        public static void InitState(int seed)
        {
            s_Seed = seed;
            // A given seed repeats the same sequence on each run here, but not the sequence Unity
            // gives for that seed, since Unity uses a different generator.
            rng = new System.Random(seed);
        }
        public static int seed { get { return s_Seed; } set { InitState(value); } }

        // Float range: both ends can come out.
        public static float Range(float min, float max) { return min + (max - min) * value; }
        // Int range: max is left out (unless max <= min, where min comes back).
        public static int Range(int min, int max)
        {
            if (max <= min) return min;
            return rng.Next(min, max);
        }
        public static float value { get { return (float)(rng.Next(0, 16777217) / 16777216.0); } }

        public static Vector3 onUnitSphere
        {
            get
            {
                float z = Range(-1f, 1f);
                float t = Range(0f, 2f * Mathf.PI);
                float r = (float)Math.Sqrt(Math.Max(0f, 1f - z * z));
                return new Vector3(r * (float)Math.Cos(t), r * (float)Math.Sin(t), z);
            }
        }
        public static Vector3 insideUnitSphere { get { return onUnitSphere * (float)Math.Pow(value, 1.0 / 3.0); } }
        public static Vector2 insideUnitCircle
        {
            get
            {
                float t = Range(0f, 2f * Mathf.PI);
                float r = (float)Math.Sqrt(value);
                return new Vector2(r * (float)Math.Cos(t), r * (float)Math.Sin(t));
            }
        }
        public static Quaternion rotation
        {
            get
            {
                // Uniform rotation (Shoemake).
                double u1 = value, u2 = value * 2.0 * Math.PI, u3 = value * 2.0 * Math.PI;
                double a = Math.Sqrt(1.0 - u1), b = Math.Sqrt(u1);
                return new Quaternion((float)(a * Math.Sin(u2)), (float)(a * Math.Cos(u2)), (float)(b * Math.Sin(u3)), (float)(b * Math.Cos(u3)));
            }
        }
    }
}
