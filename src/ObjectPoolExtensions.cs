/*
 * Extension methods that let any component prefab call the static ObjectPool directly.
 */
using UnityEngine;

public static class ObjectPoolExtensions
{
	public static void CreatePool<T>(this T prefab) where T : Component
	{
		ObjectPool.CreatePool<T> (prefab);
	}

	public static T Spawn<T>(this T prefab,Vector3 position,Quaternion rotation) where T : Component
	{
		return ObjectPool.Spawn<T> (prefab, position, rotation);
	}

	/// <summary>
	/// Shorter overloads fill in identity rotation and, for no arguments, the world origin.
	/// </summary>
	public static T Spawn<T>(this T prefab,Vector3 position) where T : Component
	{
		return ObjectPool.Spawn<T> (prefab, position, Quaternion.identity);
	}

	public static T Spawn<T>(this T prefab) where T : Component
	{
		return ObjectPool.Spawn<T> (prefab, Vector3.zero, Quaternion.identity);
	}

	public static void Recycle<T>(this T obj) where T : Component
	{
		ObjectPool.Recycle<T> (obj);
	}

	/// <summary>
	/// Takes no this, so it is called as a plain static method, not on the prefab.
	/// </summary>
	public static int Count<T>(T prefab) where T : Component
	{
		return ObjectPool.Count<T> (prefab);
	}
}
