// Stand-in for SQL Server: speaks TDS on 127.0.0.1 and runs the SQL on SQLite; no SQL Server can be had here.
// This file: TDS packets, the tokens the stand-in sends and the typed values clients send.
using System.Buffers.Binary;
using System.Globalization;
using System.Text;

namespace SqlServerStandIn;

/// <summary>The SQL Server types the stand-in reports; every other declared type is reported as one of these.</summary>
enum SqlType { Int, BigInt, Bit, Float, DateTime, NVarChar }

sealed class Column { public string Name; public SqlType Type; }

sealed class Result { public readonly List<Column> Columns = new(); public readonly List<object[]> Rows = new(); }

/// <summary>An RPC parameter (or an EXEC argument): Output marks the by-reference ones that go back as RETURNVALUE.</summary>
sealed class Param { public string Name; public bool Output; public SqlType Type; public object Value; }

/// <summary>Type byte and length of a TYPE_INFO as clients send it (0xFFFF length: a (max) type sent in chunks).</summary>
readonly record struct TypeInfo(byte Type, int Length)
{
    public bool IsString => Type is 0xE7 or 0xA7 or 0xEF or 0xAF;
    public SqlType SqlType => Type switch
    {
        0x26 => Length == 8 ? SqlType.BigInt : SqlType.Int,
        0x68 => SqlType.Bit,
        0x6D => SqlType.Float,
        0x6F => SqlType.DateTime,
        _ => SqlType.NVarChar,
    };
}

static class Tds
{
    public static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    static readonly DateTime Epoch = new(1900, 1, 1);

    /// <summary>SQL Server's datetime: days since 1900-01-01 and 1/300 seconds since midnight.</summary>
    public static (int Days, int Ticks) ToTds(DateTime d)
    {
        int days = (d.Date - Epoch).Days, ticks = (int)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3, MidpointRounding.AwayFromZero);
        return ticks >= 25920000 ? (days + 1, 0) : (days, ticks);
    }

    public static DateTime FromTds(int days, int ticks) => Epoch.AddDays(days).AddTicks((long)Math.Round(ticks * 100000.0 / 3));

    /// <summary>The text form datetimes are stored in; a value that came in as a TDS datetime comes back unchanged.</summary>
    public static string Format(DateTime d) => d.ToString("yyyy-MM-dd HH:mm:ss.fff", Inv);

    public static string Now() { var (days, ticks) = ToTds(DateTime.Now); return Format(FromTds(days, ticks)); }
}

/// <summary>Packets: an 8-byte header (type, status with bit 0 = last packet of the message, big-endian length, spid, packet id, window).</summary>
sealed class TdsStream(Stream s)
{
    public int PacketSize = 4096;
    byte packetId;

    public (byte Type, byte[] Data)? Read()
    {
        var body = new MemoryStream();
        var h = new byte[8];
        while (true)
        {
            if (!Fill(h)) return null;
            var part = new byte[BinaryPrimitives.ReadUInt16BigEndian(h.AsSpan(2)) - 8];
            if (!Fill(part)) return null;
            body.Write(part);
            if ((h[1] & 1) != 0) return (h[0], body.ToArray());
        }
    }

    bool Fill(byte[] b)
    {
        for (int n = 0, r; n < b.Length; n += r)
            if ((r = s.Read(b, n, b.Length - n)) <= 0) return false;
        return true;
    }

    public void Write(byte type, byte[] data)
    {
        int off = 0;
        do
        {
            int n = Math.Min(PacketSize - 8, data.Length - off);
            var p = new byte[n + 8];
            p[0] = type;
            p[1] = (byte)(off + n == data.Length ? 1 : 0);
            BinaryPrimitives.WriteUInt16BigEndian(p.AsSpan(2), (ushort)p.Length);
            p[5] = 51;
            p[6] = packetId++;
            Array.Copy(data, off, p, 8, n);
            s.Write(p);
            off += n;
        } while (off < data.Length);
        s.Flush();
    }
}

/// <summary>Reads a client message: little-endian numbers, TYPE_INFO and the values that follow it.</summary>
sealed class TdsReader(byte[] d)
{
    public int Pos;
    public bool End => Pos >= d.Length;
    public byte U8() => d[Pos++];
    public ushort U16() { Pos += 2; return BinaryPrimitives.ReadUInt16LittleEndian(d.AsSpan(Pos - 2)); }
    public int I32() { Pos += 4; return BinaryPrimitives.ReadInt32LittleEndian(d.AsSpan(Pos - 4)); }
    public long I64() { Pos += 8; return BinaryPrimitives.ReadInt64LittleEndian(d.AsSpan(Pos - 8)); }
    public string Text(int bytes, Encoding e) { Pos += bytes; return e.GetString(d, Pos - bytes, bytes); }
    public string BVarChar() => Text(U8() * 2, Encoding.Unicode);

    /// <summary>ALL_HEADERS (total length first, counting itself) leads SQL batch, RPC and transaction requests.</summary>
    public void SkipAllHeaders() => Pos += I32();

    public TypeInfo ReadTypeInfo()
    {
        byte t = U8();
        switch (t)
        {
            case 0x26: case 0x68: case 0x6D: case 0x6F:
                return new(t, U8());
            case 0xE7: case 0xA7: case 0xEF: case 0xAF:
                var info = new TypeInfo(t, U16());
                Pos += 5; // collation
                return info;
            default:
                throw new NotSupportedException($"The stand-in does not take TDS type 0x{t:X2}.");
        }
    }

    /// <summary>Integers and bits come back as long, floats as double, datetimes as DateTime, strings as string, NULL as null.</summary>
    public object ReadValue(TypeInfo ti)
    {
        if (ti.IsString)
        {
            var enc = ti.Type is 0xE7 or 0xEF ? Encoding.Unicode : Encoding.Latin1;
            if (ti.Length != 0xFFFF) { int n = U16(); return n == 0xFFFF ? null : Text(n, enc); }
            if (I64() == -1) return null;
            var all = new MemoryStream();
            for (int n; (n = I32()) != 0; Pos += n) all.Write(d, Pos, n);
            return enc.GetString(all.ToArray());
        }
        int len = U8();
        if (len == 0) return null;
        var v = d.AsSpan(Pos, len);
        Pos += len;
        return ti.Type switch
        {
            0x26 => (object)(len switch { 1 => v[0], 2 => BinaryPrimitives.ReadInt16LittleEndian(v), 4 => BinaryPrimitives.ReadInt32LittleEndian(v), _ => BinaryPrimitives.ReadInt64LittleEndian(v) }),
            0x68 => v[0] != 0 ? 1L : 0L,
            0x6D => len == 4 ? (double)BinaryPrimitives.ReadSingleLittleEndian(v) : BinaryPrimitives.ReadDoubleLittleEndian(v),
            _ => len == 4
                ? Tds.FromTds(BinaryPrimitives.ReadUInt16LittleEndian(v), BinaryPrimitives.ReadUInt16LittleEndian(v[2..]) * 18000)
                : Tds.FromTds(BinaryPrimitives.ReadInt32LittleEndian(v), BinaryPrimitives.ReadInt32LittleEndian(v[4..])),
        };
    }
}

/// <summary>Builds the token stream of one response.</summary>
sealed class Tokens
{
    /// <summary>SQL_Latin1_General_CP1_CI_AS: LCID 0x0409 with the ignore-case/kana/width flags, sort id 52.</summary>
    public static readonly byte[] Collation = [0x09, 0x04, 0xD0, 0x00, 0x34];
    readonly MemoryStream buf = new();
    readonly BinaryWriter w;

    public Tokens() => w = new BinaryWriter(buf);
    public byte[] ToArray() => buf.ToArray();

    void Sized(byte token, Action<BinaryWriter> body)
    {
        var ms = new MemoryStream();
        body(new BinaryWriter(ms));
        w.Write(token);
        w.Write((ushort)ms.Length);
        w.Write(ms.ToArray());
    }

    static void BVarChar(BinaryWriter b, string s) { b.Write((byte)s.Length); b.Write(Encoding.Unicode.GetBytes(s)); }

    public void EnvChange(byte type, string now, string old) => Sized(0xE3, b => { b.Write(type); BVarChar(b, now); BVarChar(b, old); });

    public void EnvChange(byte type, byte[] now, byte[] old) => Sized(0xE3, b => { b.Write(type); b.Write((byte)now.Length); b.Write(now); b.Write((byte)old.Length); b.Write(old); });

    /// <summary>TDS 7.4 and server version 10.50.1600 (SQL Server 2008 R2): LINQ to SQL picks its 2008 mode from "10.".</summary>
    public void LoginAck() => Sized(0xAD, b => { b.Write((byte)1); b.Write([0x74, 0, 0, 4]); BVarChar(b, "SqlServerStandIn"); b.Write([10, 50, 0x06, 0x40]); });

    public void Error(string message)
    {
        if (message.Length > 4000) message = message[..4000];
        Sized(0xAA, b =>
        {
            b.Write(50000); b.Write((byte)1); b.Write((byte)16);
            b.Write((ushort)message.Length); b.Write(Encoding.Unicode.GetBytes(message));
            BVarChar(b, "standin"); BVarChar(b, ""); b.Write(1);
        });
    }

    /// <summary>DONE (0xFD), DONEPROC (0xFE) or DONEINPROC (0xFF). Status: 1 more, 2 error, 0x10 count valid, 0x20 attention.</summary>
    public void Done(byte token, int status, int curCmd, long count)
    {
        w.Write(token); w.Write((ushort)status); w.Write((ushort)curCmd); w.Write(count);
    }

    public void ReturnStatus(int value) { w.Write((byte)0x79); w.Write(value); }

    public void ReturnValue(int ordinal, Param p)
    {
        w.Write((byte)0xAC); w.Write((ushort)ordinal); BVarChar(w, p.Name); w.Write((byte)1);
        w.Write(0); w.Write((ushort)1);
        Type(p.Type);
        Value(p.Type, p.Value);
    }

    public void Columns(List<Column> columns)
    {
        w.Write((byte)0x81); w.Write((ushort)columns.Count);
        foreach (var c in columns)
        {
            w.Write(0); w.Write((ushort)0x0009); // nullable, updatable
            Type(c.Type);
            BVarChar(w, c.Name);
        }
    }

    public void Row(List<Column> columns, object[] row)
    {
        w.Write((byte)0xD1);
        for (int i = 0; i < row.Length; i++) Value(columns[i].Type, row[i]);
    }

    void Type(SqlType t)
    {
        switch (t)
        {
            case SqlType.NVarChar: w.Write((byte)0xE7); w.Write((ushort)8000); w.Write(Collation); break;
            case SqlType.Int: w.Write([0x26, 4]); break;
            case SqlType.BigInt: w.Write([0x26, 8]); break;
            case SqlType.Bit: w.Write([0x68, 1]); break;
            case SqlType.Float: w.Write([0x6D, 8]); break;
            default: w.Write([0x6F, 8]); break;
        }
    }

    void Value(SqlType t, object v)
    {
        if (v is null or DBNull) { if (t == SqlType.NVarChar) w.Write((ushort)0xFFFF); else w.Write((byte)0); return; }
        switch (t)
        {
            case SqlType.NVarChar:
                var s = Encoding.Unicode.GetBytes(Convert.ToString(v, Tds.Inv));
                w.Write((ushort)s.Length); w.Write(s);
                break;
            case SqlType.Int: w.Write((byte)4); w.Write(Convert.ToInt32(v, Tds.Inv)); break;
            case SqlType.BigInt: w.Write((byte)8); w.Write(Convert.ToInt64(v, Tds.Inv)); break;
            case SqlType.Bit: w.Write((byte)1); w.Write((byte)(Convert.ToDouble(v, Tds.Inv) != 0 ? 1 : 0)); break;
            case SqlType.Float: w.Write((byte)8); w.Write(Convert.ToDouble(v, Tds.Inv)); break;
            default:
                var (days, ticks) = Tds.ToTds(v as DateTime? ?? DateTime.Parse(Convert.ToString(v, Tds.Inv), Tds.Inv));
                w.Write((byte)8); w.Write(days); w.Write(ticks);
                break;
        }
    }
}
