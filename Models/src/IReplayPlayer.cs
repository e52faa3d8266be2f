/*
 * Playback control for the recorded fight named by FightId: each ReplayRecord is delivered through
 * OnTick, and the playback speed multiple and current status are exposed so the caller can drive
 * and show playback.
 */
using System;

namespace Models
{
    public interface IReplayPlayer
    {
        event Action<ReplayRecord> OnTick;
        event Action<int> OnPlayMultipleChanged;
        event Action OnStop;

        long FightId { get; }
        int PlayMultiple { get; set; }
        ReplayPlayerStatus Status { get; }

        void Play();
        void Pause();
        void Stop();
        void IncSpeed();
        void DecSpeed();
    }
}
