// Stand-in for the SimpleJSON package (JSON.Parse, JSONNode), handing on to Newtonsoft.Json.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            var reader = new JsonTextReader(new StringReader(aJSON)) { DateParseHandling = DateParseHandling.None };
            return new JSONNode(JToken.ReadFrom(reader));
        }
    }

#pragma warning disable CS0660, CS0661
    // A node wraps one JToken; a missing key or index wraps none and reads as a null string, 0 or false.
    public class JSONNode
    {
        JToken token;

        internal JSONNode(JToken token) { this.token = token; }

        bool IsNull => token == null || token.Type == JTokenType.Null;

        // The value as text: a string unquoted, a number or bool as JSON, null for JSON null or when missing.
        string Value => IsNull ? null
            : token.Type == JTokenType.String ? (string)token : token.ToString(Formatting.None);

        double Number => double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : 0;

        void Put(JToken value)
        {
            // A node read from a missing key has no token, so setting it changes only this wrapper
            // in this stub, whereas SimpleJSON's lazy node adds the key to its parent.
            if (token?.Parent != null) token.Replace(value);
            token = value;
        }

        public virtual JSONNode this[int aIndex]
        {
            get
            {
                JToken child = token is JContainer c && aIndex >= 0 && aIndex < c.Count ? c.Children().ElementAt(aIndex) : null;
                return new JSONNode(child is JProperty p ? p.Value : child);
            }
            // An index outside the array makes Newtonsoft's JArray throw in this stub, whereas
            // SimpleJSON appends the value.
            set { if (token is JArray a) a[aIndex] = value?.token ?? JValue.CreateNull(); }
        }

        public virtual JSONNode this[string aKey]
        {
            get { return new JSONNode((token as JObject)?[aKey]); }
            set { if (token is JObject o) o[aKey] = value?.token ?? JValue.CreateNull(); }
        }

        public virtual int Count => token is JContainer c ? c.Count : 0;

        public virtual int AsInt { get => (int)AsLong; set => Put(new JValue(value)); }

        public virtual long AsLong
        {
            get => long.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out long l) ? l : (long)Number;
            set => Put(new JValue(value));
        }

        public virtual float AsFloat { get => (float)Number; set => Put(new JValue(value)); }

        public override string ToString() => token == null ? "" : token.ToString(Formatting.None);

        public static implicit operator string(JSONNode d) => d?.Value;

        public static implicit operator JSONNode(long n) => new JSONNode(new JValue(n));

        public static bool operator ==(JSONNode a, object b)
        {
            bool aNull = a is null || a.IsNull;
            if (b is null || (b is JSONNode n && n.IsNull)) return aNull;
            if (aNull) return false;
            return a.Value == (b is JSONNode node ? node.Value : Convert.ToString(b, CultureInfo.InvariantCulture));
        }

        public static bool operator !=(JSONNode a, object b) => !(a == b);
    }
}
