// Stands in for Unity's engine (UnityEngine): the object model's base types.
// SKELETON: the engine-core helper replaces the bodies; the signatures here are the contract the other stand-ins use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }
		public override string ToString() { return name; }
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		// what `show` prints of this component (null: nothing)
		internal virtual string ShowText() { return null; }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class Transform : Component
	{
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public GameObject() : this("New Game Object") { }
		public GameObject(string name) { this.name = name; var t = new Transform(); t.gameObject = this; components.Add(t); }
		public Transform transform { get { return (Transform)components[0]; } }
		public T AddComponent<T>() where T : Component, new() { var c = new T(); c.gameObject = this; components.Add(c); return c; }
		public T GetComponent<T>() where T : class { foreach (var c in components) if (c is T t) return t; return null; }
	}
}
