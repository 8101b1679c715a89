// Stand-in for the rest of the Boomlagoon JSON library, reading JSON with System.Text.Json.
namespace Boomlagoon.JSON
{
	using System.Text.Encodings.Web;
	using System.Text.Json;

	public class JSONValue
	{
		static readonly JsonSerializerOptions quoteOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		// For a string, the text itself; for a number, its JSON text as written.
		string text;
		bool boolean;

		public JSONValueType Type { get; private set; }
		public JSONObject Obj { get; private set; }
		internal JSONArray Array { get; private set; }

		JSONValue()
		{
		}

		internal bool Boolean
		{
			get { return Type == JSONValueType.Boolean && boolean; }
		}

		// The string value, other values as their JSON text, and null for a JSON null.
		internal string Str
		{
			get
			{
				if (Type == JSONValueType.String) return text;
				return Type == JSONValueType.Null ? null : ToString();
			}
		}

		internal static JSONValue From(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.String: return new JSONValue { Type = JSONValueType.String, text = element.GetString() };
				case JsonValueKind.Number: return new JSONValue { Type = JSONValueType.Number, text = element.GetRawText() };
				case JsonValueKind.True: return new JSONValue { Type = JSONValueType.Boolean, boolean = true };
				case JsonValueKind.False: return new JSONValue { Type = JSONValueType.Boolean, boolean = false };
				case JsonValueKind.Object: return new JSONValue { Type = JSONValueType.Object, Obj = JSONObject.From(element) };
				case JsonValueKind.Array: return new JSONValue { Type = JSONValueType.Array, Array = JSONArray.From(element) };
				default: return new JSONValue { Type = JSONValueType.Null };
			}
		}

		internal static string Quote(string str)
		{
			return JsonSerializer.Serialize(str, quoteOptions);
		}

		public override string ToString()
		{
			switch (Type)
			{
				case JSONValueType.String: return Quote(text);
				case JSONValueType.Number: return text;
				case JSONValueType.Boolean: return boolean ? "true" : "false";
				case JSONValueType.Object: return Obj.ToString();
				case JSONValueType.Array: return Array.ToString();
				default: return "null";
			}
		}
	}
}
