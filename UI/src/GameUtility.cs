/*
 * Provides instantiate wrappers and For extension methods over IList that do nothing when the list
 * or the callback is null.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using System.Collections.Generic;

public static class GameUtility
{
    public static T Instantiate<T>(T obj) where T : Object
    {
        return Object.Instantiate(obj);
    }
    
    /// <summary>
    /// Returns null when obj is not a GameObject. Instantiating a Component clones that component,
    /// and the as-cast of the clone fails.
    /// </summary>
    public static T InstantiateGetCom<T>(Object obj) where T :Component
    {
        GameObject newObj = Object.Instantiate(obj) as GameObject;
        if (newObj != null)
        {
            return newObj.GetComponent<T>();
        }

        return null;
    }

	/// <summary>
	/// The two bool-returning delegates let the callback stop the loop early by returning false.
	/// </summary>
	public delegate bool OnListFor<T>(int i, T item);
	public delegate bool OnListFor2<T>(T item);
	public static void For<T>(this IList<T> list, OnListFor<T> action)
	{
		if (action == null || list == null)
			return;

		for (int i = 0; i < list.Count; ++i)
		{
			if (!action(i, list[i]))
				return;
		}
	}
	
	public static void For<T>(this IList<T> list, OnListFor2<T> action)
	{
		if (action == null || list == null)
			return;
		for (int i = 0; i < list.Count; ++i)
		{
			if (!action(list[i]))
				return;
		}
	}

	/// <summary>
	/// This overload visits every item, with no early exit.
	/// </summary>
	public static void For<T>(this IList<T> list, Action<T> action)
	{
		if (action == null || list == null)
			return;
		for (int i = 0; i < list.Count; ++i)
		{
			action(list[i]);
		}
	}
}
