using System;

namespace Common
{
    /// <summary>
    /// Thread-safe random numbers over the shared generator.
    /// </summary>
    public class SafeRandom
    {
        public static SafeRandom Instance { get; } = new SafeRandom();

        public int Next(int min, int maxExclusive)
        {
            return Random.Shared.Next(min, maxExclusive);
        }

        public float Next(float min, float max)
        {
            return Random.Shared.Next(min, max);
        }
    }

    public static class RandomFloatExtensions
    {
        /// <summary>
        /// A float in [min, max).
        /// </summary>
        public static float Next(this Random random, float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }
    }
}
