// Stands in for Unity's engine (UnityEngine): MonoBehaviour (message methods found by reflection, private too;
// coroutines; InvokeRepeating) and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		// every script of the loaded scene, and those waiting for their Start
		internal static readonly List<MonoBehaviour> all = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> toStart = new List<MonoBehaviour>();
		static readonly List<Invocation> invocations = new List<Invocation>();
		static readonly Dictionary<Type, Dictionary<string, Msg>> messages = new Dictionary<Type, Dictionary<string, Msg>>();

		internal bool awoken, started, isOn;
		bool queued;
		Msg update;
		internal readonly List<Coroutine> routines = new List<Coroutine>();

		internal sealed class Msg { internal MethodInfo method; internal int parameters; }
		sealed class Invocation { internal MonoBehaviour owner; internal string name; internal Msg msg; internal double next; internal float rate; internal bool cancelled; }

		internal static Msg Find(Type t, string name)
		{
			if (!messages.TryGetValue(t, out var d)) messages[t] = d = new Dictionary<string, Msg>();
			if (d.TryGetValue(name, out var m)) return m;
			for (var k = t; m == null && k != null && k != typeof(MonoBehaviour); k = k.BaseType)
				foreach (var x in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (x.Name == name && !x.IsGenericMethodDefinition) { m = new Msg { method = x, parameters = x.GetParameters().Length }; break; }
			return d[name] = m;
		}

		// calls the method, printing what it throws; a returned IEnumerator runs as a coroutine
		internal void Call(Msg m, object[] args)
		{
			try
			{
				if (m.parameters == 0) args = null;
				else if (args == null || args.Length != m.parameters) Array.Resize(ref args, m.parameters);
				object r = m.method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
				if (r is IEnumerator e) StartCoroutine(e);
			}
			catch (Exception e) { Player.LogException(e); }
		}

		internal void Message(string name, params object[] args)
		{
			var m = Find(GetType(), name);
			if (m != null) Call(m, args);
		}

		internal override void Attached()
		{
			all.Add(this);
			update = Find(GetType(), "Update");
			if (gameObject.inHierarchy) Activate();
		}

		// the object became active in the hierarchy (or the scene was built)
		internal void Activate()
		{
			if (Player.building || destroyed) return;
			if (!awoken) { awoken = true; Message("Awake"); }
			if (enabled && gameObject.inHierarchy && !isOn) TurnOn();
		}

		internal void Deactivate()
		{
			if (isOn) { isOn = false; Message("OnDisable"); }
			StopAllCoroutines();
		}

		void TurnOn()
		{
			isOn = true;
			Message("OnEnable");
			if (!started && !queued && isOn) { queued = true; toStart.Add(this); }
		}

		internal override void EnabledChanged()
		{
			if (!awoken || !gameObject.inHierarchy || destroyed) return;
			if (enabled) { if (!isOn) TurnOn(); }
			else if (isOn) { isOn = false; Message("OnDisable"); }
		}

		internal static void RunStarts()
		{
			var list = toStart.ToArray();
			toStart.Clear();
			foreach (var b in list)
			{
				b.queued = false;
				if (!b.started && b.isOn && !b.destroyed) { b.started = true; b.Message("Start"); }
			}
		}

		internal static void RunUpdates()
		{
			for (int i = 0, n = all.Count; i < n; i++)
			{
				var b = all[i];
				if (b.update != null && b.started && b.isOn && !b.destroyed) b.Call(b.update, null);
			}
		}

		internal static void RunInvokes()
		{
			for (int k = 0, n = invocations.Count; k < n; k++)
			{
				var i = invocations[k];
				while (!i.cancelled && Time.now + 1e-6 >= i.next)
				{
					if (i.rate > 0) i.next += i.rate; else i.cancelled = true;
					if (!i.owner.destroyed) i.owner.Call(i.msg, null);
				}
			}
			invocations.RemoveAll(i => i.cancelled);
		}

		internal static void Clear()
		{
			all.Clear();
			toStart.Clear();
			invocations.Clear();
			Coroutine.running.Clear();
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			var m = Find(GetType(), methodName);
			if (m == null) { Player.Print("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called."); return; }
			invocations.Add(new Invocation { owner = this, name = methodName, msg = m, next = Time.now + time, rate = repeatRate });
		}

		public void CancelInvoke() { foreach (var i in invocations) if (ReferenceEquals(i.owner, this)) i.cancelled = true; }
		public void CancelInvoke(string methodName) { foreach (var i in invocations) if (ReferenceEquals(i.owner, this) && i.name == methodName) i.cancelled = true; }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) { Player.Print("Coroutine continue failure: routine is null"); return null; }
			if (!gameObject.inHierarchy)
			{
				Player.Print("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine(this, routine);
			routines.Add(c);
			Coroutine.running.Add(c);
			c.Step();
			return c;
		}

		public void StopCoroutine(IEnumerator routine)
		{
			if (routine == null) return;
			foreach (var c in routines.ToArray()) if (c.root == routine) c.Stop();
		}

		// only coroutines started by name stop by name, and src starts none by name
		public void StopCoroutine(string methodName) { }

		public void StopAllCoroutines() { foreach (var c in routines.ToArray()) c.Stop(); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForSecondsRealtime
	{
		internal readonly float seconds;
		public WaitForSecondsRealtime(float time) { seconds = time; }
	}

	/// <summary>
	/// In Unity, WaitUntil and WaitForSecondsRealtime derive from CustomYieldInstruction and so are
	/// IEnumerators. In this stub they are plain classes, which Coroutine.Step and Ready recognise
	/// by type rather than pushing them as nested routines.
	/// </summary>
	public sealed class WaitUntil
	{
		internal readonly Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal static readonly List<Coroutine> running = new List<Coroutine>();
		readonly MonoBehaviour owner;
		internal readonly IEnumerator root;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		object wait;
		double until;
		int frame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; root = routine; stack.Push(routine); }

		internal void Stop() { done = true; owner.routines.Remove(this); }

		bool Holds(WaitUntil u)
		{
			try { return !u.predicate(); }
			catch (Exception e) { Player.LogException(e); Stop(); return true; }
		}

		bool Ready(bool endOfFrame)
		{
			if (wait is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame || Time.frame <= frame) return false;
			if (wait is WaitForSeconds) return Time.now + 1e-6 >= until;
			if (wait is WaitForSecondsRealtime) return Time.real + 1e-6 >= until;
			if (wait is WaitUntil u) return !Holds(u) && !done;
			if (wait is Coroutine c) return c.done;
			return true;
		}

		// runs the routine to its next yield
		internal void Step()
		{
			while (!done)
			{
				var e = stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception x) { Player.LogException(x); Stop(); return; }
				if (done) return;
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0) { Stop(); return; }
					continue;
				}
				object y = e.Current;
				wait = y;
				frame = Time.frame;
				if (y is IEnumerator n) { stack.Push(n); continue; }
				if (y is WaitForSeconds s) until = Time.now + s.seconds;
				else if (y is WaitForSecondsRealtime r) until = Time.real + r.seconds;
				else if (y is WaitUntil u && !Holds(u)) continue;
				else if (y is Coroutine c && c.done) continue;
				return;
			}
		}

		internal static void RunAll(bool endOfFrame)
		{
			for (int i = 0, n = running.Count; i < n; i++)
			{
				var c = running[i];
				if (!c.done && c.Ready(endOfFrame)) c.Step();
			}
			running.RemoveAll(c => c.done);
		}
	}
}
