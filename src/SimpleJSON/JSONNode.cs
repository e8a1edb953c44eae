using System.Globalization;
using System.Text;

namespace SimpleJSON
{
	/// <summary>
	/// Base of every JSON node. A leaf keeps its value as text (see JSONData); objects and arrays
	/// hold child nodes and answer the indexers.
	/// </summary>
	public class JSONNode
	{
		public virtual string Value
		{
			get { return ""; }
			set { }
		}

		public virtual int Count
		{
			get { return 0; }
		}

		public virtual JSONNode this[string aKey]
		{
			get { return null; }
			set { }
		}

		public virtual JSONNode this[int aIndex]
		{
			get { return null; }
		}

		public virtual int AsInt
		{
			get
			{
				int v;
				return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : (int)AsDouble;
			}
			set { Value = value.ToString(CultureInfo.InvariantCulture); }
		}

		public virtual float AsFloat
		{
			get
			{
				float v;
				return float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0f;
			}
			set { Value = value.ToString(CultureInfo.InvariantCulture); }
		}

		public virtual double AsDouble
		{
			get
			{
				double v;
				return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0.0;
			}
			set { Value = value.ToString(CultureInfo.InvariantCulture); }
		}

		public virtual bool AsBool
		{
			get
			{
				bool v;
				return bool.TryParse(Value, out v) ? v : !string.IsNullOrEmpty(Value) && Value != "0";
			}
			set { Value = value ? "true" : "false"; }
		}

		public virtual string ToString(string aPrefix)
		{
			return ToString();
		}

		public virtual void Serialize(System.IO.BinaryWriter aWriter)
		{
		}

		internal static string Escape(string aText)
		{
			var result = new StringBuilder();
			foreach (char c in aText ?? "")
			{
				switch (c)
				{
					case '\\': result.Append("\\\\"); break;
					case '\"': result.Append("\\\""); break;
					case '\n': result.Append("\\n"); break;
					case '\r': result.Append("\\r"); break;
					case '\t': result.Append("\\t"); break;
					case '\b': result.Append("\\b"); break;
					case '\f': result.Append("\\f"); break;
					default:
						if (c < ' ') result.Append("\\u").Append(((int)c).ToString("x4"));
						else result.Append(c);
						break;
				}
			}
			return result.ToString();
		}

		/// <summary>
		/// Reads one JSON value. Strings, numbers, true, false and null all become JSONData leaves
		/// holding their text; objects become JSONClass and arrays JSONArray.
		/// </summary>
		public static JSONNode Parse(string aJSON)
		{
			int i = 0;
			JSONNode node = ParseValue(aJSON, ref i);
			SkipSpace(aJSON, ref i);
			if (i != aJSON.Length)
			{
				throw new System.FormatException("JSON parse: unexpected text at " + i);
			}
			return node;
		}

		private static void SkipSpace(string s, ref int i)
		{
			while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
		}

		private static JSONNode ParseValue(string s, ref int i)
		{
			SkipSpace(s, ref i);
			if (i >= s.Length) throw new System.FormatException("JSON parse: unexpected end");
			char c = s[i];
			if (c == '{')
			{
				var obj = new JSONClass();
				i++;
				SkipSpace(s, ref i);
				if (i < s.Length && s[i] == '}') { i++; return obj; }
				while (true)
				{
					SkipSpace(s, ref i);
					string key = ParseString(s, ref i);
					SkipSpace(s, ref i);
					Expect(s, ref i, ':');
					obj[key] = ParseValue(s, ref i);
					SkipSpace(s, ref i);
					if (i < s.Length && s[i] == ',') { i++; continue; }
					Expect(s, ref i, '}');
					return obj;
				}
			}
			if (c == '[')
			{
				var array = new JSONArray();
				i++;
				SkipSpace(s, ref i);
				if (i < s.Length && s[i] == ']') { i++; return array; }
				while (true)
				{
					array.Add(ParseValue(s, ref i));
					SkipSpace(s, ref i);
					if (i < s.Length && s[i] == ',') { i++; continue; }
					Expect(s, ref i, ']');
					return array;
				}
			}
			if (c == '"')
			{
				return new JSONData(ParseString(s, ref i));
			}
			int start = i;
			while (i < s.Length && ",}] \t\r\n".IndexOf(s[i]) < 0) i++;
			string token = s.Substring(start, i - start);
			if (token.Length == 0) throw new System.FormatException("JSON parse: value expected at " + start);
			return new JSONData(token == "null" ? "" : token);
		}

		private static void Expect(string s, ref int i, char c)
		{
			if (i >= s.Length || s[i] != c) throw new System.FormatException("JSON parse: '" + c + "' expected at " + i);
			i++;
		}

		private static string ParseString(string s, ref int i)
		{
			Expect(s, ref i, '"');
			var result = new StringBuilder();
			while (i < s.Length && s[i] != '"')
			{
				char c = s[i++];
				if (c != '\\') { result.Append(c); continue; }
				char e = s[i++];
				switch (e)
				{
					case 'n': result.Append('\n'); break;
					case 'r': result.Append('\r'); break;
					case 't': result.Append('\t'); break;
					case 'b': result.Append('\b'); break;
					case 'f': result.Append('\f'); break;
					case 'u':
						result.Append((char)int.Parse(s.Substring(i, 4), NumberStyles.HexNumber));
						i += 4;
						break;
					default: result.Append(e); break;
				}
			}
			Expect(s, ref i, '"');
			return result.ToString();
		}
	}
}
