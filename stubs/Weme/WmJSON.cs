// Stand-in for the Weme SDK's JSON helper (WmWemeSDK.JSON.JSONObject), written for this
// project. It does real JSON work with Newtonsoft.Json: parse, read by key, add, and write back out.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace WmWemeSDK.JSON
{
	public class JSONObject
	{
		internal readonly JObject obj;

		public JSONObject() { obj = new JObject(); }

		internal JSONObject(JObject obj) { this.obj = obj; }

		public static JSONObject Parse(string jsonString)
		{
			if (string.IsNullOrEmpty(jsonString)) return null;
			try
			{
				var token = JToken.Parse(jsonString);
				return token.Type == JTokenType.Object ? new JSONObject((JObject)token) : null;
			}
			catch (JsonException e)
			{
				Debug.LogError("JSONObject.Parse: " + e.Message);
				return null;
			}
		}

		public void Add(string key, string value) { obj[key] = value == null ? JValue.CreateNull() : new JValue(value); }

		JToken Get(string key, string kind)
		{
			var t = obj[key];
			if (t == null || t.Type == JTokenType.Null) Debug.LogError("JSONObject: " + key + " (" + kind + ") == null");
			return t;
		}

		public string GetString(string key)
		{
			var t = Get(key, "string");
			return t == null || t.Type == JTokenType.Null ? null : t.Type == JTokenType.String ? (string)t : t.ToString(Formatting.None);
		}

		public double GetNumber(string key)
		{
			var t = Get(key, "number");
			if (t != null && (t.Type == JTokenType.Integer || t.Type == JTokenType.Float)) return (double)t;
			return double.NaN;
		}

		public bool GetBoolean(string key)
		{
			var t = Get(key, "boolean");
			return t != null && t.Type == JTokenType.Boolean && (bool)t;
		}

		public JSONObject GetObject(string key)
		{
			var t = Get(key, "object") as JObject;
			return t == null ? null : new JSONObject(t);
		}

		public override string ToString() { return obj.ToString(Formatting.None); }
	}
}
