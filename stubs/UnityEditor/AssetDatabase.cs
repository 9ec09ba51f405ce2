// Stand-in for the Unity editor's AssetDatabase: asset paths ("Assets/...") are relative to the working directory, the
// project folder as in the editor, and each asset is kept there as a file holding its public fields (JSON), which
// LoadAssetAtPath reads back into a new instance.
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

namespace UnityEditor
{
	public static class AssetDatabase
	{
		static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

		/// <summary>The asset's own public fields (not the engine's).</summary>
		static FieldInfo[] Fields(System.Type type)
		{
			return System.Array.FindAll(type.GetFields(BindingFlags.Public | BindingFlags.Instance), f => f.DeclaringType.Assembly != typeof(Object).Assembly);
		}

		/// <summary>Writes the asset at the path (its folder must exist); the asset takes the file's name.</summary>
		public static void CreateAsset(Object asset, string path)
		{
			if (!Directory.Exists(Path.GetDirectoryName(path))) throw new DirectoryNotFoundException("no folder for " + path);
			asset.name = Path.GetFileNameWithoutExtension(path);
			var fields = new JsonObject();
			foreach (FieldInfo f in Fields(asset.GetType())) fields[f.Name] = JsonSerializer.SerializeToNode(f.GetValue(asset), f.FieldType, Options);
			File.WriteAllText(path, new JsonObject { ["type"] = asset.GetType().Name, ["fields"] = fields }.ToJsonString(Options));
		}

		/// <summary>The asset at the path, or null when there is none.</summary>
		public static T LoadAssetAtPath<T>(string path) where T : Object
		{
			if (!File.Exists(path)) return null;
			JsonNode fields = JsonNode.Parse(File.ReadAllText(path))["fields"];
			var asset = (T)System.Activator.CreateInstance(typeof(T), true);
			asset.name = Path.GetFileNameWithoutExtension(path);
			foreach (FieldInfo f in Fields(typeof(T)))
			{
				if (fields[f.Name] != null) f.SetValue(asset, fields[f.Name].Deserialize(f.FieldType, Options));
			}
			return asset;
		}

		/// <summary>Removes the asset's file; false when there was none.</summary>
		public static bool DeleteAsset(string path)
		{
			if (!File.Exists(path)) return false;
			File.Delete(path);
			return true;
		}
	}
}
