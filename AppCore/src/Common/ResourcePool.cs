/*
 * Caches loaded objects by path, so each path is loaded through the ResourceLoader singleton only
 * once; a null or empty path returns null without loading.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AppCore.Common
{
    public static class ResourcePool
    {
        private static readonly Dictionary<string, Object> _objects = new Dictionary<string, Object>();

        public static Object LoadResource(string path, System.Type type)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            // A null load result is cached too, so that path keeps returning null.
            if (!_objects.TryGetValue(path, out var obj))
            {
                obj = global::Common.Singleton<ResourceLoader>.Instance.Load(path, type);
                _objects.Add(path, obj);
            }

            return obj;
        }
    }
}
