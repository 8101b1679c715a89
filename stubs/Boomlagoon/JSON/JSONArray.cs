// Stand-in for the rest of the Boomlagoon JSON library, reading JSON with System.Text.Json.
namespace Boomlagoon.JSON
{
	using System.Collections.Generic;
	using System.Text;
	using System.Text.Json;

	public class JSONArray
	{
		readonly List<JSONValue> values = new List<JSONValue>();

		internal static JSONArray From(JsonElement element)
		{
			JSONArray array = new JSONArray();
			foreach (JsonElement item in element.EnumerateArray())
			{
				array.values.Add(JSONValue.From(item));
			}
			return array;
		}

		public int Length
		{
			get { return values.Count; }
		}

		public JSONValue this[int index]
		{
			get { return values[index]; }
		}

		public override string ToString()
		{
			StringBuilder builder = new StringBuilder("[");
			for (int i = 0; i < values.Count; i++)
			{
				if (i > 0) builder.Append(',');
				builder.Append(values[i].ToString());
			}
			return builder.Append(']').ToString();
		}
	}
}
