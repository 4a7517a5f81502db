// Stand-in for SQL Server: speaks TDS on 127.0.0.1 and runs the SQL on SQLite; no SQL Server can be had here.
// This file: the T-SQL that the parts and LINQ to SQL write, split into statements, rewritten for SQLite and run.
using System.Text;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

enum K { Word, Name, Str, Num, Punct }

/// <summary>A T-SQL token. Name is a [bracketed] or "quoted" identifier and Str a '...' or N'...' literal, both unquoted.</summary>
readonly record struct Tok(K Kind, string Text)
{
    public string Up => Kind == K.Word ? Text.ToUpperInvariant() : "";
    public bool Is(string punct) => Kind == K.Punct && Text == punct;
    public bool IsName => Kind == K.Name || Kind == K.Word && Text[0] != '@';
    public override string ToString() => Kind switch
    {
        K.Name => TSql.Quote(Text),
        K.Str => "'" + Text.Replace("'", "''") + "'",
        _ => Text,
    };
}

static class TSql
{
    static readonly HashSet<string> Ops = ["<>", "<=", ">=", "!=", "!<", "!>", "||"];
    static readonly HashSet<string> Starts = ["SELECT", "INSERT", "UPDATE", "DELETE", "CREATE", "DROP", "ALTER", "EXEC", "EXECUTE", "IF", "SET", "TRUNCATE"];
    static readonly HashSet<string> Schemas = new(StringComparer.OrdinalIgnoreCase) { "dbo", "due_import" };

    public static string Quote(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";

    static char At(string s, int i) => i < s.Length ? s[i] : '\0';

    public static List<Tok> Lex(string s)
    {
        var t = new List<Tok>();
        for (int i = 0; i < s.Length;)
        {
            char c = s[i];
            int j = i + 1;
            if (char.IsWhiteSpace(c)) { i++; continue; }
            if (c == '-' && At(s, j) == '-') { i = s.IndexOf('\n', i) is var e && e < 0 ? s.Length : e; continue; }
            if (c == '/' && At(s, j) == '*') { i = s.IndexOf("*/", j) is var e && e < 0 ? s.Length : e + 2; continue; }
            if (c == '\'' || c is 'N' or 'n' && At(s, j) == '\'') { if (c != '\'') i++; t.Add(new(K.Str, Quoted(s, ref i, '\''))); continue; }
            if (c is '[' or '"') { t.Add(new(K.Name, Quoted(s, ref i, c == '[' ? ']' : '"'))); continue; }
            if (char.IsLetter(c) || c is '_' or '@' or '#')
            {
                while (j < s.Length && (char.IsLetterOrDigit(s[j]) || s[j] is '_' or '@' or '#' or '$')) j++;
                t.Add(new(K.Word, s[i..j]));
            }
            else if (char.IsDigit(c) || c == '.' && char.IsDigit(At(s, j)))
            {
                while (j < s.Length && (char.IsLetterOrDigit(s[j]) || s[j] == '.' || s[j] is '+' or '-' && s[j - 1] is 'e' or 'E')) j++;
                t.Add(new(K.Num, s[i..j]));
            }
            else
            {
                if (j < s.Length && Ops.Contains(s.Substring(i, 2))) j++;
                t.Add(new(K.Punct, s[i..j]));
            }
            i = j;
        }
        return t;
    }

    static string Quoted(string s, ref int i, char close)
    {
        var sb = new StringBuilder();
        for (i++; i < s.Length; i++)
        {
            if (s[i] != close) sb.Append(s[i]);
            else if (At(s, i + 1) == close) sb.Append(s[++i]);
            else { i++; return sb.ToString(); }
        }
        throw new InvalidOperationException("Unclosed quotation mark in: " + s);
    }

    /// <summary>
    /// Splits a batch on ';' and, outside parentheses, before a keyword that starts a statement, except for the
    /// statement IF absorbs, SET inside UPDATE, SELECT feeding INSERT (before VALUES) and SELECT after UNION.
    /// </summary>
    public static List<List<Tok>> Split(List<Tok> tokens)
    {
        var all = new List<List<Tok>>();
        var cur = new List<Tok>();
        int depth = 0;
        bool absorbed = false, values = false;
        foreach (var k in tokens)
        {
            if (k.Is("(")) depth++;
            else if (k.Is(")")) depth--;
            else if (depth == 0 && cur.Count > 0)
            {
                string first = cur[0].Up, w = k.Up;
                values |= w == "VALUES";
                bool split = k.Is(";") || Starts.Contains(w)
                    && !(first == "IF" && !absorbed)
                    && !(w == "SET" && first == "UPDATE")
                    && !(w == "SELECT" && (first == "INSERT" && !values || cur[^1].Up is "UNION" or "ALL" or "EXCEPT" or "INTERSECT"));
                absorbed |= first == "IF" && Starts.Contains(w);
                if (split) { all.Add(cur); cur = new(); absorbed = values = false; }
            }
            if (!k.Is(";")) cur.Add(k);
        }
        if (cur.Count > 0) all.Add(cur);
        return all;
    }

    public static int Close(List<Tok> s, int open)
    {
        for (int d = 0, i = open; i < s.Count; i++)
            if (s[i].Is("(")) d++;
            else if (s[i].Is(")") && --d == 0) return i;
        throw new InvalidOperationException("Incorrect syntax: a ')' is missing.");
    }

    /// <summary>The comma-separated items between two token positions, commas inside parentheses kept.</summary>
    public static List<List<Tok>> Commas(List<Tok> s, int from, int to)
    {
        var items = new List<List<Tok>> { new() };
        for (int d = 0, i = from; i < to; i++)
        {
            if (s[i].Is("(")) d++;
            else if (s[i].Is(")")) d--;
            if (d == 0 && s[i].Is(",")) items.Add(new());
            else items[^1].Add(s[i]);
        }
        return items;
    }

    /// <summary>One statement as SQLite SQL. The statements handled before this (SET, EXEC, INSERT BULK) never get here.</summary>
    public static string ToSqlite(List<Tok> s, bool inTran)
    {
        string w0 = s[0].Up, w1 = s.Count > 1 ? s[1].Up : "";
        if (w0 == "IF")
        {
            // IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'...') ...) DROP TABLE name
            int d = s.FindIndex(k => k.Up == "DROP");
            if (d < 0 || d + 2 >= s.Count || s[d + 1].Up != "TABLE") throw new NotSupportedException("The stand-in runs IF only as IF EXISTS (...) DROP TABLE.");
            return "DROP TABLE IF EXISTS " + Render(s[(d + 2)..], inTran);
        }
        if (w0 == "CREATE" && w1 == "TABLE") return CreateTable(s);
        if (w0 == "SELECT" && w1 == "TOP")
        {
            bool paren = s[2].Is("(");
            var rest = new List<Tok> { s[0] };
            rest.AddRange(s.Skip(paren ? 5 : 3));
            return Render(rest, inTran) + " LIMIT " + s[paren ? 3 : 2];
        }
        return Render(s, inTran);
    }

    /// <summary>
    /// Identifiers double-quoted, N'' literals plain, dbo. and due_import. prefixes dropped, CONVERT(type, x[, style])
    /// as CAST(x AS ...), SCOPE_IDENTITY/@@IDENTITY as last_insert_rowid(), @@ROWCOUNT as changes(), @@TRANCOUNT as 0 or 1.
    /// GETDATE() stays: each connection has it as a function.
    /// </summary>
    public static string Render(List<Tok> s, bool inTran)
    {
        var o = new List<string>();
        for (int i = 0; i < s.Count; i++)
        {
            var k = s[i];
            if (k.IsName && i + 1 < s.Count && s[i + 1].Is(".") && Schemas.Contains(k.Text)) { i++; continue; }
            switch (k.Up)
            {
                case "SCOPE_IDENTITY": o.Add("last_insert_rowid"); continue;
                case "@@IDENTITY": o.Add("last_insert_rowid()"); continue;
                case "@@ROWCOUNT": o.Add("changes()"); continue;
                case "@@TRANCOUNT": o.Add(inTran ? "1" : "0"); continue;
                case "CONVERT" when i + 1 < s.Count && s[i + 1].Is("("):
                    int end = Close(s, i + 1);
                    var a = Commas(s, i + 2, end);
                    string type = a[0][0].Text.ToUpperInvariant() switch
                    {
                        "INT" or "BIGINT" or "SMALLINT" or "TINYINT" or "BIT" => "INTEGER",
                        "FLOAT" or "REAL" or "DECIMAL" or "NUMERIC" or "MONEY" => "REAL",
                        _ => "TEXT",
                    };
                    o.Add($"CAST({Render(a[1], inTran)} AS {type})");
                    i = end;
                    continue;
            }
            o.Add(k.ToString());
        }
        return string.Join(" ", o);
    }

    /// <summary>
    /// CREATE TABLE keeps the declared SQL Server types (SQLite reports them back as each column's declared type).
    /// The IDENTITY column becomes INTEGER PRIMARY KEY AUTOINCREMENT, (max) lengths, CLUSTERED and whatever
    /// follows the column list (ON [PRIMARY]...) go.
    /// </summary>
    static string CreateTable(List<Tok> s)
    {
        int open = s.FindIndex(k => k.Is("(")), close = Close(s, open);
        var items = Commas(s, open + 1, close);
        bool identity = items.Any(it => it.Any(k => k.Up == "IDENTITY"));
        var defs = new List<string>();
        foreach (var it in items)
        {
            var keep = it.Where(k => k.Up is not ("CLUSTERED" or "NONCLUSTERED")).ToList();
            if (it[0].Up is "CONSTRAINT" or "PRIMARY" or "UNIQUE" or "FOREIGN" or "CHECK")
            {
                if (!(identity && it.Any(k => k.Up == "PRIMARY"))) defs.Add(Render(keep, false));
            }
            else if (it.Any(k => k.Up == "IDENTITY")) defs.Add(it[0] + " INTEGER PRIMARY KEY AUTOINCREMENT");
            else
            {
                if (keep.Count > 4 && keep[2].Is("(") && keep[3].Up == "MAX") keep.RemoveRange(2, 3);
                defs.Add(Render(keep, false));
            }
        }
        return "CREATE TABLE " + Render(s[2..open], false) + " (" + string.Join(", ", defs) + ")";
    }
}

sealed partial class Session
{
    bool fmtOnly;
    string bulkTable;

    /// <summary>
    /// Runs a batch statement by statement, each closed by DONE (doneToken 0xFD) or DONEINPROC (0xFF, inside
    /// sp_executesql). The first error ends the batch with an ERROR token; false then.
    /// </summary>
    bool Batch(string sql, List<Param> ps, Tokens t, byte doneToken)
    {
        fmtOnly = false;
        var statements = TSql.Split(TSql.Lex(sql));
        for (int i = 0; i < statements.Count; i++)
        {
            int more = doneToken == 0xFF || i < statements.Count - 1 ? 1 : 0;
            try
            {
                var (rs, count, cmd) = Statement(statements[i], ps);
                if (rs != null)
                {
                    t.Columns(rs.Columns);
                    if (!fmtOnly) foreach (var row in rs.Rows) t.Row(rs.Columns, row);
                    (count, cmd) = (fmtOnly ? 0 : rs.Rows.Count, 0xC1);
                }
                t.Done(doneToken, more | (count >= 0 ? 0x10 : 0), cmd, Math.Max(count, 0));
            }
            catch (Exception ex)
            {
                t.Error(ex.Message);
                t.Done(doneToken, 2, 0, 0);
                return false;
            }
        }
        if (statements.Count == 0 && doneToken == 0xFD) t.Done(0xFD, 0, 0, 0);
        return true;
    }

    /// <summary>A result set, or the rows affected (-1: none to report) with the DONE token's command code.</summary>
    (Result, long, int) Statement(List<Tok> s, List<Param> ps)
    {
        string w0 = s[0].Up, w1 = s.Count > 1 ? s[1].Up : "";
        if (w0 == "SET")
        {
            if (w1 == "FMTONLY") fmtOnly = s[2].Up == "ON";
            return (null, -1, 0);
        }
        if (w0 is "EXEC" or "EXECUTE") return (Exec(s, ps), -1, 0);
        if (w0 == "INSERT" && w1 == "BULK")
        {
            // insert bulk <table> ([col] type, ...): the rows follow in a bulk load message.
            int open = s.FindIndex(k => k.Is("("));
            bulkTable = TSql.Render(s[2..(open < 0 ? s.Count : open)], false);
            return (null, -1, 0);
        }
        var (rs, n) = Query(TSql.ToSqlite(s, tran != 0), ps.Select(p => (p.Name, p.Value)));
        int cmd = w0 switch { "INSERT" => 0xC3, "UPDATE" => 0xC5, "DELETE" => 0xC4, _ => 0 };
        return (rs, cmd != 0 ? n : -1, cmd);
    }

    /// <summary>Runs one SQLite statement with the values bound as parameters; rows come with their SQL Server types.</summary>
    (Result, int) Query(string sql, IEnumerable<(string Name, object Value)> ps = null)
    {
        using var cmd = db.CreateCommand();
        cmd.CommandText = sql;
        foreach (var (name, value) in ps ?? [])
            if (!string.IsNullOrEmpty(name)) cmd.Parameters.AddWithValue(name, value is DateTime d ? Tds.Format(d) : value ?? DBNull.Value);
        using var rd = cmd.ExecuteReader();
        if (rd.FieldCount == 0) return (null, rd.RecordsAffected);
        var declared = Enumerable.Range(0, rd.FieldCount).Select(rd.GetDataTypeName).ToArray();
        var rs = new Result();
        while (rd.Read())
        {
            var row = new object[rd.FieldCount];
            rd.GetValues(row);
            rs.Rows.Add(row);
        }
        for (int i = 0; i < rd.FieldCount; i++)
            rs.Columns.Add(new Column { Name = rd.GetName(i), Type = TypeOf(declared[i], rs.Rows.Select(r => r[i])) });
        return (rs, 0);
    }

    /// <summary>
    /// A column's declared type names its SQL Server type. An expression has none (SQLite then names the storage
    /// class), so its values decide: integers as int (bigint when too large), reals as float, the rest nvarchar.
    /// </summary>
    static SqlType TypeOf(string declared, IEnumerable<object> values)
    {
        string d = declared.Trim().ToLowerInvariant();
        if (d is "integer" or "real" or "text" or "blob" or "")
        {
            if (values.Any(v => v is double)) return SqlType.Float;
            var ints = values.OfType<long>().ToList();
            if (ints.Count == 0) return SqlType.NVarChar;
            return ints.All(v => v is >= int.MinValue and <= int.MaxValue) ? SqlType.Int : SqlType.BigInt;
        }
        if (d.Contains("bigint")) return SqlType.BigInt;
        if (d.Contains("int")) return SqlType.Int;
        if (d == "bit") return SqlType.Bit;
        if (d is "float" or "real" or "double" or "decimal" or "numeric" or "money") return SqlType.Float;
        if (d.Contains("date")) return SqlType.DateTime;
        return SqlType.NVarChar;
    }
}
