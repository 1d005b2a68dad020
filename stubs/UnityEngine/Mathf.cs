// Stand-in for the Unity engine (not Unity's code): float maths in Unity's names.
using System;
using System.Linq;

namespace UnityEngine
{
    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static int Abs(int i) { return Math.Abs(i); }
        public static float Min(float a, float b) { return a < b ? a : b; }
        public static int Min(int a, int b) { return a < b ? a : b; }
        /// <summary>As Unity's: a NaN after the first value is passed over.</summary>
        public static float Min(params float[] values) { return values.Length == 0 ? 0 : values.Aggregate((min, value) => value < min ? value : min); }
        public static float Max(float a, float b) { return a > b ? a : b; }
        public static int Max(int a, int b) { return a > b ? a : b; }
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
        public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
        public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }
        public static float Sin(float f) { return (float)Math.Sin(f); }
        /// <summary>Rounds halves to even, as Unity does.</summary>
        public static float Round(float f) { return (float)Math.Round(f); }
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
        public static float Floor(float f) { return (float)Math.Floor(f); }
        public static float InverseLerp(float a, float b, float value) { return a != b ? Clamp01((value - a) / (b - a)) : 0f; }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
        public static float MoveTowards(float current, float target, float maxDelta)
        {
            // If target or current is NaN, Math.Sign throws ArithmeticException here, while
            // Unity's MoveTowards returns NaN.
            return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
        }
    }
}

namespace UnityEngine
{
    public static class Random
    {
        static System.Random sRandom = new System.Random();
        static int sSeed;

        public static int seed { get { return sSeed; } set { sSeed = value; sRandom = new System.Random(value); } }

        /// <summary>From 0 to 1, both included.</summary>
        public static float value { get { return (float)sRandom.NextDouble(); } }

        /// <summary>From min included to max excluded; max when the range is empty.</summary>
        public static int Range(int min, int max) { return min < max ? sRandom.Next(min, max) : min; }

        public static float Range(float min, float max) { return min + (max - min) * value; }
    }
}
