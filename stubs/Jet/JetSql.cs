// Stand-in for the Jet SQL dialect: turns the Jet SQL that the code sends into SQLite SQL
// (NOW, TOP n, &, #date#, True/False, parameters, select-list aliases used by later columns,
// DELETE *, and the Jet DDL of the patches).
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace System.Data.OleDb
{
	internal static class JetSql
	{
		enum K { Ws, Str, Word, Num, Param, Op, LP, RP, Comma, Dot }

		sealed class T
		{
			public K Kind;
			public string Text;
			public T(K kind, string text) { Kind = kind; Text = text; }
			public bool Is(string word) { return Kind == K.Word && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase); }
		}

		internal static string Translate(string jet, out List<string> paramNames)
		{
			List<T> t = Tokenize(jet);
			paramNames = new List<string>();
			List<string> jetNames = new List<string>();
			for (int i = 0; i < t.Count; i++)
			{
				T x = t[i];
				if (x.Kind == K.Param)
				{
					// A name used again shares its first slot and takes one value here; the Jet
					// provider binds by position only, so there each occurrence takes its own
					// parameter in the order the code adds them.
					int n = x.Text == "?" ? -1 : jetNames.FindIndex(s => string.Equals(s, x.Text, StringComparison.OrdinalIgnoreCase));
					if (n < 0)
					{
						jetNames.Add(x.Text == "?" ? "?" + i : x.Text);
						n = jetNames.Count - 1;
						paramNames.Add("@p" + n);
					}
					x.Text = "@p" + n;
				}
				else if (x.Kind == K.Word && !Prev(t, i, K.Dot) && !Next(t, i, K.Dot))
				{
					// True and Yes become 1 here, while Jet's True is -1, so arithmetic on these
					// values differs in sign (a Sum over a Yes/No column, for one).
					if (x.Is("true") || x.Is("yes")) { x.Kind = K.Num; x.Text = "1"; }
					else if (x.Is("false") || x.Is("no")) { x.Kind = K.Num; x.Text = "0"; }
					else if (x.Is("distinctrow")) x.Text = "DISTINCT";
					else if (x.Is("now"))
					{
						int j = Skip(t, i + 1);
						if (j < t.Count && t[j].Kind == K.LP && Skip(t, j + 1) < t.Count && t[Skip(t, j + 1)].Kind == K.RP)
							t.RemoveRange(i + 1, Skip(t, j + 1) - i);
						x.Text = "datetime('now','localtime')";
					}
				}
			}
			Concat(t);
			Plus(t);
			if (First(t, "delete")) DeleteStar(t);
			if (First(t, "alter") || First(t, "create") || First(t, "drop")) return Ddl(t);
			Unions(t);
			t = Select(t);
			StringBuilder sb = new StringBuilder();
			foreach (T x in t) sb.Append(x.Text);
			return sb.ToString();
		}

		static List<T> Tokenize(string s)
		{
			List<T> t = new List<T>();
			int i = 0;
			while (i < s.Length)
			{
				char c = s[i];
				int j = i + 1;
				if (char.IsWhiteSpace(c))
				{
					while (j < s.Length && char.IsWhiteSpace(s[j])) j++;
					t.Add(new T(K.Ws, " "));
				}
				else if (c == '\'' || c == '"')
				{
					StringBuilder sb = new StringBuilder();
					while (j < s.Length)
					{
						if (s[j] == c && j + 1 < s.Length && s[j + 1] == c) { sb.Append(c); j += 2; }
						else if (s[j] == c) { j++; break; }
						else sb.Append(s[j++]);
					}
					t.Add(new T(K.Str, "'" + sb.ToString().Replace("'", "''") + "'"));
				}
				else if (c == '#' && s.IndexOf('#', j) > j && IsDate(s.Substring(j, s.IndexOf('#', j) - j)))
				{
					int e = s.IndexOf('#', j);
					DateTime d = DateTime.Parse(s.Substring(j, e - j), CultureInfo.InvariantCulture);
					t.Add(new T(K.Str, "'" + d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'"));
					j = e + 1;
				}
				else if (c == '[')
				{
					while (j < s.Length && s[j] != ']') j++;
					j++;
					t.Add(new T(K.Word, s.Substring(i, Math.Min(j, s.Length) - i)));
				}
				else if (char.IsLetter(c) || c == '_')
				{
					while (j < s.Length && (char.IsLetterOrDigit(s[j]) || s[j] == '_')) j++;
					t.Add(new T(K.Word, s.Substring(i, j - i)));
				}
				else if (char.IsDigit(c))
				{
					while (j < s.Length && (char.IsDigit(s[j]) || s[j] == '.')) j++;
					t.Add(new T(K.Num, s.Substring(i, j - i)));
				}
				else if (c == '@' || c == '?')
				{
					while (c == '@' && j < s.Length && (char.IsLetterOrDigit(s[j]) || s[j] == '_')) j++;
					t.Add(new T(K.Param, s.Substring(i, j - i)));
				}
				else if (c == '(') t.Add(new T(K.LP, "("));
				else if (c == ')') t.Add(new T(K.RP, ")"));
				else if (c == ',') t.Add(new T(K.Comma, ","));
				else if (c == '.') t.Add(new T(K.Dot, "."));
				else
				{
					if ((c == '<' || c == '>' || c == '!') && j < s.Length && (s[j] == '=' || s[j] == '>')) j++;
					t.Add(new T(K.Op, s.Substring(i, j - i)));
				}
				i = j;
			}
			return t;
		}

		static bool IsDate(string s)
		{
			DateTime d;
			return s.Length > 0 && s.Length < 30 && char.IsDigit(s[0]) && DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d);
		}

		static int Skip(List<T> t, int i)
		{
			while (i < t.Count && t[i].Kind == K.Ws) i++;
			return i;
		}

		static int Back(List<T> t, int i)
		{
			while (i >= 0 && t[i].Kind == K.Ws) i--;
			return i;
		}

		static bool Prev(List<T> t, int i, K kind)
		{
			int j = Back(t, i - 1);
			return j >= 0 && t[j].Kind == kind;
		}

		static bool Next(List<T> t, int i, K kind)
		{
			int j = Skip(t, i + 1);
			return j < t.Count && t[j].Kind == kind;
		}

		static bool First(List<T> t, string word)
		{
			int j = Skip(t, 0);
			return j < t.Count && t[j].Is(word);
		}

		// Jet's a & b & c: the operands joined as text, a Null taken as ''.
		static void Concat(List<T> t)
		{
			for (int i = 0; i < t.Count; i++)
			{
				if (t[i].Kind != K.Op || t[i].Text != "&") continue;
				int start = OperandStart(t, Back(t, i - 1));
				List<T> result = new List<T>();
				result.Add(new T(K.LP, "("));
				int pos = start;
				while (true)
				{
					int end = OperandEnd(t, Skip(t, pos));
					result.Add(new T(K.Word, "IFNULL"));
					result.Add(new T(K.LP, "("));
					result.AddRange(t.GetRange(Skip(t, pos), end - Skip(t, pos) + 1));
					result.Add(new T(K.Comma, ","));
					result.Add(new T(K.Str, "''"));
					result.Add(new T(K.RP, ")"));
					int amp = Skip(t, end + 1);
					if (amp < t.Count && t[amp].Kind == K.Op && t[amp].Text == "&")
					{
						result.Add(new T(K.Op, "||"));
						pos = amp + 1;
						continue;
					}
					result.Add(new T(K.RP, ")"));
					t.RemoveRange(start, end - start + 1);
					t.InsertRange(start, result);
					i = start + result.Count - 1;
					break;
				}
			}
		}

		// Jet's a + 'x' + b between strings joins them, Null when any operand is Null (SQLite's ||).
		// A chain of + with a string literal, or an IIF choosing between string literals, among its
		// operands is a string join.
		static void Plus(List<T> t)
		{
			for (int i = 0; i < t.Count; i++)
			{
				if (t[i].Kind != K.Op || t[i].Text != "+" || Back(t, i - 1) < 0) continue;
				int start = OperandStart(t, Back(t, i - 1));
				List<int> plus = new List<int>();
				bool text = TextOperand(t, start, Back(t, i - 1));
				int end = i;
				while (end < t.Count && t[end].Kind == K.Op && t[end].Text == "+")
				{
					plus.Add(end);
					int o = Skip(t, end + 1);
					if (o >= t.Count) break;
					int e = OperandEnd(t, o);
					if (TextOperand(t, o, e)) text = true;
					end = Skip(t, e + 1);
				}
				// Operands that are neither string literals nor IIF of literals keep +, so two
				// text columns are added as numbers by SQLite, where Jet joins them as text.
				if (!text) { i = plus[plus.Count - 1]; continue; }
				foreach (int p in plus) t[p].Text = "||";
				int last = Back(t, end - 1);
				t.Insert(last + 1, new T(K.RP, ")"));
				t.Insert(start, new T(K.LP, "("));
				i = last + 2;
			}
		}

		// Jet's nested unions, ((select ... order by x) union select ...) union select ...: SQLite
		// takes no brackets and no ORDER BY around the members of a compound select; a UNION is
		// the same unbracketed, and the order of a member's rows doesn't reach the union.
		static void Unions(List<T> t)
		{
			bool changed = true;
			while (changed)
			{
				changed = false;
				for (int i = 0; i < t.Count && !changed; i++)
				{
					if (t[i].Kind != K.LP) continue;
					int first = Skip(t, i + 1);
					if (first >= t.Count || !(t[first].Is("select") || t[first].Kind == K.LP)) continue;
					int e = Close(t, i);
					int before = Back(t, i - 1), after = Skip(t, e + 1);
					bool unionBefore = before >= 0 && (t[before].Is("union") || t[before].Is("all"));
					bool unionAfter = after < t.Count && t[after].Is("union");
					if (!(unionBefore || unionAfter)) continue;
					if (!(before < 0 || unionBefore || t[before].Kind == K.LP)) continue;
					if (!(after >= t.Count || unionAfter || t[after].Kind == K.RP)) continue;
					for (int j = i + 1, depth = 0; j < e; j++)
					{
						if (t[j].Kind == K.LP) depth++;
						else if (t[j].Kind == K.RP) depth--;
						else if (depth == 0 && t[j].Is("order"))
							for (; j < e; j++) t[j] = new T(K.Ws, " ");
					}
					t[e] = new T(K.Ws, " ");
					t[i] = new T(K.Ws, " ");
					changed = true;
				}
			}
		}

		static bool TextOperand(List<T> t, int start, int end)
		{
			if (start == end) return t[start].Kind == K.Str;
			if (!t[start].Is("iif")) return false;
			int depth = 0;
			for (int j = Skip(t, start + 1); j < end; j++)
			{
				if (t[j].Kind == K.LP) depth++;
				else if (t[j].Kind == K.RP) depth--;
				else if (depth == 1 && t[j].Kind == K.Comma)
				{
					int a = Skip(t, j + 1);
					if (t[a].Kind == K.Str && t[Skip(t, a + 1)].Kind != K.Op) return true;
				}
			}
			return false;
		}

		static int OperandStart(List<T> t, int j)
		{
			if (t[j].Kind == K.RP)
			{
				int depth = 0;
				for (; j >= 0; j--)
				{
					if (t[j].Kind == K.RP) depth++;
					else if (t[j].Kind == K.LP && --depth == 0) break;
				}
				int f = Back(t, j - 1);
				return f >= 0 && t[f].Kind == K.Word && !IsKeyword(t[f]) ? f : j;
			}
			while (j >= 2 && t[j - 1].Kind == K.Dot && t[j - 2].Kind == K.Word) j -= 2;
			return j;
		}

		static int OperandEnd(List<T> t, int j)
		{
			if (t[j].Kind == K.Op && (t[j].Text == "-" || t[j].Text == "+")) j = Skip(t, j + 1);
			if (t[j].Kind == K.Word && Next(t, j, K.LP)) j = Skip(t, j + 1);
			if (t[j].Kind == K.LP) return Close(t, j);
			while (j + 2 < t.Count && t[j + 1].Kind == K.Dot && t[j + 2].Kind == K.Word) j += 2;
			return j;
		}

		static int Close(List<T> t, int j)
		{
			int depth = 0;
			for (; j < t.Count; j++)
			{
				if (t[j].Kind == K.LP) depth++;
				else if (t[j].Kind == K.RP && --depth == 0) return j;
			}
			return t.Count - 1;
		}

		static readonly string[] Keywords = { "select", "from", "where", "and", "or", "not", "in", "on", "as", "by", "when", "then", "else", "exists", "values", "set", "join", "is", "like", "between" };

		static bool IsKeyword(T x)
		{
			foreach (string k in Keywords) if (x.Is(k)) return true;
			return false;
		}

		// DELETE * FROM t and DELETE t.* FROM t: SQLite names no columns.
		static void DeleteStar(List<T> t)
		{
			int d = Skip(t, 0);
			for (int j = Skip(t, d + 1); j < t.Count; j = Skip(t, j + 1))
			{
				if (t[j].Is("from"))
				{
					t.RemoveRange(d + 1, j - d - 1);
					t.Insert(d + 1, new T(K.Ws, " "));
					return;
				}
				if (t[j].Kind != K.Op && t[j].Kind != K.Word && t[j].Kind != K.Dot) return;
			}
		}

		// Jet DDL: its column types, NOT NULL columns added to filled tables, DROP INDEX ... ON.
		// A Yes/No column is never Null: False when no value (or Null) is given.
		static string Ddl(List<T> t)
		{
			StringBuilder sb = new StringBuilder();
			bool addColumn = false;
			bool yesNo = false;
			for (int i = 0; i < t.Count; i++)
			{
				T x = t[i];
				if (x.Is("drop") && Skip(t, i + 1) < t.Count && t[Skip(t, i + 1)].Is("index"))
				{
					for (int j = i; j < t.Count; j++)
						if (t[j].Is("on")) { t.RemoveRange(j, t.Count - j); break; }
				}
				if (x.Is("add") && Next(t, i, K.Word) && t[Skip(t, i + 1)].Is("column")) addColumn = true;
				if (x.Kind == K.Comma || x.Kind == K.LP) yesNo = false;
				if (x.Kind == K.Word && Prev(t, i, K.Word) && !Prev(t, i, K.Dot))
				{
					string mapped = DdlType(x.Text);
					if (mapped == "YESNO") { yesNo = true; x.Text = "YESNO NOT NULL ON CONFLICT REPLACE DEFAULT 0"; }
					else if (mapped != null) x.Text = mapped;
				}
				if (x.Is("not") && Next(t, i, K.Word) && t[Skip(t, i + 1)].Is("null") && (addColumn || yesNo))
				{
					i = Skip(t, i + 1);
					continue;
				}
				if (yesNo && x.Is("null")) continue;
				sb.Append(x.Text);
			}
			return sb.ToString();
		}

		static string DdlType(string jetType)
		{
			switch (jetType.ToLowerInvariant())
			{
				case "number": case "double": case "float": return "DOUBLE";
				case "long": case "integer": case "int": return "INT";
				// COUNTER becomes INTEGER, which SQLite numbers by itself only when the column is
				// declared INTEGER PRIMARY KEY; a Jet counter column numbers itself with or
				// without a key.
				case "counter": case "autoincrement": return "INTEGER";
				case "short": case "smallint": return "SMALLINT";
				case "byte": return "TINYINT";
				case "single": case "real": return "REAL";
				case "yesno": case "bit": case "logical": return "YESNO";
				case "memo": case "longtext": return "MEMO";
				case "oleobject": case "longbinary": case "image": return "OLEOBJECT";
				case "datetime": case "date": return "DATETIME";
				// CURRENCY gets SQLite's numeric affinity, so values are stored as integers or
				// 8-byte floats, where Jet's Currency holds four fixed decimal places.
				case "currency": case "money": return "CURRENCY";
			}
			return null;
		}

		// TOP n and select-list aliases used by a later column, in every SELECT of the statement.
		static List<T> Select(List<T> t)
		{
			List<T> r = new List<T>();
			for (int i = 0; i < t.Count; i++)
			{
				if (t[i].Kind == K.LP)
				{
					int e = Close(t, i);
					r.Add(t[i]);
					r.AddRange(Select(t.GetRange(i + 1, Math.Max(0, e - i - 1))));
					if (e > i && t[e].Kind == K.RP) r.Add(t[e]);
					i = e;
				}
				else r.Add(t[i]);
			}
			for (int i = 0, depth = 0; i < r.Count; i++)
			{
				if (r[i].Kind == K.LP) depth++;
				else if (r[i].Kind == K.RP) depth--;
				else if (depth == 0 && r[i].Is("select")) { Top(r, i); Aliases(r, i); }
			}
			return r;
		}

		static void Top(List<T> t, int sel)
		{
			int j = Skip(t, sel + 1);
			if (j < t.Count && t[j].Is("distinct")) j = Skip(t, j + 1);
			if (j >= t.Count || !t[j].Is("top")) return;
			int n = Skip(t, j + 1);
			string count = t[n].Text;
			t.RemoveRange(j, n - j + 1);
			int end = sel + 1;
			for (int depth = 0; end < t.Count; end++)
			{
				if (t[end].Kind == K.LP) depth++;
				else if (t[end].Kind == K.RP) depth--;
				else if (depth == 0 && t[end].Is("union")) break;
			}
			// LIMIT gives exactly n rows, where Jet's TOP n also returns the rows that tie with
			// the last one on the ORDER BY.
			t.Insert(end, new T(K.Word, " LIMIT " + count + " "));
		}

		static void Aliases(List<T> t, int sel)
		{
			Dictionary<string, List<T>> aliases = new Dictionary<string, List<T>>(StringComparer.OrdinalIgnoreCase);
			int itemStart = Skip(t, sel + 1);
			if (itemStart < t.Count && t[itemStart].Is("distinct")) itemStart++;
			int depth = 0;
			Stack<bool> subquery = new Stack<bool>();
			for (int i = itemStart; i <= t.Count; i++)
			{
				if (i < t.Count && t[i].Kind == K.LP)
				{
					depth++;
					subquery.Push(Skip(t, i + 1) < t.Count && t[Skip(t, i + 1)].Is("select") || subquery.Count > 0 && subquery.Peek());
				}
				else if (i < t.Count && t[i].Kind == K.RP)
				{
					depth--;
					if (subquery.Count > 0) subquery.Pop();
				}
				bool end = i == t.Count || depth == 0 && (t[i].Is("from") || t[i].Is("union"));
				if (!end && (depth > 0 || t[i].Kind != K.Comma))
				{
					int before = Back(t, i - 1);
					if (t[i].Kind == K.Word && aliases.Count > 0 && (subquery.Count == 0 || !subquery.Peek()) && !Prev(t, i, K.Dot) && !Next(t, i, K.Dot) && !Next(t, i, K.LP) && !(before >= 0 && t[before].Is("as")))
					{
						List<T> expr;
						if (aliases.TryGetValue(t[i].Text.Trim('[', ']'), out expr))
						{
							List<T> sub = new List<T>();
							sub.Add(new T(K.LP, "("));
							sub.AddRange(expr);
							sub.Add(new T(K.RP, ")"));
							t.RemoveAt(i);
							t.InsertRange(i, sub);
							i += sub.Count - 1;
						}
					}
					continue;
				}
				int last = Back(t, i - 1);
				int asWord = Back(t, last - 1);
				if (last > itemStart && t[last].Kind == K.Word && asWord >= itemStart && t[asWord].Is("as"))
				{
					List<T> expr = new List<T>();
					foreach (T x in t.GetRange(itemStart, asWord - itemStart)) expr.Add(new T(x.Kind, x.Text));
					aliases[t[last].Text.Trim('[', ']')] = expr;
				}
				if (end) return;
				itemStart = i + 1;
			}
		}
	}
}
