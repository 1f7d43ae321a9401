// Stands in for Unity's engine (UnityEngine): the object model's base types (Object with Unity's fake null,
// Component, Behaviour).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		// set when its scene is unloaded: it then compares equal to null, as in Unity
		internal bool destroyed;

		public string name
		{
			get { var c = this as Component; return c != null && c.gameObject is not null ? c.gameObject.name : objectName; }
			set { var c = this as Component; if (c != null && c.gameObject is not null) c.gameObject.name = value; else objectName = value; }
		}

		public override string ToString() { return name; }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		static bool Alive(Object o) { return o is not null && !o.destroyed; }
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		// what `show` prints of this component (null: nothing)
		internal virtual string ShowText() { return null; }
		// called once the component is on its GameObject
		internal virtual void Attached() { }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : class { return gameObject.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class { return gameObject.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set { if (isEnabled == value) return; isEnabled = value; EnabledChanged(); }
		}
		internal virtual void EnabledChanged() { }
	}
}
