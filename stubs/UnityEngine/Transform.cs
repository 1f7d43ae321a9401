// Stands in for Unity's engine (UnityEngine): Transform (hierarchy, position, rotation as Euler angles, scale).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keeps the scene hierarchy as plain lists holding local position, Euler angles and scale, and
	/// builds world values by walking up parent links. World rotation is a plain sum of the
	/// parents' Euler angles, unlike Unity, which composes rotations as quaternions.
	/// </summary>
	public class Transform : Component
	{
		// the scene's root objects, in order
		internal static readonly List<Transform> roots = new List<Transform>();
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos, localEuler, scale = Vector3.one;

		public Transform parent
		{
			get
			{
				// On a placeholder object, a missing parent is made blank on demand, whereas Unity
				// returns null for a root.
				if (parentTransform is null && gameObject.placeholder && !destroyed)
					Reparent(GameObject.Blank(name + ".parent", null).transform, false);
				return parentTransform;
			}
			set { Reparent(value, true); }
		}

		List<Transform> Siblings { get { return parentTransform is null ? roots : parentTransform.children; } }

		// moves this object to the end of p's children (or of the roots)
		internal void Reparent(Transform p, bool keepWorld)
		{
			if (ReferenceEquals(p, parentTransform)) return;
			for (var a = p; a is not null; a = a.parentTransform) if (ReferenceEquals(a, this)) return;
			Vector3 world = position, lossy = LossyScale();
			float rotZ = WorldEuler().z;
			var old = Siblings;
			old.RemoveAt(old.LastIndexOf(this));
			parentTransform = p;
			Siblings.Add(this);
			if (keepWorld)
			{
				position = world;
				Vector3 ps = p is null ? Vector3.one : p.LossyScale();
				scale = new Vector3(Div(lossy.x, ps.x), Div(lossy.y, ps.y), Div(lossy.z, ps.z));
				// Only the z angle keeps its world value when reparenting, whereas Unity keeps the
				// whole world rotation.
				localEuler.z = rotZ - (p is null ? 0 : p.WorldEuler().z);
			}
			Refresh();
		}

		// brings the cached activeInHierarchy up to date here and below, sending OnEnable/OnDisable
		internal void Refresh()
		{
			var g = gameObject;
			bool now = g.activeSelf && (parentTransform is null || parentTransform.gameObject.inHierarchy);
			if (now == g.inHierarchy) return;
			g.inHierarchy = now;
			foreach (var c in g.components.ToArray())
				if (c is MonoBehaviour mb) { if (now) mb.Activate(); else mb.Deactivate(); }
			foreach (var ch in children.ToArray()) ch.Refresh();
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			if (index < 0) throw new IndexOutOfRangeException("Transform child out of bounds");
			// An index past the end creates blank children up to it, whereas Unity throws.
			for (int i = children.Count; i <= index; i++) GameObject.Blank(i.ToString(), this);
			return children[index];
		}

		public Transform Find(string n)
		{
			foreach (var c in children) if (c.name == n) return c;
			// A placeholder object creates a missing child instead of returning null as Unity
			// does.
			return gameObject.placeholder ? GameObject.Blank(n, this).transform : null;
		}

		public int GetSiblingIndex() { return Siblings.IndexOf(this); }

		public void SetSiblingIndex(int index)
		{
			var s = Siblings;
			s.Remove(this);
			s.Insert(Math.Max(0, Math.Min(index, s.Count)), this);
		}

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Vector3 localScale { get { return scale; } set { scale = value; } }
		public Vector3 localEulerAngles
		{
			get { return new Vector3(Angle(localEuler.x), Angle(localEuler.y), Angle(localEuler.z)); }
			set { localEuler = value; }
		}
		public Quaternion localRotation
		{
			get { return Quaternion.Euler(localEuler.x, localEuler.y, localEuler.z); }
			set
			{
				// Unity's order: z, then x, then y
				float x = value.x, y = value.y, z = value.z, w = value.w;
				float sx = Math.Max(-1f, Math.Min(1f, 2 * (w * x - y * z)));
				localEuler = new Vector3(Deg(Math.Asin(sx)), Deg(Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
					Deg(Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
			}
		}

		public Vector3 position
		{
			get { return parentTransform is null ? localPos : parentTransform.TransformPoint(localPos); }
			set { localPos = parentTransform is null ? value : parentTransform.InverseTransformPoint(value); }
		}

		// turns the forward (z) axis towards the point (parents taken as unrotated)
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.x == 0 && d.y == 0 && d.z == 0) return;
			localEuler = new Vector3(Deg(Math.Atan2(-d.y, Math.Sqrt(d.x * d.x + d.z * d.z))), Deg(Math.Atan2(d.x, d.z)), 0);
		}

		internal Vector3 TransformPoint(Vector3 p)
		{
			p = localPos + Rotate(localEuler, new Vector3(p.x * scale.x, p.y * scale.y, p.z * scale.z), false);
			return parentTransform is null ? p : parentTransform.TransformPoint(p);
		}

		internal Vector3 InverseTransformPoint(Vector3 w)
		{
			if (parentTransform is not null) w = parentTransform.InverseTransformPoint(w);
			Vector3 p = Rotate(localEuler, w - localPos, true);
			return new Vector3(Div(p.x, scale.x), Div(p.y, scale.y), Div(p.z, scale.z));
		}

		internal Vector3 LossyScale()
		{
			Vector3 s = scale;
			for (var t = parentTransform; t is not null; t = t.parentTransform) s = new Vector3(s.x * t.scale.x, s.y * t.scale.y, s.z * t.scale.z);
			return s;
		}

		Vector3 WorldEuler()
		{
			Vector3 e = localEuler;
			for (var t = parentTransform; t is not null; t = t.parentTransform) e = e + t.localEuler;
			return e;
		}

		// what a screen shows of the placement: a turn other than none, a size other than 1
		internal override string ShowText()
		{
			Vector3 e = localEulerAngles;
			string turn = e == Vector3.zero ? null : "rotation " + Short(e, 0), size = scale == Vector3.one ? null : "scale " + Short(scale, scale.z);
			return turn == null ? size : size == null ? turn : turn + ", " + size;
		}

		// one number where x and y are `same`, else all three
		static string Short(Vector3 v, float same)
		{
			string N(float f) { return Math.Round(f, 2).ToString(System.Globalization.CultureInfo.InvariantCulture); }
			return v.x == same && v.y == same ? N(v.z) : N(v.x) + " " + N(v.y) + " " + N(v.z);
		}

		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }
		static float Deg(double r) { return (float)(r * 180 / Math.PI); }
		static float Angle(float a) { a %= 360; return a < 0 ? a + 360 : a; }

		// rotates v by the Euler angles (z, then x, then y), or back
		static Vector3 Rotate(Vector3 e, Vector3 v, bool inverse)
		{
			if (e.x == 0 && e.y == 0 && e.z == 0) return v;
			float s = inverse ? -1 : 1;
			if (!inverse) v = Turn(v, 2, e.z);
			else v = Turn(v, 1, -e.y);
			v = Turn(v, 0, s * e.x);
			return inverse ? Turn(v, 2, -e.z) : Turn(v, 1, e.y);
		}

		static Vector3 Turn(Vector3 v, int axis, float degrees)
		{
			if (degrees == 0) return v;
			double r = degrees * Math.PI / 180;
			float c = (float)Math.Cos(r), n = (float)Math.Sin(r);
			if (axis == 0) return new Vector3(v.x, c * v.y - n * v.z, n * v.y + c * v.z);
			if (axis == 1) return new Vector3(c * v.x + n * v.z, v.y, -n * v.x + c * v.z);
			return new Vector3(c * v.x - n * v.y, n * v.x + c * v.y, v.z);
		}
	}
}
