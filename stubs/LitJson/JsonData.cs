// Replacement for LitJson's JsonData, written for this project from the game's calls: a JSON value read
// by JsonMapper.ToObject (the game reads a member of an object by its name, and a value as text). The
// value itself is held and read by the Newtonsoft.Json package.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace LitJson
{
	public class JsonData
	{
		readonly JToken value;

		internal JsonData(JToken value) { this.value = value; }

		// The member of this object of that name (null when its value is null).
		public JsonData this[string name]
		{
			get
			{
				var obj = value as JObject;
				JToken member;
				if (obj == null || !obj.TryGetValue(name, out member)) throw new KeyNotFoundException("the JSON value has no member " + name);
				return member.Type == JTokenType.Null ? null : new JsonData(member);
			}
		}

		// A string as it is, another plain value as its text, an object or a list as its JSON.
		public override string ToString()
		{
			var plain = value as JValue;
			return plain != null ? plain.ToString() : value.ToString(Newtonsoft.Json.Formatting.None);
		}
	}
}
