// Stand-in for the JsonFx library: JsonWriter.Serialize and JsonReader.Deserialize, handed on to System.Text.Json.
using System.Text.Encodings.Web;
using System.Text.Json;

namespace JsonFx.Json {

	public class JsonWriter {

		static readonly JsonSerializerOptions options = new JsonSerializerOptions {
			IncludeFields = true,
			Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
		};

		// A Dictionary<string, string> comes out as a plain JSON object.
		public static string Serialize (object value) {
			if (value == null) {
				return "null";
			}
			return JsonSerializer.Serialize(value, value.GetType(), options);
		}
	}

	public class JsonReader {

		static readonly JsonSerializerOptions options = new JsonSerializerOptions {
			IncludeFields = true,
			PropertyNameCaseInsensitive = true
		};

		// JSON property names match public properties and fields whatever their case.
		public static T Deserialize<T> (string value) {
			return JsonSerializer.Deserialize<T>(value, options);
		}
	}
}
