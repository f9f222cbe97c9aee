// Replacement for the SimpleJson plugin: own code written from the callers.
using System.Collections.Generic;
using System.Text.Json;

namespace SimpleJson
{
	/// <summary>
	/// A JSON object: each key with its value (JsonObject, List&lt;object&gt;, string, long, double, bool or null).
	/// </summary>
	public class JsonObject : Dictionary<string, object>
	{
	}

	public static class SimpleJson
	{
		public static T DeserializeObject<T>(string _json)
		{
			using (JsonDocument _doc = JsonDocument.Parse(_json)) {
				return (T)To_Value(_doc.RootElement);
			}
		}

		private static object To_Value(JsonElement _element)
		{
			switch (_element.ValueKind) {
			case JsonValueKind.Object:
				JsonObject _obj = new JsonObject();
				foreach (JsonProperty _property in _element.EnumerateObject()) _obj[_property.Name] = To_Value(_property.Value);
				return _obj;
			case JsonValueKind.Array:
				List<object> _list = new List<object>();
				foreach (JsonElement _item in _element.EnumerateArray()) _list.Add(To_Value(_item));
				return _list;
			case JsonValueKind.String:
				return _element.GetString();
			case JsonValueKind.Number:
				long _long;
				if (_element.TryGetInt64(out _long)) return _long;
				return _element.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
			}
		}
	}
}
