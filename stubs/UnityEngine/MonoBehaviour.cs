// Stand-in for the Unity engine's MonoBehaviour: messages by reflection, coroutines, Invoke by name, yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    // Messages (Awake, Start, Update, ...) are found by name on the derived class; none is declared here.
    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken, _started, _on;

        // Brings the messages in line with the current state: Awake once the object is first active,
        // then OnEnable/OnDisable as enabled and active change. Coroutines stop while inactive.
        internal void Refresh()
        {
            if (_destroyed) return;
            bool active = _go.activeInHierarchy;
            if (!active) StopAllCoroutines();
            else if (!_awoken)
            {
                _awoken = true;
                EngineLoop.Send(this, "Awake");
                if (_destroyed) return;
            }
            bool on = _enabled && _go.activeInHierarchy;
            if (on == _on) return;
            _on = on;
            EngineLoop.Send(this, on ? "OnEnable" : "OnDisable");
        }

        internal override void DestroyNow()
        {
            if (_destroyed) return;
            if (_on)
            {
                _on = false;
                EngineLoop.Send(this, "OnDisable");
            }
            if (_awoken) EngineLoop.Send(this, "OnDestroy");
            StopAllCoroutines();
            CancelInvoke();
            EngineLoop.Behaviours.Remove(this);
            base.DestroyNow();
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!_go.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{name}' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            EngineLoop.Routines.Add(c);
            c.Advance();
            return c;
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine._done = true; }
        public void StopAllCoroutines() { foreach (var c in EngineLoop.Routines) if (ReferenceEquals(c._owner, this)) c._done = true; }

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            if (EngineLoop.Find(GetType(), methodName, 0) == null)
            {
                Debug.LogError($"Trying to Invoke method: {GetType().Name}.{methodName} couldn't be called.");
                return;
            }
            EngineLoop.Invokes.Add(new EngineLoop.Invocation { owner = this, name = methodName, due = Time.time + time, rate = repeatRate });
        }
        public void CancelInvoke() => EngineLoop.Invokes.RemoveAll(i => ReferenceEquals(i.owner, this));
        public void CancelInvoke(string methodName) => EngineLoop.Invokes.RemoveAll(i => ReferenceEquals(i.owner, this) && i.name == methodName);
        public bool IsInvoking(string methodName) => EngineLoop.Invokes.Exists(i => ReferenceEquals(i.owner, this) && i.name == methodName);
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float _seconds;
        public WaitForSeconds(float seconds) { _seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>
    /// Unity's CustomYieldInstruction implements IEnumerator, with MoveNext returning keepWaiting,
    /// but this stub's does not; Coroutine.Advance waits on it through its own case, so code that
    /// enumerates one directly will not compile against this stub.
    /// </summary>
    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float _until;
        public WaitForSecondsRealtime(float time) { _until = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting => Time.realtimeSinceStartup < _until;
    }

    public class AsyncOperation : YieldInstruction
    {
        Action<AsyncOperation> _completed;

        public bool isDone { get; private set; }
        public float progress { get; internal set; }
        /// <summary>
        /// Nothing in this class reads the flag, so setting it false does not hold Complete back,
        /// unlike Unity, where false keeps a scene load at progress 0.9 with isDone false until it
        /// is set back to true.
        /// </summary>
        public bool allowSceneActivation { get; set; } = true;
        // As in Unity, a handler added after completion runs at once.
        public event Action<AsyncOperation> completed
        {
            add { if (isDone) value?.Invoke(this); else _completed += value; }
            remove { _completed -= value; }
        }

        internal void Complete()
        {
            if (isDone) return;
            progress = 1;
            isDone = true;
            var handlers = _completed;
            _completed = null;
            handlers?.Invoke(this);
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour _owner;
        readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        internal Func<bool> _wait;
        internal bool _eof, _done;
        internal int _frame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _stack.Push(routine);
        }

        // Runs the routine (nested enumerators inline) up to its next yield and records what it waits for.
        internal void Advance()
        {
            _wait = null;
            _eof = false;
            _frame = Time.frameCount;
            while (!_done && _stack.Count > 0)
            {
                var top = _stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    break;
                }
                if (!more)
                {
                    _stack.Pop();
                    continue;
                }
                switch (top.Current)
                {
                    case IEnumerator nested:
                        _stack.Push(nested);
                        continue;
                    case WaitForSeconds w:
                        var until = Time.time + w._seconds;
                        _wait = () => Time.time >= until;
                        return;
                    case CustomYieldInstruction c:
                        _wait = () => !c.keepWaiting;
                        return;
                    case WaitForEndOfFrame _:
                        _eof = true;
                        return;
                    case Coroutine c:
                        _wait = () => c._done;
                        return;
                    case AsyncOperation a:
                        _wait = () => a.isDone;
                        return;
                    default:
                        return;
                }
            }
            _done = true;
        }
    }
}
