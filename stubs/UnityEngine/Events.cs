// Stand-in for the Unity engine's UnityEngine.Events (UnityAction, UnityEvent) with runtime listeners only.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> _calls = new List<Delegate>();

        public void RemoveAllListeners() => _calls.Clear();
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => _calls.Add(call);
        public void RemoveListener(UnityAction call) => _calls.Remove(call);
        public void Invoke()
        {
            foreach (UnityAction call in _calls.ToArray()) call();
        }
    }

    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => _calls.Add(call);
        public void RemoveListener(UnityAction<T0> call) => _calls.Remove(call);
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in _calls.ToArray()) call(arg0);
        }
    }
}
