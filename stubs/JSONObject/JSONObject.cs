// Stands in for the JSONObject plug-in: a parsed JSON value (parsing handed on to System.Text.Json). An object's or
// array's values are in `list` (an object's keys in the same order), a number in `n`, a string in `str`.
using System.Collections.Generic;
using System.Text.Json;

public class JSONObject
{
	public List<JSONObject> list = new List<JSONObject>();
	List<string> keys = new List<string>();
	public float n;
	public string str;

	public JSONObject(string json)
	{
		using (JsonDocument document = JsonDocument.Parse(json)) Read(document.RootElement);
	}

	JSONObject(JsonElement element) { Read(element); }

	void Read(JsonElement element)
	{
		switch (element.ValueKind)
		{
		case JsonValueKind.Object:
			foreach (JsonProperty property in element.EnumerateObject())
			{
				keys.Add(property.Name);
				list.Add(new JSONObject(property.Value));
			}
			break;
		case JsonValueKind.Array:
			foreach (JsonElement item in element.EnumerateArray()) list.Add(new JSONObject(item));
			break;
		case JsonValueKind.Number:
			n = (float)element.GetDouble();
			break;
		case JsonValueKind.String:
			str = element.GetString();
			break;
		}
	}

	public int Count { get { return list.Count; } }

	public JSONObject this[string key]
	{
		get
		{
			int i = keys.IndexOf(key);
			return i < 0 ? null : list[i];
		}
	}
}
