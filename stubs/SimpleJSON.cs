// Stand-in for SimpleJSON: a read-only JSON node; parsing is handed on to System.Text.Json.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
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

        /// <summary>The index-th array item or object member value.</summary>
        public JSONNode this[int index]
        {
            get { return Children.ElementAt(index); }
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

        public float AsFloat
        {
            get
            {
                float v;
                return float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0f;
            }
        }

        public bool AsBool
        {
            get
            {
                bool v;
                return bool.TryParse(Value, out v) ? v : !string.IsNullOrEmpty(Value);
            }
        }

        public int Count
        {
            get { return Children.Count(); }
        }

        public IEnumerable<string> Keys
        {
            get { return m_element.ValueKind == JsonValueKind.Object ? m_element.EnumerateObject().Select(p => p.Name) : Enumerable.Empty<string>(); }
        }

        public IEnumerable<JSONNode> Children
        {
            get
            {
                switch (m_element.ValueKind)
                {
                    case JsonValueKind.Object:
                        return m_element.EnumerateObject().Select(p => new JSONNode(p.Value));
                    case JsonValueKind.Array:
                        return m_element.EnumerateArray().Select(e => new JSONNode(e));
                    default:
                        return Enumerable.Empty<JSONNode>();
                }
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
