// Stands in for VoxelBusters Native Plugins: the cloud key-value store, kept in the UNITY_CLOUD file.
using System;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
	public class CloudServices
	{
		public static event Action<bool> KeyValueStoreDidInitialiseEvent;

		public void Initialise()
		{
			bool online = Application.internetReachability != NetworkReachability.NotReachable;
			Player.Print(online ? "cloud: initialised, " + Keys().Count + " keys" : "cloud: offline");
			Player.Post(() =>
			{
				if (KeyValueStoreDidInitialiseEvent != null)
					KeyValueStoreDidInitialiseEvent(online);
			});
		}

		public void Synchronise()
		{
			Player.Print("cloud: synchronised, " + Keys().Count + " keys");
		}

		public bool HasKey(string _key)
		{
			return Keys().ContainsKey(_key);
		}

		public string GetString(string _key)
		{
			JsonValue value = Keys()[_key] as JsonValue;
			return value != null && value.TryGetValue(out string text) ? text : null;
		}

		public long GetLong(string _key)
		{
			JsonValue value = Keys()[_key] as JsonValue;
			return value != null && value.TryGetValue(out long number) ? number : 0;
		}

		public void SetString(string _key, string _value)
		{
			Set(_key, JsonValue.Create(_value));
		}

		public void SetLong(string _key, long _value)
		{
			Set(_key, JsonValue.Create(_value));
		}

		public void RemoveAllKeys()
		{
			JsonObject root = CloudFile.Load();
			root["keys"] = new JsonObject();
			CloudFile.Save(root);
			Player.Print("cloud: all keys removed");
		}

		static JsonObject Keys()
		{
			return CloudFile.Section(CloudFile.Load(), "keys");
		}

		static void Set(string key, JsonNode value)
		{
			JsonObject root = CloudFile.Load();
			JsonObject keys = CloudFile.Section(root, "keys");
			if (JsonNode.DeepEquals(keys[key], value))
				return;
			keys[key] = value;
			CloudFile.Save(root);
		}
	}

	// The cloud file: the key-value store ("keys") and the game services' player, achievements and leaderboards.
	static class CloudFile
	{
		static string FilePath()
		{
			string path = Environment.GetEnvironmentVariable("UNITY_CLOUD");
			if (string.IsNullOrEmpty(path))
				path = Path.Combine(Environment.GetEnvironmentVariable("HOME") ?? "", ".config", "Program", "cloud.json");
			return path;
		}

		// the file as last read or written, kept while the file stays unchanged (the game saves every key on each change)
		static string cachedPath;
		static DateTime cachedTime;
		static JsonObject cached;

		internal static JsonObject Load()
		{
			string path = Path.GetFullPath(FilePath());
			if (!File.Exists(path))
				return new JsonObject();
			if (path != cachedPath || File.GetLastWriteTimeUtc(path) != cachedTime)
			{
				cached = JsonNode.Parse(File.ReadAllText(path)).AsObject();
				cachedPath = path;
				cachedTime = File.GetLastWriteTimeUtc(path);
			}
			return cached;
		}

		internal static JsonObject Section(JsonObject root, string name)
		{
			JsonObject section = root[name] as JsonObject;
			if (section == null)
			{
				section = new JsonObject();
				root[name] = section;
			}
			return section;
		}

		internal static void Save(JsonObject root)
		{
			string path = Path.GetFullPath(FilePath());
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, root.ToJsonString(new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
			cached = root;
			cachedPath = path;
			cachedTime = File.GetLastWriteTimeUtc(path);
		}
	}
}
