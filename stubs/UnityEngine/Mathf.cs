// Stand-in for UnityEngine.Mathf (Unity engine): float maths over System.Math.
using System;

namespace UnityEngine
{
    public static partial class Mathf
    {
        public const float PI = (float)Math.PI;

        public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
        public static float Min(float a, float b) { return a < b ? a : b; }

        public static float Clamp01(float value)
        {
            if (value < 0f) return 0f;
            if (value > 1f) return 1f;
            return value;
        }

        // t is clamped to 0..1.
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }

        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
        // Halves go to the even number, as in Unity (Math.Round).
        public static int RoundToInt(float f) { return (int)Math.Round(f); }

        public static bool IsPowerOfTwo(int value) { return value > 0 && (value & (value - 1)) == 0; }

        public static int NextPowerOfTwo(int value)
        {
            if (value <= 0) return 0;
            int n = 1;
            while (n < value) n <<= 1;
            return n;
        }
    }
}
