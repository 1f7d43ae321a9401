using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the program does, on a save of its own: scene 0 through the player, a fixed seed, and what the
// stand-ins print kept in Out.
public class Game : IDisposable
{
	public readonly string dir;
	readonly StringWriter output = new StringWriter();
	/// <summary>
	/// The console is captured before it is redirected, so Dispose can put it back.
	/// </summary>
	readonly TextWriter console = Console.Out;

	// a fresh save starts past the tutorial (Tutorial = 9, Level 1) unless tutorial is -1
	public Game(string dir = null, int tutorial = 9, string platform = "Android")
	{
		bool fresh = dir == null;
		// Each fresh game gets its own temporary folder. Passing a folder reopens that save.
		this.dir = dir ?? Directory.CreateTempSubdirectory("game").FullName;
		// Environment variables and Console are process-wide, which is why the tests run one at a
		// time.
		Environment.SetEnvironmentVariable("UNITY_PREFS", Path.Combine(this.dir, "prefs.json"));
		Environment.SetEnvironmentVariable("UNITY_CLOUD", Path.Combine(this.dir, "cloud.json"));
		// A fixed seed makes every random roll repeat from run to run.
		Environment.SetEnvironmentVariable("UNITY_SEED", "1");
		Environment.SetEnvironmentVariable("UNITY_PLATFORM", platform);
		Console.SetOut(output);
		// a new start is a new process: no handler of an earlier run's objects is left on the static events
		var flags = BindingFlags.NonPublic | BindingFlags.Static;
		typeof(EncryptedPlayerPrefs).GetField("OnValueChanged", flags).SetValue(null, null);
		typeof(VoxelBusters.NativePlugins.CloudServices).GetField("KeyValueStoreDidInitialiseEvent", flags).SetValue(null, null);
		if (fresh && tutorial >= 0)
		{
			// a save past the tutorial has had its first start: level 1 is seeded with it
			EncryptedPlayerPrefs.SetInt("Tutorial", tutorial);
			EncryptedPlayerPrefs.SetInt("Level", 1);
		}
		Player.Register(0, Scene.Build);
		Player.LoadScene(0);
	}

	// what the game and the stand-ins printed since the last call
	public string Out()
	{
		var text = output.ToString();
		// Clearing the buffer makes each call return only what is new.
		output.GetStringBuilder().Clear();
		return text;
	}

	public static int Int(string key) { return EncryptedPlayerPrefs.GetInt(key); }

	public void Dispose()
	{
		Console.SetOut(console);
	}
}
