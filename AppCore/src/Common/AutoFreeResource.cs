/*
 * Returns a pooled GameObject to GameObjectPool after a delay or when a fight is about to end,
 * whichever comes first, then raises onFree. Init subscribes to FightManager and starts a loop
 * timer. Free tears both down through Destroy before pooling, so it runs at most once per Init.
 */
using System;
using Common;
using UnityEngine;
using UnityEngine.Events;

namespace AppCore.Common
{
    /// <summary>
    /// 挂载到 Resource 实例，等X秒释放，或等战斗结束释放
    /// </summary>
    public class AutoFreeResource : MonoBehaviour
    {
        [Serializable]
        public class OnFree : UnityEvent<AutoFreeResource>
        {
            public OnFree()
            {
            }
        }

        public float WaitSeconds = 1f;
        public bool FreeOnFightStop = true;
        public OnFree onFree;

        private ITimer _timer;

        public void Init()
        {
            Singleton<FightManager>.Instance.OnBeforeNotifyQuitFight += BeforeNotifyQuitFight;

            _timer = TimerFactory.Instance.Create(TimerType.Loop, "AutoFreeResource.Timer", false);
            // Converts seconds to milliseconds: a WaitSeconds of 1.5 gives an interval of 1500.
            _timer.Interval = (long)(WaitSeconds * 1000);
            _timer.OnTick += TimerTick;
            _timer.Active = true;
        }

        public void Destroy()
        {
            Singleton<FightManager>.Instance.OnBeforeNotifyQuitFight -= BeforeNotifyQuitFight;
            if (_timer != null)
            {
                _timer.Active = false;
                _timer.OnTick -= TimerTick;
                _timer.Destroy();
                _timer = null;
            }
        }

        private void TimerTick(ITimer sender)
        {
            Free();
        }

        private void Free()
        {
            // A null timer means Free or Destroy already ran, so a second trigger does nothing.
            if (_timer != null)
            {
                // Unhooked before pooling so a reused instance gets no stale tick or fight-quit
                // call.
                Destroy();
                if (gameObject != null)
                {
                    GameObjectPool.Free(gameObject);
                    onFree.Invoke(this);
                }
            }
        }

        private void BeforeNotifyQuitFight(FightManager sender)
        {
            if (FreeOnFightStop)
            {
                Free();
            }
        }

    }
}
