// Stands in for SimpleJSON, which no package serves: the members that the game calls, with the
// parsing handed on to System.Text.Json. A missing key reads as an empty node.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string text) { return JSONNode.Wrap(JsonNode.Parse(text)); }
    }

    public class JSONNode
    {
        readonly JsonNode _node;

        internal JSONNode(JsonNode node) { _node = node; }

        internal static JSONNode Wrap(JsonNode node) { return node is JsonArray ? new JSONArray(node) : new JSONNode(node); }

        public JSONNode this[string key] { get { return Wrap((_node as JsonObject)?[key]); } }
        public JSONNode this[int index] { get { return Wrap(_node is JsonArray array && index >= 0 && index < array.Count ? array[index] : null); } }

        /// <summary>A string's text, a number's or a bool's JSON; empty for anything else.</summary>
        public string Value
        {
            get
            {
                if (!(_node is JsonValue value))
                    return string.Empty;
                return value.TryGetValue(out string text) ? text : value.ToJsonString();
            }
        }
        public int AsInt { get { return int.TryParse(Value, out var number) ? number : 0; } }
        public bool AsBool { get { return bool.TryParse(Value, out var flag) && flag; } }
        /// <summary>Null unless the node is an array.</summary>
        public JSONArray AsArray { get { return this as JSONArray; } }

        public IEnumerable<JSONNode> Childs
        {
            get
            {
                if (_node is JsonArray array)
                    return array.Select(Wrap).ToList();
                if (_node is JsonObject obj)
                    return obj.Select(pair => Wrap(pair.Value)).ToList();
                return Enumerable.Empty<JSONNode>();
            }
        }
        public int Count { get { return Childs.Count(); } }
    }

    public class JSONArray : JSONNode
    {
        internal JSONArray(JsonNode node) : base(node) { }
    }
}
