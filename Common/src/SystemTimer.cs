/*
 * Wraps System.Threading.Timer behind ITimer, with Active as the single switch that Start, Stop,
 * Restart and Destroy all go through. Each change of Active bumps a generation counter, and the
 * timer callback carries the generation it was created with, so Tick ignores callbacks left over
 * from an earlier run. BeginTime and EndTime are reset on start and on every accepted tick.
 * ElapsedTime and RemainingTime are measured from those two times in milliseconds.
 */
using System;
using System.Threading;

namespace Common
{
    /// <summary>
    /// Timer on the system clock. Ticks run on a pool thread when asyncTick is set, otherwise they
    /// are posted to the MessageLooper.
    /// </summary>
    public class SystemTimer : ITimer
    {
        private readonly bool _asyncTick;
        private Timer _timer;
        private int _generation;

        public SystemTimer(string name, bool asyncTick)
        {
            this.Name = name;
            _asyncTick = asyncTick;
        }

        public string Name { get; private set; }

        public bool Active
        {
            get
            {
                return _timer != null;
            }
            set
            {
                if (this.Active != value)
                {
                    // A tick already queued by an earlier period sees another generation and is
                    // dropped.
                    var generation = ++_generation;

                    if (value)
                    {
                        // A zero or negative Interval throws here, before any timer is created, so
                        // the timer stays inactive.
                        if (this.Interval <= 0)
                        {
                            throw new InvalidOperationException("System timer's interval is invalid.");
                        }

                        this.BeginTime = UnixTimestamp.NowInMilliseconds;
                        this.EndTime = this.BeginTime + this.Interval;
                        // Due time and period are both Interval, so the first callback comes one
                        // Interval after start; with Interval 500, ticks arrive near 500, 1000 and
                        // 1500 ms.
                        _timer = new Timer(state => this.Post(generation), null, this.Interval, this.Interval);

                        if (this.Immediately)
                        {
                            // The immediate tick runs synchronously on the caller's thread, not
                            // through Post, and does not reset BeginTime.
                            this.OnTick?.Invoke(this);
                        }
                    }
                    else
                    {
                        // A callback already under way can still reach Tick after this, where the
                        // generation and Active checks drop it.
                        _timer.Dispose();
                        _timer = null;
                    }
                }
            }
        }

        public long Interval { get; set; }
        public long BeginTime { get; private set; }
        public long EndTime { get; private set; }
        /// <summary>
        /// Both values are clamped at zero so they never go negative, and both read 0 while
        /// inactive.
        /// </summary>
        public long ElapsedTime => this.Active ? Math.Max(0, UnixTimestamp.NowInMilliseconds - this.BeginTime) : 0;
        public long RemainingTime => this.Active ? Math.Max(0, this.EndTime - UnixTimestamp.NowInMilliseconds) : 0;
        public bool Immediately { get; set; }
        public Action<ITimer> OnTick { get; set; }

        public void Destroy()
        {
            this.Active = false;
            this.OnTick = null;
        }

        public void Restart()
        {
            // Switching to false and then true disposes the old timer and creates a new one, so
            // the full interval starts over.
            this.Active = false;
            this.Active = true;
        }

        public void Restart(long interval)
        {
            this.Active = false;
            this.Interval = interval;
            this.Active = true;
        }

        public void Start()
        {
            this.Active = true;
        }

        public void Stop()
        {
            this.Active = false;
        }

        public void Dispose()
        {
            this.Destroy();
        }

        private void Post(int generation)
        {
            if (_asyncTick)
            {
                this.Tick(generation);
            }
            else
            {
                // Without asyncTick, the tick is queued on the MessageLooper, so OnTick runs on
                // whatever thread pumps that looper.
                Singleton<MessageLooper>.Instance.Post(() => this.Tick(generation));
            }
        }

        private void Tick(int generation)
        {
            // Active is checked again because the timer may have been stopped after this tick was
            // queued.
            if (generation == _generation && this.Active)
            {
                this.BeginTime = UnixTimestamp.NowInMilliseconds;
                this.EndTime = this.BeginTime + this.Interval;
                this.OnTick?.Invoke(this);
            }
        }
    }
}
