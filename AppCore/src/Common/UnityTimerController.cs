/*
 * A single persistent MonoBehaviour runs timer coroutines; each waits its interval, calls onTick
 * with true and repeats while onTick returns true.
 */
using System;
using System.Collections;
using UnityEngine;

namespace AppCore.Common
{
    public class UnityTimerController: MonoBehaviour
    {
        private static UnityTimerController _instance;
        public static UnityTimerController Instance
        {
            get
            {
                if (_instance==null)
                {
                    // Reuses a controller already in the scene, or adds one to a new GameObject,
                    // and keeps it across scene loads.
                    _instance = FindObjectOfType<UnityTimerController>() ?? new GameObject("TimerController").AddComponent<UnityTimerController>();
                    UnityEngine.Object.DontDestroyOnLoad(_instance);
                }

                return _instance;
            }
        }

        public Coroutine CreateTimer(double interval, Func<bool, bool> onTick)
        {
            return StartCoroutine(WaitForTimer(interval, onTick));
        }

        public void DestroyTimer(Coroutine timer)
        {
            StopCoroutine(timer);
        }

        private IEnumerator WaitForTimer(double interval, Func<bool, bool> onTick)
        {
            do
            {
                // Interval is in milliseconds of scaled game time, so 250 waits 0.25 seconds, and
                // the first call comes only after one full wait.
                yield return new WaitForSeconds((float)(interval/1000));
            } while (onTick(true));
        }
    }
}
