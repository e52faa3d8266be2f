/*
 * Singleton front for ResourceLoader.Instance that logs and returns null when a path is empty or
 * the asset is not found. Only the non-generic LoadResource caches: a successful load goes into a
 * static dictionary keyed by the raw path, so later calls skip the loader. The generic and
 * callback forms ask the loader on every call, and LoadResourceAsync runs its callback before it
 * returns.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ResourcePool
{
    public ResourcePool()
    {

    }

    public void GC()
    {

    }

    public void Clear()
    {
        this.GC();
    }

    

    static ResourcePool m_Instance;
    public static ResourcePool GetResourcePool()
    {
        if(m_Instance == null)
        {
            m_Instance = new ResourcePool();
        }

        return m_Instance;
    }

    static Dictionary<string, UnityEngine.Object> m_ObjectPool = new Dictionary<string, UnityEngine.Object>();
    public UnityEngine.Object LoadResource(string path, Type typeInfo)
    {
        if (string.IsNullOrEmpty(path))
        {
            return null;
        }
        // The cache key ignores typeInfo, so a later call for the same path with another type gets
        // the first object. Misses are not cached and are tried again on the next call.
        if(m_ObjectPool.ContainsKey(path))
        {
            return m_ObjectPool[path];
        }
        UnityEngine.Object ret = ResourceLoader.Instance.Load(path, typeInfo);
        if (ret == null)
        {
            Debug.LogError("Resource not find:" + path);
            return null;
        }
        m_ObjectPool.Add(path, ret);
        return ret;
    }

    public T LoadResource<T>(string path) where T : UnityEngine.Object
    {
        if (string.IsNullOrEmpty(path))
        {
            return null;
        }
        T ret = null;
        ret = ResourceLoader.Instance.Load<T>(path);
        if (ret == null)
        {
            Debug.LogError("Resource not find:" + path);
            return null;
        }
        return ret;
    }

    public void LoadResourceAsync<T>(string path, Action<T> onCompleted) where T : UnityEngine.Object
    {
        if (string.IsNullOrEmpty(path))
        {
            onCompleted?.Invoke(null);
            return;
        }

        T ret = ResourceLoader.Instance.Load<T>(path);
        if (ret != null)
        {
            if (onCompleted != null)
                onCompleted(ret);
        }
        else
        {
            Debug.LogError("Resource not find:" + path);
            onCompleted?.Invoke(null);
        }
    }
}
