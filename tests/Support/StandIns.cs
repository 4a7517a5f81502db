/*
 * Launches a program found under the solution root's stubs folder with dotnet and hands it a port
 * picked by briefly binding a loopback listener. It then waits for a first output line beginning
 * with listening. The SQL factory next runs each named folder's schema.sql through Execute.
 * ConnectionString and Url both point at that port, and Dispose kills the process.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace Tests
{
    /// <summary>
    /// Starts a stand-in of stubs/ (a net10.0 program) on a free port of 127.0.0.1 and stops it on Dispose.
    /// </summary>
    public sealed class StandIn : IDisposable
    {
        public static readonly string Root = FindRoot();
        private readonly Process process;
        /// <summary>
        /// Field initialisers run before the constructor body, so Port is already set when it is
        /// placed on the command line.
        /// </summary>
        public readonly int Port = FreePort();

        private StandIn(string name, params string[] args)
        {
            // Picks the most recently written dll of that name under bin whose path contains the
            // target framework folder. First throws if no such build exists.
            string dll = Directory.GetFiles(Path.Combine(Root, "stubs", name, "bin"), name + ".dll", SearchOption.AllDirectories)
                .Where(f => f.Contains("net10.0")).OrderByDescending(File.GetLastWriteTimeUtc).First();
            // Port goes first, and each extra argument is wrapped in quotes so that a path with
            // spaces stays one argument.
            var info = new ProcessStartInfo("dotnet", "\"" + dll + "\" " + Port + " " + string.Join(" ", args.Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            process = Process.Start(info);
            // Blocks until the program prints its first line; null means its output closed before
            // anything was written.
            string line = process.StandardOutput.ReadLine();
            if (line == null || !line.StartsWith("listening"))
                throw new InvalidOperationException(name + " did not start: " + line);
        }

        /// <summary>SQL Server stand-in with the given parts' schemas applied.</summary>
        public static StandIn SqlServer(params string[] parts)
        {
            var sql = new StandIn("SqlServerStandIn");
            foreach (string part in parts)
                sql.Execute(File.ReadAllText(Path.Combine(Root, part, "schema.sql")));
            return sql;
        }

        /// <summary>Stock data service stand-in serving the JSON file, with Basic credentials user/pwd.</summary>
        public static StandIn StockService(string jsonFile)
        {
            return new StandIn("StockServiceStandIn", jsonFile, "user", "pwd");
        }

        public string ConnectionString
        {
            get { return "Data Source=127.0.0.1," + Port + ";Initial Catalog=DD_RALRADEX;User ID=sa;Password=pwd;Pooling=false"; }
        }

        public string Url
        {
            get { return "http://127.0.0.1:" + Port + "/odata/"; }
        }

        public int Execute(string sql)
        {
            using (var conn = new SqlConnection(ConnectionString))
            using (var cmd = new SqlCommand(sql, conn))
            {
                conn.Open();
                // Returns the affected row count. Each call opens and closes its own connection,
                // and with Pooling=false that means a fresh login every time.
                return cmd.ExecuteNonQuery();
            }
        }

        public object Scalar(string sql)
        {
            using (var conn = new SqlConnection(ConnectionString))
            using (var cmd = new SqlCommand(sql, conn))
            {
                conn.Open();
                return cmd.ExecuteScalar();
            }
        }

        public void Dispose()
        {
            // Kill throws InvalidOperationException when the process has already exited, and that
            // case is ignored.
            try { process.Kill(); process.WaitForExit(5000); } catch (InvalidOperationException) { }
        }

        private static int FreePort()
        {
            // Binding to port 0 makes the operating system choose a free port, which is read back
            // before the listener stops.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        private static string FindRoot()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the test output folder, one parent at a time, until it reaches the
            // first folder holding Parts.sln.
            while (!File.Exists(Path.Combine(dir.FullName, "Parts.sln")))
                dir = dir.Parent;
            return dir.FullName;
        }
    }
}
