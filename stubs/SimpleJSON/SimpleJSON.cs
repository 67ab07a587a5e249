// Replacement for SimpleJSON (the JSON plug-in the game used), written for this project: JSON.Parse
// and the JSONNode members the game uses, with SimpleJSON's behaviour; the JSON text is parsed and
// written by Newtonsoft.Json. Like SimpleJSON, a key that is missing (or asked of a node that is not
// an object) reads as null, and a node converts to string as its Value: the text of a string, number
// or boolean, "null" for null, "" for an object or array.
using System;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string aJSON)
		{
			if (aJSON == null) return null;
			using (var reader = new JsonTextReader(new StringReader(aJSON)) { DateParseHandling = DateParseHandling.None })
			{
				if (!reader.Read()) return null;
				return new JSONNode(JToken.ReadFrom(reader));
			}
		}
	}

	public class JSONNode
	{
		readonly JToken token;

		internal JSONNode(JToken token) { this.token = token; }

		public JSONNode this[string aKey]
		{
			get
			{
				var o = token as JObject;
				JToken t;
				return o != null && o.TryGetValue(aKey, out t) ? new JSONNode(t) : null;
			}
		}

		public bool IsContain(string aKey)
		{
			var o = token as JObject;
			return o != null && o.ContainsKey(aKey);
		}

		public string Value
		{
			get
			{
				switch (token.Type)
				{
					case JTokenType.Object:
					case JTokenType.Array: return "";
					case JTokenType.Null: return "null";
					case JTokenType.Boolean: return (bool)token ? "true" : "false";
					default: return Convert.ToString(((JValue)token).Value, CultureInfo.InvariantCulture);
				}
			}
		}

		public static implicit operator string(JSONNode d) { return d == null ? null : d.Value; }

		public override string ToString() { return token.ToString(Formatting.None); }
	}
}
