// Stand-in for SimpleJSON: a read-only JSON node; parsing is handed on to System.Text.Json.
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON
{
    public class JSONNode
    {
        private static readonly JsonDocumentOptions s_options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

        private readonly JsonElement m_element;

        private JSONNode(JsonElement element)
        {
            m_element = element;
        }

        public static JSONNode Parse(string text)
        {
            using (JsonDocument doc = JsonDocument.Parse(text, s_options))
            {
                return new JSONNode(doc.RootElement.Clone());
            }
        }

        /// <summary>The member named key, or null when absent (or not an object).</summary>
        public JSONNode this[string key]
        {
            get
            {
                JsonElement child;
                return m_element.ValueKind == JsonValueKind.Object && m_element.TryGetProperty(key, out child) ? new JSONNode(child) : null;
            }
        }

        /// <summary>Strings unquoted; anything else as its JSON text.</summary>
        public string Value
        {
            get { return m_element.ValueKind == JsonValueKind.String ? m_element.GetString() : m_element.GetRawText(); }
        }

        public int AsInt
        {
            get
            {
                int v;
                return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
            }
        }
    }

    public static class JSON
    {
        public static JSONNode Parse(string text)
        {
            return JSONNode.Parse(text);
        }
    }
}
