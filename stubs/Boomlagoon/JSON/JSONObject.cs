// Stand-in for the rest of the Boomlagoon JSON library, reading JSON with System.Text.Json.
namespace Boomlagoon.JSON
{
	using System.Collections.Generic;
	using System.Text;
	using System.Text.Json;

	public class JSONObject
	{
		readonly Dictionary<string, JSONValue> values = new Dictionary<string, JSONValue>();

		// Returns null when the text is not valid JSON or its root is not an object.
		public static JSONObject Parse(string text)
		{
			if (text == null) return null;
			try
			{
				using (JsonDocument document = JsonDocument.Parse(text))
				{
					if (document.RootElement.ValueKind != JsonValueKind.Object) return null;
					return From(document.RootElement);
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		internal static JSONObject From(JsonElement element)
		{
			JSONObject obj = new JSONObject();
			foreach (JsonProperty property in element.EnumerateObject())
			{
				obj.values[property.Name] = JSONValue.From(property.Value);
			}
			return obj;
		}

		public bool ContainsKey(string key)
		{
			return values.ContainsKey(key);
		}

		public JSONValue this[string key]
		{
			get
			{
				JSONValue value;
				return values.TryGetValue(key, out value) ? value : null;
			}
		}

		public string GetString(string key)
		{
			JSONValue value = this[key];
			return value == null ? null : value.Str;
		}

		public bool GetBoolean(string key)
		{
			JSONValue value = this[key];
			return value != null && value.Boolean;
		}

		public JSONArray GetArray(string key)
		{
			JSONValue value = this[key];
			return value == null ? null : value.Array;
		}

		public override string ToString()
		{
			StringBuilder builder = new StringBuilder("{");
			foreach (KeyValuePair<string, JSONValue> pair in values)
			{
				if (builder.Length > 1) builder.Append(',');
				builder.Append(JSONValue.Quote(pair.Key)).Append(':').Append(pair.Value.ToString());
			}
			return builder.Append('}').ToString();
		}
	}
}
