// Stand-in for the MiniJSON helper: JSON text to and from dictionaries and lists, through System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

/// <summary>
/// Turns JSON text into nested dictionaries, lists and plain values, and back again. jsonDecode
/// hands the parsed root element to Read, which walks it; jsonEncode lets Write feed a
/// Utf8JsonWriter and gathers its output in memory as UTF-8 text.
/// </summary>
public static class MiniJSON
{
	/// <summary>
	/// Objects become Dictionary&lt;string, object&gt;, arrays List&lt;object&gt;, whole numbers long,
	/// other numbers double. Text that is not JSON gives null.
	/// </summary>
	public static object jsonDecode(string json)
	{
		if (json == null) return null;
		try {
			using (JsonDocument doc = JsonDocument.Parse(json))
				return Read(doc.RootElement);
		}
		catch (JsonException) {
			return null;
		}
	}

	static object Read(JsonElement e)
	{
		switch (e.ValueKind) {
		case JsonValueKind.Object:
			Dictionary<string, object> obj = new Dictionary<string, object>();
			foreach (JsonProperty p in e.EnumerateObject()) obj[p.Name] = Read(p.Value);
			return obj;
		case JsonValueKind.Array:
			List<object> list = new List<object>();
			foreach (JsonElement item in e.EnumerateArray()) list.Add(Read(item));
			return list;
		case JsonValueKind.String: return e.GetString();
		case JsonValueKind.Number:
			long l;
			if (e.TryGetInt64(out l)) return l;
			return e.GetDouble();
		case JsonValueKind.True: return true;
		case JsonValueKind.False: return false;
		default: return null;
		}
	}

	/// <summary>
	/// Dictionaries become objects, other collections arrays; anything unknown is written as its text.
	/// </summary>
	public static string jsonEncode(object json)
	{
		MemoryStream stream = new MemoryStream();
		JsonWriterOptions options = new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
		using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, options))
			Write(writer, json);
		return Encoding.UTF8.GetString(stream.ToArray());
	}

	static void Write(Utf8JsonWriter w, object value)
	{
		if (value == null) { w.WriteNullValue(); return; }
		if (value is string || value is char || value is Enum) { w.WriteStringValue(value.ToString()); return; }
		if (value is bool) { w.WriteBooleanValue((bool)value); return; }
		if (value is IDictionary) {
			w.WriteStartObject();
			foreach (DictionaryEntry entry in (IDictionary)value) {
				w.WritePropertyName(entry.Key.ToString());
				Write(w, entry.Value);
			}
			w.WriteEndObject();
			return;
		}
		if (value is IEnumerable) {
			w.WriteStartArray();
			foreach (object item in (IEnumerable)value) Write(w, item);
			w.WriteEndArray();
			return;
		}
		switch (Type.GetTypeCode(value.GetType())) {
		case TypeCode.SByte: case TypeCode.Byte: case TypeCode.Int16: case TypeCode.UInt16:
		case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64:
			w.WriteNumberValue(Convert.ToInt64(value)); return;
		case TypeCode.UInt64: case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
			w.WriteNumberValue(Convert.ToDouble(value)); return;
		}
		w.WriteStringValue(value.ToString());
	}
}
