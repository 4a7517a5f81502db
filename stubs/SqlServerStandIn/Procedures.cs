// Stand-in for SQL Server: speaks TDS on 127.0.0.1 and runs the SQL on SQLite; no SQL Server can be had here.
// This file: EXEC statements and the database's procedures, written in C# from what their callers pass and expect.
namespace SqlServerStandIn;

sealed partial class Session
{
    /// <summary>
    /// EXEC [@ret =] name [@arg =] value [OUTPUT], ... where a value is a literal or a variable of the batch
    /// (LINQ to SQL: EXEC @RETURN_VALUE = [dbo].[GetNewId] @schemaName = @p0, ..., @newId = @p4 OUTPUT).
    /// OUTPUT arguments and the return status are written back into those variables.
    /// </summary>
    Result Exec(List<Tok> s, List<Param> ps)
    {
        int i = 1;
        string target = null;
        if (s.Count > 2 && s[1].Text.StartsWith('@') && s[2].Is("=")) { target = s[1].Text; i = 3; }
        string proc = s[i++].Text;
        while (i < s.Count && s[i].Is("."))
            if (++i < s.Count && s[i].IsName) proc = s[i++].Text; // schema.name, db..name

        var args = new Dictionary<string, Param>(StringComparer.OrdinalIgnoreCase);
        var outputs = new List<(string Arg, string Variable)>();
        if (i < s.Count)
            foreach (var a in TSql.Commas(s, i, s.Count))
            {
                int k = a.Count > 2 && a[1].Is("=") ? 2 : 0;
                var arg = new Param { Name = k == 2 ? a[0].Text : "#" + args.Count, Output = a.Count > k + 1 && a[k + 1].Up is "OUTPUT" or "OUT" };
                var v = a[k];
                if (v.Text.StartsWith('@'))
                {
                    var p = Variable(ps, v.Text);
                    (arg.Value, arg.Type) = (p.Value, p.Type);
                    if (arg.Output) outputs.Add((arg.Name, v.Text));
                }
                else arg.Value = v.Kind == K.Str ? v.Text : v.Up == "NULL" ? null : v.Text.Contains('.') ? double.Parse(v.Text, Tds.Inv) : long.Parse(v.Text, Tds.Inv);
                args[arg.Name] = arg;
            }

        if (proc.StartsWith("sp_tablecollations", StringComparison.OrdinalIgnoreCase)) return TableCollations((string)args["#0"].Value);
        int status = Call(proc, args);
        foreach (var (a, v) in outputs) Variable(ps, v).Value = args[a].Value;
        if (target != null) Variable(ps, target).Value = status;
        return null;
    }

    static Param Variable(List<Param> ps, string name) =>
        ps.Find(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase))
        ?? throw new InvalidOperationException($"Must declare the scalar variable \"{name}\".");

    /// <summary>Runs a procedure by name (schema and brackets ignored) and gives its return status.</summary>
    int Call(string proc, Dictionary<string, Param> args)
    {
        string name = proc.Split('.')[^1].Trim('[', ']');
        return name.ToLowerInvariant() switch
        {
            "creatabellaimportcsvfile" => CreaTabellaImportCsvFile(args),
            "getnewid" => GetNewId(args),
            _ => throw new InvalidOperationException($"Could not find stored procedure '{proc}'."),
        };
    }

    static Param Arg(Dictionary<string, Param> args, string name) =>
        args.TryGetValue(name, out var p) ? p : throw new InvalidOperationException($"Procedure or function expects parameter '{name}', which was not supplied.");

    /// <summary>
    /// due_import.CreaTabellaImportCsvFile @numColonne int, @errore varchar: (re)creates dbo.ImportFromFile with the
    /// text columns Campo1 ... Campo&lt;numColonne&gt; that BulkImport maps the file's columns onto.
    /// </summary>
    int CreaTabellaImportCsvFile(Dictionary<string, Param> args)
    {
        int n = Convert.ToInt32(Arg(args, "@numColonne").Value, Tds.Inv);
        Query("DROP TABLE IF EXISTS ImportFromFile");
        Query("CREATE TABLE ImportFromFile (" + string.Join(", ", Enumerable.Range(1, n).Select(c => $"Campo{c} nvarchar(4000) NULL")) + ")");
        return 0;
    }

    /// <summary>
    /// dbo.GetNewId @schemaName, @tableName, @columnName, @checkConflictOnSourceTable bit, @newId int OUTPUT:
    /// the next free value of the column (its maximum plus one, 1 for an empty table); returns 0.
    /// </summary>
    int GetNewId(Dictionary<string, Param> args)
    {
        string table = TSql.Quote((string)Arg(args, "@tableName").Value), column = TSql.Quote((string)Arg(args, "@columnName").Value);
        var (rs, _) = Query($"SELECT COALESCE(MAX({column}), 0) + 1 FROM {table}");
        Arg(args, "@newId").Value = Convert.ToInt32(rs.Rows[0][0], Tds.Inv);
        return 0;
    }

    /// <summary>
    /// What SqlBulkCopy reads from sp_tablecollations_100: one row per column of the table, collation_name (the
    /// fourth column) NULL so that its insert bulk statement names no collation.
    /// </summary>
    Result TableCollations(string objectName)
    {
        var table = TSql.Lex(objectName).Last(k => k.IsName).Text;
        var (names, _) = Query("SELECT name FROM pragma_table_info(@t)", [("@t", table)]);
        var rs = new Result();
        foreach (var c in new[] { "colid", "name", "tds_collation", "collation_name" })
            rs.Columns.Add(new Column { Name = c, Type = c == "colid" ? SqlType.Int : SqlType.NVarChar });
        for (int i = 0; i < names.Rows.Count; i++) rs.Rows.Add([i + 1, names.Rows[i][0], null, null]);
        return rs;
    }
}
