// Stands in for the missing scene's inspector values: once the start has built a scene, before Awake, the serialized
// fields of the game's scripts that hold an engine or plug-in type and are still null get blank placeholders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Placeholders
	{
		static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();
		static Assembly game;

		internal static void Fill(Assembly gameAssembly)
		{
			game = gameAssembly;
			foreach (var g in GameObject.live.ToArray())
				foreach (var c in g.components.ToArray())
					if (c is MonoBehaviour && c.GetType().Assembly == game) FillFields(c, c.GetType().Name, 0);
		}

		// public instance fields (Unity's serialized ones; src marks none [SerializeField] or [NonSerialized])
		static FieldInfo[] Fields(Type t)
		{
			if (!fields.TryGetValue(t, out var f))
				fields[t] = f = Array.FindAll(t.GetFields(BindingFlags.Public | BindingFlags.Instance), x => !x.IsInitOnly);
			return f;
		}

		static bool Engine(Type t) { return t.Assembly == typeof(Object).Assembly; }
		static bool Nested(Type t) { return t.Assembly == game && t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t); }
		static Type ListOf(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null; }
		static bool Element(Type t) { return t != null && !t.IsArray && ListOf(t) == null; }

		static void FillFields(object o, string path, int depth)
		{
			if (depth > 7) return;
			foreach (var f in Fields(o.GetType()))
			{
				string name = path + "." + f.Name;
				Type t = f.FieldType, e = t.IsArray ? t.GetElementType() : ListOf(t);
				object v = f.GetValue(o);
				if (Element(e))
				{
					if (v == null) f.SetValue(o, t.IsArray ? Array.CreateInstance(e, 0) : Activator.CreateInstance(t));
					else
					{
						var list = (IList)v;
						for (int i = 0; i < list.Count; i++)
						{
							if (list[i] == null) list[i] = Make(e, name + "[" + i + "]", depth);
							else if (Nested(e)) FillFields(list[i], name + "[" + i + "]", depth + 1);
						}
					}
				}
				else if (v == null) { var n = Make(t, name, depth); if (n != null) f.SetValue(o, n); }
				else if (Nested(t)) FillFields(v, name, depth + 1);
			}
		}

		// a blank object, component or asset for the field, named after it (null for types it doesn't fill)
		static object Make(Type t, string name, int depth)
		{
			if (t == typeof(string)) return "";
			if (Nested(t) && t.GetConstructor(Type.EmptyTypes) != null)
			{
				var o = Activator.CreateInstance(t);
				FillFields(o, name, depth + 1);
				return o;
			}
			if (!Engine(t) || t.IsAbstract || !typeof(Object).IsAssignableFrom(t)) return null;
			// A reference left empty gets a new blank object here, whereas in Unity an empty
			// inspector field stays null.
			if (t == typeof(GameObject)) return GameObject.Blank(name, null);
			if (t == typeof(Transform)) return GameObject.Blank(name, null).transform;
			if (typeof(Component).IsAssignableFrom(t)) return GameObject.Blank(name, null).AddComponent(t);
			if (t.GetConstructor(Type.EmptyTypes) == null) return null;
			var a = (Object)Activator.CreateInstance(t);
			a.name = name;
			return a;
		}
	}
}
