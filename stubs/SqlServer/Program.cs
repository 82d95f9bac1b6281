// Stand-in for Microsoft SQL Server, which cannot be had on these machines. It listens for TDS
// (the SQL Server protocol, as Mono's System.Data.SqlClient speaks it) on 127.0.0.1 at the port of
// its settings, and hands every statement to a real PostgreSQL database: the catalog a client
// names is a PostgreSQL database of that name, created from the catalog's Transact-SQL scripts
// when it does not exist yet. TSql.cs translates the Transact-SQL that this project uses.
// Usage: dotnet SqlServer.dll settings.json
using System.Buffers.Binary;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using System.Text.Json;
using Npgsql;
using NpgsqlTypes;

namespace SqlServerStandIn;

class Settings
{
	public int Port { get; set; }
	public string Postgres { get; set; }
	public Dictionary<string, string[]> Catalogs { get; set; }
}

static class Program
{
	public static Settings Settings;

	static int Main(string[] args)
	{
		Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
		string path = Path.GetFullPath(args.Length > 0 ? args[0] : "settings.json");
		Settings = JsonSerializer.Deserialize<Settings>(File.ReadAllText(path));
		foreach (var catalog in Settings.Catalogs)
			Create(catalog.Key, catalog.Value.Select(f => Path.Combine(Path.GetDirectoryName(path), f)));
		var listener = new TcpListener(IPAddress.Loopback, Settings.Port);
		listener.Start();
		Console.WriteLine("SQL Server stand-in listening on 127.0.0.1," + Settings.Port);
		while (true)
		{
			var client = listener.AcceptTcpClient();
			new Thread(() => new Session(client).Run()) { IsBackground = true }.Start();
		}
	}

	public static NpgsqlConnection Open(string database)
	{
		var b = new NpgsqlConnectionStringBuilder(Settings.Postgres) { Database = database.ToLowerInvariant() };
		var c = new NpgsqlConnection(b.ConnectionString);
		c.Open();
		return c;
	}

	// Creates the catalog's database from its scripts when it does not exist yet.
	static void Create(string catalog, IEnumerable<string> scripts)
	{
		using (var admin = Open("postgres"))
		{
			var check = new NpgsqlCommand("select count(*) from pg_database where datname = @n", admin);
			check.Parameters.AddWithValue("n", catalog.ToLowerInvariant());
			if ((long)check.ExecuteScalar() > 0) return;
			new NpgsqlCommand("CREATE DATABASE " + catalog.ToLowerInvariant(), admin).ExecuteNonQuery();
		}
		string sql = TSql.Prelude;
		try
		{
			using var db = Open(catalog);
			new NpgsqlCommand(sql, db).ExecuteNonQuery();
			foreach (var script in scripts)
				foreach (var batch in TSql.Batches(File.ReadAllText(script)))
					foreach (var st in TSql.Translate(batch, _ => false))
						new NpgsqlCommand(sql = st.Sql, db).ExecuteNonQuery();
		}
		catch (PostgresException e)
		{
			NpgsqlConnection.ClearAllPools();
			using var admin = Open("postgres");
			new NpgsqlCommand("DROP DATABASE " + catalog.ToLowerInvariant(), admin).ExecuteNonQuery();
			throw new Exception(e.MessageText + " in: " + sql, e);
		}
		Console.WriteLine("Created database " + catalog);
	}
}

// One client connection.
class Session
{
	readonly TcpClient client;
	readonly NetworkStream net;
	NpgsqlConnection pg;
	Dictionary<string, bool> numericColumns;
	int packetSize = 4096;
	byte packetId;

	public Session(TcpClient client)
	{
		this.client = client;
		net = client.GetStream();
	}

	public void Run()
	{
		try
		{
			while (true)
			{
				var (type, msg) = Read();
				if (type == 0) break;
				var w = new Tokens();
				switch (type)
				{
					case 0x12: Send(PreLogin()); continue;
					case 0x10: Login(msg, w); break;
					case 0x01: Batch(msg, w); break;
					case 0x03: Rpc(msg, w); break;
					case 0x06: w.Done(0xFD, 0x20, 0, 0); break;
					default: w.Error("Unsupported request type " + type); w.Done(0xFD, 0x02, 0, 0); break;
				}
				Send(w.ToArray());
			}
		}
		catch (Exception e)
		{
			if (e is not (IOException or SocketException or EndOfStreamException)) Console.Error.WriteLine(e);
		}
		finally
		{
			pg?.Dispose();
			client.Close();
		}
	}

	// Reads one message, up to the packet with the end-of-message bit. An ATTENTION packet drops
	// a half-read message.
	(byte, byte[]) Read()
	{
		var body = new MemoryStream();
		var head = new byte[8];
		while (true)
		{
			if (!Fill(head)) return (0, null);
			int len = BinaryPrimitives.ReadUInt16BigEndian(head.AsSpan(2)) - 8;
			var data = new byte[len];
			if (!Fill(data)) return (0, null);
			if (head[0] == 0x06) return (0x06, data);
			body.Write(data);
			if ((head[1] & 0x01) != 0) return (head[0], body.ToArray());
		}
	}

	bool Fill(byte[] buf)
	{
		int got = 0;
		while (got < buf.Length)
		{
			int n = net.Read(buf, got, buf.Length - got);
			if (n == 0) return false;
			got += n;
		}
		return true;
	}

	void Send(byte[] payload)
	{
		int max = packetSize - 8, pos = 0;
		do
		{
			int len = Math.Min(max, payload.Length - pos);
			var p = new byte[len + 8];
			p[0] = 0x04;
			p[1] = (byte)(pos + len >= payload.Length ? 1 : 0);
			BinaryPrimitives.WriteUInt16BigEndian(p.AsSpan(2), (ushort)(len + 8));
			p[5] = 0x33;
			p[6] = ++packetId;
			Array.Copy(payload, pos, p, 8, len);
			net.Write(p);
			pos += len;
		} while (pos < payload.Length);
	}

	static byte[] PreLogin()
	{
		// VERSION 15.0.2000, ENCRYPTION not supported.
		return new byte[] { 0x00, 0, 11, 0, 6, 0x01, 0, 17, 0, 1, 0xFF, 15, 0, 0x07, 0xD0, 0, 0, 0x02 };
	}

	void Login(byte[] m, Tokens w)
	{
		string Field(int at)
		{
			int off = BitConverter.ToUInt16(m, at), len = BitConverter.ToUInt16(m, at + 2);
			return Encoding.Unicode.GetString(m, off, len * 2);
		}
		// Only the database name is read from the login; the user name and password are never
		// checked, where SQL Server authenticates the login.
		string database = Field(68);
		// An empty database name opens the first catalog of the settings, where SQL Server would
		// use the login's default database.
		if (database == "") database = Program.Settings.Catalogs.Keys.First();
		try
		{
			pg = Program.Open(database);
		}
		catch (Exception e)
		{
			w.Error("Cannot open database \"" + database + "\" requested by the login. " + e.Message, 4060);
			w.Done(0xFD, 0x02, 0, 0);
			return;
		}
		w.EnvChange(1, database, "master");
		w.EnvChangeCollation(Tokens.Collation);
		// The packet size is always switched to 8000, whatever size the login asks for, while SQL
		// Server uses the size the client requests.
		w.EnvChange(4, "8000", "4096");
		var ack = new Tokens();
		ack.Byte(1);
		ack.Bytes(0x74, 0x00, 0x00, 0x04);
		ack.BVarChar("Microsoft SQL Server");
		ack.Bytes(15, 0, 0x07, 0xD0);
		w.Byte(0xAD);
		w.Short(ack.Length);
		w.Bytes(ack.ToArray());
		w.Done(0xFD, 0, 0, 0);
		packetSize = 8000;
	}

	static string Text(byte[] m, int from) => Encoding.Unicode.GetString(m, from, m.Length - from);

	static int Headers(byte[] m) => BitConverter.ToInt32(m, 0);

	void Batch(byte[] m, Tokens w)
	{
		Execute(Text(m, Headers(m)), new List<NpgsqlParameter>(), w, 0xFD);
	}

	void Rpc(byte[] m, Tokens w)
	{
		var r = new BinaryReader(new MemoryStream(m));
		r.BaseStream.Position = Headers(m);
		int nameLen = r.ReadUInt16();
		string proc = nameLen == 0xFFFF ? "#" + r.ReadUInt16() : Encoding.Unicode.GetString(r.ReadBytes(nameLen * 2));
		r.ReadUInt16();
		var args = new List<(string, object)>();
		while (r.BaseStream.Position < m.Length)
		{
			string name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
			r.ReadByte();
			args.Add((name, Param.Read(r)));
		}
		// sp_executesql: the statement, the parameters' declarations, then the parameters.
		bool text = proc == "#10" || proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase);
		var pars = args.Skip(text ? 2 : 0).Select(a => Param.Pg(a.Item1.TrimStart('@'), a.Item2)).ToList();
		Execute(text ? (string)args[0].Item2 : proc, pars, w, 0xFF, !text);
		if (!w.Failed)
		{
			// The return status sent is always 0, and no output parameter values are returned,
			// unlike SQL Server, which reports the procedure's own RETURN value and its output
			// parameters.
			w.Byte(0x79);
			w.Int(0);
		}
		w.Done(0xFE, (ushort)(w.Failed ? 0x02 : 0), 0, 0);
	}

	// Runs each statement of a batch, or calls the procedure sql names; done is DONE (0xFD) for a
	// batch, DONEINPROC (0xFF) in an RPC.
	void Execute(string sql, List<NpgsqlParameter> pars, Tokens w, byte done, bool call = false)
	{
		try
		{
			var statements = call
				? new List<Statement> { new Statement { Sql = "CALL " + sql + " (" +
					string.Join(", ", pars.Select(p => "p_" + p.ParameterName + " => @" + p.ParameterName)) + ")" } }
				: TSql.Translate(sql, Numeric);
			var names = TSql.Tokenize(sql).Where(t => t.Kind == K.Word).Select(t => TSql.Last(t.Text))
				.GroupBy(n => n.ToLowerInvariant()).ToDictionary(g => g.Key, g => g.First());
			if (statements.Count == 0) w.Done(done, 0, 0, 0);
			for (int i = 0; i < statements.Count; i++)
			{
				ushort more = (ushort)(i < statements.Count - 1 || done != 0xFD ? 0x01 : 0);
				var cmd = new NpgsqlCommand(statements[i].Sql, pg);
				foreach (var p in pars)
					if (statements[i].Sql.Contains("@" + p.ParameterName, StringComparison.OrdinalIgnoreCase))
						cmd.Parameters.Add(p.Clone());
				using (var reader = cmd.ExecuteReader())
				{
					if (reader.FieldCount > 0)
					{
						long rows = w.ResultSet(reader, names);
						w.Done(done, (ushort)(more | 0x10), 0xC1, rows);
					}
					else
						w.Done(done, (ushort)(more | (reader.RecordsAffected >= 0 ? 0x10 : 0)), Command(statements[i].Sql), Math.Max(0, reader.RecordsAffected));
				}
				if (statements[i].Ddl) numericColumns = null;
			}
		}
		catch (Exception e)
		{
			w.Error(e is PostgresException pe ? pe.MessageText : e.Message);
			w.Done(done, 0x02, 0, 0);
		}
	}

	static ushort Command(string sql)
	{
		string first = sql.TrimStart().Split(' ')[0].ToUpperInvariant();
		return first switch { "INSERT" => 0xC3, "UPDATE" => 0xC5, "DELETE" => 0xC4, "CALL" => 0xE0, _ => 0xC6 };
	}

	// Whether a column name is numeric in every table of the database that has it.
	bool Numeric(string column)
	{
		if (numericColumns == null)
		{
			numericColumns = new Dictionary<string, bool>();
			var cmd = new NpgsqlCommand("select lower(column_name), data_type in ('integer','smallint','bigint','numeric','real','double precision') " +
				"from information_schema.columns where table_schema = current_schema()", pg);
			using var r = cmd.ExecuteReader();
			while (r.Read())
				numericColumns[r.GetString(0)] = numericColumns.GetValueOrDefault(r.GetString(0), true) && r.GetBoolean(1);
		}
		return numericColumns.GetValueOrDefault(column.ToLowerInvariant(), false);
	}
}

// RPC parameter values as SqlClient sends them.
static class Param
{
	static readonly DateTime Base = new DateTime(1900, 1, 1);

	public static NpgsqlParameter Pg(string name, object value)
	{
		var p = new NpgsqlParameter(name, value ?? DBNull.Value);
		// Text goes as PostgreSQL's "unknown", so the server converts it to the type the statement
		// needs, as SQL Server converts strings.
		if (value is string) p.NpgsqlDbType = NpgsqlDbType.Unknown;
		return p;
	}

	public static object Read(BinaryReader r)
	{
		byte type = r.ReadByte();
		switch (type)
		{
			case 0x26: case 0x68: case 0x6D: case 0x6F:
			{
				r.ReadByte();
				int len = r.ReadByte();
				if (len == 0) return null;
				var b = r.ReadBytes(len);
				return type switch
				{
					0x68 => b[0] != 0,
					0x6D => len == 4 ? BitConverter.ToSingle(b) : BitConverter.ToDouble(b),
					0x6F => len == 4 ? Base.AddDays(BitConverter.ToUInt16(b)).AddMinutes(BitConverter.ToUInt16(b, 2))
						: Base.AddDays(BitConverter.ToInt32(b)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(b, 4) * 10 / 3.0)),
					_ => len switch { 1 => (object)b[0], 2 => BitConverter.ToInt16(b), 4 => BitConverter.ToInt32(b), _ => BitConverter.ToInt64(b) },
				};
			}
			case 0x6A: case 0x6C:
			{
				r.ReadByte(); r.ReadByte();
				int scale = r.ReadByte(), len = r.ReadByte();
				if (len == 0) return null;
				bool positive = r.ReadByte() == 1;
				var v = (decimal)new BigInteger(r.ReadBytes(len - 1), isUnsigned: true) / (decimal)Math.Pow(10, scale);
				return positive ? v : -v;
			}
			case 0xA7: case 0xAF: case 0xE7: case 0xEF: case 0xA5: case 0xAD:
			{
				int max = r.ReadUInt16();
				var enc = type is 0xA5 or 0xAD ? null : Enc(r.ReadBytes(5));
				if (type is 0xE7 or 0xEF) enc = Encoding.Unicode;
				byte[] data;
				if (max == 0xFFFF)
				{
					if (r.ReadUInt64() == ulong.MaxValue) return null;
					var ms = new MemoryStream();
					for (int chunk; (chunk = r.ReadInt32()) > 0;) ms.Write(r.ReadBytes(chunk));
					data = ms.ToArray();
				}
				else
				{
					int len = r.ReadUInt16();
					if (len == 0xFFFF) return null;
					data = r.ReadBytes(len);
				}
				return enc == null ? data : enc.GetString(data);
			}
			case 0x23: case 0x63:
			{
				r.ReadInt32();
				var enc = type == 0x63 ? Encoding.Unicode : Enc(r.ReadBytes(5));
				if (type == 0x63) r.ReadBytes(5);
				int len = r.ReadInt32();
				return len < 0 ? null : enc.GetString(r.ReadBytes(len));
			}
			default:
				throw new InvalidCastException("Unsupported parameter type 0x" + type.ToString("X2"));
		}
	}

	// The code page of a collation: from its sort id, else from its locale.
	static Encoding Enc(byte[] collation)
	{
		int lcid = collation[0] | collation[1] << 8 | (collation[2] & 0x0F) << 16;
		if (collation[4] != 0 || lcid == 0x0409) return Encoding.GetEncoding(1252);
		return Encoding.GetEncoding(new CultureInfo(lcid).TextInfo.ANSICodePage);
	}
}

// The token stream of one reply.
class Tokens
{
	readonly MemoryStream ms = new();
	public bool Failed;
	public static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 }; // Chinese_PRC_CI_AS, code page 936
	static readonly DateTime Base = new DateTime(1900, 1, 1);

	public int Length => (int)ms.Length;
	public byte[] ToArray() => ms.ToArray();
	public void Byte(byte b) => ms.WriteByte(b);
	public void Bytes(params byte[] b) => ms.Write(b);
	public void Short(int v) => Bytes(BitConverter.GetBytes((ushort)v));
	public void Int(int v) => Bytes(BitConverter.GetBytes(v));
	public void Long(long v) => Bytes(BitConverter.GetBytes(v));

	public void BVarChar(string s)
	{
		Byte((byte)s.Length);
		Bytes(Encoding.Unicode.GetBytes(s));
	}

	public void UsVarChar(string s)
	{
		Short(s.Length);
		Bytes(Encoding.Unicode.GetBytes(s));
	}

	public void EnvChange(byte type, string now, string before)
	{
		Byte(0xE3);
		Short(3 + 2 * (now.Length + before.Length));
		Byte(type);
		BVarChar(now);
		BVarChar(before);
	}

	public void EnvChangeCollation(byte[] collation)
	{
		Byte(0xE3);
		Short(3 + collation.Length);
		Byte(7);
		Byte((byte)collation.Length);
		Bytes(collation);
		Byte(0);
	}

	public void Done(byte token, ushort status, ushort command, long rows)
	{
		Byte(token);
		Short(status);
		Short(command);
		Long(rows);
	}

	public void Error(string message, int number = 50000)
	{
		Failed = true;
		if (message.Length > 4000) message = message.Substring(0, 4000);
		Byte(0xAA);
		Short(4 + 1 + 1 + 2 + 2 * message.Length + 1 + 2 * "127.0.0.1".Length + 1 + 4);
		Int(number);
		Byte(1);
		Byte(16);
		UsVarChar(message);
		BVarChar("127.0.0.1");
		Byte(0);
		Int(1);
	}

	// COLMETADATA and the ROWs of a result; names gives the query's spelling of column names.
	public long ResultSet(NpgsqlDataReader reader, Dictionary<string, string> names)
	{
		int n = reader.FieldCount;
		var types = Enumerable.Range(0, n).Select(reader.GetFieldType).ToArray();
		var rows = new List<object[]>();
		while (reader.Read())
		{
			var row = new object[n];
			for (int i = 0; i < n; i++)
			{
				object v = reader.IsDBNull(i) ? null : reader.GetValue(i);
				row[i] = v == null || v is int or short or long or bool or double or float or decimal or DateTime or byte[] or string ? v : Convert.ToString(v, CultureInfo.InvariantCulture);
			}
			rows.Add(row);
		}
		var scales = new int[n];
		foreach (var row in rows)
			for (int i = 0; i < n; i++)
				if (row[i] is decimal d) scales[i] = Math.Max(scales[i], (decimal.GetBits(d)[3] >> 16) & 0xFF);
		// Column types follow the .NET type of each PostgreSQL value, not the column's declared
		// type: text of any length goes as nvarchar(max), binary as varbinary(max), every numeric
		// as decimal(38) with the largest scale found in its rows, and any other type as text.
		Byte(0x81);
		Short(n);
		for (int i = 0; i < n; i++)
		{
			Int(0);
			Short(0x09);
			var t = types[i];
			if (t == typeof(int) || t == typeof(short) || t == typeof(long)) Bytes(0x26, (byte)(t == typeof(int) ? 4 : t == typeof(short) ? 2 : 8));
			else if (t == typeof(bool)) Bytes(0x68, 1);
			else if (t == typeof(double) || t == typeof(float)) Bytes(0x6D, (byte)(t == typeof(double) ? 8 : 4));
			else if (t == typeof(decimal)) Bytes(0x6A, 17, 38, (byte)scales[i]);
			else if (t == typeof(DateTime)) Bytes(0x6F, 8);
			else if (t == typeof(byte[])) { Byte(0xA5); Short(0xFFFF); }
			else { Byte(0xE7); Short(0xFFFF); Bytes(Collation); types[i] = typeof(string); }
			string name = reader.GetName(i);
			BVarChar(name == "?column?" ? "" : names.GetValueOrDefault(name.ToLowerInvariant(), name));
		}
		foreach (var row in rows)
		{
			Byte(0xD1);
			for (int i = 0; i < n; i++) Value(types[i], row[i], scales[i]);
		}
		return rows.Count;
	}

	void Value(Type t, object v, int scale)
	{
		if (t == typeof(string) || t == typeof(byte[]))
		{
			if (v == null) { Long(-1); return; }
			var b = v as byte[] ?? Encoding.Unicode.GetBytes((string)v);
			Long(b.Length);
			if (b.Length > 0) { Int(b.Length); Bytes(b); }
			Int(0);
			return;
		}
		if (v == null) { Byte(0); return; }
		switch (v)
		{
			case int i: Byte(4); Int(i); break;
			case short s: Byte(2); Short(s); break;
			case long l: Byte(8); Long(l); break;
			case bool b: Byte(1); Byte((byte)(b ? 1 : 0)); break;
			case double d: Byte(8); Bytes(BitConverter.GetBytes(d)); break;
			case float f: Byte(4); Bytes(BitConverter.GetBytes(f)); break;
			case decimal m:
				var mag = BigInteger.Parse(Math.Abs(m).ToString("F" + scale, CultureInfo.InvariantCulture).Replace(".", ""));
				var bytes = new byte[16];
				mag.TryWriteBytes(bytes, out _, isUnsigned: true);
				Byte(17);
				Byte((byte)(m < 0 ? 0 : 1));
				Bytes(bytes);
				break;
			case DateTime dt:
				var ticks = (long)Math.Round(dt.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
				int days = (dt.Date - Base).Days;
				if (ticks >= 300L * 86400) { ticks = 0; days++; }
				Byte(8);
				Int(days);
				Bytes(BitConverter.GetBytes((uint)ticks));
				break;
		}
	}
}
