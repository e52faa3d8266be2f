/*
 * Contract for a named timer that can be started, stopped or restarted, optionally with a new
 * interval. It exposes its begin, end, elapsed and remaining times and delivers OnTick callbacks.
 */
using System;

namespace Common
{
    /// <summary>
    /// Times are in milliseconds.
    /// </summary>
    public interface ITimer : IDisposable
    {
        string Name { get; }
        bool Active { get; set; }
        long Interval { get; set; }
        long BeginTime { get; }
        long EndTime { get; }
        long ElapsedTime { get; }
        long RemainingTime { get; }
        bool Immediately { get; set; }
        Action<ITimer> OnTick { get; set; }

        void Destroy();
        void Restart();
        void Restart(long interval);
        void Start();
        void Stop();
    }
}
