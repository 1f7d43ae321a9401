// Stands in for the EasyFont plug-in's EasyFontTextMesh: a text label component; `show` prints its Text (and its
// colour when not white).
using UnityEngine;

public class EasyFontTextMesh : MonoBehaviour
{
	public string Text { get; set; }
	public float Size { get; set; }
	public Color FontColorTop { get; set; } = Color.white;
	public Color OutlineColor { get; set; }
	public int SortingLayerOrder { get; set; }

	// rebuilds the drawn mesh; headless there is no mesh to rebuild
	public void RefreshMesh(bool updateTexCoords, bool updateColors) { }

	internal override string ShowText()
	{
		if (Text == null) return null;
		return "\"" + Text + "\"" + (FontColorTop == Color.white ? "" : " " + FontColorTop);
	}
}
