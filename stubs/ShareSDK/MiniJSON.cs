// Stand-in for the MiniJSON that ships with ShareSDK (cn.sharesdk.unity3d): Hashtables, lists and values to JSON text.
using System.Text.Encodings.Web;
using System.Text.Json;

namespace cn.sharesdk.unity3d
{
    public static class MiniJSON
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public static string jsonEncode(object json)
        {
            return JsonSerializer.Serialize(json, options);
        }
    }
}
