// Stand-in for SimpleJSON.JSONNode (SimpleJSON is not available here): one JSON value read by System.Text.Json.
// A missing key or index gives a node that is neither number, string, array nor object.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
    public class JSONNode
    {
        protected readonly JsonElement _element;

        protected JSONNode(JsonElement element)
        {
            _element = element;
        }

        internal static JSONNode Wrap(JsonElement element)
        {
            return element.ValueKind == JsonValueKind.Array ? new JSONArray(element) : new JSONNode(element);
        }

        public bool IsNumber => _element.ValueKind == JsonValueKind.Number;
        public bool IsString => _element.ValueKind == JsonValueKind.String;
        public bool IsArray => _element.ValueKind == JsonValueKind.Array;
        public bool IsObject => _element.ValueKind == JsonValueKind.Object;

        public int Count
        {
            get
            {
                if (IsArray)
                {
                    return _element.GetArrayLength();
                }
                return IsObject ? _element.EnumerateObject().Count() : 0;
            }
        }

        public JSONArray AsArray => this as JSONArray;

        public IEnumerable<JSONNode> Children
        {
            get
            {
                if (IsArray)
                {
                    return _element.EnumerateArray().Select(Wrap).ToList();
                }
                if (IsObject)
                {
                    return _element.EnumerateObject().Select(property => Wrap(property.Value)).ToList();
                }
                return new List<JSONNode>();
            }
        }

        public JSONNode this[int aIndex] =>
            IsArray && aIndex >= 0 && aIndex < _element.GetArrayLength() ? Wrap(_element[aIndex]) : new JSONNode(default);

        public JSONNode this[string aKey] =>
            IsObject && _element.TryGetProperty(aKey, out var value) ? Wrap(value) : new JSONNode(default);

        public static implicit operator int(JSONNode d)
        {
            // Only number nodes convert here, so a string such as "5" gives 0; SimpleJSON parses a
            // string node's text and would give 5.
            return d.IsNumber ? (int)d._element.GetDouble() : 0;
        }

        public static implicit operator string(JSONNode d)
        {
            if (ReferenceEquals(d, null) || d._element.ValueKind == JsonValueKind.Undefined || d._element.ValueKind == JsonValueKind.Null)
            {
                return null;
            }
            return d.IsString ? d._element.GetString() : d._element.GetRawText();
        }
    }

    public class JSONArray : JSONNode
    {
        internal JSONArray(JsonElement element) : base(element)
        {
        }
    }
}
