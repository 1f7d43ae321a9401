// Stands in for Unity's UI (UnityEngine.UI: Text, InputField), its events (UnityEngine.Events) and the EventSystems
// namespace that a script imports. `show` prints the texts.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void Invoke(T0 arg0) { foreach (var l in listeners.ToArray()) l(arg0); }
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour { }
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text { get; set; } = "";
		internal override string ShowText() { return string.IsNullOrEmpty(text) ? null : "\"" + text + "\""; }
	}

	public class InputField : Behaviour
	{
		string current = "";
		public bool interactable { get; set; } = true;
		public Events.UnityEvent<string> onValueChanged { get; } = new Events.UnityEvent<string>();

		// null becomes ""; a change tells the listeners
		public string text
		{
			get { return current; }
			set
			{
				string v = value ?? "";
				if (v == current) return;
				current = v;
				onValueChanged.Invoke(v);
			}
		}

		internal override string ShowText() { return "input \"" + current + "\"" + (interactable ? "" : " (not interactable)"); }
	}
}
