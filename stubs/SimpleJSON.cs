/*
 * A small replacement for the SimpleJSON library (namespace SimpleJSON), written from what src/
 * calls; parsing is handed to System.Text.Json. ToString() writes valid JSON (numbers and bools
 * bare, strings quoted and escaped) that parses back to the same tree.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON) => JSONNode.Parse(aJSON);
    }

    public abstract class JSONNode
    {
        public virtual JSONNode this[string aKey] => null;
        public virtual JSONNode this[int aIndex] => null;
        public virtual int Count => 0;
        public virtual string Value => "";
        public int AsInt => int.TryParse(Value, out var i) ? i : double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? (int)d : 0;
        public bool AsBool => bool.TryParse(Value, out var b) ? b : AsInt != 0;
        public JSONArray AsArray => this as JSONArray;
        public JSONClass AsObject => this as JSONClass;

        public static implicit operator string(JSONNode d) => d?.Value;

        public static JSONNode Parse(string aJSON)
        {
            using (var doc = JsonDocument.Parse(aJSON)) return From(doc.RootElement);
        }

        static JSONNode From(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var obj = new JSONClass();
                    foreach (var p in e.EnumerateObject()) obj.Add(p.Name, From(p.Value));
                    return obj;
                case JsonValueKind.Array:
                    var arr = new JSONArray();
                    foreach (var item in e.EnumerateArray()) arr.Add(From(item));
                    return arr;
                case JsonValueKind.String:
                    return new JSONData(e.GetString());
                default:
                    return new JSONData(e.GetRawText(), false);
            }
        }
    }

    public class JSONArray : JSONNode
    {
        readonly List<JSONNode> list = new List<JSONNode>();
        public override JSONNode this[int aIndex] => aIndex >= 0 && aIndex < list.Count ? list[aIndex] : null;
        public override int Count => list.Count;
        public void Add(JSONNode aItem) => list.Add(aItem);
        public override string ToString() => "[" + string.Join(",", list.Select(n => n.ToString())) + "]";
    }

    public class JSONClass : JSONNode, IEnumerable<KeyValuePair<string, JSONNode>>
    {
        readonly List<KeyValuePair<string, JSONNode>> members = new List<KeyValuePair<string, JSONNode>>();
        /// <summary>
        /// A missing key gives null here, and so does an out-of-range array index. In SimpleJSON,
        /// both give a placeholder node that compares equal to null, yields 0 or empty values, and
        /// creates the member when you assign to it. So calling Value or AsInt on a missing member
        /// throws here instead of returning a default.
        /// </summary>
        public override JSONNode this[string aKey] => members.FirstOrDefault(m => m.Key == aKey).Value;
        public override int Count => members.Count;

        public void Add(string aKey, JSONNode aItem)
        {
            members.RemoveAll(m => m.Key == aKey);
            members.Add(new KeyValuePair<string, JSONNode>(aKey, aItem));
        }

        public IEnumerator<KeyValuePair<string, JSONNode>> GetEnumerator() => members.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public override string ToString() => "{" + string.Join(",", members.Select(m => JsonSerializer.Serialize(m.Key) + ":" + m.Value.ToString())) + "}";
    }

    public class JSONData : JSONNode
    {
        readonly string data;
        readonly bool quoted;

        public JSONData(string aData) : this(aData, true) { }
        public JSONData(int aData) : this(aData.ToString(CultureInfo.InvariantCulture), false) { }
        public JSONData(bool aData) : this(aData ? "true" : "false", false) { }
        internal JSONData(string aData, bool quoted) { data = aData ?? ""; this.quoted = quoted; }

        public override string Value => data;
        public override string ToString() => quoted ? JsonSerializer.Serialize(data) : data;
    }
}
