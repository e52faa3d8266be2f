/*
 * Plays back fight replay records one per timer tick, in sequence order. Play builds a new timer
 * and starts from the first record when stopped, or reactivates the existing timer when paused.
 * Each tick raises OnTick with the next record, and Tick calls Stop after the last one, which
 * destroys the timer and raises OnStop. The interval is 500 ms divided by PlayMultiple.
 */
using System;
using System.Collections.Generic;
using Common;
using Models;

namespace AppCore.Controllers
{
    /// <summary>
    /// 对战录像播放器：按序号依次播放录像记录，每个计时间隔播放一条
    /// </summary>
    public class FightReplayPlayer : IReplayPlayer
    {
        // 1倍速时每条记录的间隔(毫秒)
        private const long TickInterval = 500;
        private const int MaxPlayMultiple = 8;

        public event Action<ReplayRecord> OnTick;
        public event Action<int> OnPlayMultipleChanged;
        public event Action OnStop;

        private readonly List<ReplayRecord> _records;
        private int _index;
        private int _playMultiple = 1;
        private ITimer _timer;

        public long FightId { get; private set; }

        public ReplayPlayerStatus Status { get; private set; }

        /// <summary>
        /// 播放倍速(1 ~ MaxPlayMultiple)
        /// </summary>
        public int PlayMultiple
        {
            get { return _playMultiple; }
            set
            {
                // Out-of-range requests are clamped. For example, DecSpeed at 1 asks for 0 and
                // gets 1, so nothing changes and no event fires.
                value = Math.Clamp(value, 1, MaxPlayMultiple);
                if (_playMultiple != value)
                {
                    _playMultiple = value;
                    if (Status == ReplayPlayerStatus.Playing)
                    {
                        // Integer division: at 8x the interval is 500 / 8 = 62 ms.
                        _timer.Restart(TickInterval / _playMultiple);
                    }
                    OnPlayMultipleChanged?.Invoke(_playMultiple);
                }
            }
        }

        public FightReplayPlayer(long fightId, List<ReplayRecord> records)
        {
            FightId = fightId;
            _records = records;
            // Sorts the caller's list in place, so the caller sees the new order too.
            _records.Sort((a, b) => a.Sequence.CompareTo(b.Sequence));
        }

        /// <summary>
        /// 停止状态下从头播放，暂停状态下继续播放
        /// </summary>
        public void Play()
        {
            if (Status == ReplayPlayerStatus.Playing)
            {
                return;
            }
            if (Status == ReplayPlayerStatus.Stoped)
            {
                _index = 0;
                _timer = TimerFactory.Instance.Create(TimerType.Unity, "FightReplayPlayer");
                _timer.OnTick = Tick;
            }
            Status = ReplayPlayerStatus.Playing;
            // Set on resume as well, because a speed change while paused does not touch the timer.
            _timer.Interval = TickInterval / _playMultiple;
            _timer.Active = true;
        }

        public void Pause()
        {
            if (Status == ReplayPlayerStatus.Playing)
            {
                Status = ReplayPlayerStatus.Paused;
                _timer.Active = false;
            }
        }

        public void Stop()
        {
            if (Status != ReplayPlayerStatus.Stoped)
            {
                Status = ReplayPlayerStatus.Stoped;
                _timer.Destroy();
                _timer = null;
                OnStop?.Invoke();
            }
        }

        public void IncSpeed()
        {
            PlayMultiple = _playMultiple * 2;
        }

        public void DecSpeed()
        {
            PlayMultiple = _playMultiple / 2;
        }

        private void Tick(ITimer timer)
        {
            // With an empty list the first tick raises nothing and the player stops at once.
            if (_index < _records.Count)
            {
                OnTick?.Invoke(_records[_index++]);
            }
            // 放完最后一条即停止
            if (_index >= _records.Count && Status == ReplayPlayerStatus.Playing)
            {
                Stop();
            }
        }
    }
}
