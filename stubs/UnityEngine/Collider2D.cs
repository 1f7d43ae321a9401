// Stands in for Unity's engine (UnityEngine): 2D colliders (boxes and circles in world space, from position and
// scale; rotation ignored) and the 2D physics that sends OnTriggerEnter2D when two of them start to overlap.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		internal static readonly List<Collider2D> all = new List<Collider2D>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static int count;
		int id;
		// world centre and half size (a circle: radius in half.x)
		Vector2 centre, half;

		public Vector2 offset { get; set; }
		internal virtual Vector2 Size { get { return new Vector2(1, 1); } }
		internal virtual bool Round { get { return false; } }

		internal override void Attached() { id = ++count; all.Add(this); }
		internal override string ShowText() { return enabled ? "collider on" : "collider off"; }
		internal bool On { get { return enabled && !destroyed && gameObject.inHierarchy; } }

		internal void Place()
		{
			Vector3 c = transform.TransformPoint(offset), s = transform.LossyScale();
			Vector2 size = Size;
			centre = new Vector2(c.x, c.y);
			half = Round ? new Vector2(size.x / 2 * Math.Max(Math.Abs(s.x), Math.Abs(s.y)), 0)
				: new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
		}

		internal bool Contains(Vector2 p)
		{
			Place();
			float dx = p.x - centre.x, dy = p.y - centre.y;
			return Round ? dx * dx + dy * dy <= half.x * half.x : Math.Abs(dx) <= half.x && Math.Abs(dy) <= half.y;
		}

		static bool Overlap(Collider2D a, Collider2D b)
		{
			if (a.Round && b.Round)
			{
				float dx = a.centre.x - b.centre.x, dy = a.centre.y - b.centre.y, r = a.half.x + b.half.x;
				return dx * dx + dy * dy <= r * r;
			}
			if (!a.Round && !b.Round)
				return Math.Abs(a.centre.x - b.centre.x) <= a.half.x + b.half.x && Math.Abs(a.centre.y - b.centre.y) <= a.half.y + b.half.y;
			if (a.Round) (a, b) = (b, a);
			float px = Math.Max(a.centre.x - a.half.x, Math.Min(b.centre.x, a.centre.x + a.half.x));
			float py = Math.Max(a.centre.y - a.half.y, Math.Min(b.centre.y, a.centre.y + a.half.y));
			float ex = b.centre.x - px, ey = b.centre.y - py;
			return ex * ex + ey * ey <= b.half.x * b.half.x;
		}

		static bool Receives(GameObject g)
		{
			foreach (var c in g.components)
				if (c is MonoBehaviour && MonoBehaviour.Find(c.GetType(), "OnTriggerEnter2D") != null) return true;
			return false;
		}

		// one physics step: pairs of active colliders that start to overlap get OnTriggerEnter2D on both objects
		internal static void Step()
		{
			// Unlike Unity, which needs a Rigidbody2D and an isTrigger collider in the pair and
			// also sends OnTriggerStay2D and OnTriggerExit2D, this stub checks neither and sends
			// only OnTriggerEnter2D.
			var on = new List<Collider2D>();
			var receivers = new List<Collider2D>();
			foreach (var c in all)
				if (c.On) { on.Add(c); if (Receives(c.gameObject)) receivers.Add(c); }
			if (receivers.Count == 0) { touching.Clear(); return; }
			foreach (var c in on) c.Place();
			var now = new HashSet<(Collider2D, Collider2D)>();
			var entered = new List<(Collider2D, Collider2D)>();
			foreach (var r in receivers)
				foreach (var o in on)
				{
					if (ReferenceEquals(o.gameObject, r.gameObject) || !Overlap(r, o)) continue;
					var key = r.id < o.id ? (r, o) : (o, r);
					if (now.Add(key) && !touching.Contains(key)) entered.Add(key);
				}
			touching = now;
			foreach (var (a, b) in entered)
			{
				if (a.On && b.On) a.gameObject.Send("OnTriggerEnter2D", b);
				if (a.On && b.On) b.gameObject.Send("OnTriggerEnter2D", a);
			}
		}

		internal static void Clear() { all.Clear(); touching.Clear(); }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = new Vector2(1, 1);
		internal override Vector2 Size { get { return size; } }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;
		internal override Vector2 Size { get { return new Vector2(radius * 2, radius * 2); } }
		internal override bool Round { get { return true; } }
	}

	public enum CapsuleDirection2D { Vertical, Horizontal }

	// taken as its bounding box
	public class CapsuleCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = new Vector2(0.5f, 1);
		public CapsuleDirection2D direction { get; set; }
		internal override Vector2 Size { get { return size; } }
	}
}
