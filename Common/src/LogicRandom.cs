/*
 * Holds one seeded Random, so equal seeds replay the same sequence; Instance is null until Init.
 */
using System;

namespace Common
{
    public static class LogicRandom
    {
        public static Random Instance { get; private set; }

        public static void Init(int seed)
        {
            Instance = new Random(seed);
        }
    }
}
