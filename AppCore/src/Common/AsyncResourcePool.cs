/*
 * Loads Unity Resources assets asynchronously and caches each result by path for the rest of the
 * process, so repeated requests for one path share one load. A per-path Context holds the asset, a
 * completion flag and the callbacks queued during loading, and the LoadAsync completion handler
 * fills it and drains the queue.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AppCore.Common
{
    public static class AsyncResourcePool
    {
        private class Context
        {
            public UnityEngine.Object Resource { get; set; }
            public bool IsCompleted { get; set; }
            public Action<Context> OnCompleted { get; set; }
        }

        /// <summary>
        /// Keyed by path alone, so the type argument only affects the first request for a path.
        /// </summary>
        private static readonly Dictionary<string, Context> _contexts = new Dictionary<string, Context>();

        public static void LoadResource(string path, Type type, Action<UnityEngine.Object> completed)
        {
            UnityEngine.Object res = null;
            if (string.IsNullOrEmpty(path))
            {
                // An empty or null path still calls back, with null.
                completed?.Invoke(res);
                return;
            }

            if (_contexts.TryGetValue(path, out Context context))
            {
                if (context.IsCompleted)
                {
                    res = context.Resource;
                    completed?.Invoke(res);
                    return;
                }
                // The load is still in flight, so this caller is queued to be called when it
                // finishes.
                context.OnCompleted += (ctx) =>
                {
                    completed?.Invoke(ctx.Resource);
                };
            }
            else
            {
                context = new Context();
                context.OnCompleted += (ctx) =>
                {
                    completed?.Invoke(ctx.Resource);
                };
                _contexts.Add(path, context);
                
                var result = Resources.LoadAsync(path, type);
                result.completed += ao =>
                {
                    context.Resource = result.asset;
                    context.IsCompleted = true;
                    context.OnCompleted?.Invoke(context);
                    // Cleared after draining so queued closures are released; later callers take
                    // the IsCompleted branch instead.
                    context.OnCompleted = null;
                };
            }
        }
    }
}
