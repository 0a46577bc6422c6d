// Stand-in for the Unity engine (UnityEngine): Mathf, float maths as documented by Unity.
using System;

namespace UnityEngine
{
    public struct Mathf
    {
        public static float Abs(float f) => Math.Abs(f);

        public static int Min(int a, int b) => a < b ? a : b;

        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;

        public static float Clamp01(float value) => Clamp(value, 0f, 1f);

        public static float Log10(float f) => (float)Math.Log10(f);

        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
    }
}
