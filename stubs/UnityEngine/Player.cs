// Stands in for the device's touch screen and screen: runs the frame loop of the stand-in engine and takes typed
// commands (wait, tap, hold, drag, swipe, back, type, press, send, show) in place of fingers, printing what a screen
// shows.
//
// For the other stand-ins: GameObject.live lists every object of the loaded scene (Transform.roots its roots);
// Player.sceneVersion changes on each scene load (e.g. to cache Camera.main); Player.Print(line) prints;
// Player.Post(action) runs an action on the next frame; Player.Quit() ends the run (Application.Quit);
// Player.LogException(e) prints an exception as Unity's console does; gameObject.Send(method, args) calls a message
// method on the scripts of an object (animation events); Time.unscaledDeltaTime is the unscaled frame time (1/60 s).
// A stand-in component that needs every frame derives from MonoBehaviour and has an Update method (private is fine):
// only MonoBehaviours get messages (Awake, OnEnable, Update, ...).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Player
	{
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static readonly FrameScheduler scheduler = new FrameScheduler();
		static readonly LoopContext context = new LoopContext();
		static int loaded = -1;
		static bool quitting;
		internal static bool building;
		internal static int sceneVersion;
		internal static int pendingScene = -1;

		// the run has ended (end of input or the game quit)
		public static bool Ended { get; private set; }

		internal static void Print(string line) { Console.Out.WriteLine(line); }
		internal static void Post(Action action) { scheduler.Post(action); }
		internal static void Quit() { quitting = true; }

		/// <summary>
		/// Prints one frame, the first outside the core library, while Unity's console logs the
		/// whole stack trace.
		/// </summary>
		internal static void LogException(Exception e)
		{
			System.Reflection.MethodBase m = null;
			foreach (var f in new System.Diagnostics.StackTrace(e).GetFrames())
				if ((m = f.GetMethod())?.DeclaringType?.Assembly != typeof(object).Assembly) break;
			Print(e.GetType().Name + ": " + e.Message + (m == null ? "" : " (at " + m.DeclaringType?.Name + "." + m.Name + ")"));
		}

		public static void Register(int sceneIndex, Action build) { scenes[sceneIndex] = build; }

		// starts the app afresh with that scene: the clock, the back key, touch listeners and queued work start anew
		public static void LoadScene(int sceneIndex)
		{
			Ended = quitting = false;
			pendingScene = -1;
			Time.now = Time.real = Time.frame = 0;
			Time.timeScale = 1;
			Input.backFrame = -1;
			EasyTouch.Reset();
			Random.Reseed();
			scheduler.Clear();
			OnLoop(() => Load(sceneIndex));
		}

		// reads commands up to the end of input or until the game quits (loading scene 0 if none is loaded)
		public static void Run(TextReader input)
		{
			if (loaded < 0) LoadScene(0);
			string line;
			while (!Ended && (line = input.ReadLine()) != null) Command(line);
			if (!Ended) OnLoop(Shutdown);
		}

		public static void Wait(float seconds)
		{
			for (int i = Frames(seconds); i > 0 && !Ended; i--) Frame(null);
		}

		public static void Tap(string target)
		{
			var g = Target(target);
			if (g != null && Tappable(g)) Touch(g, WorldToScreen(g.transform.position), WorldToScreen(g.transform.position), 1);
		}

		public static void Tap(float x, float y) { Drag(x, y, x, y, 0); }

		public static void Hold(string target, float seconds)
		{
			var g = Target(target);
			if (g != null && Tappable(g)) Touch(g, WorldToScreen(g.transform.position), WorldToScreen(g.transform.position), Frames(seconds));
		}

		public static void Drag(float x1, float y1, float x2, float y2, float seconds)
		{
			var g = PickAt(new Vector2(x1, y1));
			if (g == null) Print("nothing to touch at " + x1.ToString(CultureInfo.InvariantCulture) + " " + y1.ToString(CultureInfo.InvariantCulture));
			Touch(g, WorldToScreen(new Vector3(x1, y1, 0)), WorldToScreen(new Vector3(x2, y2, 0)), Frames(seconds));
		}

		public static void Swipe(string direction)
		{
			if (!Enum.TryParse(direction, true, out EasyTouch.SwipeDirection d) || int.TryParse(direction, out _))
			{
				Print("swipe left, right, up or down");
				return;
			}
			var g = new Gesture { swipe = d, position = new Vector2(Screen.width / 2f, Screen.height / 2f) };
			Frame(() => EasyTouch.Raise(EasyTouch.Kind.SwipeEnd, g));
		}

		public static void Back()
		{
			Input.backFrame = Time.frame + 1;
			Frame(null);
		}

		public static void Type(string target, string text)
		{
			var g = Target(target);
			if (g == null) return;
			var field = g.GetComponent<UI.InputField>();
			if (field == null) { Print(target + " has no InputField"); return; }
			if (!field.interactable || !g.activeInHierarchy) { Print("can't type into " + target + ": it is not interactable"); return; }
			Frame(() => field.text = text);
		}

		public static void Press(string button)
		{
			string answer = null;
			Frame(() => answer = VoxelBusters.NativePlugins.UI.Press(button));
			if (answer != null) Print(answer);
		}

		// calls a method by name on the target's scripts, as GameObject.SendMessage does (a developer's button)
		public static void Send(string target, string method)
		{
			var g = Target(target);
			if (g == null) return;
			if (!g.components.Exists(c => c is MonoBehaviour && MonoBehaviour.Find(c.GetType(), method) != null)) { Print(target + " has no method " + method); return; }
			Frame(() => g.Send(method));
		}

		// the active objects under the target (all roots when null), one a line, indented, with what they show
		public static string Show(string target = null)
		{
			var sb = new StringBuilder();
			if (target == null) foreach (var r in Transform.roots.ToArray()) Show(r, 0, sb);
			else
			{
				var g = Find(target, out string error);
				if (g == null) return error + "\n";
				if (!g.activeInHierarchy) sb.Append(g.name).Append(" (inactive)\n");
				else Show(g.transform, 0, sb);
			}
			return sb.ToString();
		}

		static void Show(Transform t, int depth, StringBuilder sb)
		{
			if (!t.gameObject.inHierarchy) return;
			sb.Append(' ', depth * 2).Append(t.name);
			string sep = ": ";
			foreach (var c in t.gameObject.components)
			{
				string s = c.ShowText();
				if (!string.IsNullOrEmpty(s)) { sb.Append(sep).Append(s); sep = ", "; }
			}
			sb.Append('\n');
			foreach (var ch in t.children) Show(ch, depth + 1, sb);
		}

		public static GameObject Find(string target) { return Find(target, out _); }

		// a path of names from a root (its first step may be a name unique in the scene), `#n` for the n-th child
		static GameObject Find(string target, out string error)
		{
			error = null;
			var parts = target.Split('/');
			Transform t = null;
			for (int i = 0; i < parts.Length; i++)
			{
				string p = parts[i];
				var list = t is null ? Transform.roots : t.children;
				Transform next = null;
				if (p.StartsWith("#") && int.TryParse(p.Substring(1), out int n)) { if (n >= 0 && n < list.Count) next = list[n]; }
				else
				{
					foreach (var c in list) if (c.name == p && (next is null || !next.gameObject.inHierarchy)) next = c;
					if (next is null && i == 0) next = Unique(p, out error);
				}
				if (next is null) { error = error ?? "no object " + string.Join("/", parts, 0, i + 1); return null; }
				t = next;
			}
			return t.gameObject;
		}

		static Transform Unique(string name, out string error)
		{
			error = null;
			GameObject found = null, active = null;
			int all = 0, actives = 0;
			foreach (var g in GameObject.live)
				if (g.name == name)
				{
					all++; found = g;
					if (g.inHierarchy) { actives++; active = g; }
				}
			if (all == 1) return found.transform;
			if (actives == 1) return active.transform;
			if (all > 1) error = all + " objects named " + name + ": give a path";
			return null;
		}

		static GameObject Target(string target)
		{
			var g = Find(target, out string error);
			if (g == null) Print(error);
			return g;
		}

		static bool Tappable(GameObject g)
		{
			if (!g.inHierarchy) { Print("can't tap " + g.name + ": it is inactive"); return false; }
			bool any = false;
			foreach (var c in g.components)
				if (c is Collider2D col) { any = true; if (col.enabled) return true; }
			Print("can't tap " + g.name + (any ? ": its collider is off" : ": it has no collider"));
			return false;
		}

		// the topmost (nearest the camera) active object whose enabled 2D collider holds the world point
		static GameObject PickAt(Vector2 p)
		{
			GameObject best = null;
			float z = float.MaxValue;
			foreach (var c in Collider2D.all)
				if (c.On && c.Contains(p) && c.transform.position.z <= z) { z = c.transform.position.z; best = c.gameObject; }
			return best;
		}

		// a finger down on `from`, held for `frames` frames while moving to `to`, then up
		static void Touch(GameObject pick, Vector2 from, Vector2 to, int frames)
		{
			Gesture G(Vector2 at) { return new Gesture { pickObject = pick, position = at }; }
			Frame(() =>
			{
				EasyTouch.Raise(EasyTouch.Kind.Start, G(from));
				EasyTouch.Raise(EasyTouch.Kind.Down, G(from));
				if (pick != null) pick.Send("OnMouseDown");
			});
			for (int i = 1; i < frames && !Ended; i++)
			{
				var at = new Vector2(from.x + (to.x - from.x) * i / frames, from.y + (to.y - from.y) * i / frames);
				// Held frames reach only EasyTouch: no OnMouseDrag is sent, though Unity sends it
				// every frame while the button stays down after OnMouseDown.
				Frame(() => EasyTouch.Raise(EasyTouch.Kind.Down, G(at)));
			}
			if (Ended) return;
			Frame(() =>
			{
				EasyTouch.Raise(EasyTouch.Kind.Up, G(to));
				if (pick != null && pick.inHierarchy) pick.Send("OnMouseUp");
			});
		}

		static Camera Cam(Camera cam) { return cam != null ? cam : Camera.main; }

		internal static Vector3 ScreenToWorld(Vector2 s, float z, bool worldZ, Camera cam)
		{
			cam = Cam(cam);
			if (cam == null) return new Vector3(s.x, s.y, z);
			Vector3 c = cam.transform.position;
			float h = cam.orthographicSize, w = h * cam.aspect;
			return new Vector3(c.x + (s.x / Screen.width * 2 - 1) * w, c.y + (s.y / Screen.height * 2 - 1) * h, worldZ ? z : c.z + z);
		}

		static Vector2 WorldToScreen(Vector3 p)
		{
			var cam = Cam(null);
			if (cam == null) return new Vector2(p.x, p.y);
			Vector3 c = cam.transform.position;
			float h = cam.orthographicSize, w = h * cam.aspect;
			return new Vector2(((p.x - c.x) / w + 1) / 2 * Screen.width, ((p.y - c.y) / h + 1) / 2 * Screen.height);
		}

		static int Frames(float seconds) { return Math.Max(1, (int)Math.Round(seconds / Time.step)); }

		static void Command(string line)
		{
			for (int i = 0; i < line.Length; i++)
				if (line[i] == '#' && (line.Substring(0, i).Trim().Length == 0 || char.IsWhiteSpace(line[i - 1]) && !(i + 1 < line.Length && char.IsDigit(line[i + 1]))))
				{
					line = line.Substring(0, i);
					break;
				}
			var a = Words(line);
			if (a.Count == 0) return;
			Print("> " + line.Trim());
			float F(int i) { return float.Parse(a[i], CultureInfo.InvariantCulture); }
			try
			{
				switch (a[0] + "/" + a.Count)
				{
					case "wait/2": Wait(F(1)); break;
					case "tap/2": Tap(a[1]); break;
					case "tap/3": Tap(F(1), F(2)); break;
					case "hold/3": Hold(a[1], F(2)); break;
					case "drag/5": Drag(F(1), F(2), F(3), F(4), 0.25f); break;
					case "drag/6": Drag(F(1), F(2), F(3), F(4), F(5)); break;
					case "swipe/2": Swipe(a[1]); break;
					case "back/1": Back(); break;
					case "type/3": Type(a[1], a[2]); break;
					case "press/2": Press(a[1]); break;
					case "send/3": Send(a[1], a[2]); break;
					case "show/1": Console.Out.Write(Show()); break;
					case "show/2": Console.Out.Write(Show(a[1])); break;
					default: Print("unknown command or wrong arguments: " + line.Trim()); break;
				}
			}
			catch (FormatException) { Print("not a number in: " + line.Trim()); }
		}

		// words of a command: "quoted words" stay one; `type` keeps the rest of the line as its text
		static List<string> Words(string line)
		{
			var r = new List<string>();
			int i = 0;
			while (true)
			{
				while (i < line.Length && char.IsWhiteSpace(line[i])) i++;
				if (i >= line.Length) return r;
				if (r.Count == 2 && r[0] == "type" && line[i] != '"') { r.Add(line.Substring(i).TrimEnd()); return r; }
				int start = i;
				if (line[i] == '"')
				{
					int end = line.IndexOf('"', i + 1);
					if (end < 0) end = line.Length;
					r.Add(line.Substring(i + 1, end - i - 1));
					i = end + 1;
					continue;
				}
				while (i < line.Length && !char.IsWhiteSpace(line[i])) i++;
				r.Add(line.Substring(start, i - start));
			}
		}

		// runs game code on the loop, under the scheduler that takes the game's task continuations
		static void OnLoop(Action a)
		{
			if (TaskScheduler.Current == scheduler) { a(); return; }
			scheduler.loop = Thread.CurrentThread;
			var t = new Task(a);
			var outer = SynchronizationContext.Current;
			SynchronizationContext.SetSynchronizationContext(context);
			try { t.RunSynchronously(scheduler); }
			finally { SynchronizationContext.SetSynchronizationContext(outer); }
			if (t.IsFaulted) ExceptionDispatchInfo.Capture(t.Exception.InnerException).Throw();
		}

		// one frame: tasks and posted actions, Start, physics, the input, Update, InvokeRepeating, coroutines
		static void Frame(Action input)
		{
			OnLoop(() =>
			{
				Time.frame++;
				Time.now += Time.step * Time.timeScale;
				Time.real += Time.step;
				scheduler.Drain();
				MonoBehaviour.RunStarts();
				// Physics steps once in each 1/60 s frame here, whereas Unity runs physics on its
				// own fixed timestep, zero or more times per frame.
				Collider2D.Step();
				if (input != null)
				{
					try { input(); }
					catch (Exception e) { LogException(e); }
				}
				MonoBehaviour.RunUpdates();
				MonoBehaviour.RunInvokes();
				Coroutine.RunAll(false);
				Coroutine.RunAll(true);
				if (pendingScene >= 0) { int s = pendingScene; pendingScene = -1; Load(s); }
				if (quitting) Shutdown();
			});
		}

		static void Shutdown()
		{
			Ended = true;
			foreach (var b in MonoBehaviour.all.ToArray()) if (b.gameObject.inHierarchy) b.Message("OnApplicationPause", true);
			foreach (var b in MonoBehaviour.all.ToArray()) if (b.gameObject.inHierarchy) b.Message("OnApplicationQuit");
			Unload();
		}

		static void Unload()
		{
			foreach (var b in MonoBehaviour.all.ToArray()) if (b.isOn) { b.isOn = false; b.Message("OnDisable"); }
			foreach (var b in MonoBehaviour.all.ToArray()) if (b.awoken) b.Message("OnDestroy");
			// Every object goes, including any that Unity would keep across loads through
			// DontDestroyOnLoad.
			foreach (var g in GameObject.live)
			{
				g.destroyed = true;
				foreach (var c in g.components) c.destroyed = true;
			}
			GameObject.live.Clear();
			Transform.roots.Clear();
			MonoBehaviour.Clear();
			Collider2D.Clear();
			loaded = -1;
		}

		// unloads the scene, builds the new one, fills its blank fields, then wakes it
		static void Load(int index)
		{
			Unload();
			if (!scenes.TryGetValue(index, out var build)) { Print("no scene " + index); return; }
			loaded = index;
			sceneVersion++;
			EasyTouch.SetEnabled(true);
			building = true;
			try
			{
				build();
				Placeholders.Fill(build.Method.Module.Assembly);
			}
			finally { building = false; }
			foreach (var r in Transform.roots.ToArray()) Wake(r);
		}

		static void Wake(Transform t)
		{
			if (!t.gameObject.inHierarchy) return;
			foreach (var c in t.gameObject.components.ToArray()) if (c is MonoBehaviour mb) mb.Activate();
			foreach (var ch in t.children.ToArray()) Wake(ch);
		}

		// the main thread's context, as Unity's: what is posted to it runs on the loop
		sealed class LoopContext : SynchronizationContext
		{
			public override void Post(SendOrPostCallback d, object state) { scheduler.Post(() => d(state)); }
		}

		sealed class FrameScheduler : TaskScheduler
		{
			internal Thread loop;
			readonly ConcurrentQueue<Action> queue = new ConcurrentQueue<Action>();
			protected override void QueueTask(Task task) { queue.Enqueue(() => TryExecuteTask(task)); }
			protected override bool TryExecuteTaskInline(Task task, bool wasQueued) { return Thread.CurrentThread == loop && TryExecuteTask(task); }
			protected override IEnumerable<Task> GetScheduledTasks() { return new Task[0]; }
			internal void Post(Action a) { queue.Enqueue(a); }
			internal void Clear() { queue.Clear(); }

			// runs what was queued before this frame
			internal void Drain()
			{
				for (int n = queue.Count; n > 0 && queue.TryDequeue(out var a); n--)
				{
					try { a(); }
					catch (Exception e) { LogException(e); }
				}
			}
		}
	}
}
