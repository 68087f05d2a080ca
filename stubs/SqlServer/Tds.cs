// Part of the SQL Server stand-in (see Program.cs): TDS packets, the client's values and the
// server's tokens, as far as System.Data.SqlClient and EF6 use them.
using System.Buffers.Binary;
using System.Net.Sockets;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn;

static class Tds
{
    public const byte Batch = 0x01, Rpc = 0x03, Reply = 0x04, Attention = 0x06, TransactionManager = 0x0E,
        Login7 = 0x10, PreLogin = 0x12;

    // Reads one whole message (one or more packets up to end-of-message).
    public static (byte type, byte status, byte[] data) ReadMessage(NetworkStream s)
    {
        var body = new MemoryStream();
        byte type = 0, status = 0;
        var header = new byte[8];
        do
        {
            if (!ReadExactly(s, header)) return (0, 0, null);
            type = header[0];
            status |= header[1];
            int length = BinaryPrimitives.ReadUInt16BigEndian(header.AsSpan(2));
            var payload = new byte[length - 8];
            if (!ReadExactly(s, payload)) return (0, 0, null);
            body.Write(payload);
            if ((header[1] & 0x01) != 0) break;
        } while (true);
        return (type, status, body.ToArray());
    }

    static bool ReadExactly(NetworkStream s, byte[] buffer)
    {
        int read = 0;
        while (read < buffer.Length)
        {
            int n = s.Read(buffer, read, buffer.Length - read);
            if (n == 0) return false;
            read += n;
        }
        return true;
    }

    public static void WriteMessage(NetworkStream s, byte type, byte[] data, int packetSize)
    {
        int chunk = packetSize - 8, offset = 0;
        byte id = 1;
        do
        {
            int n = Math.Min(chunk, data.Length - offset);
            var packet = new byte[n + 8];
            packet[0] = type;
            packet[1] = (byte)(offset + n >= data.Length ? 0x01 : 0x00);
            BinaryPrimitives.WriteUInt16BigEndian(packet.AsSpan(2), (ushort)(n + 8));
            // Bytes 4 to 7 of each header stay 0, while SQL Server puts the session's SPID in
            // bytes 4 and 5.
            packet[6] = id++;
            Array.Copy(data, offset, packet, 8, n);
            s.Write(packet);
            offset += n;
        } while (offset < data.Length);
        s.Flush();
    }
}

// Reads the client's request bodies.
class TdsReader
{
    readonly byte[] data;
    public int Pos;

    public TdsReader(byte[] data, int pos = 0) { this.data = data; Pos = pos; }
    public bool AtEnd => Pos >= data.Length;
    public byte Peek() => data[Pos];
    public byte Byte() => data[Pos++];
    public ushort UShort() { var v = BinaryPrimitives.ReadUInt16LittleEndian(data.AsSpan(Pos)); Pos += 2; return v; }
    public int Int() { var v = BinaryPrimitives.ReadInt32LittleEndian(data.AsSpan(Pos)); Pos += 4; return v; }
    public uint UInt() { var v = BinaryPrimitives.ReadUInt32LittleEndian(data.AsSpan(Pos)); Pos += 4; return v; }
    public ulong ULong() { var v = BinaryPrimitives.ReadUInt64LittleEndian(data.AsSpan(Pos)); Pos += 8; return v; }
    public byte[] Bytes(int n) { var v = data.AsSpan(Pos, n).ToArray(); Pos += n; return v; }
    public string Unicode(int chars) { var v = Encoding.Unicode.GetString(data, Pos, chars * 2); Pos += chars * 2; return v; }

    public void SkipAllHeaders() { if (Pos + 4 <= data.Length) Pos += (int)BinaryPrimitives.ReadUInt32LittleEndian(data.AsSpan(Pos)); }

    // A parameter's TYPE_INFO followed by its value. Returns the value (null for NULL) and the
    // SQL Server type's name.
    public (object value, string type) TypedValue()
    {
        byte t = Byte();
        switch (t)
        {
            case 0x1F: return (null, "null");
            case 0x30: return (Byte(), "tinyint");
            case 0x32: return (Byte() != 0, "bit");
            case 0x34: return ((short)UShort(), "smallint");
            case 0x38: return (Int(), "int");
            case 0x7F: return ((long)ULong(), "bigint");
            case 0x3B: return (BitConverter.Int32BitsToSingle(Int()), "real");
            case 0x3E: return (BitConverter.Int64BitsToDouble((long)ULong()), "float");
            case 0x3D: return (DateTime8(), "datetime");
            case 0x26: // INTN
            {
                Byte();
                int len = Byte();
                return len switch
                {
                    0 => (null, "int"),
                    1 => (Byte(), "tinyint"),
                    2 => ((short)UShort(), "smallint"),
                    4 => (Int(), "int"),
                    _ => ((long)ULong(), "bigint"),
                };
            }
            case 0x68: { Byte(); int len = Byte(); return (len == 0 ? null : Byte() != 0, "bit"); }
            case 0x6D:
            {
                Byte();
                int len = Byte();
                if (len == 0) return (null, "float");
                return len == 4 ? (BitConverter.Int32BitsToSingle(Int()), "real") : (BitConverter.Int64BitsToDouble((long)ULong()), "float");
            }
            case 0x6E:
            {
                Byte();
                int len = Byte();
                if (len == 0) return (null, "money");
                if (len == 4) return (Int() / 10000m, "money");
                long hi = Int(); long lo = UInt();
                return (((hi << 32) | lo) / 10000m, "money");
            }
            case 0x6F:
            {
                Byte();
                int len = Byte();
                if (len == 0) return (null, "datetime");
                if (len == 4) { int days = UShort(); int minutes = UShort(); return (new DateTime(1900, 1, 1).AddDays(days).AddMinutes(minutes), "datetime"); }
                return (DateTime8(), "datetime");
            }
            case 0x6A: case 0x6C:
            {
                Byte(); Byte(); int scale = Byte();
                int len = Byte();
                if (len == 0) return (null, "decimal");
                bool positive = Byte() == 1;
                var magnitude = new BigInteger(Bytes(len - 1), isUnsigned: true);
                decimal v = (decimal)magnitude / (decimal)BigInteger.Pow(10, scale);
                return (positive ? v : -v, "decimal");
            }
            case 0x24: { Byte(); int len = Byte(); return (len == 0 ? null : new Guid(Bytes(16)), "uniqueidentifier"); }
            case 0x28: { int len = Byte(); return (len == 0 ? null : new DateTime(1, 1, 1).AddDays(Int3()), "date"); }
            case 0x29: case 0x2A: case 0x2B:
            {
                int scale = Byte();
                int len = Byte();
                if (len == 0) return (null, "datetime2");
                int timeLen = scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
                var tb = Bytes(timeLen);
                long units = 0;
                for (int i = timeLen - 1; i >= 0; i--) units = (units << 8) | tb[i];
                long ticks = units * (long)Math.Pow(10, 7 - scale);
                if (t == 0x29) return (new TimeSpan(ticks), "time");
                var dt = new DateTime(1, 1, 1).AddDays(Int3()).AddTicks(ticks);
                if (t == 0x2B) { short offset = (short)UShort(); return (new DateTimeOffset(dt.AddMinutes(offset), TimeSpan.FromMinutes(offset)), "datetimeoffset"); }
                return (dt, "datetime2");
            }
            case 0xA7: case 0xAF: case 0xE7: case 0xEF:
            {
                bool unicode = t == 0xE7 || t == 0xEF;
                ushort max = UShort();
                var collation = Bytes(5);
                byte[] raw = max == 0xFFFF ? Plp() : ShortBytes();
                string type = unicode ? "nvarchar" : "varchar";
                if (raw == null) return (null, type);
                string text = unicode ? Encoding.Unicode.GetString(raw) : CodePage(collation).GetString(raw);
                // char(n) values compare as SQL Server compares them: without their trailing blanks
                return (t == 0xAF || t == 0xEF ? text.TrimEnd(' ') : text, type);
            }
            case 0xA5: case 0xAD:
            {
                ushort max = UShort();
                return (max == 0xFFFF ? Plp() : ShortBytes(), "varbinary");
            }
            // The legacy text, ntext and image types come back named nvarchar or varbinary, not by
            // their own SQL Server names, and text is named nvarchar even though it is decoded
            // through its code page.
            case 0x23: case 0x63: case 0x22:
            {
                Int();
                var collation = t != 0x22 ? Bytes(5) : null;
                int len = Int();
                if (len < 0) return (null, t == 0x22 ? "varbinary" : "nvarchar");
                var raw = Bytes(len);
                if (t == 0x22) return (raw, "varbinary");
                return (t == 0x63 ? Encoding.Unicode.GetString(raw) : CodePage(collation).GetString(raw), "nvarchar");
            }
            case 0xF1:
            {
                if (Byte() != 0) { Unicode(Byte()); Unicode(Byte()); Unicode(UShort()); }
                var raw = Plp();
                return (raw == null ? null : Encoding.Unicode.GetString(raw), "nvarchar");
            }
            default:
                throw new NotSupportedException("TDS type 0x" + t.ToString("X2"));
        }
    }

    // The code page of a (non-Unicode) value: Chinese_PRC (936) or Latin1_General (1252).
    static Encoding CodePage(byte[] collation)
    {
        int lcid = collation[0] | collation[1] << 8 | (collation[2] & 0x0F) << 16;
        // Every collation other than this one is also decoded as 1252, while SQL Server uses the
        // code page that belongs to that collation.
        return Encoding.GetEncoding(lcid == 0x0804 && collation[4] == 0 ? 936 : 1252);
    }

    int Int3() { int v = data[Pos] | data[Pos + 1] << 8 | data[Pos + 2] << 16; Pos += 3; return v; }

    DateTime DateTime8()
    {
        int days = Int();
        uint ticks = UInt();
        return new DateTime(1900, 1, 1).AddDays(days).AddMilliseconds(Math.Round(ticks * 10 / 3.0));
    }

    byte[] ShortBytes()
    {
        ushort len = UShort();
        return len == 0xFFFF ? null : Bytes(len);
    }

    byte[] Plp()
    {
        ulong total = ULong();
        if (total == ulong.MaxValue) return null;
        var ms = new MemoryStream();
        for (uint chunk = UInt(); chunk != 0; chunk = UInt()) ms.Write(Bytes((int)chunk));
        return ms.ToArray();
    }
}

// Writes the server's tokens.
class TdsWriter
{
    public readonly MemoryStream Buffer = new();
    // Chinese_PRC_CI_AS: the product line's pages send Chinese text in varchar parameters.
    public static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };

    public void Byte(byte v) => Buffer.WriteByte(v);
    public void UShort(int v) { Span<byte> b = stackalloc byte[2]; BinaryPrimitives.WriteUInt16LittleEndian(b, (ushort)v); Buffer.Write(b); }
    public void Int(int v) { Span<byte> b = stackalloc byte[4]; BinaryPrimitives.WriteInt32LittleEndian(b, v); Buffer.Write(b); }
    public void UInt(uint v) { Span<byte> b = stackalloc byte[4]; BinaryPrimitives.WriteUInt32LittleEndian(b, v); Buffer.Write(b); }
    public void ULong(ulong v) { Span<byte> b = stackalloc byte[8]; BinaryPrimitives.WriteUInt64LittleEndian(b, v); Buffer.Write(b); }
    public void Bytes(byte[] v) => Buffer.Write(v);
    public void BVarchar(string s) { Byte((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public void UsVarchar(string s) { UShort(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

    public void EnvChange(byte type, string newValue, string oldValue)
    {
        var t = new TdsWriter();
        t.Byte(type); t.BVarchar(newValue); t.BVarchar(oldValue);
        Token(0xE3, t);
    }

    public void EnvChange(byte type, byte[] newValue, byte[] oldValue)
    {
        var t = new TdsWriter();
        t.Byte(type);
        t.Byte((byte)newValue.Length); t.Bytes(newValue);
        t.Byte((byte)oldValue.Length); t.Bytes(oldValue);
        Token(0xE3, t);
    }

    void Token(byte token, TdsWriter body)
    {
        Byte(token);
        UShort((int)body.Buffer.Length);
        Bytes(body.Buffer.ToArray());
    }

    public void LoginAck()
    {
        // The acknowledgement is the same whatever the client asked for. SQL Server answers with
        // its own version and the TDS version it agreed on with the client.
        var t = new TdsWriter();
        t.Byte(1);
        t.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
        t.BVarchar("Microsoft SQL Server");
        t.Bytes(new byte[] { 11, 0, 0, 0 });
        Token(0xAD, t);
    }

    public void Error(int number, string message, string procedure = "")
    {
        var t = new TdsWriter();
        t.Int(number); t.Byte(1); t.Byte(16);
        t.UsVarchar(message); t.BVarchar("sqlstandin"); t.BVarchar(procedure); t.Int(1);
        Token(0xAA, t);
    }

    public const int DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;
    public const int Select = 0xC1, Insert = 0xC3;

    public void Done(byte token, int status, int command, long rows)
    {
        Byte(token); UShort(status); UShort(command); ULong((ulong)Math.Max(rows, 0));
    }

    public void ReturnStatus(int value) { Byte(0x79); Int(value); }
}
