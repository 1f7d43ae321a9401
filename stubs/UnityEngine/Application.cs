// Stands in for Unity's engine (UnityEngine): Application, SystemInfo, Screen, Debug and LayerMask, answering from the
// device settings (environment variables UNITY_PLATFORM, UNITY_NETWORK, UNITY_LANGUAGE, UNITY_DEVICE_MODEL, UNITY_SCREEN).
using System;
using System.Globalization;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, IPhonePlayer = 8, Android = 11 }

	public enum NetworkReachability { NotReachable = 0, ReachableViaLocalAreaNetwork = 2 }

	public enum SystemLanguage
	{
		English = 10, French = 14, German = 15, Japanese = 22, Korean = 23, Portuguese = 28, Russian = 30, Spanish = 34,
		Turkish = 37, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42
	}

	public static class Application
	{
		static string Setting(string name, string unset)
		{
			string v = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(v) ? unset : v;
		}

		static T Parse<T>(string name, T unset, T unknown) where T : struct
		{
			string v = Setting(name, null);
			T t;
			return v == null ? unset : Enum.TryParse(v, true, out t) && Enum.IsDefined(typeof(T), t) ? t : unknown;
		}

		public static RuntimePlatform platform { get { return Parse("UNITY_PLATFORM", RuntimePlatform.Android, RuntimePlatform.Android); } }
		public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
		public static SystemLanguage systemLanguage { get { return Parse("UNITY_LANGUAGE", SystemLanguage.English, SystemLanguage.Unknown); } }
		public static NetworkReachability internetReachability
		{
			// Any value other than "none" counts as local network; the stub never reports carrier
			// data the way Unity can.
			get { return Setting("UNITY_NETWORK", "wifi").ToLowerInvariant() == "none" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; }
		}

		/// <summary>
		/// This only prints the address, unlike Unity, which opens it.
		/// </summary>
		public static void OpenURL(string url) { Player.Print("open url " + url); }
		public static void Quit() { Player.Quit(); }

		internal static string DeviceModel { get { return Setting("UNITY_DEVICE_MODEL", "n/a"); } }

		// UNITY_SCREEN is WIDTHxHEIGHT
		internal static int ScreenSize(int part)
		{
			string[] wh = Setting("UNITY_SCREEN", "1920x1080").ToLowerInvariant().Split('x');
			return int.Parse(wh[part].Trim(), CultureInfo.InvariantCulture);
		}
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return Application.DeviceModel; } }
	}

	public static class Screen
	{
		public static int width { get { return Application.ScreenSize(0); } }
		public static int height { get { return Application.ScreenSize(1); } }
	}

	public static class Debug
	{
		public static void Log(object message) { Player.Print(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Log("warning: " + message); }
		public static void LogError(object message) { Log("error: " + message); }
	}

	public static class LayerMask
	{
		static readonly string[] builtin = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		/// <summary>
		/// Only the built-in layer names are known here, unlike Unity, which also finds layers
		/// named in the project settings.
		/// </summary>
		public static int NameToLayer(string layerName) { return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(builtin, layerName); }
	}
}
