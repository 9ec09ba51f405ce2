using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses instances of prefabs. Spawn hands out a recycled (inactive) instance of the prefab, or instantiates a new
/// one, placed and activated; Recycle deactivates an instance and keeps it for the next Spawn of its prefab. Pools
/// are per prefab GameObject, so any component of a spawned object can be recycled.
/// </summary>
public static class ObjectPool
{
	// Free instances per prefab, and the prefab each instance was spawned from.
	static Dictionary<GameObject, List<GameObject>> Pools = new Dictionary<GameObject, List<GameObject>>();
	static Dictionary<GameObject, GameObject> Spawned = new Dictionary<GameObject, GameObject>();

	public static void CreatePool<T>(T prefab) where T : Component
	{
		PoolOf(prefab.gameObject);
	}

	/// <summary>
	/// Placed where the prefab itself is.
	/// </summary>
	public static T Spawn<T>(T prefab) where T : Component
	{
		return Spawn<T>(prefab, prefab.transform.position, prefab.transform.rotation);
	}

	public static T Spawn<T>(T prefab, Vector3 position) where T : Component
	{
		return Spawn<T>(prefab, position, prefab.transform.rotation);
	}

	/// <summary>
	/// A prefab without a pool gets one here.
	/// </summary>
	public static T Spawn<T>(T prefab, Vector3 position, Quaternion rotation) where T : Component
	{
		GameObject Fab = prefab.gameObject;
		List<GameObject> Free = PoolOf(Fab);
		GameObject Obj = null;
		// Instances destroyed meanwhile (a scene change) are dropped.
		while (Obj == null && Free.Count > 0)
		{
			Obj = Free[Free.Count - 1];
			Free.RemoveAt(Free.Count - 1);
		}
		if (Obj == null)
		{
			Obj = Object.Instantiate(Fab, position, rotation);
			Spawned[Obj] = Fab;
		}
		Obj.transform.position = position;
		Obj.transform.rotation = rotation;
		Obj.SetActive(true);
		return (T)Obj.GetComponent(prefab.GetType());
	}

	/// <summary>
	/// An object not spawned from a pool is destroyed instead.
	/// </summary>
	public static void Recycle<T>(T obj) where T : Component
	{
		GameObject Obj = obj.gameObject;
		GameObject Fab;
		if (!Spawned.TryGetValue(Obj, out Fab))
		{
			Object.Destroy(Obj);
			return;
		}
		Obj.SetActive(false);
		List<GameObject> Free = PoolOf(Fab);
		if (!Free.Contains(Obj))
		{
			Free.Add(Obj);
		}
	}

	/// <summary>
	/// The number of free (recycled) instances of the prefab.
	/// </summary>
	public static int Count<T>(T prefab) where T : Component
	{
		List<GameObject> Free;
		if (!Pools.TryGetValue(prefab.gameObject, out Free))
		{
			return 0;
		}
		Free.RemoveAll(o => o == null);
		return Free.Count;
	}

	static List<GameObject> PoolOf(GameObject Fab)
	{
		List<GameObject> Free;
		if (!Pools.TryGetValue(Fab, out Free))
		{
			Free = new List<GameObject>();
			Pools[Fab] = Free;
		}
		return Free;
	}
}
