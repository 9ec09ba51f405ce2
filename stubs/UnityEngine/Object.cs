// Stand-in for Unity's UnityEngine.Object: names, "fake null" for destroyed or unattached objects,
// Instantiate (tree clone with references re-pointed into the clone), Destroy at the end of the frame, and Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextId;
		internal readonly int m_Id = ++s_NextId;
		internal bool m_Destroyed;
		string m_Name = "";

		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		/// <summary>False once destroyed; a component also when it is not attached to a GameObject.</summary>
		internal virtual bool IsAlive => !m_Destroyed;

		static bool IsNull(Object o) => ReferenceEquals(o, null) || !o.IsAlive;

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public static implicit operator bool(Object o) => !IsNull(o);

		public override bool Equals(object other) => other is Object o ? this == o : (other == null && IsNull(this));

		public override int GetHashCode() => m_Id;

		public int GetInstanceID() => m_Id;

		public override string ToString() => IsNull(this) ? "null" : name + " (" + GetType().FullName + ")";

		// ---- destruction ----

		public static void Destroy(Object obj) => Destroy(obj, 0f);

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			Host.ScheduleDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj) => DestroyImmediate(obj, false);

		/// <summary>
		/// allowDestroyingAssets is ignored in this stub and any live object is destroyed at once,
		/// unlike Unity, which refuses to destroy an asset unless this flag is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			if (IsNull(obj)) return;
			Host.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go == null) return;
			go.transform.root.gameObject.m_DontDestroy = true;
		}

		// ---- lookup ----

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

		public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();

		public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in Host.LiveObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsAssignableFrom(typeof(GameObject))) { found.Add(go); continue; }
				foreach (Component c in go.m_Components)
				{
					if (!type.IsInstanceOfType(c)) continue;
					if (c is Behaviour b && !b.enabled) continue;
					found.Add(c);
				}
			}
			// The array is of the asked type, so `FindObjectsOfType(typeof(GameObject)) as GameObject[]` works.
			var result = (Object[])Array.CreateInstance(type, found.Count);
			found.CopyTo(result);
			return result;
		}

		// ---- instantiation ----

		public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null, null, false);

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
			=> (T)Clone(original, position, rotation, null, false);

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
			=> (T)Clone(original, position, rotation, parent, false);

		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, null, null, parent, false);

		public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object
			=> (T)Clone(original, null, null, parent, instantiateInWorldSpace);

		public static Object Instantiate(Object original) => Clone(original, null, null, null, false);

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, position, rotation, null, false);

		static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent, bool worldStays)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject sourceGo = original as GameObject ?? (original as Component)?.gameObject;
			if (sourceGo == null)
			{
				// an asset (material, texture, clip ...): a shallow copy with a fresh identity
				var asset = (Object)Cloner.NewLike(original);
				Cloner.CopyFields(original, asset, null);
				asset.name = original.name + "(Clone)";
				return asset;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = Cloner.CloneTree(sourceGo, map);
			copy.name = sourceGo.name + "(Clone)";
			Transform t = copy.transform;
			if (parent != null)
			{
				if (position.HasValue || worldStays)
				{
					t.SetParent(parent, true);
				}
				else
				{
					t.SetParent(parent, false);
				}
			}
			if (position.HasValue) t.position = position.Value;
			if (rotation.HasValue) t.rotation = rotation.Value;
			Host.Awaken(copy);
			return original is GameObject ? copy : (Object)map[original];
		}
	}

	/// <summary>The copy that Instantiate makes: the fields Unity serializes, references inside the tree re-pointed.</summary>
	static class Cloner
	{
		internal static object NewLike(object o) => System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(o.GetType());

		internal static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
		{
			var pairs = new List<(Component, Component)>();
			GameObject root = CopyShells(source, null, map, pairs);
			foreach (var (from, to) in pairs)
			{
				CopyFields(from, to, map);
			}
			return root;
		}

		static GameObject CopyShells(GameObject source, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
		{
			var go = new GameObject(source.name);
			map[source] = go;
			go.tag = source.tag;
			go.layer = source.layer;
			go.m_ActiveSelf = source.m_ActiveSelf;
			Transform st = source.transform, t = go.transform;
			map[st] = t;
			if (parent != null) t.SetParent(parent, false);
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			foreach (Component c in source.m_Components)
			{
				if (c is Transform) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				map[c] = copy;
				go.Attach(copy);
				pairs.Add((c, copy));
			}
			foreach (Transform child in st.m_Children.ToArray())
			{
				CopyShells(child.gameObject, t, map, pairs);
			}
			return go;
		}

		static IEnumerable<FieldInfo> FieldsOf(Type t)
		{
			for (; t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
					bool engine = t.Assembly == typeof(Object).Assembly;
					if (engine || f.IsPublic || f.GetCustomAttribute<SerializeField>() != null) yield return f;
				}
			}
		}

		static readonly object Skip = new object();

		internal static void CopyFields(object from, object to, Dictionary<object, object> map, int depth = 0)
		{
			foreach (FieldInfo f in FieldsOf(from.GetType()))
			{
				object v = CopyValue(f.GetValue(from), map, depth + 1);
				if (v != Skip) f.SetValue(to, v);
			}
		}

		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			// A null field value stays null in the copy here, unlike Unity's serializer, which
			// gives a serialized array or List field an empty collection and a [Serializable]
			// class field a new instance.
			if (v == null) return null;
			if (v is Object o)
			{
				return map != null && map.TryGetValue(o, out object mapped) ? mapped : o;
			}
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || depth > 10) return v;
			if (v is Delegate) return Skip;
			if (t.IsArray)
			{
				var src = (Array)v;
				Array arr = Array.CreateInstance(t.GetElementType(), src.Length);
				for (int i = 0; i < src.Length; i++)
				{
					object e = CopyValue(src.GetValue(i), map, depth + 1);
					if (e == Skip) return Skip;
					arr.SetValue(e, i);
				}
				return arr;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v)
				{
					object c = CopyValue(e, map, depth + 1);
					if (c == Skip) return Skip;
					list.Add(c);
				}
				return list;
			}
			if (t.IsValueType) return v;
			if (t.IsSerializable)
			{
				object copy = t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t) : NewLike(v);
				CopyFields(v, copy, map, depth);
				return copy;
			}
			return Skip;
		}
	}
}
