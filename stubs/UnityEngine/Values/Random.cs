// Stand-in of the Unity engine (UnityEngine.Random): seeded pseudo-random numbers backed by System.Random.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random rng = new System.Random();

        public static void InitState(int seed)
        {
            // Equal seeds give other numbers than in Unity, whose Random uses an xorshift
            // generator rather than System.Random.
            rng = new System.Random(seed);
        }

        public static float value => (float)(rng.Next(0, 16777217) / 16777216.0);

        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive > maxExclusive)
            {
                (minInclusive, maxExclusive) = (maxExclusive, minInclusive);
            }
            if (minInclusive == maxExclusive)
            {
                return minInclusive;
            }
            return rng.Next(minInclusive, maxExclusive);
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * value;
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (p.sqrMagnitude <= 1f)
                    {
                        return p;
                    }
                }
            }
        }
    }
}
