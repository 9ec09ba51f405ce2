// Stand-in for Unity's Resources: loads what the host registered under a path; missing art is a blank placeholder
// asset of the asked type, and a prefab nobody registered is null.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Registered = new Dictionary<string, Object>();
		static readonly Dictionary<(string, Type), Object> s_Placeholders = new Dictionary<(string, Type), Object>();

		internal static void ResetState()
		{
			s_Registered.Clear();
			s_Placeholders.Clear();
		}

		internal static void Register(string path, Object asset) => s_Registered[path] = asset;

		/// <summary>The registered asset, or null: without a type there is no placeholder to make.</summary>
		public static Object Load(string path) => s_Registered.TryGetValue(path, out Object asset) ? asset : null;

		public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

		static Object Load(string path, Type type)
		{
			if (s_Registered.TryGetValue(path, out Object asset))
			{
				Object fitting = Fit(asset, type);
				if (fitting != null) return fitting;
			}
			if (!s_Placeholders.TryGetValue((path, type), out Object blank))
			{
				blank = Placeholder(type);
				if (blank != null) blank.name = path.Substring(path.LastIndexOf('/') + 1);
				s_Placeholders[(path, type)] = blank;
			}
			return blank;
		}

		/// <summary>Every registered asset of the type in the folder and below it, by path.</summary>
		public static T[] LoadAll<T>(string path) where T : Object
		{
			string folder = path.TrimEnd('/') + "/";
			return s_Registered.Where(kv => kv.Key.StartsWith(folder, StringComparison.Ordinal)).OrderBy(kv => kv.Key, StringComparer.Ordinal)
				.Select(kv => Fit(kv.Value, typeof(T))).Where(o => o != null).Cast<T>().ToArray();
		}

		/// <summary>The asset as the asked type: itself, or for a prefab asked for by a component type, that component.</summary>
		static Object Fit(Object asset, Type type)
		{
			if (type.IsInstanceOfType(asset)) return asset;
			if (asset is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
			return null;
		}

		static Object Placeholder(Type type)
		{
			if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D();
			if (type == typeof(AudioClip)) return new AudioClip { m_Length = 1f };
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Object)) return null;
			return (Object)Activator.CreateInstance(type, true);
		}
	}
}
