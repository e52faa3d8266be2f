/*
 * Collects the ReplayRecords of one fight and passes the saved bytes to a Save callback.
 */
using System;

namespace Models
{
    public interface IReplayRecorder
    {
        void StartRun(long fightId);
        void Record(ref ReplayRecord record);
        void Save(Action<long, byte[], DateTime, DateTime> doSave);
    }
}
