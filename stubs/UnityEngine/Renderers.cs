// Stands in for Unity's engine (UnityEngine): renderers (SpriteRenderer, LineRenderer) and the assets they draw
// (Sprite, Material, Texture2D, Gradient). Headless: nothing is drawn, the renderers keep what the game sets and
// `show` prints the sprite, its colour and material.
namespace UnityEngine
{
	public enum TextureFormat { RGB24 = 3, ARGB32 = 5 }

	public class Material : Object { }

	public class Gradient : Object { }

	public class Texture2D : Object
	{
		public int width { get; private set; }
		public int height { get; private set; }
		public Texture2D() { }
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { this.width = width; this.height = height; }
		// no screen to read from: the texture stays blank
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { texture = texture, rect = rect, name = texture.name };
		}
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		public Material sharedMaterial { get; set; }
		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }

		// drawn, and its position inside the main camera's view
		public bool isVisible
		{
			get
			{
				Camera cam = Camera.main;
				return enabled && gameObject.activeInHierarchy && cam != null && cam.Sees(transform.position);
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }

		internal override string ShowText()
		{
			if (!enabled || sprite == null) return null;
			string shown = string.IsNullOrEmpty(sprite.name) ? sprite.rect.width + "x" + sprite.rect.height : sprite.name;
			return "sprite " + shown + (color == Color.white ? "" : " " + color) + (sharedMaterial == null ? "" : " material " + sharedMaterial.name);
		}
	}

	public class LineRenderer : Renderer
	{
		readonly Vector3[] positions = new Vector3[2];
		public Gradient colorGradient { get; set; }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}
}
