// Replacement for the SimpleJSON library (not served by NuGet): JSON.Parse and JSONNode with the
// members the scripts use; the parsing is handed on to System.Text.Json.
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string text) => new JSONNode(JsonDocument.Parse(text).RootElement);
    }

    public class JSONNode
    {
        readonly JsonElement element;
        readonly bool present;

        internal JSONNode(JsonElement element, bool present = true)
        {
            this.element = element;
            this.present = present;
        }

        public JSONNode this[string key] =>
            present && element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out var v) ? new JSONNode(v) : new JSONNode(default, false);

        public JSONNode this[int index] =>
            present && element.ValueKind == JsonValueKind.Array && index < element.GetArrayLength() ? new JSONNode(element[index]) : new JSONNode(default, false);

        public int Count => !present ? 0 : element.ValueKind == JsonValueKind.Array ? element.GetArrayLength()
            : element.ValueKind == JsonValueKind.Object ? element.EnumerateObject().Count() : 0;

        /// <summary>A string's own text, a number or literal as written, empty for null or a missing node.</summary>
        public string Value => !present || element.ValueKind == JsonValueKind.Null ? "" : element.ValueKind == JsonValueKind.String ? element.GetString() : element.GetRawText();

        public static implicit operator string(JSONNode node) => node?.Value;
        public override string ToString() => present ? element.GetRawText() : "";
    }
}
