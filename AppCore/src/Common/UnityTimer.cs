/*
 * A pooled, repeating timer driven by a coroutine from UnityTimerController. Setting Active to
 * true starts the coroutine and records the current interval window in milliseconds of game time;
 * setting it to false stops the coroutine. Each tick resets that window and delivers OnTick,
 * either directly or posted through MessageLooper. Instances are rented from the ObjectPool
 * singleton by Create and returned by Destroy.
 */
using System;
using Common;
using UnityEngine;

namespace AppCore.Common
{
    [Poolable]
    class UnityTimer : ITimer, IDisposable
    {
        /// <summary>
        /// When true, OnTick runs inside the coroutine tick; when false, it is posted to
        /// MessageLooper and runs when that looper does.
        /// </summary>
        private bool _asyncTick = false;
        private bool _active = false;
        private Coroutine _timer = null;

        public string Name { get; private set; }

        public bool Active
        {
            get => this._active;
            set
            {
                // Assigning the current value again does nothing, which is why Restart goes
                // through false first.
                if (this._active != value)
                {
                    this._active = value;
                    if (this._active)
                    {
                        if (this._timer == null)
                        {
                            this._timer = UnityTimerController.Instance.CreateTimer(this.Interval, this.DoTick);
                            // Times are Time.time seconds in milliseconds: an Interval of 500
                            // started at Time.time 2.0 gives BeginTime 2000 and EndTime 2500.
                            this.BeginTime = (long)(Time.time * 1000);
                            this.EndTime = this.BeginTime + this.Interval;

                            if (this.Immediately)
                            {
                                // Passing false fires one tick at once without moving the window
                                // that was just set.
                                this.DoTick(false);
                            }
                        }
                    }
                    else
                    {
                        if (this._timer != null)
                        {
                            UnityTimerController.Instance.DestroyTimer(this._timer);
                            this._timer = null;
                        }
                    }
                }
            }
        }

        public long Interval { get;set; }
        public long BeginTime { get; private set; }
        public long EndTime { get; private set; }
        /// <summary>
        /// Milliseconds since BeginTime, or 0 while inactive; at Time.time 2.3 in the window above
        /// it is 300, and RemainingTime is 200.
        /// </summary>
        public long ElapsedTime
        {
            get
            {
                if (Active)
                {
                    var now = (long)(Time.time * 1000);
                    if (now > BeginTime)
                    {
                        return now - BeginTime;
                    }
                }
                return 0;
            }
        }

        public long RemainingTime
        {
            get
            {
                if (Active)
                {
                    var now = (long)(Time.time * 1000);
                    if (EndTime > now)
                    {
                        return EndTime - now;
                    }
                }
                return 0;
            }
        }

        public bool Immediately { get; set; }
        public Action<ITimer> OnTick { get; set; }

        public static UnityTimer Create(string name, bool asyncTick)
        {
            return Singleton<ObjectPool>.Instance.Rent<UnityTimer, string, bool>(name, asyncTick);
        }

        [PoolableInit]
        public void DoInit(string name, bool asyncTick)
        {
            this.Name = name;
            this._asyncTick = asyncTick;

            // Setting Active to false first stops any coroutine left from an earlier use before
            // the settings are reset.
            this.Active = false;
            this.Immediately = false;
            this.Interval = 0;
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

        public void Dispose()
        {
        }

        public void Restart()
        {
            this.Active = false;
            this.Active = true;
        }

        /// <summary>
        /// The interval is changed while stopped because the coroutine takes its value only when it
        /// is created.
        /// </summary>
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

        /// <summary>
        /// The coroutine calls this with true after each wait; the returned Active decides whether
        /// it waits again.
        /// </summary>
        private bool DoTick(bool evaluateTime)
        {
            if (evaluateTime)
            {
                this.BeginTime = (long)(Time.time * 1000);
                this.EndTime = this.BeginTime + this.Interval;
            }
            
            if (this._asyncTick)
            {
                if (this.Active && this.OnTick != null)
                {
                    this.OnTick(this);
                }
            }
            else
            {
                Singleton<MessageLooper>.Instance.Post(() =>
                {
                    // Active is checked again when the posted action runs, so a tick posted before
                    // Stop is dropped.
                    if (this.Active && this.OnTick != null)
                    {
                        this.OnTick(this);
                    }
                });
            }
            
            return this.Active;
        }
    }
}
