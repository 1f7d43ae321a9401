// Stands in for Unity's engine (UnityEngine): Resources.Load of text files shipped in the app's Assets/Resources folder,
// and TextAsset.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; set; }
	}

	public static class Resources
	{
		// the file Assets/Resources/<name>.* beside the program; null when there is none
		public static Object Load(string name)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources", Path.GetDirectoryName(name));
			if (!Directory.Exists(dir)) return null;
			string file = Directory.GetFiles(dir, Path.GetFileName(name) + ".*").OrderBy(f => f).FirstOrDefault();
			if (file == null) return null;
			return new TextAsset { name = Path.GetFileName(name), text = File.ReadAllText(file) };
		}
	}
}
