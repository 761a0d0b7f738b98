// Stand-in for MiniJSON (Facebook.MiniJSON.Json and MiniJSON.Json), handed on to System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Facebook.MiniJSON
{
	/// JSON text to and from plain objects: Dictionary<string, object>, List<object>, string,
	/// long (numbers without a fraction or exponent), double, bool and null.
	public static class Json
	{
		static readonly JsonWriterOptions WriterOptions = new JsonWriterOptions
		{
			Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
		};

		/// The value of the JSON text, or null when the text is null or not valid JSON.
		public static object Deserialize(string json)
		{
			if (json == null)
				return null;
			try
			{
				using (JsonDocument document = JsonDocument.Parse(json))
				{
					return ToObject(document.RootElement);
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		/// The plain object of a parsed JSON value (the Parse stand-in reads its store with it too).
		internal static object ToObject(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					var table = new Dictionary<string, object>();
					foreach (JsonProperty property in element.EnumerateObject())
						table[property.Name] = ToObject(property.Value);
					return table;
				case JsonValueKind.Array:
					var array = new List<object>();
					foreach (JsonElement item in element.EnumerateArray())
						array.Add(ToObject(item));
					return array;
				case JsonValueKind.String:
					return element.GetString();
				case JsonValueKind.Number:
					string raw = element.GetRawText();
					long whole;
					if (raw.IndexOfAny(new[] { '.', 'e', 'E' }) < 0 && element.TryGetInt64(out whole))
						return whole;
					return element.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}

		/// The JSON text of a dictionary, list, string, int, long, float, bool or null (what the code
		/// serializes); any other value is written as the string of its ToString().
		public static string Serialize(object obj)
		{
			using (var stream = new MemoryStream())
			{
				using (var writer = new Utf8JsonWriter(stream, WriterOptions))
				{
					Write(writer, obj);
				}
				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}

		static void Write(Utf8JsonWriter writer, object value)
		{
			switch (value)
			{
				case null:
					writer.WriteNullValue();
					break;
				case string text:
					writer.WriteStringValue(text);
					break;
				case bool flag:
					writer.WriteBooleanValue(flag);
					break;
				case IDictionary table:
					writer.WriteStartObject();
					foreach (DictionaryEntry entry in table)
					{
						writer.WritePropertyName(entry.Key.ToString());
						Write(writer, entry.Value);
					}
					writer.WriteEndObject();
					break;
				case IList array:
					writer.WriteStartArray();
					foreach (object item in array)
						Write(writer, item);
					writer.WriteEndArray();
					break;
				case int or long:
					writer.WriteNumberValue(Convert.ToInt64(value));
					break;
				case float single:
					if (float.IsFinite(single))
						writer.WriteNumberValue(single);
					else
						writer.WriteStringValue(single.ToString(CultureInfo.InvariantCulture));
					break;
				default:
					writer.WriteStringValue(value.ToString());
					break;
			}
		}
	}
}

namespace MiniJSON
{
	/// The same JSON conversions under the other namespace the code names.
	public static class Json
	{
		public static object Deserialize(string json)
		{
			return global::Facebook.MiniJSON.Json.Deserialize(json);
		}

		public static string Serialize(object obj)
		{
			return global::Facebook.MiniJSON.Json.Serialize(obj);
		}
	}
}
