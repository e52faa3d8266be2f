// Stand-in for the Unity engine's UnityEngine.Events (UnityAction, UnityEvent): runtime listeners, and the persistent calls a prefab wires.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> _calls = new List<Delegate>();
        // As in Unity: a persistent call names a target and its method (taking the event's value, or nothing),
        // is copied by Instantiate with the target re-pointed, and runs before the runtime listeners.
        internal readonly List<(Object target, MethodInfo method)> _persistent = new List<(Object, MethodInfo)>();

        public void RemoveAllListeners() => _calls.Clear();

        internal void InvokePersistent(object[] args)
        {
            foreach (var (target, method) in _persistent.ToArray())
                if (target != null) method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => _calls.Add(call);
        public void RemoveListener(UnityAction call) => _calls.Remove(call);
        public void Invoke()
        {
            InvokePersistent(null);
            foreach (UnityAction call in _calls.ToArray()) call();
        }
    }

    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => _calls.Add(call);
        public void RemoveListener(UnityAction<T0> call) => _calls.Remove(call);
        public void Invoke(T0 arg0)
        {
            InvokePersistent(new object[] { arg0 });
            foreach (UnityAction<T0> call in _calls.ToArray()) call(arg0);
        }
    }
}
