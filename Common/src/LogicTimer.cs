/*
 * Pooled countdown timer driven by LogicTimerManager and the fixed-step LogicTime clock. Turning
 * Active on stamps BeginTime and EndTime and queues the timer with its manager; turning it off
 * removes it from the queue. When the manager finds EndTime reached, it restarts the period from
 * the current time and calls OnTick. InactivedTick tells the manager whether the timer was stopped
 * or restarted during its own tick, so the timer is not queued twice.
 */
using Priority_Queue;
using System;

namespace Common
{
    [Poolable]
    public class LogicTimer : ITimer
    {
        private LogicTimerManager _manager;
        private bool _active;

        public string Name { get; private set; }

        public bool Active
        {
            get
            {
                return _active;
            }

            set
            {
                if (_active != value)
                {
                    _active = value;

                    if (_active)
                    {
                        if (this.Interval <= 0)
                        {
                            // A positive Interval keeps each new EndTime ahead of Now; otherwise
                            // the manager's update loop could never get past this timer.
                            throw new InvalidOperationException("Logic timer's interval is invalid.");
                        }

                        this.BeginTime = LogicTime.Now;
                        this.EndTime = this.BeginTime + this.Interval;
                        _manager.AddActivedTimer(this);

                        if (this.Immediately)
                        {
                            // With Immediately set, OnTick runs once at start; passing false keeps
                            // the times just stamped.
                            this.DoTick(false);
                        }

                    }
                    else
                    {
                        // Tells LogicTimerManager.Update that the timer left the active state, so
                        // it must not be queued again after the current tick.
                        this.InactivedTick = true;
                        _manager.RemoveActivedTimer(this);
                    }
                }
            }
        }

        public long Interval { get;  set; }
        public long BeginTime { get; private set; }
        public long EndTime { get; private set; }

        /// <summary>
        /// With Interval 100 started at Now 330, EndTime is 430; at Now 396 ElapsedTime is 66 and
        /// RemainingTime is 34, and both are 0 once inactive.
        /// </summary>
        public long ElapsedTime
        {
            get
            {
                if (this.Active)
                {
                    var now = LogicTime.Now;

                    if (now > this.BeginTime)
                    {
                        return now - this.BeginTime;
                    }
                }

                return 0;
            }
        }

        public long RemainingTime
        {
            get
            {
                if (this.Active)
                {
                    var now = LogicTime.Now;

                    if (this.EndTime > now)
                    {
                        return this.EndTime - now;
                    }
                }

                return 0;
            }
        }

        public bool Immediately { get; set; }
        internal bool InactivedTick { get; set; }

        public Action<ITimer> OnTick { get; set; }

        [PoolableInit]
        public void DoInit(LogicTimerManager manager, string name)
        {
            _manager = manager;
            this.Name = name;
            this.Active = false;
            this.Immediately = false;
            this.Interval = 0L;
            this.InactivedTick = false;
            this.OnTick = null;
        }

        [PoolableDestroy]
        public void DoDestroy()
        {
            this.Active = false;
            this.OnTick = null;
        }

        public void Destroy()
        {
            Singleton<ObjectPool>.Instance.Return(this);
        }

        public void Restart()
        {
            // Toggling Active stamps the times again from the current Now. Inside OnTick, the
            // false step sets InactivedTick, so the manager leaves requeueing to the true step.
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
        }

        internal void DoTick(bool evaluateTime )
        {
            if (evaluateTime)
            {
                // The next period starts from the current Now, not from the old EndTime: with
                // Interval 100 and EndTime 430, an update at 462 moves EndTime to 562.
                this.BeginTime = LogicTime.Now;
                this.EndTime = this.BeginTime + this.Interval;
            }

            if (this.Active && (this.OnTick != null))
            {
                this.OnTick(this);
            }
        }
    }
}
