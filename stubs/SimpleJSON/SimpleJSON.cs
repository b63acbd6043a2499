// Stand-in for SimpleJSON, the small JSON library the saves use: a node tree (object, array, string,
// number, bool, null) with implicit conversions, parsed through System.Text.Json, written as compact JSON.
using System;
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
            using (var doc = JsonDocument.Parse(aJSON)) return From(doc.RootElement);
        }

        static JSONNode From(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var o = new JSONObject();
                    foreach (var p in e.EnumerateObject()) o.Add(p.Name, From(p.Value));
                    return o;
                case JsonValueKind.Array:
                    var a = new JSONArray();
                    foreach (var v in e.EnumerateArray()) a.Add(From(v));
                    return a;
                case JsonValueKind.String: return new JSONString(e.GetString());
                case JsonValueKind.Number: return new JSONNumber(e.GetRawText());
                case JsonValueKind.True: return new JSONBool(true);
                case JsonValueKind.False: return new JSONBool(false);
                default: return new JSONNull();
            }
        }
    }

    public abstract class JSONNode
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        // A missing key or index reads as a JSONNull: 0, false and null through the conversions.
        public virtual JSONNode this[string aKey] { get { return new JSONNull(); } set { } }
        public virtual string Value { get { return ""; } }
        public virtual void Add(string aKey, JSONNode aItem) { }
        public void Add(JSONNode aItem) { Add(null, aItem); }

        public virtual double AsDouble
        {
            get { double d; return double.TryParse(Value, NumberStyles.Float, Inv, out d) ? d : 0; }
        }
        public virtual long AsLong
        {
            get { long l; return long.TryParse(Value, NumberStyles.Integer, Inv, out l) ? l : (long)AsDouble; }
        }
        public int AsInt { get { return (int)AsLong; } }
        public float AsFloat { get { return (float)AsDouble; } }
        public virtual bool AsBool
        {
            // Real SimpleJSON treats any text that is not "true" or "false" but is not empty as
            // true. Here that text goes through AsDouble, so "0" gives false and non-numeric text
            // gives false.
            get { bool b; return bool.TryParse(Value, out b) ? b : AsDouble != 0; }
        }

        internal abstract void Write(StringBuilder sb);
        public override string ToString() { var sb = new StringBuilder(); Write(sb); return sb.ToString(); }

        internal static void Quote(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                if (c == '"' || c == '\\') sb.Append('\\').Append(c);
                else if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
                else sb.Append(c);
            }
            sb.Append('"');
        }

        static bool IsNull(object n) { return n == null || n is JSONNull; }
        public static bool operator ==(JSONNode a, object b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return a.Equals(b);
        }
        public static bool operator !=(JSONNode a, object b) { return !(a == b); }
        public override bool Equals(object obj) { return ReferenceEquals(this, obj); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static implicit operator JSONNode(string s) { return s == null ? (JSONNode)new JSONNull() : new JSONString(s); }
        public static implicit operator JSONNode(int n) { return new JSONNumber(n.ToString(Inv)); }
        public static implicit operator JSONNode(long n) { return new JSONNumber(n.ToString(Inv)); }
        public static implicit operator JSONNode(float n) { return new JSONNumber(n.ToString("R", Inv)); }
        public static implicit operator JSONNode(double n) { return new JSONNumber(n.ToString("R", Inv)); }
        public static implicit operator JSONNode(bool b) { return new JSONBool(b); }

        public static implicit operator string(JSONNode d) { return IsNull(d) ? null : d.Value; }
        public static implicit operator int(JSONNode d) { return IsNull(d) ? 0 : d.AsInt; }
        public static implicit operator long(JSONNode d) { return IsNull(d) ? 0 : d.AsLong; }
        public static implicit operator float(JSONNode d) { return IsNull(d) ? 0 : d.AsFloat; }
        public static implicit operator double(JSONNode d) { return IsNull(d) ? 0 : d.AsDouble; }
        public static implicit operator bool(JSONNode d) { return !IsNull(d) && d.AsBool; }
    }

    public class JSONObject : JSONNode
    {
        readonly Dictionary<string, JSONNode> dict = new Dictionary<string, JSONNode>();

        public override JSONNode this[string aKey]
        {
            // Real SimpleJSON gives a lazy node for a missing key, and assigning into it adds the
            // key to this object. Here a new JSONNull comes back, and anything written into it is
            // dropped.
            get { JSONNode n; return aKey != null && dict.TryGetValue(aKey, out n) ? n : new JSONNull(); }
            set { Add(aKey, value); }
        }
        // Adding an existing key replaces its value, as SimpleJSON does.
        public override void Add(string aKey, JSONNode aItem)
        {
            dict[aKey ?? Guid.NewGuid().ToString()] = aItem ?? new JSONNull();
        }

        internal override void Write(StringBuilder sb)
        {
            sb.Append('{');
            bool first = true;
            foreach (var kv in dict)
            {
                if (!first) sb.Append(',');
                first = false;
                Quote(sb, kv.Key);
                sb.Append(':');
                kv.Value.Write(sb);
            }
            sb.Append('}');
        }
    }

    public class JSONArray : JSONNode
    {
        readonly List<JSONNode> list = new List<JSONNode>();

        public override void Add(string aKey, JSONNode aItem) { list.Add(aItem ?? new JSONNull()); }

        internal override void Write(StringBuilder sb)
        {
            sb.Append('[');
            for (int i = 0; i < list.Count; i++)
            {
                if (i > 0) sb.Append(',');
                list[i].Write(sb);
            }
            sb.Append(']');
        }
    }

    public class JSONString : JSONNode
    {
        string data;
        public JSONString(string aData) { data = aData; }
        public override string Value { get { return data; } }
        internal override void Write(StringBuilder sb) { Quote(sb, data); }
    }

    public class JSONNumber : JSONNode
    {
        string data; // the number's text as written, so long values keep every digit
        public JSONNumber(string aData) { data = aData; }
        public override string Value { get { return data; } }
        internal override void Write(StringBuilder sb) { sb.Append(data); }
    }

    public class JSONBool : JSONNode
    {
        bool data;
        public JSONBool(bool aData) { data = aData; }
        public override string Value { get { return data ? "true" : "false"; } }
        public override bool AsBool { get { return data; } }
        public override double AsDouble { get { return data ? 1 : 0; } }
        internal override void Write(StringBuilder sb) { sb.Append(Value); }
    }

    public class JSONNull : JSONNode
    {
        internal override void Write(StringBuilder sb) { sb.Append("null"); }
    }
}
