// Stand-in for UnityEngine.Random: seedable static random numbers.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random rng = new System.Random();

        /// <summary>
        /// Seeds System.Random, so a given seed yields other numbers than Unity's generator does.
        /// </summary>
        public static void InitState(int seed)
        {
            rng = new System.Random(seed);
        }

        public static float value
        {
            get { return rng.Next(0x1000001) / (float)0x1000000; }
        }

        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        public static int Range(int min, int max)
        {
            // When max is below min this stub returns min, where Unity returns a number between
            // the two.
            return min < max ? rng.Next(min, max) : min;
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 v;
                do
                {
                    v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                }
                while (v.sqrMagnitude > 1f);
                return v;
            }
        }
    }
}
