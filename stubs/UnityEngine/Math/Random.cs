// Part of the Unity engine stand-in: the seeded random number source, repeatable from run to run.
using System;

namespace UnityEngine
{
    public static class Random
    {
        /// <summary>
        /// Seeded with 0, also on Reset, so runs repeat; Unity seeds its generator differently at
        /// each start.
        /// </summary>
        static System.Random s_Generator = new System.Random(0);

        public static int Range(int min, int max)
        {
            if (min == max)
                return min;
            if (min < max)
                return (int)(min + (long)(s_Generator.NextDouble() * ((long)max - min)));
            return (int)(min - (long)(s_Generator.NextDouble() * ((long)min - max)));
        }

        public static float Range(float min, float max) => min + (max - min) * Value01();

        public static Quaternion rotation
        {
            get
            {
                double u1 = s_Generator.NextDouble();
                double u2 = s_Generator.NextDouble() * 2.0 * Math.PI;
                double u3 = s_Generator.NextDouble() * 2.0 * Math.PI;
                double a = Math.Sqrt(1.0 - u1);
                double b = Math.Sqrt(u1);
                return new Quaternion((float)(a * Math.Sin(u2)), (float)(a * Math.Cos(u2)), (float)(b * Math.Sin(u3)), (float)(b * Math.Cos(u3)));
            }
        }

        internal static void Reset() => s_Generator = new System.Random(0);

        static float Value01() => s_Generator.Next(0x1000001) / (float)0x1000000;
    }
}
