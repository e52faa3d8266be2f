/*
 * Loads a Unity asset by path, with the asset type given either as a generic argument or as a
 * runtime Type.
 */
using System;
using UnityEngine;

namespace AppCore.Common
{
    public interface IResourceLoader
    {
        T Load<T>(string assetPath) where T : UnityEngine.Object;

        UnityEngine.Object Load(string assetPath, Type typeInfo);
    }
}
