// Stands in for Unity's engine (UnityEngine): Time (fixed 1/60 s frames), Input (the back key) and SceneManager.
namespace UnityEngine
{
	public static class Time
	{
		internal const double step = 1.0 / 60;
		// scaled and unscaled seconds since the start, and the frame number
		internal static double now, real;
		internal static int frame;
		public static float time { get { return (float)now; } }
		public static float deltaTime { get { return (float)(step * timeScale); } }
		internal static float unscaledDeltaTime { get { return (float)step; } }
		public static float timeScale { get; set; } = 1;
	}

	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		// the frame in which the `back` command presses the Android back key (Escape)
		internal static int backFrame = -1;
		public static bool GetKeyUp(KeyCode key) { return key == KeyCode.Escape && backFrame == Time.frame; }
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>
	/// Additive replaces the scene here, whereas Unity keeps the old one.
	/// </summary>
	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager
	{
		// loads at the end of the frame, as Unity does
		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) { Player.pendingScene = sceneBuildIndex; }
	}
}
