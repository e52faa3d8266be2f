/*
 * Keeps one pool of GameObject instances per resource name, so instances are reused instead of
 * destroyed. Allocate and AllocateAsync take a free instance from that name's stack or clone a
 * template that is loaded once. InitGameObject then activates the instance, resets it and records
 * which name it came from. Free looks that name up, detaches and deactivates the object, and
 * pushes it back. AllocateAsync queues callers on a name whose IsCompleted flag is not yet set,
 * and the asynchronous load's callback serves them.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AppCore.Common
{
    public static class GameObjectPool
    {
        /// <summary>
        /// Per-name pool state: the template to clone, the returned instances, whether an
        /// asynchronous load has finished, and the callbacks waiting on it.
        /// </summary>
        private class Context
        {
            public GameObject Original { get; set; }
            public Stack<GameObject> FreeObjects { get; private set; }
            public bool IsCompleted { get; set; }
            public System.Action<Context> OnCompleted { get; set; }

            public Context()
            {
                FreeObjects = new Stack<GameObject>();
            }
        }

        /// <summary>
        /// Maps a resource name to its pool; an entry is added on the first request for a name and
        /// is never removed here.
        /// </summary>
        private static readonly Dictionary<string, Context> _contexts = new Dictionary<string, Context>();
        /// <summary>
        /// Maps each instance handed out to the name it was allocated under; Free refuses objects
        /// that are not found here.
        /// </summary>
        private static readonly Dictionary<GameObject, string> _usedObjects = new Dictionary<GameObject, string>();

        public static GameObject Allocate(string resName, Transform parent = null, bool isResource = true)
        {
            GameObject result = null;
            if (string.IsNullOrEmpty(resName))
            {
                Debug.LogWarning("Allocate resource game object's name is null or empty");
                return null;
            }

            if (!_contexts.TryGetValue(resName, out var context))
            {
                context = new Context();
                _contexts.Add(resName, context);
            }

            // A returned instance is reused before any clone is made; with no parent given it
            // stays at the root, where Free left it.
            if (context.FreeObjects.Count > 0)
            {
                result = context.FreeObjects.Pop();
                if (parent != null)
                {
                    result.transform.SetParent(parent);
                }
            }
            else
            {
                if (context.Original == null)
                {
                    if (isResource) {
                        context.Original = ResourcePool.LoadResource(resName, typeof(GameObject)) as GameObject;
                        if (context.Original == null)
                        {
                            Debug.LogWarning("Resource load is null: " + resName);
                            // A failed load creates nothing, returns null and leaves the context
                            // without a template.
                            return result;
                        }
                    } else {
                        // With isResource false the template is a new empty GameObject named
                        // resName, so every clone is empty as well.
                        context.Original = new GameObject(resName);
                    }
                }

                result = Object.Instantiate(context.Original, parent);
            }

            InitGameObject(resName, result);

            return result;
        }

        public static void AllocateAsync(string resName, Transform parent, bool isResource, System.Action<GameObject> completed)
        {
            if (string.IsNullOrEmpty(resName))
            {
                Debug.LogWarning("Allocate resource game object's name is null or empty");
                completed?.Invoke(null);
                return;
            }

            // A known name is served at once if IsCompleted is set; otherwise the request waits on
            // OnCompleted.
            if (_contexts.TryGetValue(resName, out var context))
            {
                if (context.IsCompleted)
                {
                    GameObject result = null;
                    if (context.FreeObjects.Count > 0)
                    {
                        result = context.FreeObjects.Pop();
                        if (parent != null)
                        {
                            result.transform.SetParent(parent);
                        }
                    }
                    else if (context.Original != null)
                    {
                        result = Object.Instantiate(context.Original, parent);
                    }

                    // Result stays null when nothing is free and the load produced no template,
                    // and the caller is still told, with null.
                    if (result != null)
                    {
                        InitGameObject(resName, result);
                    }
                    completed?.Invoke(result);
                    return;
                }

                // A waiting request clones the template rather than taking from the free stack,
                // and keeps its own parent and callback.
                context.OnCompleted += (Context sender) =>
                {
                    if (sender.Original == null)
                    {
                        completed?.Invoke(null);
                        return;
                    }
                    var go = Object.Instantiate(sender.Original, parent);
                    InitGameObject(resName, go);
                    completed?.Invoke(go);
                };

                return;
            }

            context = new Context();
            context.OnCompleted += (Context sender) =>
            {
                if (sender.Original == null)
                {
                    completed?.Invoke(null);
                    return;
                }
                var go = Object.Instantiate(sender.Original, parent);
                InitGameObject(resName, go);
                completed?.Invoke(go);
            };
            _contexts.Add(resName, context);

            // The template is stored even when null, the context is marked complete, and every
            // queued request runs once. The list is then cleared, so later requests take the
            // completed branch.
            AsyncResourcePool.LoadResource(resName, typeof(GameObject), (Object obj) =>
            {
                var go = obj as GameObject;
                if (go == null)
                {
                    Debug.LogWarning("Resource load is null: " + resName);
                }
                context.Original = go; 
                context.IsCompleted = true;
                context.OnCompleted?.Invoke(context);
                context.OnCompleted = null;
            });
        }

        public static void Free(GameObject gameObject)
        {
            if (gameObject == null)
            {
                Debug.LogWarning("Free resource game object is null");
                return;
            }

            if (!_usedObjects.TryGetValue(gameObject, out var name))
            {
                Debug.LogWarning("Free resource game object is not allocated");
                return;
            }

            // If the name has no pool, the object stays recorded as in use and is not pooled.
            if (!_contexts.TryGetValue(name, out var context))
            {
                Debug.LogWarning("Free resource game object's name is not found: " + name);
                return;
            }

            if (_usedObjects.Remove(gameObject))
            {
                var autoFree = gameObject.GetComponent<AutoFreeResource>();
                if (autoFree != null)
                {
                    autoFree.Destroy();
                }

                // Detaching first makes the object a root, which DontDestroyOnLoad requires; that
                // keeps the pooled object alive when the scene that used it unloads.
                gameObject.transform.SetParent(null);
                gameObject.SetActive(false);
                Object.DontDestroyOnLoad(gameObject);

                context.FreeObjects.Push(gameObject);
            }
        }

        /// <summary>
        /// Activates the instance, places it at the world origin with no rotation, records it as in
        /// use and calls Init on any AutoFreeResource; Dictionary.Add throws if the object is
        /// already recorded.
        /// </summary>
        private static void InitGameObject(string resName, GameObject gameObject)
        {
            gameObject.SetActive(true);
            gameObject.transform.position = Vector3.zero;
            gameObject.transform.rotation = Quaternion.identity;
            _usedObjects.Add(gameObject, resName);

            var autoFree = gameObject.GetComponent<AutoFreeResource>();
            if (autoFree != null)
            {
                autoFree.Init();
            }
        }
    }
}
