// Replacement for LitJson (the JSON library the game used), written for this project: JsonData and
// JsonType with LitJson's behaviour; the JSON text is parsed and written by Newtonsoft.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using NJ = Newtonsoft.Json;

namespace LitJson
{
	public enum JsonType
	{
		None,
		Object,
		Array,
		String,
		Int,
		Long,
		Double,
		Boolean
	}

	public class JsonData : IEnumerable
	{
		List<JsonData> inst_array;
		Dictionary<string, JsonData> inst_object;
		bool inst_boolean;
		double inst_double;
		int inst_int;
		long inst_long;
		string inst_string;
		JsonType type;

		public JsonData() { }

		public JsonData(object obj)
		{
			if (obj is bool) { type = JsonType.Boolean; inst_boolean = (bool)obj; }
			else if (obj is double) { type = JsonType.Double; inst_double = (double)obj; }
			else if (obj is int) { type = JsonType.Int; inst_int = (int)obj; }
			else if (obj is long) { type = JsonType.Long; inst_long = (long)obj; }
			else if (obj is string) { type = JsonType.String; inst_string = (string)obj; }
			else throw new ArgumentException("Unable to wrap the given object with JsonData");
		}

		public JsonData this[string prop_name]
		{
			get { EnsureDictionary(); return inst_object[prop_name]; }
			set { EnsureDictionary(); inst_object[prop_name] = value; }
		}

		public void SetJsonType(JsonType type)
		{
			if (this.type == type) return;
			switch (type)
			{
				case JsonType.Object: inst_object = new Dictionary<string, JsonData>(); break;
				case JsonType.Array: inst_array = new List<JsonData>(); break;
				case JsonType.String: inst_string = default(string); break;
				case JsonType.Int: inst_int = default(int); break;
				case JsonType.Long: inst_long = default(long); break;
				case JsonType.Double: inst_double = default(double); break;
				case JsonType.Boolean: inst_boolean = default(bool); break;
			}
			this.type = type;
		}

		IEnumerator IEnumerable.GetEnumerator() { return EnsureCollection().GetEnumerator(); }

		public override string ToString()
		{
			switch (type)
			{
				case JsonType.Array: return "JsonData array";
				case JsonType.Boolean: return inst_boolean.ToString();
				case JsonType.Double: return inst_double.ToString();
				case JsonType.Int: return inst_int.ToString();
				case JsonType.Long: return inst_long.ToString();
				case JsonType.Object: return "JsonData object";
				case JsonType.String: return inst_string;
			}
			return "Uninitialized JsonData";
		}

		internal void Write(NJ.JsonTextWriter w, int depth)
		{
			switch (type)
			{
				case JsonType.Object:
					w.WriteStartObject();
					foreach (KeyValuePair<string, JsonData> e in inst_object)
					{
						w.WritePropertyName(e.Key);
						JsonMapper.WriteValue(e.Value, w, depth + 1);
					}
					w.WriteEndObject();
					break;
				case JsonType.Array:
					w.WriteStartArray();
					foreach (JsonData e in inst_array) JsonMapper.WriteValue(e, w, depth + 1);
					w.WriteEndArray();
					break;
				case JsonType.String: w.WriteValue(inst_string); break;
				case JsonType.Int: w.WriteValue(inst_int); break;
				case JsonType.Long: w.WriteValue(inst_long); break;
				case JsonType.Double: w.WriteValue(inst_double); break;
				case JsonType.Boolean: w.WriteValue(inst_boolean); break;
				default: w.WriteNull(); break;
			}
		}

		internal static JsonData FromToken(JToken tok)
		{
			if (tok == null) return null;
			var data = new JsonData();
			switch (tok.Type)
			{
				case JTokenType.Object:
					data.SetJsonType(JsonType.Object);
					foreach (JProperty p in ((JObject)tok).Properties()) data.inst_object[p.Name] = FromToken(p.Value);
					return data;
				case JTokenType.Array:
					data.SetJsonType(JsonType.Array);
					foreach (JToken item in (JArray)tok) data.inst_array.Add(FromToken(item));
					return data;
			}
			object v = JsonMapper.Primitive((JValue)tok);
			return v == null ? null : new JsonData(v);
		}

		ICollection EnsureCollection()
		{
			if (type == JsonType.Array) return inst_array;
			if (type == JsonType.Object) return inst_object;
			throw new InvalidOperationException("The JsonData instance has to be initialized first");
		}

		void EnsureDictionary()
		{
			if (type == JsonType.Object) return;
			if (type != JsonType.None) throw new InvalidOperationException("Instance of JsonData is not a dictionary");
			SetJsonType(JsonType.Object);
		}
	}
}
