/*
 * Keeps a static pool of GameObjects keyed by resource name. Init must run first; before it, and
 * after Clear, Allocate returns null and Free does nothing. Allocate reuses a queued instance if
 * one survives. Otherwise it creates an empty named object when IsDefineName is set, or loads the
 * prefab once through ResourcePool and instantiates it. Every object it returns is inactive. Free
 * unparents and deactivates an object and queues it under its name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Profiling;
using Object = UnityEngine.Object;

public class GameObjectPool
{
	static Dictionary<string, ObjectItem> m_ObjectPool;

	public static bool Exist (string ResName)
	{
		if (m_ObjectPool == null)
			return false;

		return m_ObjectPool.ContainsKey (ResName) && m_ObjectPool [ResName].Objects.Count > 0;
	}

	/// <summary>
	/// ObjectItem is a struct, so a copy taken from the dictionary must be written back for an
	/// Origin change to stick.
	/// </summary>
	struct ObjectItem
	{
		public GameObject Origin;
		public Queue<GameObject> Objects;
	}

	public static GameObject Allocate (string ResName, bool IsDefineName = false)
	{
		if (m_ObjectPool == null)
			return null;

		if (string.IsNullOrEmpty (ResName))
			return null;

		ObjectItem objItem;
		if (!m_ObjectPool.TryGetValue (ResName, out objItem)) {
			objItem = new ObjectItem () { Objects = new Queue<GameObject> () };
			m_ObjectPool.Add (ResName, objItem);
		} else {
			if (objItem.Origin == null && !IsDefineName) {
				objItem.Objects.Clear ();
			}
		}

		// Queued objects destroyed while pooled read as null and are dropped.
		while (objItem.Objects.Count > 0) {
			GameObject obj = objItem.Objects.Dequeue ();
            
			if (obj != null)
				return obj;
		}

		if (IsDefineName)
		{
			GameObject go = new GameObject(ResName);
			Misc.SetActive(go, false);
			return go;
		}

		if (objItem.Origin == null) {
			objItem.Origin = (GameObject)ResourcePool.GetResourcePool ().LoadResource (ResName, typeof(GameObject));
			if (objItem.Origin == null) {
				Debug.LogError ("Res is null :" + ResName);
				return null;
			}
			// Writes the loaded prefab back, because objItem is a copy.
			m_ObjectPool [ResName] = objItem;
		}

		GameObject retGO = Object.Instantiate (objItem.Origin);
		if (retGO != null) {
			Misc.SetActive(retGO, false);//消失
			return retGO;
		}
		return null;
	}

	public static void GC ()
	{
	}

	public static void Free (string ResName, GameObject GO)
	{
		if (m_ObjectPool == null)
			return;

		if (GO == null) {
			Debug.LogError ("Free Resource GO is null :" + ResName);
			return;
		}

		GO.transform.SetParent (null);

		if (GO.activeSelf) {
            Misc.SetActive(GO, false);
		}

		// Only names the pool has already seen through Allocate are queued. Others are logged and
		// left in the scene, inactive and unparented.
		if (m_ObjectPool.ContainsKey (ResName)) {
			m_ObjectPool [ResName].Objects.Enqueue (GO);
		} else {
			Debug.LogError ("Queue is Null,But Call free,Res:" + ResName);
		}
	}

	public static void Init ()
	{
		m_ObjectPool = new Dictionary<string, ObjectItem> ();
	}

	static void DestroyObjects ()
	{
		foreach (var kv in m_ObjectPool) {
			ObjectItem objItem = kv.Value;
			while (objItem.Objects.Count > 0)
				Object.Destroy (objItem.Objects.Dequeue ().gameObject);
			objItem.Origin = null;
		}
	}

	public static void Clear ()
	{
		if (m_ObjectPool != null) {
			DestroyObjects ();
			m_ObjectPool.Clear ();
			// After Clear, Init must be called again before the pool is used.
			m_ObjectPool = null;
		}
	}
}
