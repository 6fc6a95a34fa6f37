// Stand-in for UnityEngine.Random: a pseudo-random generator that Random.seed restarts.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random _random = new System.Random();
        private static int _seed;

        public static int seed
        {
            get { return _seed; }
            set
            {
                _seed = value;
                _random = new System.Random(value);
            }
        }

        /// <summary>
        /// A float in [0, 1].
        /// </summary>
        public static float value
        {
            get { return (float)_random.NextDouble(); }
        }

        /// <summary>
        /// An int in [min, max), or min when max is not above it.
        /// </summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : _random.Next(min, max);
        }

        /// <summary>
        /// A float in [min, max].
        /// </summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }
    }
}
