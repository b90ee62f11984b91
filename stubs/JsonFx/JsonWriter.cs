// Stand-in for JsonFx's JSON writer (JsonFx.Json): hands on to System.Text.Json.
using System.Text.Json;

namespace JsonFx.Json
{
	public class JsonWriter
	{
		public static string Serialize(object value) => JsonSerializer.Serialize(value);
	}
}
