/*
 * Turns Transact-SQL text into PostgreSQL by tokenizing it and rewriting tokens. CONVERT becomes
 * CAST or to_char, ISNULL becomes COALESCE, LIKE becomes ILIKE, SQL Server type names in DDL
 * become PostgreSQL ones, and SELECT TOP becomes LIMIT; all other tokens pass through unchanged.
 */
using System.Globalization;
using System.Text;

// Translates the Transact-SQL that this project's code and schema scripts use into PostgreSQL.
namespace SqlServerStandIn;

enum K { Word, Var, Str, Num, Op, LP, RP, Comma, Semi }

record Tok(K Kind, string Text)
{
	public bool Is(string word) => Kind == K.Word && Text.Equals(word, StringComparison.OrdinalIgnoreCase);
}

class Statement
{
	public string Sql;
	public bool Ddl;
}

static class TSql
{
	// Run once in every database the stand-in creates: what SQL Server has built in.
	public const string Prelude =
		"CREATE OPERATOR + (leftarg = text, rightarg = text, function = textcat);" +
		"CREATE FUNCTION year(timestamp) RETURNS int LANGUAGE sql IMMUTABLE AS 'select extract(year from $1)::int';" +
		"CREATE FUNCTION month(timestamp) RETURNS int LANGUAGE sql IMMUTABLE AS 'select extract(month from $1)::int';" +
		"CREATE FUNCTION getdate() RETURNS timestamp LANGUAGE sql AS 'select localtimestamp';" +
		// datetime + datetime adds the second as a span from 1900-01-01, SQL Server's day zero.
		"CREATE FUNCTION datetime_add(timestamp, timestamp) RETURNS timestamp LANGUAGE sql IMMUTABLE AS 'select $1 + ($2 - timestamp ''1900-01-01'')';" +
		"CREATE OPERATOR + (leftarg = timestamp, rightarg = timestamp, function = datetime_add)";

	/// <summary>
	/// bit becomes smallint, so a bit column reads back as a 2-byte integer, not as the boolean SQL
	/// Server returns.
	/// </summary>
	static readonly Dictionary<string, string> Types = new(StringComparer.OrdinalIgnoreCase)
	{
		["datetime"] = "timestamp", ["smalldatetime"] = "timestamp", ["nvarchar"] = "varchar",
		["nchar"] = "char", ["ntext"] = "text", ["bit"] = "smallint", ["tinyint"] = "smallint",
		["money"] = "numeric(19,4)", ["image"] = "bytea", ["float"] = "double precision",
	};

	public static List<Tok> Tokenize(string sql)
	{
		var list = new List<Tok>();
		int i = 0, n = sql.Length;
		while (i < n)
		{
			char c = sql[i];
			if (char.IsWhiteSpace(c)) { i++; continue; }
			if (c == '-' && i + 1 < n && sql[i + 1] == '-') { while (i < n && sql[i] != '\n') i++; continue; }
			if (c == '/' && i + 1 < n && sql[i + 1] == '*') { int e = sql.IndexOf("*/", i + 2); i = e < 0 ? n : e + 2; continue; }
			if ((c == 'N' || c == 'n') && i + 1 < n && sql[i + 1] == '\'') { i++; c = '\''; }
			int s = i;
			if (c == '\'')
			{
				i++;
				while (i < n && (sql[i] != '\'' || (i + 1 < n && sql[i + 1] == '\''))) i += sql[i] == '\'' ? 2 : 1;
				i++;
				list.Add(new Tok(K.Str, sql.Substring(s, Math.Min(i, n) - s)));
			}
			else if (c == '[' || c == '"')
			{
				int e = sql.IndexOf(c == '[' ? ']' : '"', i + 1);
				i = e < 0 ? n : e + 1;
				list.Add(new Tok(K.Word, sql.Substring(s + 1, i - s - 2)));
			}
			else if (char.IsLetter(c) || c == '_' || c == '#' || c == '@')
			{
				i++;
				while (i < n && (char.IsLetterOrDigit(sql[i]) || "_#$@.".IndexOf(sql[i]) >= 0 || (sql[i] == '*' && sql[i - 1] == '.'))) i++;
				list.Add(new Tok(c == '@' ? K.Var : K.Word, sql.Substring(s, i - s)));
			}
			else if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(sql[i + 1])))
			{
				while (i < n && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
				// A float as .NET prints it: 1E-05.
				if (i + 1 < n && (sql[i] == 'E' || sql[i] == 'e') && (char.IsDigit(sql[i + 1]) || "+-".IndexOf(sql[i + 1]) >= 0))
					for (i += 2; i < n && char.IsDigit(sql[i]); i++) { }
				list.Add(new Tok(K.Num, sql.Substring(s, i - s)));
			}
			else
			{
				i++;
				K k = c switch { '(' => K.LP, ')' => K.RP, ',' => K.Comma, ';' => K.Semi, _ => K.Op };
				if (k == K.Op && i < n && (sql.Substring(s, 2) is ">=" or "<=" or "<>" or "!=" or "||" or "=>")) i++;
				list.Add(new Tok(k, sql.Substring(s, i - s)));
			}
		}
		return list;
	}

	static string Join(IEnumerable<Tok> toks) => string.Join(" ", toks.Select(t => t.Text));

	// Index of the parenthesis closing the one at open.
	static int Close(List<Tok> t, int open)
	{
		int depth = 0;
		for (int i = open; i < t.Count; i++)
		{
			if (t[i].Kind == K.LP) depth++;
			else if (t[i].Kind == K.RP && --depth == 0) return i;
		}
		return t.Count - 1;
	}

	// Splits a token range at the commas (or semicolons) of its own level.
	static List<List<Tok>> Split(List<Tok> t, K at)
	{
		var parts = new List<List<Tok>> { new() };
		int depth = 0;
		foreach (var tok in t)
		{
			if (tok.Kind == K.LP) depth++;
			if (tok.Kind == K.RP) depth--;
			if (tok.Kind == at && depth == 0) parts.Add(new());
			else parts[^1].Add(tok);
		}
		return parts;
	}

	// The statements of one batch, in PostgreSQL. numeric tells whether a column name is numeric
	// in every table that has it (SQL Server reads '' as 0 there).
	public static List<Statement> Translate(string batch, Func<string, bool> numeric)
	{
		var toks = Tokenize(batch);
		var result = new List<Statement>();
		if (toks.Count > 1 && toks[0].Is("create") && (toks[1].Is("procedure") || toks[1].Is("proc")))
		{
			result.Add(new Statement { Sql = Procedure(toks, numeric), Ddl = true });
			return result;
		}
		foreach (var st in Split(toks, K.Semi))
		{
			if (st.Count == 0) continue;
			bool ddl = st[0].Is("create") || st[0].Is("alter") || st[0].Is("drop");
			result.Add(new Statement { Sql = Join(Rewrite(st, ddl, numeric)), Ddl = ddl });
		}
		return result;
	}

	// CREATE PROCEDURE name @a type, ... AS [BEGIN] statements [END]
	static string Procedure(List<Tok> t, Func<string, bool> numeric)
	{
		int asAt = t.FindIndex(2, x => x.Is("as"));
		var head = t.GetRange(3, asAt - 3);
		if (head.Count > 0 && head[0].Kind == K.LP && Close(head, 0) == head.Count - 1) head = head.GetRange(1, head.Count - 2);
		var pars = Split(head, K.Comma).Where(p => p.Count > 0).Select(p =>
		{
			// A parameter's default value after = is dropped, so a call must pass every parameter,
			// where SQL Server lets a parameter with a default be left out.
			int eq = p.FindIndex(x => x.Text == "=");
			var type = Rewrite(p.GetRange(1, (eq < 0 ? p.Count : eq) - 1), true, numeric);
			return "p_" + p[0].Text.Substring(1) + " " + Join(type);
		});
		var body = t.GetRange(asAt + 1, t.Count - asAt - 1);
		if (body.Count > 1 && body[0].Is("begin") && body[^1].Is("end")) body = body.GetRange(1, body.Count - 2);
		body = body.Select(x => x.Kind == K.Var ? new Tok(K.Word, "p_" + x.Text.Substring(1)) : x).ToList();
		var stmts = Split(body, K.Semi).Where(s => s.Count > 0).Select(s => Join(Rewrite(s, false, numeric)) + ";");
		// The body becomes a LANGUAGE sql procedure, which holds only plain SQL statements, so
		// Transact-SQL procedure code such as IF, DECLARE or WHILE cannot run there.
		return "CREATE OR REPLACE PROCEDURE " + t[2].Text + " (" + string.Join(", ", pars) + ") LANGUAGE sql AS $$ " +
			string.Join(" ", stmts) + " $$";
	}

	static List<Tok> Rewrite(List<Tok> t, bool ddl, Func<string, bool> numeric)
	{
		var o = new List<Tok>();
		for (int i = 0; i < t.Count; i++)
		{
			var x = t[i];
			bool call = i + 1 < t.Count && t[i + 1].Kind == K.LP;
			if (x.Is("convert") && call)
			{
				int close = Close(t, i + 1);
				var args = Split(t.GetRange(i + 2, close - i - 2), K.Comma);
				var type = Rewrite(args[0], true, numeric);
				var expr = Join(Rewrite(args[1], ddl, numeric));
				if (args.Count > 2 && Join(args[2]) is "120" or "20" or "121")
				{
					string fmt = "to_char ( " + expr + " , 'YYYY-MM-DD HH24:MI:SS' )";
					var len = type.FirstOrDefault(k => k.Kind == K.Num);
					o.Add(new Tok(K.Word, len == null ? fmt : "substr ( " + fmt + " , 1 , " + len.Text + " )"));
				}
				else
					o.Add(new Tok(K.Word, "CAST ( " + expr + " AS " + Join(type) + " )"));
				i = close;
			}
			else if (x.Is("isnull") && call) o.Add(new Tok(K.Word, "COALESCE"));
			else if (x.Is("like")) o.Add(new Tok(K.Word, "ILIKE"));
			else if (ddl && x.Is("identity"))
			{
				o.Add(new Tok(K.Word, "GENERATED BY DEFAULT AS IDENTITY"));
				if (call) i = Close(t, i + 1);
			}
			else if (ddl && x.Kind == K.Word && (i == 0 || t[i - 1].Kind is K.Word or K.Var) && Types.TryGetValue(x.Text, out var pg))
				o.Add(new Tok(K.Word, pg));
			else if (x.Kind == K.Str && x.Text == "''" && i > 0 && ComparedColumn(t, i) is string col && numeric(col))
				o.Add(new Tok(K.Num, "0"));
			else o.Add(x);
		}
		return Selects(o);
	}

	// The column that the empty string at i is compared with: "col = ''" or "col in (..., '')".
	static string ComparedColumn(List<Tok> t, int i)
	{
		if (t[i - 1].Kind == K.Op && i >= 2 && t[i - 2].Kind == K.Word) return Last(t[i - 2].Text);
		int j = i - 1;
		while (j > 0 && (t[j].Kind == K.Str || t[j].Kind == K.Comma || t[j].Kind == K.Num)) j--;
		if (j >= 2 && t[j].Kind == K.LP && t[j - 1].Is("in"))
			return t[j - 2].Kind == K.Word ? Last(t[j - 2].Text) : t[j - 2].Is("not") && j >= 3 ? Last(t[j - 3].Text) : null;
		return null;
	}

	public static string Last(string name) => name.Substring(name.LastIndexOf('.') + 1);

	// Within every level of parentheses: SELECT TOP n becomes LIMIT n at the end of that level, and
	// "alias = expression" in a select list becomes "expression AS alias".
	static List<Tok> Selects(List<Tok> t)
	{
		var o = new List<Tok>();
		string limit = null;
		for (int i = 0; i < t.Count; i++)
		{
			if (t[i].Kind == K.LP)
			{
				int close = Close(t, i);
				o.Add(t[i]);
				o.AddRange(Selects(t.GetRange(i + 1, close - i - 1)));
				o.Add(t[close]);
				i = close;
				continue;
			}
			o.Add(t[i]);
			if (!t[i].Is("select")) continue;
			int j = i + 1;
			if (j < t.Count && t[j].Is("distinct")) o.Add(t[j++]);
			if (j + 1 < t.Count && t[j].Is("top"))
			{
				if (t[j + 1].Kind == K.LP) { limit = Join(t.GetRange(j + 2, Close(t, j + 1) - j - 2)); j = Close(t, j + 1) + 1; }
				else { limit = t[j + 1].Text; j += 2; }
			}
			int end = j, depth = 0;
			while (end < t.Count && !(depth == 0 && (t[end].Is("from") || t[end].Is("into") || t[end].Is("union"))))
			{
				if (t[end].Kind == K.LP) depth++;
				if (t[end].Kind == K.RP) depth--;
				end++;
			}
			var items = Split(t.GetRange(j, end - j), K.Comma);
			for (int k = 0; k < items.Count; k++)
			{
				var item = items[k];
				if (item.Count > 2 && item[0].Kind == K.Word && item[1].Text == "=")
					item = item.Skip(2).Append(new Tok(K.Word, "AS")).Append(item[0]).ToList();
				if (k > 0) o.Add(new Tok(K.Comma, ","));
				o.AddRange(Selects(item));
			}
			i = end - 1;
		}
		if (limit != null) { o.Add(new Tok(K.Word, "LIMIT")); o.Add(new Tok(K.Num, limit)); }
		return o;
	}

	// GO on a line of its own ends a batch of a script.
	public static IEnumerable<string> Batches(string script)
	{
		var sb = new StringBuilder();
		foreach (var line in script.Split('\n'))
		{
			if (line.Trim().Equals("GO", StringComparison.OrdinalIgnoreCase)) { yield return sb.ToString(); sb.Clear(); }
			else sb.Append(line).Append('\n');
		}
		if (sb.ToString().Trim() != "") yield return sb.ToString();
	}
}
