// Stand-in for the Unity engine (UnityEngine): Random, Unity's ranges over a seedable generator.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();

        public static float value => (float)rng.NextDouble();

        public static void InitState(int seed) => rng = new System.Random(seed);

        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);

        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
    }
}
