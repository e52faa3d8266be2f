/*
 * Runs logic coroutines cooperatively: each RunOnce advances every registered iterator by one
 * MoveNext, then destroys and removes those that have finished. RemoveCoroutine nulls the slots of
 * coroutines destroyed from outside, and the next pass compacts them, so the list never shifts
 * under the loop.
 */
using System.Collections;
using System.Collections.Generic;

namespace Common
{
    public class LogicCoroutineManager : Singleton<LogicCoroutineManager>
    {
        private readonly List<LogicCoroutine> _coroutines = new List<LogicCoroutine>();

        public void Start()
        {
        }

        public void Stop()
        {
            for (var i = _coroutines.Count - 1; i >= 0; --i)
            {
                var coroutine = _coroutines[i];

                if (coroutine != null)
                {
                    coroutine._manager = null;
                    coroutine.Destroy();
                }
            }

            _coroutines.Clear();
        }

        public void RunOnce()
        {
            var i = 0;

            // Count is read again on each pass, so a coroutine started during a step also runs in
            // the same pass.
            while (i < _coroutines.Count)
            {
                var coroutine = _coroutines[i];

                if (coroutine == null)
                {
                    _coroutines.RemoveAt(i);
                    continue;
                }

                if (!coroutine.States.MoveNext())
                {
                    // Unlinking before Destroy keeps DoBeforeDestroy from calling back into
                    // RemoveCoroutine while this loop removes the entry itself.
                    coroutine._manager = null;
                    coroutine.Destroy();
                    _coroutines.RemoveAt(i);
                    continue;
                }

                ++i;
            }
        }

        public ILogicCoroutine StartCoroutine(IEnumerator states)
        {
            var coroutine = LogicCoroutine.Create(this, states);

            _coroutines.Add(coroutine);

            return coroutine;
        }

        internal void RemoveCoroutine(LogicCoroutine coroutine)
        {
            var index = _coroutines.IndexOf(coroutine);

            if (index >= 0)
            {
                _coroutines[index] = null;
            }
        }
    }
}
