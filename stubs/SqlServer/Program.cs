// Stand-in for Microsoft SQL Server (outside code that cannot be had here).
//
// A small TDS server for System.Data.SqlClient (Mono's) and EF6's SQL Server provider. It answers
// prelogin (no encryption) and login7 (loginack; the login's database names the PostgreSQL
// database), and hands to PostgreSQL, through Npgsql:
//   - SQL batches, statement by statement;
//   - RPCs: sp_executesql with its parameters, and stored procedures called by name, which are
//     PostgreSQL functions of the same name whose parameters are the callers' names without '@'.
//     A function that returns a table (or set) answers with rows; one that returns an integer has
//     changed that many rows, reported as rows affected; one that returns another scalar answers
//     with one row of one column;
//   - transaction requests (begin, commit, rollback).
// It answers with result sets (column metadata of the real types, rows, nulls), rows affected,
// and errors as SQL errors (class 16) so that the caller sees SqlException.
//
// T-SQL forms rewritten (TSql.cs), and no others:
//   [Name] -> "name" (lower case, as PostgreSQL keeps unquoted names); N'..' -> '..'; the schema dbo. is dropped; @name -> $n;
//   TOP (n) / TOP n -> LIMIT n at the end of its query; getdate() -> localtimestamp;
//   isnull( -> coalesce(; len( -> length(; scope_identity -> lastval; like -> ilike (the collation is case-insensitive);
//   datediff(unit, -> datediff('unit', (a function of the database);
//   INSERT without INTO, DELETE without FROM get them;
//   EF6's "INSERT ... SELECT [Id] FROM .. WHERE @@ROWCOUNT > 0 AND [Id] = scope_identity()"
//   -> "INSERT ... RETURNING "id" AS "Id"" (EF reads the generated key by its model name);
//   a batch that only names a procedure ("sp_x", "exec sp_x") calls it;
//   an empty string that PostgreSQL refuses for a number or a date goes as NULL (Program.cs, Execute).
// Its collation is Chinese_PRC_CI_AS (varchar values in code page 936).
// It does no more: no authentication, no TLS, no MARS.
//
// Usage: SqlServer <listen port> <PostgreSQL connection string without Database>
using System.Collections.Concurrent;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using Npgsql;
using NpgsqlTypes;

namespace SqlServerStandIn;

static class Program
{
    public static string PgBase;
    public static bool Log = Environment.GetEnvironmentVariable("SQLSTANDIN_LOG") == "1";

    static void Main(string[] args)
    {
        AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        int port = args.Length > 0 ? int.Parse(args[0]) : 1433;
        PgBase = args.Length > 1 ? args[1] : "Host=127.0.0.1;Port=5433;Username=postgres";
        // Listens on loopback only, so only local clients can connect; SQL Server listens on
        // whatever interfaces it is configured for.
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port);
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => new Session(client).Run()) { IsBackground = true }.Start();
        }
    }
}

class Session
{
    static readonly ConcurrentDictionary<string, (bool set, string returns)> Functions = new();

    readonly TcpClient client;
    readonly NetworkStream stream;
    int packetSize = 4096;
    string database;
    NpgsqlConnection pg;
    NpgsqlTransaction tx;
    long txId;

    public Session(TcpClient client) { this.client = client; stream = client.GetStream(); }

    public void Run()
    {
        try
        {
            while (true)
            {
                var (type, status, data) = Tds.ReadMessage(stream);
                if (data == null) break;
                // The reset-connection flag only rolls back an open transaction here; SQL Server's
                // reset also clears session state such as temporary tables and SET options.
                if ((status & 0x08) != 0 && tx != null) { tx.Rollback(); tx = null; }
                var w = new TdsWriter();
                switch (type)
                {
                    case Tds.PreLogin: Send(PreLoginReply()); continue;
                    case Tds.Login7: Login(data, w); break;
                    case Tds.Batch: RunBatch(data, w); break;
                    case Tds.Rpc: RunRpc(data, w); break;
                    case Tds.TransactionManager: RunTransaction(data, w); break;
                    // Attention is only acknowledged. Each request has finished before the next
                    // message is read, so nothing is cancelled here, whereas SQL Server stops the
                    // running request.
                    case Tds.Attention: w.Done(0xFD, TdsWriter.DoneAttention, 0, 0); break;
                    default: w.Error(50000, "unsupported TDS message " + type); w.Done(0xFD, TdsWriter.DoneError, 0, 0); break;
                }
                Send(w.Buffer.ToArray());
            }
        }
        catch (Exception e) when (e is IOException || e is SocketException) { }
        catch (Exception e) { Console.Error.WriteLine(e); }
        finally { pg?.Dispose(); client.Close(); }
    }

    void Send(byte[] data) => Tds.WriteMessage(stream, Tds.Reply, data, packetSize);

    static byte[] PreLoginReply()
    {
        // VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS (off)
        byte[][] values = { new byte[] { 11, 0, 0, 0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
        var ms = new MemoryStream();
        int offset = values.Length * 5 + 1;
        for (int i = 0; i < values.Length; i++)
        {
            ms.WriteByte((byte)i);
            ms.WriteByte((byte)(offset >> 8)); ms.WriteByte((byte)offset);
            ms.WriteByte(0); ms.WriteByte((byte)values[i].Length);
            offset += values[i].Length;
        }
        ms.WriteByte(0xFF);
        foreach (var v in values) ms.Write(v);
        return ms.ToArray();
    }

    void Login(byte[] data, TdsWriter w)
    {
        var r = new TdsReader(data);
        r.Pos = 8;
        int requested = r.Int();
        if (requested >= 512 && requested <= 32767) packetSize = requested;
        r.Pos = 68;
        int at = r.UShort(), length = r.UShort();
        r.Pos = at;
        // A login without a database goes to "postgres"; SQL Server uses the login's default
        // database.
        database = length > 0 ? r.Unicode(length) : "postgres";
        try
        {
            pg = new NpgsqlConnection(Program.PgBase + ";Database=" + database);
            pg.Open();
        }
        catch (Exception e)
        {
            w.Error(4060, "Cannot open database \"" + database + "\" requested by the login. " + e.Message);
            w.Done(0xFD, TdsWriter.DoneError, 0, 0);
            return;
        }
        w.EnvChange(1, database, "master");
        w.EnvChange(7, TdsWriter.Collation, Array.Empty<byte>());
        w.LoginAck();
        w.EnvChange(4, packetSize.ToString(), "4096");
        w.Done(0xFD, 0, 0, 0);
    }

    void RunBatch(byte[] data, TdsWriter w)
    {
        var r = new TdsReader(data);
        r.SkipAllHeaders();
        string sql = r.Unicode((data.Length - r.Pos) / 2);
        try
        {
            var statements = TSql.Translate(sql);
            for (int i = 0; i < statements.Count; i++)
            {
                var st = statements[i];
                int more = i < statements.Count - 1 ? TdsWriter.DoneMore : 0;
                if (st.Procedure != null) { CallProcedure(st.Procedure, new List<(string, object, string)>(), w, 0xFD, more); continue; }
                // Any @name in a plain batch is bound to NULL here, where SQL Server requires it
                // to be declared.
                var values = st.Parameters.Select(p => (object)DBNull.Value).ToList();
                Execute(st.Sql, values.Select(v => (v, "")).ToList(), w, 0xFD, more);
            }
            if (statements.Count == 0) w.Done(0xFD, 0, 0, 0);
        }
        catch (Exception e)
        {
            Fail(w, e, sql, 0xFD);
        }
    }

    void RunRpc(byte[] data, TdsWriter w)
    {
        var r = new TdsReader(data);
        r.SkipAllHeaders();
        while (!r.AtEnd)
        {
            string name;
            ushort n = r.UShort();
            // Only procedure id 10 (sp_executesql) is known; any other id becomes "#id" and fails
            // as an unknown procedure, whereas SQL Server runs sp_prepare, sp_execute and the
            // others by id.
            if (n == 0xFFFF) { int id = r.UShort(); name = id == 10 ? "sp_executesql" : "#" + id; }
            else name = r.Unicode(n);
            r.UShort();
            var parameters = new List<(string name, object value, string type)>();
            string text = name;
            try
            {
                while (!r.AtEnd && r.Peek() != 0x80 && r.Peek() != 0xFF && r.Peek() != 0xFE)
                {
                    string pname = r.Unicode(r.Byte());
                    r.Byte();
                    var (value, type) = r.TypedValue();
                    parameters.Add((pname, value, type));
                }
                if (!r.AtEnd) r.Byte();
                bool last = r.AtEnd;
                if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
                {
                    text = (string)parameters[0].value;
                    // The second sp_executesql parameter, the declaration list, is skipped here;
                    // SQL Server converts each value to the type declared there.
                    var byName = parameters.Skip(2).ToDictionary(p => p.name, p => (p.value, p.type), StringComparer.OrdinalIgnoreCase);
                    var statements = TSql.Translate(text);
                    foreach (var st in statements)
                    {
                        var values = st.Parameters.Select(p => byName.TryGetValue(p, out var v) ? v : (null, "")).ToList();
                        if (st.Procedure != null) CallProcedure(st.Procedure, new List<(string, object, string)>(), w, 0xFF, TdsWriter.DoneMore);
                        else Execute(st.Sql, values, w, 0xFF, TdsWriter.DoneMore);
                    }
                    w.ReturnStatus(0);
                    w.Done(0xFE, last ? 0 : TdsWriter.DoneMore, 0, 0);
                }
                else
                {
                    CallProcedure(name, parameters, w, 0xFF, TdsWriter.DoneMore);
                    // The return status is always 0 here; SQL Server returns the procedure's
                    // RETURN value.
                    w.ReturnStatus(0);
                    w.Done(0xFE, last ? 0 : TdsWriter.DoneMore, 0, 0);
                }
            }
            catch (Exception e)
            {
                Fail(w, e, text + " " + string.Join(", ", parameters.Select(p => p.name + "=" + p.value)), 0xFE, name);
                return;
            }
        }
    }

    void Fail(TdsWriter w, Exception e, string what, byte doneToken, string procedure = "")
    {
        if (e is PostgresException pe && pe.SqlState == "P0001") w.Error(50000, pe.MessageText, procedure);
        else
        {
            // Only unique violations map to 2627, and every other error becomes 50000; SQL Server
            // gives each error its own number.
            int number = e is PostgresException p && p.SqlState == "23505" ? 2627 : 50000;
            w.Error(number, e is PostgresException pp ? pp.MessageText : e.Message, procedure);
        }
        Console.Error.WriteLine("[" + database + "] " + e.Message + "\n    in: " + what);
        w.Done(doneToken, TdsWriter.DoneError, 0, 0);
    }

    void CallProcedure(string name, List<(string name, object value, string type)> parameters, TdsWriter w, byte doneToken, int more)
    {
        string fn = name.Split('.').Last().Trim('[', ']').ToLowerInvariant();
        var info = Functions.GetOrAdd(database + "." + fn, _ =>
        {
            using var cmd = new NpgsqlCommand(
                "select p.proretset, format_type(p.prorettype, null) from pg_proc p join pg_namespace n on n.oid = p.pronamespace " +
                "where n.nspname = 'public' and p.proname = $1 limit 1", pg, tx);
            cmd.Parameters.Add(new NpgsqlParameter { Value = fn });
            using var rd = cmd.ExecuteReader();
            if (!rd.Read()) throw new Exception("Could not find stored procedure '" + name + "'.");
            return (rd.GetBoolean(0), rd.GetString(1));
        });
        var args = new StringBuilder();
        for (int i = 0; i < parameters.Count; i++)
        {
            if (i > 0) args.Append(", ");
            args.Append('"').Append(parameters[i].name.TrimStart('@').ToLowerInvariant()).Append("\" => $").Append(i + 1);
        }
        var values = parameters.Select(p => (p.value, p.type)).ToList();
        string call = "\"" + fn + "\"(" + args + ")";
        if (info.set) Execute("SELECT * FROM " + call, values, w, doneToken, more);
        else if (info.returns == "integer" || info.returns == "bigint") Execute("SELECT " + call, values, w, doneToken, more, countResult: true);
        else if (info.returns == "void") Execute("SELECT " + call, values, w, doneToken, more, noResult: true);
        else Execute("SELECT " + call + " AS \"" + fn + "\"", values, w, doneToken, more);
    }

    // Runs one PostgreSQL statement and writes its result set or row count. SQL Server takes an
    // empty string for a number or a date (as 0 or 1900-01-01): where PostgreSQL refuses one, the
    // statement runs again with those empty strings as NULL.
    void Execute(string sql, List<(object value, string type)> values, TdsWriter w, byte doneToken, int more,
        bool countResult = false, bool noResult = false)
    {
        try
        {
            Run(sql, values, w, doneToken, more, countResult, noResult);
        }
        catch (PostgresException e) when ((e.SqlState == "22P02" || e.SqlState == "22007" || e.SqlState == "22008")
                                          && values.Any(v => "".Equals(v.value)))
        {
            Run(sql, values.Select(v => "".Equals(v.value) ? (null, v.type) : v).ToList(), w, doneToken, more, countResult, noResult);
        }
    }

    void Run(string sql, List<(object value, string type)> values, TdsWriter w, byte doneToken, int more,
        bool countResult, bool noResult)
    {
        if (Program.Log) Console.Error.WriteLine("[" + database + "] " + sql + " | " + string.Join(", ", values.Select(v => v.value ?? "NULL")));
        using var cmd = new NpgsqlCommand(sql, pg, tx);
        foreach (var (value, type) in values) cmd.Parameters.Add(Parameter(value));
        if (tx != null) new NpgsqlCommand("SAVEPOINT standin", pg, tx).ExecuteNonQuery();
        try
        {
            using var rd = cmd.ExecuteReader();
            if (countResult)
            {
                long count = rd.Read() && !rd.IsDBNull(0) ? Convert.ToInt64(rd.GetValue(0)) : 0;
                w.Done(doneToken, more | TdsWriter.DoneCount, TdsWriter.Insert, count);
            }
            else if (noResult || rd.FieldCount == 0)
            {
                while (rd.Read()) { }
                rd.Close();
                if (noResult) w.Done(doneToken, more, 0, 0);
                else w.Done(doneToken, more | TdsWriter.DoneCount, TdsWriter.Insert, rd.RecordsAffected);
            }
            else
            {
                var rows = new List<object[]>();
                while (rd.Read())
                {
                    var row = new object[rd.FieldCount];
                    rd.GetValues(row);
                    rows.Add(row);
                }
                ResultSet.Write(w, rd, rows);
                w.Done(doneToken, more | TdsWriter.DoneCount, TdsWriter.Select, rows.Count);
            }
        }
        catch
        {
            if (tx != null) new NpgsqlCommand("ROLLBACK TO SAVEPOINT standin", pg, tx).ExecuteNonQuery();
            throw;
        }
    }

    // Values go to PostgreSQL as untyped text, so that it takes the type of the column or the
    // function parameter they meet (as SQL Server converts them); binary values as bytea.
    static NpgsqlParameter Parameter(object value)
    {
        var p = new NpgsqlParameter();
        switch (value)
        {
            case null: p.Value = DBNull.Value; p.NpgsqlDbType = NpgsqlDbType.Unknown; break;
            case byte[] b: p.Value = b; p.NpgsqlDbType = NpgsqlDbType.Bytea; break;
            case bool b: p.Value = b ? "true" : "false"; p.NpgsqlDbType = NpgsqlDbType.Unknown; break;
            case DateTime d: p.Value = d.ToString("yyyy-MM-dd HH:mm:ss.fff"); p.NpgsqlDbType = NpgsqlDbType.Unknown; break;
            case IFormattable f: p.Value = f.ToString(null, CultureInfo.InvariantCulture); p.NpgsqlDbType = NpgsqlDbType.Unknown; break;
            default: p.Value = value.ToString(); p.NpgsqlDbType = NpgsqlDbType.Unknown; break;
        }
        return p;
    }

    void RunTransaction(byte[] data, TdsWriter w)
    {
        var r = new TdsReader(data);
        r.SkipAllHeaders();
        int request = r.UShort();
        try
        {
            switch (request)
            {
                case 5: // begin
                    // A second begin reuses the open transaction, and a single commit ends it; SQL
                    // Server counts nested begins in @@TRANCOUNT and commits only at the outermost
                    // commit.
                    tx ??= pg.BeginTransaction();
                    txId++;
                    w.EnvChange(8, BitConverter.GetBytes(txId), Array.Empty<byte>());
                    break;
                case 7: // commit
                    tx?.Commit(); tx = null;
                    w.EnvChange(9, Array.Empty<byte>(), BitConverter.GetBytes(txId));
                    break;
                case 8: // rollback
                    tx?.Rollback(); tx = null;
                    w.EnvChange(10, Array.Empty<byte>(), BitConverter.GetBytes(txId));
                    break;
            }
            w.Done(0xFD, 0, 0, 0);
        }
        catch (Exception e)
        {
            Fail(w, e, "transaction request " + request, 0xFD);
        }
    }
}

// COLMETADATA and ROW tokens for a PostgreSQL result.
static class ResultSet
{
    enum Col { Int, Bit, Float, Decimal, DateTime, Guid, Binary, Text }

    public static void Write(TdsWriter w, NpgsqlDataReader rd, List<object[]> rows)
    {
        int n = rd.FieldCount;
        var kinds = new Col[n];
        var sizes = new int[n];
        var scales = new int[n];
        for (int i = 0; i < n; i++)
        {
            var t = rd.GetFieldType(i);
            // Columns are typed from the values read, not from their declarations. Text goes as
            // nvarchar with an 8000-byte limit, or max once a value exceeds 4000 characters.
            // Decimals go as precision 38, with the largest scale found (at most 20). SQL Server
            // reports each column's declared type and size.
            kinds[i] = t == typeof(int) || t == typeof(short) || t == typeof(long) || t == typeof(byte) ? Col.Int
                : t == typeof(bool) ? Col.Bit
                : t == typeof(double) || t == typeof(float) ? Col.Float
                : t == typeof(decimal) ? Col.Decimal
                : t == typeof(DateTime) ? Col.DateTime
                : t == typeof(Guid) ? Col.Guid
                : t == typeof(byte[]) ? Col.Binary
                : Col.Text;
            sizes[i] = kinds[i] == Col.Int ? (t == typeof(long) ? 8 : t == typeof(short) ? 2 : t == typeof(byte) ? 1 : 4) : kinds[i] == Col.Float ? (t == typeof(float) ? 4 : 8) : 0;
            foreach (var row in rows)
            {
                if (row[i] is DBNull) continue;
                if (kinds[i] == Col.Decimal) scales[i] = Math.Max(scales[i], Math.Min((int)((decimal)row[i]).Scale, 20));
                if (kinds[i] == Col.Text) sizes[i] = Math.Max(sizes[i], Text(row[i]).Length);
                if (kinds[i] == Col.Binary) sizes[i] = Math.Max(sizes[i], ((byte[])row[i]).Length);
            }
        }

        w.Byte(0x81);
        w.UShort(n);
        for (int i = 0; i < n; i++)
        {
            w.UInt(0);
            w.UShort(0x0009); // nullable, updatable unknown
            switch (kinds[i])
            {
                case Col.Int: w.Byte(0x26); w.Byte((byte)sizes[i]); break;
                case Col.Bit: w.Byte(0x68); w.Byte(1); break;
                case Col.Float: w.Byte(0x6D); w.Byte((byte)sizes[i]); break;
                case Col.Decimal: w.Byte(0x6A); w.Byte(17); w.Byte(38); w.Byte((byte)scales[i]); break;
                case Col.DateTime: w.Byte(0x6F); w.Byte(8); break;
                case Col.Guid: w.Byte(0x24); w.Byte(16); break;
                case Col.Binary: w.Byte(0xA5); w.UShort(sizes[i] > 8000 ? 0xFFFF : 8000); break;
                default: w.Byte(0xE7); w.UShort(sizes[i] > 4000 ? 0xFFFF : 8000); w.Bytes(TdsWriter.Collation); break;
            }
            w.BVarchar(rd.GetName(i));
        }

        foreach (var row in rows)
        {
            w.Byte(0xD1);
            for (int i = 0; i < n; i++)
            {
                object v = row[i];
                bool isNull = v is DBNull;
                switch (kinds[i])
                {
                    case Col.Int:
                        if (isNull) { w.Byte(0); break; }
                        w.Byte((byte)sizes[i]);
                        long l = Convert.ToInt64(v);
                        if (sizes[i] == 1) w.Byte((byte)l);
                        else if (sizes[i] == 2) w.UShort((ushort)(short)l);
                        else if (sizes[i] == 4) w.Int((int)l);
                        else w.ULong((ulong)l);
                        break;
                    case Col.Bit:
                        if (isNull) w.Byte(0); else { w.Byte(1); w.Byte((bool)v ? (byte)1 : (byte)0); }
                        break;
                    case Col.Float:
                        if (isNull) { w.Byte(0); break; }
                        w.Byte((byte)sizes[i]);
                        if (sizes[i] == 4) w.Bytes(BitConverter.GetBytes((float)v)); else w.Bytes(BitConverter.GetBytes(Convert.ToDouble(v)));
                        break;
                    case Col.Decimal:
                        if (isNull) { w.Byte(0); break; }
                        decimal d = (decimal)v;
                        var unscaled = BigInteger.Abs(new BigInteger(Math.Round(d * Pow10(scales[i]), 0)));
                        var bytes = new byte[16];
                        unscaled.TryWriteBytes(bytes, out _, isUnsigned: true);
                        w.Byte(17); w.Byte(d >= 0 ? (byte)1 : (byte)0); w.Bytes(bytes);
                        break;
                    case Col.DateTime:
                        if (isNull) { w.Byte(0); break; }
                        var dt = (DateTime)v;
                        int days = (int)(dt.Date - new DateTime(1900, 1, 1)).TotalDays;
                        uint ticks = (uint)Math.Round(dt.TimeOfDay.TotalMilliseconds * 0.3);
                        w.Byte(8); w.Int(days); w.UInt(ticks);
                        break;
                    case Col.Guid:
                        if (isNull) w.Byte(0); else { w.Byte(16); w.Bytes(((Guid)v).ToByteArray()); }
                        break;
                    case Col.Binary:
                        Long(w, isNull ? null : (byte[])v, sizes[i] > 8000);
                        break;
                    default:
                        Long(w, isNull ? null : Encoding.Unicode.GetBytes(Text(v)), sizes[i] > 4000);
                        break;
                }
            }
        }
    }

    static decimal Pow10(int n) { decimal p = 1; for (int i = 0; i < n; i++) p *= 10; return p; }

    static string Text(object v) => v is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : v.ToString();

    static void Long(TdsWriter w, byte[] value, bool plp)
    {
        if (!plp)
        {
            if (value == null) w.UShort(0xFFFF); else { w.UShort(value.Length); w.Bytes(value); }
            return;
        }
        if (value == null) { w.ULong(ulong.MaxValue); return; }
        w.ULong((ulong)value.Length);
        if (value.Length > 0) { w.UInt((uint)value.Length); w.Bytes(value); }
        w.UInt(0);
    }
}
