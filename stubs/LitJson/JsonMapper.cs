// Replacement for LitJson's JsonMapper, JsonReader and JsonException, written for this project from the
// game's calls: JSON text to the game's classes (their public fields and properties by name) and back,
// through the Newtonsoft.Json package. The importers that the game registers turn a JSON value of one kind
// (a string, a number) into the type it is read as, such as a packed list sent as a string.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json.Linq;
using NJ = Newtonsoft.Json;

namespace LitJson
{
	public delegate TValue ImporterFunc<TJson, TValue>(TJson input);

	// JSON text that does not read as the type asked for.
	public class JsonException : ApplicationException
	{
		public JsonException(string message, Exception inner) : base(message, inner) { }
	}

	// JSON text to read, and whether a member that the type lacks is passed over (the default) or refused.
	public class JsonReader
	{
		internal readonly string Text;

		public bool SkipNonMembers { get; set; }

		public JsonReader(string text)
		{
			Text = text;
			SkipNonMembers = true;
		}
	}

	public class JsonMapper
	{
		// By the kind of the JSON value (int, long, double, string or bool) and the type it is read as.
		static readonly ConcurrentDictionary<Tuple<Type, Type>, Func<object, object>> importers = new ConcurrentDictionary<Tuple<Type, Type>, Func<object, object>>();
		// The types that some importer gives.
		static readonly ConcurrentDictionary<Type, bool> imported = new ConcurrentDictionary<Type, bool>();

		static readonly NJ.JsonSerializerSettings writing = new NJ.JsonSerializerSettings
		{
			Culture = CultureInfo.InvariantCulture,
			StringEscapeHandling = NJ.StringEscapeHandling.EscapeNonAscii,
		};

		public static void RegisterImporter<TJson, TValue>(ImporterFunc<TJson, TValue> importer)
		{
			importers[Tuple.Create(typeof(TJson), typeof(TValue))] = v => importer((TJson)v);
			imported[typeof(TValue)] = true;
		}

		// The JSON text as a value whose members can be read by name; null for empty text or null.
		public static JsonData ToObject(string json)
		{
			JToken token;
			try { token = string.IsNullOrWhiteSpace(json) ? null : JToken.Parse(json); }
			catch (NJ.JsonException e) { throw new JsonException("not JSON: " + e.Message, e); }
			return token == null || token.Type == JTokenType.Null ? null : new JsonData(token);
		}

		public static T ToObject<T>(string json) { return ToObject<T>(new JsonReader(json)); }

		public static T ToObject<T>(JsonReader reader)
		{
			try { return NJ.JsonConvert.DeserializeObject<T>(reader.Text, Reading(reader.SkipNonMembers, true)); }
			catch (NJ.JsonException e) { throw new JsonException("the JSON does not read as " + typeof(T) + ": " + e.Message, e); }
		}

		public static string ToJson(object obj) { return NJ.JsonConvert.SerializeObject(obj, writing); }

		// A member that the type lacks is passed over or refused; a list or an object read into a member
		// already holding one replaces it; numbers with a point read as double, and dates stay text until
		// read into a date.
		static NJ.JsonSerializerSettings Reading(bool skipNonMembers, bool withImporters)
		{
			var settings = new NJ.JsonSerializerSettings
			{
				Culture = CultureInfo.InvariantCulture,
				MissingMemberHandling = skipNonMembers ? NJ.MissingMemberHandling.Ignore : NJ.MissingMemberHandling.Error,
				ObjectCreationHandling = NJ.ObjectCreationHandling.Replace,
				ConstructorHandling = NJ.ConstructorHandling.AllowNonPublicDefaultConstructor,
				FloatParseHandling = NJ.FloatParseHandling.Double,
				DateParseHandling = NJ.DateParseHandling.None,
			};
			if (withImporters) settings.Converters.Add(new Importing(skipNonMembers));
			return settings;
		}

		// Reads a value through the importer registered for its kind and the type wanted, or else as usual.
		sealed class Importing : NJ.JsonConverter
		{
			readonly bool skipNonMembers;

			public Importing(bool skipNonMembers) { this.skipNonMembers = skipNonMembers; }

			public override bool CanConvert(Type type) { return imported.ContainsKey(type); }

			public override bool CanWrite { get { return false; } }

			public override void WriteJson(NJ.JsonWriter writer, object value, NJ.JsonSerializer serializer) { throw new NotSupportedException(); }

			public override object ReadJson(NJ.JsonReader reader, Type type, object existingValue, NJ.JsonSerializer serializer)
			{
				JToken token = JToken.Load(reader);
				object plain = token is JValue ? Plain((JValue)token) : null;
				Func<object, object> import;
				if (plain != null && importers.TryGetValue(Tuple.Create(plain.GetType(), type), out import)) return import(plain);
				return token.ToObject(type, NJ.JsonSerializer.Create(Reading(skipNonMembers, false)));
			}

			// The kind that a JSON value has for the importers: a whole number is an int when it fits, else a long.
			static object Plain(JValue v)
			{
				switch (v.Type)
				{
					case JTokenType.Integer: long n = Convert.ToInt64(v.Value, CultureInfo.InvariantCulture); return n >= int.MinValue && n <= int.MaxValue ? (object)(int)n : n;
					case JTokenType.Float: return Convert.ToDouble(v.Value, CultureInfo.InvariantCulture);
					case JTokenType.String: case JTokenType.Boolean: return v.Value;
				}
				return null;
			}
		}
	}
}
