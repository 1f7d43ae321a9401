// Stands in for Unity's engine (UnityEngine): Animator. The art's clips are missing: it keeps the parameters and the
// current state per layer, and runs only the plain clip data that the scene gives it (AddClip), sending the clip's
// events by method name to the scripts on its GameObject. A MonoBehaviour only to get the engine's Update each frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

	// an event of a clip: at `time` seconds, call `functionName` with the parameter that the method takes
	public class AnimationEvent
	{
		public float time;
		public string functionName;
		public string stringParameter;
		public float floatParameter;
		public int intParameter;
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public float normalizedTime { get; internal set; }
		public bool IsName(string name) { return state != null && (state == name || "Base Layer." + state == name); }
	}

	public class Animator : MonoBehaviour
	{
		class Clip { public string state, start; public float length; public AnimationEvent[] events; }
		class Layer { public string state; public Clip clip; public float time, normalizedTime; }

		static readonly Dictionary<int, string> names = new Dictionary<int, string>();
		readonly Dictionary<int, object> values = new Dictionary<int, object>();
		readonly List<Clip> clips = new List<Clip>();
		readonly Dictionary<int, Layer> layers = new Dictionary<int, Layer>();

		public float speed { get; set; } = 1;
		public AnimatorUpdateMode updateMode { get; set; }

		public static int StringToHash(string name)
		{
			uint h = 2166136261;
			foreach (char c in name) h = (h ^ c) * 16777619;
			names[(int)h] = name;
			return (int)h;
		}

		// for the scene: a clip named `state` of `length` seconds, started by Play(state) or when the parameter `start`
		// is set: a trigger or bool name ("Boing": set / set true) or an integer ("miniGame=3"), with further conditions on
		// the other parameters after '&' ("Win&miniGame=1"); a clip with no start is the default state, played whenever the
		// Animator is enabled
		public void AddClip(string state, float length, string start, params AnimationEvent[] events)
		{
			clips.Add(new Clip { state = state, length = length, start = start, events = events });
		}

		// a clip starts when its parameter changes to its value (a trigger: each time it is set)
		void Set(int id, object value, bool trigger)
		{
			object old;
			bool changed = !values.TryGetValue(id, out old) || !old.Equals(value);
			values[id] = value;
			if (!changed && !trigger) return;
			string name;
			names.TryGetValue(id, out name);
			string cond = name == null ? null : value is int ? name + "=" + value : value is bool b && b ? name : null;
			if (cond == null) return;
			Clip clip = clips.FirstOrDefault(c => c.start == cond || c.start != null && c.start.StartsWith(cond + "&") && c.start.Split('&').Skip(1).All(Holds));
			if (clip == null) return;
			if (trigger) values.Remove(id);
			Enter(0, clip.state, clip, 0);
		}

		// a further condition of a clip's start: "name=3" an integer, "name" a bool that is true
		bool Holds(string cond)
		{
			var p = cond.Split('=');
			return p.Length == 2 ? GetInteger(p[0]) == int.Parse(p[1]) : GetBool(cond);
		}

		T Get<T>(int id) { object v; return values.TryGetValue(id, out v) && v is T t ? t : default(T); }

		public void SetBool(string name, bool value) { Set(StringToHash(name), value, false); }
		public void SetBool(int id, bool value) { Set(id, value, false); }
		public bool GetBool(string name) { return Get<bool>(StringToHash(name)); }
		public void SetInteger(string name, int value) { Set(StringToHash(name), value, false); }
		public int GetInteger(string name) { return Get<int>(StringToHash(name)); }
		public void SetFloat(string name, float value) { Set(StringToHash(name), value, false); }
		public float GetFloat(string name) { return Get<float>(StringToHash(name)); }
		public void SetTrigger(string name) { Set(StringToHash(name), true, true); }

		public void Play(string stateName, int layer, float normalizedTime)
		{
			Enter(layer, stateName, clips.FirstOrDefault(c => c.state == stateName), normalizedTime);
		}

		void Enter(int layer, string state, Clip clip, float normalizedTime)
		{
			layers[layer] = new Layer { state = state, clip = clip, normalizedTime = normalizedTime, time = clip == null ? 0 : normalizedTime * clip.length };
			if (clip != null) foreach (var e in clip.events) if (e.time == 0 && normalizedTime == 0) Send(e);
		}

		void OnEnable()
		{
			Clip clip = clips.FirstOrDefault(c => c.start == null);
			if (clip != null) Enter(0, clip.state, clip, 0);
		}

		// back to the start: no parameters, no state
		public void Rebind() { values.Clear(); layers.Clear(); }

		// as in Unity, the Animator of an object that goes inactive starts afresh when it comes back
		void OnDisable() { if (!gameObject.activeInHierarchy) Rebind(); }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			Layer l;
			return layers.TryGetValue(layerIndex, out l) ? new AnimatorStateInfo { state = l.state, normalizedTime = l.normalizedTime } : new AnimatorStateInfo();
		}

		// each frame: running clips move on and send the events they pass
		void Update()
		{
			float dt = (updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime) * speed;
			foreach (var l in layers.Values.ToList())
			{
				if (l.clip == null || l.clip.length <= 0 || dt <= 0) continue;
				float from = l.time;
				l.time += dt;
				l.normalizedTime = l.time / l.clip.length;
				foreach (var e in l.clip.events)
					if (e.time > from + 1e-4f && e.time <= l.time + 1e-4f && layers.ContainsValue(l)) Send(e);
			}
		}

		// like SendMessage: every script on this object with a method of that name, private too, given the parameter it takes
		void Send(AnimationEvent e)
		{
			foreach (var c in gameObject.components.ToArray())
			{
				var mb = c as MonoBehaviour;
				if (mb == null || c.GetType().Assembly == typeof(Animator).Assembly) continue;
				var m = Find(c.GetType(), e.functionName);
				if (m == null) continue;
				Type t = m.parameters == 0 ? null : m.method.GetParameters()[0].ParameterType;
				mb.Call(m, new[] { t == typeof(string) ? e.stringParameter : t == typeof(float) ? e.floatParameter : t == typeof(int) ? e.intParameter : (object)e });
			}
		}

		internal override string ShowText()
		{
			var shown = new List<string>();
			foreach (var v in values)
			{
				string name;
				names.TryGetValue(v.Key, out name);
				if (v.Value is bool b) { if (b) shown.Add(name); }
				else if (!v.Value.Equals(0) && !v.Value.Equals(0f)) shown.Add(name + "=" + Convert.ToString(v.Value, System.Globalization.CultureInfo.InvariantCulture));
			}
			return shown.Count == 0 ? null : "animator " + string.Join(" ", shown.OrderBy(s => s, StringComparer.Ordinal));
		}
	}
}
