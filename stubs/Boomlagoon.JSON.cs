// Stand-in for Boomlagoon.JSON, which no registry serves: the members the app's scripts call,
// handing on to System.Text.Json.
using System.Text.Json;

namespace Boomlagoon.JSON
{
    public class JSONObject
    {
        readonly JsonElement json;

        JSONObject(JsonElement json) => this.json = json;

        public static JSONObject Parse(string text) => new JSONObject(JsonDocument.Parse(text).RootElement);

        public string GetString(string key) => json.TryGetProperty(key, out var value) ? value.GetString() : null;

        public JSONArray GetArray(string key) => json.TryGetProperty(key, out var value) ? new JSONArray(value) : null;
    }

    public class JSONArray
    {
        readonly JsonElement items;

        internal JSONArray(JsonElement items) => this.items = items;

        public int Length => items.GetArrayLength();

        /// <summary>An entry, whose ToString() is its JSON text.</summary>
        public JsonElement this[int index] => items[index];
    }
}
