// Stand-in for UnityEngine.JsonUtility (Unity engine), on System.Text.Json, with Unity's rules:
// public and [SerializeField] instance fields only (no properties, no [NonSerialized]), base class
// fields first; nested [Serializable] classes/structs (and the engine's vector/colour structs),
// arrays and List<T> of them; a null string is written as "", a null nested object as a blank one,
// a null array as []; FromJson creates T with its constructor, keys missing from the JSON keep
// their values, unknown keys are ignored, and nested objects, arrays and lists come back non-null.
// Enums are numbers. A number or a numeric string is read into int/long/float/double/bool fields;
// a JSON number is not read into a string field. Engine objects (Object) are not serialized.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public static class JsonUtility
	{
		const int kMaxDepth = 10;

		public static string ToJson(object obj) { return ToJson(obj, false); }

		public static string ToJson(object obj, bool prettyPrint)
		{
			if (obj == null)
				return "";
			var sb = new StringBuilder();
			WriteObject(sb, obj, obj.GetType(), prettyPrint, 0);
			return sb.ToString();
		}

		public static T FromJson<T>(string json)
		{
			if (string.IsNullOrEmpty(json))
				return default(T);
			// Any type is created here, MonoBehaviour and ScriptableObject types included, whereas
			// Unity's FromJson refuses those with an ArgumentException.
			object obj = Create(typeof(T));
			JsonDocument doc;
			try
			{
				doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true });
			}
			catch (JsonException e)
			{
				throw new ArgumentException("JSON parse error: " + e.Message, e);
			}
			using (doc)
			{
				if (doc.RootElement.ValueKind != JsonValueKind.Object)
					throw new ArgumentException("JSON must represent an object type.");
				ReadObject(obj, doc.RootElement, 0);
			}
			return (T)obj;
		}

		// ---- which fields and types take part

		static readonly Dictionary<Type, List<FieldInfo>> sFields = new Dictionary<Type, List<FieldInfo>>();

		static List<FieldInfo> Fields(Type t)
		{
			lock (sFields)
			{
				List<FieldInfo> list;
				if (sFields.TryGetValue(t, out list))
					return list;
				list = new List<FieldInfo>();
				var chain = new List<Type>();
				for (Type b = t; b != null && b != typeof(object) && b != typeof(ValueType); b = b.BaseType)
					chain.Insert(0, b);
				foreach (Type b in chain)
				{
					foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized)
							continue;
						if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))
							continue;
						if (!Supported(f.FieldType))
							continue;
						list.Add(f);
					}
				}
				sFields[t] = list;
				return list;
			}
		}

		static bool IsPrimitive(Type t)
		{
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal);
		}

		static bool IsComposite(Type t)
		{
			if (IsPrimitive(t) || t.IsArray || t.IsAbstract || t.IsInterface || t.IsGenericType)
				return false;
			if (typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t))
				return false;
			if ((t.Attributes & TypeAttributes.Serializable) != 0)
				return true;
			return t.IsValueType && t.Namespace == "UnityEngine";
		}

		static Type ElementType(Type t)
		{
			if (t.IsArray && t.GetArrayRank() == 1)
				return t.GetElementType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return t.GetGenericArguments()[0];
			return null;
		}

		static bool Supported(Type t)
		{
			if (IsPrimitive(t) || IsComposite(t))
				return true;
			Type e = ElementType(t);
			return e != null && (IsPrimitive(e) || IsComposite(e));
		}

		static object Create(Type t)
		{
			if (t == typeof(string))
				return "";
			if (t.IsValueType)
				return Activator.CreateInstance(t);
			return Activator.CreateInstance(t, true);
		}

		static object EmptyList(Type t)
		{
			return t.IsArray ? (object)Array.CreateInstance(t.GetElementType(), 0) : Activator.CreateInstance(t);
		}

		// ---- writing

		static void WriteObject(StringBuilder sb, object obj, Type t, bool pretty, int depth)
		{
			List<FieldInfo> fields = Fields(t);
			sb.Append('{');
			bool first = true;
			foreach (FieldInfo f in fields)
			{
				if (depth >= kMaxDepth && IsComposite(f.FieldType))
					continue;
				if (!first)
					sb.Append(',');
				first = false;
				NewLine(sb, pretty, depth + 1);
				WriteString(sb, f.Name);
				sb.Append(pretty ? ": " : ":");
				WriteValue(sb, f.GetValue(obj), f.FieldType, pretty, depth + 1);
			}
			if (!first)
				NewLine(sb, pretty, depth);
			sb.Append('}');
		}

		static void NewLine(StringBuilder sb, bool pretty, int depth)
		{
			if (!pretty)
				return;
			sb.Append('\n');
			sb.Append(' ', depth * 4);
		}

		static void WriteValue(StringBuilder sb, object v, Type t, bool pretty, int depth)
		{
			if (t == typeof(string))
			{
				WriteString(sb, (string)v ?? "");
				return;
			}
			if (t == typeof(bool))
			{
				sb.Append((bool)v ? "true" : "false");
				return;
			}
			if (t.IsEnum)
			{
				sb.Append(Convert.ToInt64(v, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
				return;
			}
			if (t == typeof(float))
			{
				WriteReal(sb, ((float)v).ToString("R", CultureInfo.InvariantCulture));
				return;
			}
			if (t == typeof(double))
			{
				WriteReal(sb, ((double)v).ToString("R", CultureInfo.InvariantCulture));
				return;
			}
			if (t == typeof(char))
			{
				sb.Append(((int)(char)v).ToString(CultureInfo.InvariantCulture));
				return;
			}
			if (IsPrimitive(t))
			{
				sb.Append(Convert.ToString(v, CultureInfo.InvariantCulture));
				return;
			}
			Type e = ElementType(t);
			if (e != null)
			{
				sb.Append('[');
				bool first = true;
				if (v != null && !(depth >= kMaxDepth && IsComposite(e)))
				{
					foreach (object item in (IEnumerable)v)
					{
						if (!first)
							sb.Append(',');
						first = false;
						NewLine(sb, pretty, depth + 1);
						WriteValue(sb, item, e, pretty, depth + 1);
					}
				}
				if (!first)
					NewLine(sb, pretty, depth);
				sb.Append(']');
				return;
			}
			if (v == null)
				v = Create(t);
			WriteObject(sb, v, t, pretty, depth);
		}

		static void WriteReal(StringBuilder sb, string s)
		{
			if (s == "NaN" || s.Contains("Infinity"))
				s = "0";
			sb.Append(s);
		}

		static void WriteString(StringBuilder sb, string s)
		{
			sb.Append('"');
			foreach (char c in s)
			{
				switch (c)
				{
					case '"': sb.Append("\\\""); break;
					case '\\': sb.Append("\\\\"); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '\t': sb.Append("\\t"); break;
					case '\b': sb.Append("\\b"); break;
					case '\f': sb.Append("\\f"); break;
					default:
						if (c < 0x20)
							sb.Append("\\u").Append(((int)c).ToString("x4"));
						else
							sb.Append(c);
						break;
				}
			}
			sb.Append('"');
		}

		// ---- reading

		static void ReadObject(object obj, JsonElement e, int depth)
		{
			Type t = obj.GetType();
			var byName = new Dictionary<string, JsonElement>();
			foreach (JsonProperty p in e.EnumerateObject())
				byName[p.Name] = p.Value;
			foreach (FieldInfo f in Fields(t))
			{
				JsonElement v;
				object cur = f.GetValue(obj);
				if (byName.TryGetValue(f.Name, out v))
				{
					bool ok;
					object val = ReadValue(v, f.FieldType, cur, depth + 1, out ok);
					if (ok)
					{
						f.SetValue(obj, val);
						continue;
					}
				}
				// never null after reading: nested objects, arrays and lists
				if (cur == null && depth < kMaxDepth && !IsPrimitive(f.FieldType))
				{
					object blank = ElementType(f.FieldType) != null ? EmptyList(f.FieldType) : Create(f.FieldType);
					if (IsComposite(f.FieldType))
						ReadObject(blank, EmptyObject, depth + 1);
					f.SetValue(obj, blank);
				}
			}
		}

		static readonly JsonElement EmptyObject = JsonDocument.Parse("{}").RootElement.Clone();

		// ok = false: the value doesn't fit the field, which keeps what it had
		static object ReadValue(JsonElement v, Type t, object cur, int depth, out bool ok)
		{
			ok = true;
			if (t == typeof(string))
			{
				if (v.ValueKind == JsonValueKind.String)
					return v.GetString();
				if (v.ValueKind == JsonValueKind.Null)
					return "";
				ok = false;
				return null;
			}
			if (t == typeof(bool))
			{
				if (v.ValueKind == JsonValueKind.True || v.ValueKind == JsonValueKind.False)
					return v.GetBoolean();
				double d;
				if (Number(v, out d))
					return d != 0;
				if (v.ValueKind == JsonValueKind.String && (v.GetString() == "true" || v.GetString() == "false"))
					return v.GetString() == "true";
				ok = false;
				return null;
			}
			if (IsPrimitive(t))
			{
				Type nt = t.IsEnum ? Enum.GetUnderlyingType(t) : t;
				object n = null;
				if (v.ValueKind == JsonValueKind.True || v.ValueKind == JsonValueKind.False)
					n = Convert.ChangeType(v.GetBoolean() ? 1 : 0, nt, CultureInfo.InvariantCulture);
				else
					n = ReadNumber(v, nt);
				if (n == null)
				{
					ok = false;
					return null;
				}
				return t.IsEnum ? Enum.ToObject(t, n) : n;
			}
			Type et = ElementType(t);
			if (et != null)
			{
				if (v.ValueKind != JsonValueKind.Array)
				{
					ok = false;
					return null;
				}
				var items = new List<object>();
				foreach (JsonElement item in v.EnumerateArray())
				{
					bool iok;
					object iv = ReadValue(item, et, null, depth + 1, out iok);
					if (!iok)
						iv = IsPrimitive(et) ? Create(et) : null;
					if (iv == null && IsComposite(et))
					{
						iv = Create(et);
						ReadObject(iv, EmptyObject, depth + 1);
					}
					items.Add(iv);
				}
				if (t.IsArray)
				{
					Array a = Array.CreateInstance(et, items.Count);
					for (int i = 0; i < items.Count; i++)
						a.SetValue(items[i], i);
					return a;
				}
				IList list = (IList)Activator.CreateInstance(t);
				foreach (object o in items)
					list.Add(o);
				return list;
			}
			// nested object
			if (v.ValueKind != JsonValueKind.Object || depth > kMaxDepth)
			{
				ok = false;
				return null;
			}
			object target = cur ?? Create(t);
			ReadObject(target, v, depth);
			return target;
		}

		static bool Number(JsonElement v, out double d)
		{
			d = 0;
			if (v.ValueKind == JsonValueKind.Number)
				return v.TryGetDouble(out d);
			if (v.ValueKind == JsonValueKind.String)
				return double.TryParse(v.GetString(), NumberStyles.Float, CultureInfo.InvariantCulture, out d);
			return false;
		}

		static object ReadNumber(JsonElement v, Type t)
		{
			string text;
			if (v.ValueKind == JsonValueKind.Number)
				text = v.GetRawText();
			else if (v.ValueKind == JsonValueKind.String)
				text = v.GetString().Trim();
			else
				return null;
			if (t == typeof(float) || t == typeof(double) || t == typeof(decimal))
			{
				double d;
				if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
					return null;
				return Convert.ChangeType(d, t, CultureInfo.InvariantCulture);
			}
			long l;
			if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out l))
				return ChangeIntegral(l, t);
			ulong ul;
			if (t == typeof(ulong) && ulong.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out ul))
				return ul;
			double dd;
			if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out dd) && !double.IsNaN(dd) && !double.IsInfinity(dd))
				return ChangeIntegral((long)Math.Truncate(Math.Max(Math.Min(dd, long.MaxValue), long.MinValue)), t);
			return null;
		}

		static object ChangeIntegral(long l, Type t)
		{
			unchecked
			{
				if (t == typeof(int)) return (int)l;
				if (t == typeof(long)) return l;
				if (t == typeof(short)) return (short)l;
				if (t == typeof(byte)) return (byte)l;
				if (t == typeof(sbyte)) return (sbyte)l;
				if (t == typeof(uint)) return (uint)l;
				if (t == typeof(ushort)) return (ushort)l;
				if (t == typeof(ulong)) return (ulong)l;
				if (t == typeof(char)) return (char)l;
			}
			return null;
		}
	}
}
