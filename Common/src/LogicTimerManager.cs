/*
 * Keeps active logic timers in a priority queue ordered by EndTime and fires the due ones on
 * Update.
 */
using Priority_Queue;

namespace Common
{
    public class LogicTimerManager : Singleton<LogicTimerManager>
    {
        readonly SimplePriorityQueue<LogicTimer, long> _activedTimers = new SimplePriorityQueue<LogicTimer, long>();

        public void Start()
        {
        }

        public void Stop()
        {
            // Empties the queue; since LogicTimer.Dispose does nothing, the timers are only taken
            // out of the queue.
            while (_activedTimers.Count > 0)
            {
                _activedTimers.Dequeue().Dispose();
            }
        }

        public LogicTimer AddTimer(string name)
        {
            return Singleton<ObjectPool>.Instance.Rent<LogicTimer, LogicTimerManager, string>(this, name);
        }

        public void Update()
        {
            // Fires each timer whose EndTime has passed, earliest first; a fired timer moves to
            // Now plus a positive Interval, so it fires at most once per Update.
            while (_activedTimers.Count > 0)
            {
                var timer = _activedTimers.First;

                if (LogicTime.Now < timer.EndTime)
                {
                    break;
                }

                _activedTimers.Dequeue();

                // Cleared before the tick, so a Stop or Restart made inside OnTick shows up as
                // true afterwards.
                timer.InactivedTick = false;
                timer.DoTick(true);

                if (!timer.InactivedTick && timer.Active)
                {
                    this.AddActivedTimer(timer);
                }
            }
        }

        internal void AddActivedTimer(LogicTimer timer)
        {
            _activedTimers.Enqueue(timer, timer.EndTime);
        }

        internal void RemoveActivedTimer(LogicTimer timer)
        {
            _activedTimers.TryRemove(timer);
        }
    }
}
