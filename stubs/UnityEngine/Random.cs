// Stand-in for the Unity engine's Random: seeded pseudo-random numbers (a fixed seed on each scene load).
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random generator = new System.Random(12345);

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        // 0..1, both ends included.
        public static float value
        {
            get { return (float)(generator.Next(0, (1 << 24) + 1) / (double)(1 << 24)); }
        }

        // min..max, both ends included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        // min included, max excluded (min when they are equal).
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            return min < max ? generator.Next(min, max) : generator.Next(max + 1, min + 1);
        }
    }
}
