// Stand-in for the Unity engine's Random: one shared generator; InitState seeds it (tests do, for repeatable runs).
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random _generator = new System.Random();

        public static void InitState(int seed)
        {
            _generator = new System.Random(seed);
        }

        // 0..1, both ends included.
        public static float value
        {
            get { return (float)(_generator.Next(0, 16777217) / 16777216.0); }
        }

        // Both ends included.
        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * value;
        }

        // max excluded; returns min when max <= min, as Unity does.
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (maxExclusive <= minInclusive)
            {
                return minInclusive;
            }
            return _generator.Next(minInclusive, maxExclusive);
        }
    }
}
