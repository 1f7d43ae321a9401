// Stands in for Unity's engine (UnityEngine): PlayerPrefs, kept in the JSON file named by UNITY_PREFS
// (default $HOME/.config/Program/prefs.json) and written on every change.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static string path;
		static Dictionary<string, object> values;

		// the file named by UNITY_PREFS now; loaded again when that name changes
		static Dictionary<string, object> Values
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("UNITY_PREFS");
				if (string.IsNullOrEmpty(p))
					p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "Program", "prefs.json");
				if (values == null || p != path) { path = p; values = Load(p); }
				return values;
			}
		}

		// the file holds {"int": {key: n}, "float": {key: f}, "string": {key: s}}
		static Dictionary<string, object> Load(string p)
		{
			var d = new Dictionary<string, object>();
			if (!File.Exists(p)) return d;
			using (var doc = JsonDocument.Parse(File.ReadAllText(p)))
				foreach (var section in doc.RootElement.EnumerateObject())
					foreach (var e in section.Value.EnumerateObject())
						d[e.Name] = section.Name == "int" ? e.Value.GetInt32() : section.Name == "float" ? e.Value.GetSingle() : (object)e.Value.GetString();
			return d;
		}

		public static void Save()
		{
			var v = Values;
			var file = new Dictionary<string, Dictionary<string, object>> {
				{ "int", new Dictionary<string, object>() }, { "float", new Dictionary<string, object>() }, { "string", new Dictionary<string, object>() } };
			foreach (var e in v)
				file[e.Value is int ? "int" : e.Value is float ? "float" : "string"][e.Key] = e.Value;
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
			File.WriteAllText(path, JsonSerializer.Serialize(file, new JsonSerializerOptions { WriteIndented = true }));
		}

		/// <summary>
		/// Unity keeps PlayerPrefs changes in memory until Save or quitting. This stub rewrites the
		/// whole file on every Set.
		/// </summary>
		static void Set(string key, object value) { Values[key] = value; Save(); }
		static T Get<T>(string key, T defaultValue) { object v; return Values.TryGetValue(key, out v) && v is T t ? t : defaultValue; }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
	}
}
