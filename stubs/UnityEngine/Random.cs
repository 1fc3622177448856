// Stand-in for UnityEngine.Random (Unity engine is not available here).
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random s_random = new System.Random();

        // Seeds the draws that follow.
        public static void InitState(int seed)
        {
            // The same seed gives a different sequence here than in Unity.
            s_random = new System.Random(seed);
        }

        // Max exclusive; a max not above min gives min.
        public static int Range(int minInclusive, int maxExclusive)
        {
            return maxExclusive <= minInclusive ? minInclusive : s_random.Next(minInclusive, maxExclusive);
        }

        // Max inclusive.
        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * value;
        }

        // 0 to 1, both inclusive.
        public static float value
        {
            get { return (float)(s_random.Next(0, 16777217) / 16777216.0); }
        }
    }
}
