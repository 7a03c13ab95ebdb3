// Stand-in for LitJson's JsonData, JsonMapper and enums, over System.Text.Json.
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace LitJson
{
    public enum JsonType { None, Object, Array, String, Natural, Real, Boolean }

    public enum JsonToken { None, Null, ObjectStart, PropertyName, ObjectEnd, ArrayStart, ArrayEnd, Real, Natural, String, Boolean }

    public enum JsonIgnoreWhen { Never, Serializing, Deserializing }

    /// <summary>
    /// One JSON value. JSON null is a C# null inside objects and arrays, so a missing key and a null value both read as null.
    /// Numbers keep their text as written.
    /// </summary>
    public class JsonData
    {
        private readonly JsonType type;
        private readonly string text;   // string value, number text, or "True"/"False"
        private readonly OrderedDictionary<string, JsonData> members;
        private readonly List<JsonData> items;

        private JsonData(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    type = JsonType.Object;
                    members = new OrderedDictionary<string, JsonData>();
                    foreach (JsonProperty p in e.EnumerateObject())
                    {
                        members[p.Name] = From(p.Value);
                    }
                    break;
                case JsonValueKind.Array:
                    type = JsonType.Array;
                    items = new List<JsonData>();
                    foreach (JsonElement item in e.EnumerateArray())
                    {
                        items.Add(From(item));
                    }
                    break;
                case JsonValueKind.String:
                    type = JsonType.String;
                    text = e.GetString();
                    break;
                case JsonValueKind.Number:
                    text = e.GetRawText();
                    type = text.IndexOfAny(new[] { '.', 'e', 'E' }) < 0 ? JsonType.Natural : JsonType.Real;
                    break;
                default:
                    type = JsonType.Boolean;
                    text = e.GetBoolean().ToString();
                    break;
            }
        }

        internal static JsonData From(JsonElement e)
        {
            return e.ValueKind == JsonValueKind.Null ? null : new JsonData(e);
        }

        public bool IsObject { get { return type == JsonType.Object; } }

        public bool IsArray { get { return type == JsonType.Array; } }

        public int Count
        {
            // A value that is neither an object nor an array counts 0 here, where LitJson throws
            // InvalidOperationException.
            get { return members != null ? members.Count : items != null ? items.Count : 0; }
        }

        public JsonData this[string key]
        {
            get
            {
                // A missing key, or a value that is not an object, gives null here, where LitJson
                // throws KeyNotFoundException or InvalidOperationException.
                JsonData value = null;
                if (members != null)
                {
                    members.TryGetValue(key, out value);
                }
                return value;
            }
        }

        public JsonData this[int index]
        {
            get { return items[index]; }
        }

        public static explicit operator string(JsonData data)
        {
            // Numbers and booleans convert to their text here, whereas LitJson's cast throws
            // InvalidCastException unless the value holds a string.
            return data == null ? null : data.ToString();
        }

        /// <summary>A string's raw value, a number or bool as its text, an object or array as its JSON.</summary>
        public override string ToString()
        {
            // LitJson returns the fixed text "JsonData object" or "JsonData array" for these
            // instead of their JSON.
            return text ?? ToJson();
        }

        public string ToJson()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                {
                    Write(writer, this);
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        private static void Write(Utf8JsonWriter writer, JsonData data)
        {
            if (data == null)
            {
                writer.WriteNullValue();
                return;
            }
            switch (data.type)
            {
                case JsonType.Object:
                    writer.WriteStartObject();
                    foreach (KeyValuePair<string, JsonData> member in data.members)
                    {
                        writer.WritePropertyName(member.Key);
                        Write(writer, member.Value);
                    }
                    writer.WriteEndObject();
                    break;
                case JsonType.Array:
                    writer.WriteStartArray();
                    foreach (JsonData item in data.items)
                    {
                        Write(writer, item);
                    }
                    writer.WriteEndArray();
                    break;
                case JsonType.String:
                    writer.WriteStringValue(data.text);
                    break;
                case JsonType.Boolean:
                    writer.WriteBooleanValue(data.text == bool.TrueString);
                    break;
                default:
                    writer.WriteRawValue(data.text, true);
                    break;
            }
        }
    }

    public class JsonMapper
    {
        private static readonly JsonDocumentOptions Options = new JsonDocumentOptions
        {
            AllowTrailingCommas = true,
            CommentHandling = JsonCommentHandling.Skip
        };

        /// <summary>Parses JSON text; the text "null" gives null.</summary>
        public static JsonData ToObject(string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json, Options))
            {
                return JsonData.From(doc.RootElement);
            }
        }
    }
}
