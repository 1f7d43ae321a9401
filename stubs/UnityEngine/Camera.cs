// Stands in for Unity's engine (UnityEngine): Camera, orthographic, its aspect taken from the screen.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		static Camera cached;

		public float orthographicSize { get; set; } = 5;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		// the first enabled camera on an active object tagged MainCamera
		public static Camera main
		{
			get
			{
				if (Usable(cached)) return cached;
				cached = null;
				foreach (var g in GameObject.live)
					if (g.tag == "MainCamera" && g.activeInHierarchy)
						foreach (var c in g.components)
							if (Usable(c as Camera)) return cached = (Camera)c;
				return null;
			}
		}

		static bool Usable(Camera c) { return c != null && c.enabled && c.gameObject.tag == "MainCamera" && c.gameObject.activeInHierarchy; }

		// a world point inside the view
		internal bool Sees(Vector3 p)
		{
			Vector3 c = transform.position;
			return Math.Abs(p.x - c.x) <= orthographicSize * aspect && Math.Abs(p.y - c.y) <= orthographicSize;
		}
	}
}
