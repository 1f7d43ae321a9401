using System;
using System.Collections.Generic;
using UnityEngine;

// The game's texts in its 11 languages, read from Resources/Localization (a tab-separated table:
// key, then one column per language code in the header line).
public static class LocalizationText
{
	// The game's language ids (PlayerPrefs "language").
	public enum languages { English, Spanish, Portuguese, ChineseSimplified, ChineseTraditional, German, Russian, Turkish, Japanese, French, Korean }

	static string language = "EN";
	static string[] codes;
	static Dictionary<string, string[]> texts;

	public static void SetLanguage(string code)
	{
		language = code;
	}

	public static string GetText(string key)
	{
		if (texts == null)
			Load();
		string[] row;
		int column = Array.IndexOf(codes, language);
		if (!texts.TryGetValue(key, out row) || column < 1)
			return key;
		return row[column];
	}

	static void Load()
	{
		string[] lines = (Resources.Load("Localization") as TextAsset).text.Replace("\r", "").Split('\n');
		codes = lines[0].Split('\t');
		texts = new Dictionary<string, string[]>();
		for (int i = 1; i < lines.Length; i++)
		{
			string[] row = lines[i].Split('\t');
			if (row.Length > 1)
				texts[row[0]] = row;
		}
	}
}
