/*
 * Returns a GameObject's existing component of a type, adding one only when none is found, in
 * generic and Type-based forms.
 */
using System;
using UnityEngine;

namespace AppCore.Common
{
    public static class GameObjectExtensions
    {
        public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component
        {
            var result = gameObject.GetComponent<T>();
            // A component is added only when GetComponent finds none, so repeated calls reuse the
            // same component.
            if (result == null)
            {
                result = gameObject.AddComponent<T>();
            }
            return result;
        }

        public static Component GetOrAddComponent(this GameObject gameObject, Type type)
        {
            var result = gameObject.GetComponent(type);
            if (result == null)
            {
                result = gameObject.AddComponent(type);
            }
            return result;
        }
    }
}
