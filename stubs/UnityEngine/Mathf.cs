// Stand-in for the Unity engine's Mathf and Random (seedable xorshift).
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static int Abs(int v) { return Math.Abs(v); }
        public static int Min(int a, int b) { return a < b ? a : b; }
        public static int Max(int a, int b) { return a > b ? a : b; }
        public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
        public static float Clamp01(float v) { return v < 0f ? 0f : v > 1f ? 1f : v; }
        public static float Floor(float f) { return (float)Math.Floor(f); }
        public static float Round(float f) { return (float)Math.Round(f, MidpointRounding.ToEven); }
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
        public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
        public static float Repeat(float t, float length) { return Clamp(t - Floor(t / length) * length, 0f, length); }
        public static float DeltaAngle(float c, float target) { float d = Repeat(target - c, 360f); return d > 180f ? d - 360f : d; }
    }

    /// <summary>Seedable generator; Range(int, int) excludes the maximum.</summary>
    public static class Random
    {
        static uint s_State;
        static Random() { InitState(Environment.TickCount); }

        /// <summary>The same seed gives the same numbers; a few steps spread small seeds over all the bits.</summary>
        public static void InitState(int seed)
        {
            // Seeds a 32-bit xorshift generator, so a given seed gives a different sequence here
            // than it does with Unity's own Xorshift128 generator.
            s_State = (uint)seed ^ 0xA5A5A5A5u;
            if (s_State == 0) s_State = 1;
            for (int i = 0; i < 8; i++) Next();
        }

        static uint Next()
        {
            s_State ^= s_State << 13;
            s_State ^= s_State >> 17;
            s_State ^= s_State << 5;
            return s_State;
        }

        public static float value { get { return (Next() & 0x7FFFFF) / 8388607f; } }
        public static int Range(int min, int max) { return max > min ? min + (int)(Next() % (uint)(max - min)) : min; }
    }
}
