using System;
using Common;

namespace AppCore.Common
{
    /// <summary>
    /// Maps a timer type to its implementation; any other value throws NotImplementedException.
    /// </summary>
    class InternalTimerFactory : ITimerFactory
    {
        public ITimer Create(TimerType type, string name = "", bool asyncTick = false)
        {
            switch(type)
            {
                case TimerType.System:
                    return new SystemTimer(name, asyncTick);
                case TimerType.Unity:
                    return UnityTimer.Create(name, asyncTick);
                case TimerType.Logic:
                    // Logic timers ignore asyncTick and come from the shared manager.
                    return LogicTimerManager.Instance.AddTimer(name);
            }
            throw new NotImplementedException();
        }
    }
}
