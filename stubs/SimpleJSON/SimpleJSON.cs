// Plain stand-in for the SimpleJSON library (SimpleJSON.JSON, JSONNode, JSONArray, JSONObject), parsing with System.Text.Json.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            var options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
            using (var doc = JsonDocument.Parse(aJSON.TrimStart('\uFEFF'), options))
                return JSONNode.From(doc.RootElement);
        }
    }

    public abstract class JSONNode : IEnumerable<JSONNode>
    {
        /// <summary>
        /// No indexer here has a setter, and no operator == is defined, so the node given for a
        /// missing key compares unequal to null, unlike SimpleJSON, where a lazy creator equals
        /// null and can be assigned into.
        /// </summary>
        public virtual JSONNode this[string aKey] { get { return new JSONLazyCreator(); } }
        public virtual JSONNode this[int aIndex] { get { return new JSONLazyCreator(); } }
        public virtual int Count { get { return 0; } }
        public virtual string Value { get { return ""; } }

        public virtual JSONArray AsArray { get { return this as JSONArray; } }
        public virtual JSONObject AsObject { get { return this as JSONObject; } }
        public virtual double AsDouble
        {
            get { double v; return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0.0; }
        }
        public int AsInt { get { return (int)AsDouble; } }
        public float AsFloat { get { return (float)AsDouble; } }

        public virtual IEnumerable<JSONNode> Children { get { yield break; } }
        public IEnumerator<JSONNode> GetEnumerator() { return Children.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        // Compact JSON text: a string node gives its text with quotes.
        public override string ToString() { var sb = new StringBuilder(); Write(sb); return sb.ToString(); }
        internal abstract void Write(StringBuilder sb);

        internal static JSONNode From(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var o = new JSONObject();
                    foreach (var p in e.EnumerateObject()) o.Add(p.Name, From(p.Value));
                    return o;
                case JsonValueKind.Array:
                    var a = new JSONArray();
                    foreach (var item in e.EnumerateArray()) a.Add(From(item));
                    return a;
                case JsonValueKind.String: return new JSONString(e.GetString());
                case JsonValueKind.Number: return new JSONNumber(e.GetDouble());
                case JsonValueKind.True: return new JSONBool(true);
                case JsonValueKind.False: return new JSONBool(false);
                default: return new JSONNull();
            }
        }

        internal static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '\\': sb.Append("\\\\"); break;
                    case '"': sb.Append("\\\""); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default: sb.Append(c); break;
                }
            }
            sb.Append('"');
        }
    }

    public class JSONArray : JSONNode
    {
        private readonly List<JSONNode> m_List = new List<JSONNode>();

        public override JSONNode this[int aIndex]
        {
            get { return aIndex < 0 || aIndex >= m_List.Count ? new JSONLazyCreator() : m_List[aIndex]; }
        }
        public override int Count { get { return m_List.Count; } }
        public void Add(JSONNode aItem) { m_List.Add(aItem ?? new JSONNull()); }
        public override IEnumerable<JSONNode> Children { get { return m_List; } }

        internal override void Write(StringBuilder sb)
        {
            sb.Append('[');
            for (int i = 0; i < m_List.Count; i++) { if (i > 0) sb.Append(','); m_List[i].Write(sb); }
            sb.Append(']');
        }
    }

    public class JSONObject : JSONNode
    {
        private readonly Dictionary<string, JSONNode> m_Dict = new Dictionary<string, JSONNode>();

        public override JSONNode this[string aKey]
        {
            get { JSONNode n; return m_Dict.TryGetValue(aKey, out n) ? n : new JSONLazyCreator(); }
        }
        public override int Count { get { return m_Dict.Count; } }
        public void Add(string aKey, JSONNode aItem) { m_Dict[aKey] = aItem ?? new JSONNull(); }
        public override IEnumerable<JSONNode> Children { get { return m_Dict.Values; } }

        internal override void Write(StringBuilder sb)
        {
            sb.Append('{');
            bool first = true;
            foreach (var kv in m_Dict)
            {
                if (!first) sb.Append(',');
                first = false;
                WriteString(sb, kv.Key);
                sb.Append(':');
                kv.Value.Write(sb);
            }
            sb.Append('}');
        }
    }

    public class JSONString : JSONNode
    {
        private readonly string m_Data;
        public JSONString(string aData) { m_Data = aData ?? ""; }
        public override string Value { get { return m_Data; } }
        internal override void Write(StringBuilder sb) { WriteString(sb, m_Data); }
    }

    public class JSONNumber : JSONNode
    {
        private readonly double m_Data;
        public JSONNumber(double aData) { m_Data = aData; }
        public override string Value { get { return m_Data.ToString("R", CultureInfo.InvariantCulture); } }
        public override double AsDouble { get { return m_Data; } }
        internal override void Write(StringBuilder sb) { sb.Append(Value); }
    }

    public class JSONBool : JSONNode
    {
        private readonly bool m_Data;
        public JSONBool(bool aData) { m_Data = aData; }
        public override string Value { get { return m_Data ? "true" : "false"; } }
        public override double AsDouble { get { return m_Data ? 1.0 : 0.0; } }
        internal override void Write(StringBuilder sb) { sb.Append(Value); }
    }

    public class JSONNull : JSONNode
    {
        public override string Value { get { return "null"; } }
        internal override void Write(StringBuilder sb) { sb.Append("null"); }
    }

    // What a missing key or index gives: AsInt 0, AsArray/AsObject empty.
    internal class JSONLazyCreator : JSONNode
    {
        /// <summary>
        /// AsArray and AsObject give a new node that is not linked to anything, whereas
        /// SimpleJSON's lazy creator puts the node it makes into its parent under the missing key
        /// or index.
        /// </summary>
        public override JSONArray AsArray { get { return new JSONArray(); } }
        public override JSONObject AsObject { get { return new JSONObject(); } }
        internal override void Write(StringBuilder sb) { }
    }
}
