// Stand-in for SQL Server: speaks TDS on 127.0.0.1 and runs the SQL on SQLite; no SQL Server can be had here.
// This file: the listener and each client connection's requests (pre-login, login, SQL batch, RPC, transaction
// manager, bulk load).
using System.Net;
using System.Net.Sockets;
using System.Text;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

static class Program
{
    /// <summary>Every client connection opens its own SQLite connection on this database.</summary>
    public static string ConnectionString;

    /// <summary>Usage: SqlServerStandIn &lt;port&gt; [&lt;sqlite file&gt;]. Without a file the database lives in memory as long as the process.</summary>
    static int Main(string[] args)
    {
        if (args.Length is < 1 or > 2 || !int.TryParse(args[0], out int port))
        {
            Console.Error.WriteLine("usage: SqlServerStandIn <port> [<sqlite file>]");
            return 2;
        }
        ConnectionString = args.Length == 2
            ? new SqliteConnectionStringBuilder { DataSource = args[1], Pooling = false }.ToString()
            : "Data Source=standin;Mode=Memory;Cache=Shared;Pooling=False";
        using var keeper = new SqliteConnection(ConnectionString);
        keeper.Open();
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.Out.WriteLine($"listening on 127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}");
        Console.Out.Flush();
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => new Session(client).Run()) { IsBackground = true }.Start();
        }
    }
}

sealed partial class Session(TcpClient client)
{
    static long lastTransaction;
    readonly TdsStream tds = new(client.GetStream());
    readonly SqliteConnection db = new(Program.ConnectionString);
    long tran;

    public void Run()
    {
        try
        {
            db.Open();
            db.CreateFunction("getdate", Tds.Now);
            while (tds.Read() is (var type, var data))
            {
                var t = new Tokens();
                switch (type)
                {
                    case 0x12: tds.Write(4, PreLogin); continue;
                    case 0x10: Login(data, t); break;
                    case 0x01:
                        var r = new TdsReader(data);
                        r.SkipAllHeaders();
                        Batch(r.Text(data.Length - r.Pos, Encoding.Unicode), [], t, 0xFD);
                        break;
                    case 0x03: Rpc(new TdsReader(data), t); break;
                    case 0x0E: Transaction(new TdsReader(data), t); break;
                    case 0x07: BulkLoad(new TdsReader(data), t); break;
                    case 0x06: t.Done(0xFD, 0x20, 0, 0); break;
                    default: return;
                }
                tds.Write(4, t.ToArray());
                if (type == 0x10) tds.PacketSize = packetSize;
            }
        }
        catch (IOException) { }
        catch (Exception ex)
        {
            Console.Error.WriteLine(ex);
        }
        finally
        {
            db.Dispose();
            client.Dispose();
        }
    }

    /// <summary>VERSION 10.50.1600, ENCRYPTION 2 (not supported: no TLS), INSTOPT 0, MARS 0.</summary>
    static readonly byte[] PreLogin = [0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF, 10, 50, 0x06, 0x40, 0, 0, 2, 0, 0];

    int packetSize;

    /// <summary>Any login is taken. LOGIN7 carries the packet size at offset 8 and the database's offset/length at 68.</summary>
    void Login(byte[] d, Tokens t)
    {
        packetSize = BitConverter.ToInt32(d, 8) is var size && size >= 512 && size <= 32767 ? size : 4096;
        int offset = BitConverter.ToUInt16(d, 68), length = BitConverter.ToUInt16(d, 70);
        t.EnvChange(1, length > 0 ? Encoding.Unicode.GetString(d, offset, length * 2) : "master", "master");
        t.EnvChange(2, "us_english", "");
        t.EnvChange(7, Tokens.Collation, []);
        t.LoginAck();
        t.EnvChange(4, packetSize.ToString(Tds.Inv), "4096");
        t.Done(0xFD, 0, 0, 0);
    }

    /// <summary>
    /// An RPC: sp_executesql (procedure id 10: statement, parameter declarations, then the typed values) or a
    /// procedure by name. By-reference parameters come back as RETURNVALUE tokens after the RETURNSTATUS.
    /// </summary>
    void Rpc(TdsReader r, Tokens t)
    {
        r.SkipAllHeaders();
        int length = r.U16();
        string proc = length == 0xFFFF ? r.U16() == 10 ? "sp_executesql" : "(procedure id)" : r.Text(length * 2, Encoding.Unicode);
        r.U16(); // option flags
        var ps = new List<Param>();
        while (!r.End)
        {
            var p = new Param { Name = r.BVarChar(), Output = (r.U8() & 1) != 0 };
            var ti = r.ReadTypeInfo();
            (p.Type, p.Value) = (ti.SqlType, r.ReadValue(ti));
            ps.Add(p);
        }
        int status = 0;
        bool ok = proc == "sp_executesql"
            ? Batch((string)ps[0].Value, ps.Skip(2).ToList(), t, 0xFF)
            : Guard(t, () => status = Call(proc, ps.ToDictionary(p => p.Name, StringComparer.OrdinalIgnoreCase)));
        if (ok)
        {
            t.ReturnStatus(status);
            for (int i = 0; i < ps.Count; i++)
                if (ps[i].Output) t.ReturnValue(i, ps[i]);
        }
        t.Done(0xFE, ok ? 0 : 2, 0, 0);
    }

    static bool Guard(Tokens t, Action action)
    {
        try { action(); return true; }
        catch (Exception ex) { t.Error(ex.Message); return false; }
    }

    /// <summary>Transaction manager requests 5 begin, 7 commit, 8 rollback; the ENVCHANGE carries the 8-byte descriptor.</summary>
    void Transaction(TdsReader r, Tokens t)
    {
        r.SkipAllHeaders();
        int request = r.U16();
        bool ok = Guard(t, () =>
        {
            var old = BitConverter.GetBytes(tran);
            switch (request)
            {
                case 5:
                    Query("BEGIN");
                    tran = Interlocked.Increment(ref lastTransaction);
                    t.EnvChange(8, BitConverter.GetBytes(tran), []);
                    break;
                case 7:
                case 8:
                    tran = 0;
                    if (SQLitePCL.raw.sqlite3_get_autocommit(db.Handle) == 0) Query(request == 7 ? "COMMIT" : "ROLLBACK");
                    t.EnvChange((byte)(request + 2), [], old);
                    break;
                default:
                    throw new NotSupportedException($"The stand-in does not take transaction manager request {request}.");
            }
        });
        t.Done(0xFD, ok ? 0 : 2, 0, 0);
    }

    /// <summary>
    /// The rows of the preceding insert bulk statement: COLMETADATA, ROW tokens, DONE. They are inserted in one
    /// SQLite transaction unless the client has one open.
    /// </summary>
    void BulkLoad(TdsReader r, Tokens t)
    {
        long rows = 0;
        bool ok = Guard(t, () =>
        {
            if (bulkTable == null || r.U8() != 0x81) throw new NotSupportedException("A bulk load must follow an insert bulk statement.");
            var cols = new (string Name, TypeInfo Type)[r.U16()];
            for (int i = 0; i < cols.Length; i++)
            {
                r.I32(); r.U16(); // user type, flags
                var ti = r.ReadTypeInfo();
                cols[i] = (r.BVarChar(), ti);
            }
            string sql = $"INSERT INTO {bulkTable} ({string.Join(", ", cols.Select(c => TSql.Quote(c.Name)))}) VALUES ({string.Join(", ", cols.Select((_, i) => "@b" + i))})";
            bool own = tran == 0;
            if (own) Query("BEGIN");
            try
            {
                for (; r.U8() == 0xD1; rows++) Query(sql, cols.Select((c, i) => ("@b" + i, r.ReadValue(c.Type))).ToList());
                if (own) Query("COMMIT");
            }
            catch
            {
                if (own) Query("ROLLBACK");
                throw;
            }
        });
        bulkTable = null;
        t.Done(0xFD, ok ? 0x10 : 2, 0, rows);
    }
}
