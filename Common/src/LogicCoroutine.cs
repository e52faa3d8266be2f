/*
 * Pooled handle for an iterator that LogicCoroutineManager advances once per RunOnce. Create rents
 * an instance and binds it to a manager and its states; DoDestroy clears both. DoBeforeDestroy
 * asks a manager that is still linked to null its slot, while the manager unlinks the coroutine
 * first when it destroys the coroutine itself.
 */
using System.Collections;

namespace Common
{
    [Poolable]
    public class LogicCoroutine : ILogicCoroutine
    {
        public IEnumerator States { get; private set; }
        internal LogicCoroutineManager _manager;

        public static LogicCoroutine Create(LogicCoroutineManager manager, IEnumerator states)
        {
            return Singleton<ObjectPool>.Instance.Rent<LogicCoroutine, LogicCoroutineManager, IEnumerator>(manager, states);
        }

        [PoolableInit]
        public void DoInit(LogicCoroutineManager manager, IEnumerator states)
        {
            _manager = manager;
            this.States = states;
        }

        [PoolableDestroy]
        public void DoDestroy()
        {
            _manager = null;
            this.States = null;
        }

        [PoolableBeforeDestroy]
        public void DoBeforeDestroy()
        {
            _manager?.RemoveCoroutine(this);
        }

        public void Destroy()
        {
            Singleton<ObjectPool>.Instance.Return(this);
        }
    }
}
