/*
 * Fixed-step logic clock in milliseconds: each AddInterval adds 33, so after 30 steps Now is 990
 * and NowSeconds is 0.99.
 */
namespace Common
{
    public static class LogicTime
    {
        public const long Interval = 33;
        public const float IntervalSeconds = 0.033f;

        public static long Now { get; private set; }
        public static float NowSeconds { get { return Now / 1000f;} }

        public static void AddInterval()
        {
            Now += Interval;
        }
    }
}
