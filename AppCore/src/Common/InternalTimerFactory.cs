using System;
using Common;

namespace AppCore.Common
{
    /// <summary>
    /// Maps a timer type to its implementation: one-shot kinds to the system timer, frame-driven kinds to the Unity timer.
    /// </summary>
    class InternalTimerFactory : ITimerFactory
    {
        public ITimer Create(TimerType type, string name = "", bool asyncTick = false)
        {
            switch(type)
            {
                case TimerType.System:
                case TimerType.OneShot:
                case TimerType.SingleShot:
                    return new SystemTimer(name, asyncTick);
                case TimerType.Unity:
                case TimerType.Coroutine:
                case TimerType.Loop:
                case TimerType.NormalTimer:
                case TimerType.AddUpdate:
                    return UnityTimer.Create(name, asyncTick);
                case TimerType.Logic:
                    // Logic timers ignore asyncTick and come from the shared manager.
                    return LogicTimerManager.Instance.AddTimer(name);
            }
            throw new NotImplementedException();
        }
    }
}
