// Stands in for Unity's engine (UnityEngine): GameObject, with the blank placeholders of the missing scene.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class GameObject : Object
	{
		// every object of the loaded scene, in creation order (cleared when the scene is unloaded)
		internal static readonly List<GameObject> live = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		// made by the stand-in (not by the start): adds engine components and a parent when asked for them
		internal bool placeholder;
		bool selfActive = true;
		// cached activeInHierarchy, kept by Transform.Refresh
		internal bool inHierarchy = true;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			var t = new Transform();
			t.gameObject = this;
			components.Add(t);
			Transform.roots.Add(t);
			live.Add(this);
		}

		internal static GameObject Blank(string name, Transform parent)
		{
			var g = new GameObject(name) { placeholder = true };
			if (parent is not null) g.transform.Reparent(parent, false);
			return g;
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public int layer { get; set; }
		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy { get { return inHierarchy; } }

		public void SetActive(bool value)
		{
			if (selfActive == value) return;
			selfActive = value;
			transform.Refresh();
		}

		// an engine or plug-in component that a placeholder may add for itself
		static bool Addable(Type t)
		{
			return typeof(Component).IsAssignableFrom(t) && t.Assembly == typeof(Object).Assembly && !t.IsAbstract
				&& t != typeof(Transform) && t.GetConstructor(Type.EmptyTypes) != null;
		}

		public Component AddComponent(Type componentType)
		{
			var c = (Component)Activator.CreateInstance(componentType);
			c.gameObject = this;
			components.Add(c);
			c.Attached();
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public T GetComponent<T>() where T : class
		{
			foreach (var c in components) if (c is T t) return t;
			return placeholder && Addable(typeof(T)) ? (T)(object)AddComponent(typeof(T)) : null;
		}

		public T[] GetComponents<T>() where T : class
		{
			var r = new List<T>();
			foreach (var c in components) if (c is T t) r.Add(t);
			if (r.Count == 0 && placeholder && Addable(typeof(T))) r.Add((T)(object)AddComponent(typeof(T)));
			return r.ToArray();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class
		{
			var r = new List<T>();
			Collect(transform, includeInactive, r);
			return r.ToArray();
		}

		static void Collect<T>(Transform t, bool includeInactive, List<T> r) where T : class
		{
			if (!includeInactive && !t.gameObject.inHierarchy) return;
			foreach (var c in t.gameObject.components) if (c is T x) r.Add(x);
			foreach (var ch in t.children) Collect(ch, includeInactive, r);
		}

		// the scripts' message (an animation event or a touch): called on every script of this object that has it
		internal void Send(string method, params object[] args)
		{
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed) mb.Message(method, args);
		}
	}
}
