// Stand-in for the JSONObject library, handing on to System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

public class JSONObject {
	public List<JSONObject> list = new List<JSONObject>();
	public float n;
	public string str;
	public bool b;
	readonly JsonElement element;

	public JSONObject(string json) : this(JsonDocument.Parse(json).RootElement) {
	}

	JSONObject(JsonElement element) {
		this.element = element;
		// Only arrays fill list here; the JSONObject library also puts an object's field values in
		// list.
		if (element.ValueKind == JsonValueKind.Array) {
			foreach (JsonElement item in element.EnumerateArray()) {
				list.Add(new JSONObject(item));
			}
		} else if (element.ValueKind == JsonValueKind.Number) {
			n = element.GetSingle();
		} else if (element.ValueKind == JsonValueKind.String) {
			str = element.GetString();
		}
		b = element.ValueKind == JsonValueKind.True;
	}

	/// <summary>
	/// The field of an object, else null.
	/// </summary>
	public JSONObject GetField(string name) {
		JsonElement field;
		return element.ValueKind == JsonValueKind.Object && element.TryGetProperty(name, out field) ? new JSONObject(field) : null;
	}
}
