/*
 * Keeps one stack of idle instances per runtime type. For each type it also caches the methods
 * carrying each pool attribute, found by a single reflection scan. One lock guards both maps,
 * while hooks and construction run outside it. The init method is chosen again on every Rent by
 * matching the argument count and runtime types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Common
{
    /// <summary>
    /// Pool of [Poolable] objects. Rent reuses a returned instance or creates one, then calls the
    /// [PoolableInit] method taking the rent arguments and the [PoolableAfterInit] methods; Return
    /// calls the [PoolableBeforeDestroy] and [PoolableDestroy] methods and keeps the instance.
    /// </summary>
    public class ObjectPool : Singleton<ObjectPool>
    {
        private readonly Dictionary<Type, Stack<object>> _items = new Dictionary<Type, Stack<object>>();
        private readonly Dictionary<Type, PoolableMethods> _methods = new Dictionary<Type, PoolableMethods>();
        private readonly object _lock = new object();

        public T Rent<T, A1, A2>(A1 arg1, A2 arg2) where T : class
        {
            // Boxes both arguments into an object array for the untyped Rent.
            return (T)this.Rent(typeof(T), arg1, arg2);
        }

        public void Return(object item)
        {
            // Throws InvalidOperationException for a type not marked [Poolable], before any hook
            // runs.
            var methods = this.GetMethods(item.GetType());

            Invoke(methods.BeforeDestroy, item, null);
            Invoke(methods.Destroy, item, null);

            lock (_lock)
            {
                // Instances are keyed by runtime type, so a subclass returned through a base
                // reference goes back onto its own stack.
                if (!_items.TryGetValue(item.GetType(), out var stack))
                {
                    stack = new Stack<object>();
                    _items.Add(item.GetType(), stack);
                }
                stack.Push(item);
            }
        }

        internal object Rent(Type type, params object[] args)
        {
            var methods = this.GetMethods(type);
            // 选参数个数与类型都匹配的初始化方法
            var init = methods.Init.FirstOrDefault(m =>
            {
                var ps = m.GetParameters();
                // A null argument matches any parameter; any other argument must be an instance of
                // the parameter type. Example: Entity.DoInit(TDefine, ulong) matches a define and
                // a boxed ulong 5, but would not match a boxed int 5.
                return ps.Length == args.Length && ps.Select((p, i) => args[i] == null || p.ParameterType.IsInstanceOfType(args[i])).All(ok => ok);
            });

            if (init == null)
            {
                throw new InvalidOperationException($"{type.Name} has no [PoolableInit] method for {args.Length} arguments.");
            }

            object item = null;

            lock (_lock)
            {
                if (_items.TryGetValue(type, out var stack) && stack.Count > 0)
                {
                    item = stack.Pop();
                }
            }

            // The true flag allows a non-public parameterless constructor to be used.
            item = item ?? Activator.CreateInstance(type, true);

            // DoNotWrapExceptions lets an exception from the method surface as itself instead of
            // inside a TargetInvocationException.
            init.Invoke(item, BindingFlags.DoNotWrapExceptions, null, args, null);
            Invoke(methods.AfterInit, item, null);

            return item;
        }

        private PoolableMethods GetMethods(Type type)
        {
            lock (_lock)
            {
                if (!_methods.TryGetValue(type, out var methods))
                {
                    // The check asks for inherited attributes too, so a [Poolable] mark on a base
                    // class is looked for.
                    if (!type.IsDefined(typeof(PoolableAttribute), true))
                    {
                        throw new InvalidOperationException($"{type.Name} is not [Poolable].");
                    }

                    // This call does not return private methods declared on base classes, so a
                    // hook must be public, protected or internal to be found from a subclass.
                    var all = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    Func<Type, MethodInfo[]> marked = attr => all.Where(m => m.IsDefined(attr, true)).ToArray();

                    methods = new PoolableMethods
                    {
                        Init = marked(typeof(PoolableInitAttribute)),
                        AfterInit = marked(typeof(PoolableAfterInitAttribute)),
                        BeforeDestroy = marked(typeof(PoolableBeforeDestroyAttribute)),
                        Destroy = marked(typeof(PoolableDestroyAttribute)),
                    };
                    _methods.Add(type, methods);
                }

                return methods;
            }
        }

        private static void Invoke(MethodInfo[] methods, object item, object[] args)
        {
            foreach (var method in methods)
            {
                // The AfterInit, BeforeDestroy and Destroy hooks are given no arguments, so they
                // must take no parameters.
                method.Invoke(item, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }

        private class PoolableMethods
        {
            public MethodInfo[] Init;
            public MethodInfo[] AfterInit;
            public MethodInfo[] BeforeDestroy;
            public MethodInfo[] Destroy;
        }
    }
}
