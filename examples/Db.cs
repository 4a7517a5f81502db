/*
 * Both helpers open a new connection for each call, and the using blocks close it again even when
 * the command throws.
 */
using System;
using System.Data.SqlClient;
using System.IO;

namespace Examples
{
    /// <summary>
    /// What a user does with a query tool: runs a part's schema script or a statement, prints a query's rows.
    /// </summary>
    public static class Db
    {
        public static void Run(string connectionString, string sql)
        {
            // If sql names an existing file, the file's text is sent; otherwise the string itself
            // is. The whole text goes as one command, so a script must not contain GO separators,
            // which are not T-SQL.
            using (var conn = new SqlConnection(connectionString))
            using (var cmd = new SqlCommand(File.Exists(sql) ? File.ReadAllText(sql) : sql, conn))
            {
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        public static void Print(string connectionString, string query)
        {
            Console.WriteLine(query + ":");
            using (var conn = new SqlConnection(connectionString))
            using (var cmd = new SqlCommand(query, conn))
            {
                conn.Open();
                using (var r = cmd.ExecuteReader())
                    while (r.Read())
                    {
                        // A row (1, 2, 'A') prints as "  1 | 2 | A". A NULL column comes back as
                        // DBNull, which prints as empty text.
                        var values = new object[r.FieldCount];
                        r.GetValues(values);
                        Console.WriteLine("  " + string.Join(" | ", values));
                    }
            }
        }
    }
}
