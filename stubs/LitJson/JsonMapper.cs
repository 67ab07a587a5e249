// Replacement for LitJson (the JSON library the game used), written for this project: JsonMapper,
// JsonReader and JsonException with LitJson's mapping rules, handing parsing and writing to Newtonsoft.Json.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using Newtonsoft.Json.Linq;
using NJ = Newtonsoft.Json;

namespace LitJson
{
	public delegate TValue ImporterFunc<TJson, TValue>(TJson input);

	public class JsonException : ApplicationException
	{
		public JsonException() { }
		public JsonException(string message) : base(message) { }
		public JsonException(string message, Exception inner) : base(message, inner) { }
	}

	public class JsonReader
	{
		internal readonly NJ.JsonTextReader Inner;

		public bool SkipNonMembers { get; set; }

		public JsonReader(string json_text) : this(new StringReader(json_text)) { }

		public JsonReader(TextReader reader)
		{
			Inner = new NJ.JsonTextReader(reader) { DateParseHandling = NJ.DateParseHandling.None, FloatParseHandling = NJ.FloatParseHandling.Double };
			SkipNonMembers = true;
		}

		internal JToken ReadToken()
		{
			try
			{
				while (Inner.Read())
					if (Inner.TokenType != NJ.JsonToken.Comment)
						return JToken.ReadFrom(Inner, new JsonLoadSettings { CommentHandling = CommentHandling.Ignore });
				return null;
			}
			catch (NJ.JsonReaderException e) { throw new JsonException("Invalid JSON: " + e.Message, e); }
		}
	}

	public class JsonMapper
	{
		sealed class Member
		{
			public string Name;
			public Type Type;
			public FieldInfo Field;
			public PropertyInfo Prop;
		}

		const int MaxDepth = 100;
		static readonly ConcurrentDictionary<Type, Member[]> members = new ConcurrentDictionary<Type, Member[]>();
		static readonly ConcurrentDictionary<Type, Dictionary<string, Member>> memberMaps = new ConcurrentDictionary<Type, Dictionary<string, Member>>();
		static readonly ConcurrentDictionary<KeyValuePair<Type, Type>, Func<object, object>> importers = new ConcurrentDictionary<KeyValuePair<Type, Type>, Func<object, object>>();
		static readonly IFormatProvider inv = CultureInfo.InvariantCulture;

		public static void RegisterImporter<TJson, TValue>(ImporterFunc<TJson, TValue> importer)
		{
			importers[new KeyValuePair<Type, Type>(typeof(TJson), typeof(TValue))] = o => importer((TJson)o);
		}

		public static JsonData ToObject(string json)
		{
			return JsonData.FromToken(new JsonReader(json).ReadToken());
		}

		public static T ToObject<T>(string json)
		{
			return ToObject<T>(new JsonReader(json));
		}

		public static T ToObject<T>(JsonReader reader)
		{
			JToken tok = reader.ReadToken();
			object o = tok == null ? null : ReadValue(typeof(T), tok, reader.SkipNonMembers);
			return o == null ? default(T) : (T)o;
		}

		public static string ToJson(object obj)
		{
			var sw = new StringWriter(inv);
			using (var w = NewWriter(sw))
				WriteValue(obj, w, 0);
			return sw.ToString();
		}

		internal static NJ.JsonTextWriter NewWriter(TextWriter tw)
		{
			return new NJ.JsonTextWriter(tw) { Formatting = NJ.Formatting.None, StringEscapeHandling = NJ.StringEscapeHandling.EscapeNonAscii, Culture = CultureInfo.InvariantCulture };
		}

		static Member[] GetMembers(Type t)
		{
			return members.GetOrAdd(t, type =>
			{
				var list = new List<Member>();
				foreach (PropertyInfo p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
					if (p.GetIndexParameters().Length == 0)
						list.Add(new Member { Name = p.Name, Type = p.PropertyType, Prop = p });
				foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
					list.Add(new Member { Name = f.Name, Type = f.FieldType, Field = f });
				return list.ToArray();
			});
		}

		static Dictionary<string, Member> GetMemberMap(Type t)
		{
			return memberMaps.GetOrAdd(t, type =>
			{
				var map = new Dictionary<string, Member>();
				foreach (Member m in GetMembers(type))
					if (!map.ContainsKey(m.Name)) map.Add(m.Name, m);
				return map;
			});
		}

		// The LitJson value a JSON primitive reads as: int, long, double, string or bool.
		internal static object Primitive(JValue v)
		{
			switch (v.Type)
			{
				case JTokenType.Integer:
					if (v.Value is long)
					{
						long l = (long)v.Value;
						if (l >= int.MinValue && l <= int.MaxValue) return (int)l;
						return l;
					}
					return Convert.ToDouble(v.Value, inv);
				case JTokenType.Float: return Convert.ToDouble(v.Value, inv);
				case JTokenType.Boolean: return (bool)v.Value;
				case JTokenType.String: return (string)v.Value;
				case JTokenType.Null:
				case JTokenType.Undefined: return null;
				default: return Convert.ToString(v.Value, inv);
			}
		}

		static object ReadValue(Type inst_type, JToken tok, bool skipNonMembers)
		{
			if (inst_type == typeof(JsonData)) return JsonData.FromToken(tok);
			Type underlying = Nullable.GetUnderlyingType(inst_type);
			Type value_type = underlying ?? inst_type;

			if (tok.Type == JTokenType.Null || tok.Type == JTokenType.Undefined)
			{
				if (!inst_type.IsValueType || underlying != null) return null;
				throw new JsonException("Can't assign null to an instance of type " + inst_type);
			}
			if (tok.Type == JTokenType.Array) return ReadArray(inst_type, (JArray)tok, skipNonMembers);
			if (tok.Type == JTokenType.Object) return ReadObject(value_type, (JObject)tok, skipNonMembers);

			object value = Primitive((JValue)tok);
			Type json_type = value.GetType();
			if (value_type.IsAssignableFrom(json_type)) return value;
			Func<object, object> importer;
			if (importers.TryGetValue(new KeyValuePair<Type, Type>(json_type, value_type), out importer)) return importer(value);
			object converted;
			if (BaseImport(value, value_type, out converted)) return converted;
			if (value_type.IsEnum && (value is int || value is long)) return Enum.ToObject(value_type, value);
			MethodInfo op = value_type.GetMethod("op_Implicit", new Type[] { json_type });
			if (op != null) return op.Invoke(null, new object[] { value });
			throw new JsonException(string.Format("Can't assign value '{0}' (type {1}) to type {2}", value, json_type, inst_type));
		}

		static bool BaseImport(object value, Type t, out object result)
		{
			result = null;
			if (value is int)
			{
				if (t == typeof(byte) || t == typeof(sbyte) || t == typeof(short) || t == typeof(ushort) || t == typeof(uint) || t == typeof(long) || t == typeof(ulong) || t == typeof(float) || t == typeof(double) || t == typeof(decimal))
					result = Convert.ChangeType(value, t, inv);
			}
			else if (value is long)
			{
				if (t == typeof(uint) || t == typeof(ulong) || t == typeof(float) || t == typeof(double) || t == typeof(decimal))
					result = Convert.ChangeType(value, t, inv);
			}
			else if (value is double)
			{
				if (t == typeof(float) || t == typeof(decimal))
					result = Convert.ChangeType(value, t, inv);
			}
			else if (value is string)
			{
				if (t == typeof(char)) result = Convert.ToChar((string)value, inv);
				else if (t == typeof(DateTime)) result = Convert.ToDateTime((string)value, DateTimeFormatInfo.InvariantInfo);
				else if (t == typeof(DateTimeOffset)) result = DateTimeOffset.Parse((string)value, DateTimeFormatInfo.InvariantInfo);
			}
			return result != null;
		}

		static Type GenericArg(Type t, Type generic, int index)
		{
			if (t.IsGenericType && t.GetGenericTypeDefinition() == generic) return t.GetGenericArguments()[index];
			foreach (Type i in t.GetInterfaces())
				if (i.IsGenericType && i.GetGenericTypeDefinition() == generic) return i.GetGenericArguments()[index];
			return null;
		}

		static object ReadArray(Type inst_type, JArray arr, bool skip)
		{
			if (inst_type.IsArray)
			{
				Type elem = inst_type.GetElementType();
				Array a = Array.CreateInstance(elem, arr.Count);
				for (int i = 0; i < arr.Count; i++) a.SetValue(ReadValue(elem, arr[i], skip), i);
				return a;
			}
			if (inst_type == typeof(object)) return JsonData.FromToken(arr);
			IList list;
			Type elemType;
			if (typeof(IList).IsAssignableFrom(inst_type) && !inst_type.IsAbstract)
			{
				list = (IList)Activator.CreateInstance(inst_type, true);
				elemType = GenericArg(inst_type, typeof(IList<>), 0) ?? typeof(object);
			}
			else if (inst_type.IsInterface && (elemType = GenericArg(inst_type, typeof(IEnumerable<>), 0)) != null && inst_type.IsAssignableFrom(typeof(List<>).MakeGenericType(elemType)))
				list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elemType));
			else
				throw new JsonException("Type " + inst_type + " can't act as an array");
			foreach (JToken item in arr) list.Add(ReadValue(elemType, item, skip));
			return list;
		}

		static object ReadObject(Type t, JObject obj, bool skip)
		{
			if (t == typeof(object)) return JsonData.FromToken(obj);
			if (typeof(IDictionary).IsAssignableFrom(t) || (t.IsInterface && GenericArg(t, typeof(IDictionary<,>), 0) != null))
			{
				Type keyType = GenericArg(t, typeof(IDictionary<,>), 0) ?? typeof(string);
				Type valType = GenericArg(t, typeof(IDictionary<,>), 1) ?? typeof(object);
				Type make = t.IsInterface ? typeof(Dictionary<,>).MakeGenericType(keyType, valType) : t;
				var dict = (IDictionary)Activator.CreateInstance(make, true);
				foreach (JProperty p in obj.Properties())
				{
					object key = keyType == typeof(string) || keyType == typeof(object) ? p.Name : keyType.IsEnum ? Enum.Parse(keyType, p.Name) : Convert.ChangeType(p.Name, keyType, inv);
					dict[key] = ReadValue(valType, p.Value, skip);
				}
				return dict;
			}
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t.IsAbstract || t.IsInterface)
				throw new JsonException("Can't assign a JSON object to type " + t);
			object instance = Activator.CreateInstance(t, true);
			Dictionary<string, Member> map = GetMemberMap(t);
			foreach (JProperty p in obj.Properties())
			{
				Member m;
				if (!map.TryGetValue(p.Name, out m))
				{
					if (!skip) throw new JsonException(string.Format("The type {0} doesn't have the property '{1}'", t, p.Name));
					continue;
				}
				if (m.Field != null) m.Field.SetValue(instance, ReadValue(m.Type, p.Value, skip));
				else if (m.Prop.CanWrite) m.Prop.SetValue(instance, ReadValue(m.Type, p.Value, skip), null);
			}
			return instance;
		}

		internal static void WriteValue(object obj, NJ.JsonTextWriter w, int depth)
		{
			if (depth > MaxDepth)
				throw new JsonException("Max allowed object depth reached while trying to export from type " + obj.GetType());
			if (obj == null) { w.WriteNull(); return; }
			if (obj is JsonData) { ((JsonData)obj).Write(w, depth); return; }
			if (obj is string) { w.WriteValue((string)obj); return; }
			if (obj is double) { w.WriteValue((double)obj); return; }
			if (obj is int) { w.WriteValue((int)obj); return; }
			if (obj is bool) { w.WriteValue((bool)obj); return; }
			if (obj is long) { w.WriteValue((long)obj); return; }
			if (obj is Array || obj is IList)
			{
				w.WriteStartArray();
				foreach (object elem in (IEnumerable)obj) WriteValue(elem, w, depth + 1);
				w.WriteEndArray();
				return;
			}
			if (obj is IDictionary)
			{
				w.WriteStartObject();
				foreach (DictionaryEntry e in (IDictionary)obj)
				{
					w.WritePropertyName(Convert.ToString(e.Key, inv));
					WriteValue(e.Value, w, depth + 1);
				}
				w.WriteEndObject();
				return;
			}
			if (obj is float) { w.WriteValue((float)obj); return; }
			if (obj is byte || obj is sbyte || obj is short || obj is ushort || obj is uint) { w.WriteValue(Convert.ToInt64(obj, inv)); return; }
			if (obj is ulong) { w.WriteValue((ulong)obj); return; }
			if (obj is decimal) { w.WriteValue((decimal)obj); return; }
			if (obj is char) { w.WriteValue(obj.ToString()); return; }
			if (obj is DateTime) { w.WriteValue(Convert.ToString((DateTime)obj, DateTimeFormatInfo.InvariantInfo)); return; }
			if (obj is DateTimeOffset) { w.WriteValue(((DateTimeOffset)obj).ToString("yyyy-MM-ddTHH:mm:ss.fffffffzzz", DateTimeFormatInfo.InvariantInfo)); return; }
			if (obj is Enum)
			{
				Type e_type = Enum.GetUnderlyingType(obj.GetType());
				if (e_type == typeof(uint) || e_type == typeof(ulong)) w.WriteValue(Convert.ToUInt64(obj, inv));
				else if (e_type == typeof(long)) w.WriteValue(Convert.ToInt64(obj, inv));
				else w.WriteValue(Convert.ToInt32(obj, inv));
				return;
			}
			w.WriteStartObject();
			foreach (Member m in GetMembers(obj.GetType()))
			{
				if (m.Prop != null && !m.Prop.CanRead) continue;
				w.WritePropertyName(m.Name);
				WriteValue(m.Field != null ? m.Field.GetValue(obj) : m.Prop.GetValue(obj, null), w, depth + 1);
			}
			w.WriteEndObject();
		}
	}
}
