// Stand-in for SimpleJSON: JSON.Parse and JSONNode handed on to System.Text.Json; a missing key == null.
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            return new JSONNode(JsonNode.Parse(aJSON));
        }
    }

    public class JSONNode
    {
        readonly JsonNode node;

        internal JSONNode(JsonNode node)
        {
            this.node = node;
        }

        public JSONNode this[string aKey]
        {
            get { return new JSONNode(node is JsonObject o && o.TryGetPropertyValue(aKey, out JsonNode v) ? v : null); }
        }

        public JSONNode this[int aIndex]
        {
            get { return new JSONNode(node is JsonArray a && aIndex >= 0 && aIndex < a.Count ? a[aIndex] : null); }
        }

        public int Count
        {
            get { return node is JsonArray a ? a.Count : node is JsonObject o ? o.Count : 0; }
        }

        public string Value
        {
            // For an object or array node this returns its JSON text, whereas SimpleJSON gives an
            // empty string there; a missing node gives an empty string in both.
            get { return node == null ? "" : node is JsonValue v && v.TryGetValue(out string s) ? s : node.ToJsonString(); }
        }

        public static implicit operator string(JSONNode d)
        {
            return d == null ? null : d.Value;
        }

        public static bool operator ==(JSONNode a, object b)
        {
            if (b == null)
                return (object)a == null || a.node == null;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(JSONNode a, object b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return this == obj;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
