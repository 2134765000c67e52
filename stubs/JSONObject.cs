// Stand-in for the JSONObject asset, which no registry serves: hands the parsing on to System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

public class JSONObject {
	public bool b;
	public string str;
	public List<JSONObject> list = new List<JSONObject>();
	JsonElement m_Element;

	public JSONObject(string content) : this(JsonDocument.Parse(content).RootElement) {
	}

	JSONObject(JsonElement element) {
		m_Element = element;
		b = element.ValueKind == JsonValueKind.True;
		if(element.ValueKind == JsonValueKind.String) {
			str = element.GetString();
		} else if(element.ValueKind == JsonValueKind.Array) {
			foreach(JsonElement item in element.EnumerateArray()) {
				list.Add(new JSONObject(item));
			}
		}
	}

	public JSONObject GetField(string name) {
		return m_Element.ValueKind == JsonValueKind.Object && m_Element.TryGetProperty(name, out JsonElement field) ? new JSONObject(field) : null;
	}
}
