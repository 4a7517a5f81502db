// Stand-in for the remote stock data service (OData JSON over HTTP with Basic authentication); the real service can't be had here.
//
// Usage: StockServiceStandIn <port> <json file> <user> <password>
// Listens on 127.0.0.1:<port> (0 picks a free port), prints "listening on 127.0.0.1:<port>" once ready and
// runs until killed. The JSON file is re-read on every request: {"tabGiacenze": [rows], "tabMagazzini": [rows]}.
// GET .../<set>[?$filter=...] answers {"odata.metadata": "...$metadata#<set>", "value": [matching rows]}.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace StockServiceStandIn
{
    /// <summary>
    /// Serves each accepted connection on its own task: it reads only the request head, checks the
    /// Basic credentials, re-reads the JSON file, takes the entity set from the last path segment,
    /// filters that set's rows with a predicate built by FilterParser, and writes one JSON response
    /// before closing the connection.
    /// </summary>
    static class Program
    {
        static int port;
        static string file, credentials;
        static readonly JsonSerializerOptions Output = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        static readonly string[] KnownSets = { "tabGiacenze", "tabMagazzini" };

        static int Main(string[] args)
        {
            if (args.Length != 4 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: StockServiceStandIn <port> <json file> <user> <password>");
                return 2;
            }
            file = args[1];
            credentials = args[2] + ":" + args[3];
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Console.Out.WriteLine("listening on 127.0.0.1:" + port);
            Console.Out.Flush();
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                Task.Run(() => Serve(client));
            }
        }

        static void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    stream.ReadTimeout = 10000;
                    string[] lines = ReadHead(stream).Split("\r\n");
                    string[] requestLine = lines[0].Split(' ');
                    var headers = lines.Skip(1).Where(l => l.Contains(':')).ToLookup(
                        l => l.Substring(0, l.IndexOf(':')).Trim(), l => l.Substring(l.IndexOf(':') + 1).Trim(), StringComparer.OrdinalIgnoreCase);
                    if (requestLine.Length != 3) { Send(stream, 400, "Bad Request", Error("malformed request line")); return; }
                    var (code, reason, body) = Handle(requestLine[0], requestLine[1], headers["Authorization"].FirstOrDefault());
                    Send(stream, code, reason, body);
                }
                catch (Exception ex) when (ex is IOException || ex is SocketException) { }
            }
        }

        static string ReadHead(Stream stream)
        {
            var bytes = new List<byte>();
            while (bytes.Count < 65536)
            {
                int b = stream.ReadByte();
                if (b < 0) break;
                bytes.Add((byte)b);
                int n = bytes.Count;
                if (n >= 4 && bytes[n - 4] == '\r' && bytes[n - 3] == '\n' && bytes[n - 2] == '\r' && bytes[n - 1] == '\n') break;
            }
            return Encoding.UTF8.GetString(bytes.ToArray());
        }

        static (int, string, string) Handle(string method, string target, string authorization)
        {
            if (!Authorized(authorization)) return (401, "Unauthorized", Error("missing or wrong credentials"));
            if (method != "GET") return (405, "Method Not Allowed", Error("only GET is served"));
            if (target.StartsWith("http://", StringComparison.OrdinalIgnoreCase)) target = new Uri(target).PathAndQuery;
            int q = target.IndexOf('?');
            string path = q < 0 ? target : target.Substring(0, q), query = q < 0 ? "" : target.Substring(q + 1);
            string set = Decode(path.Split('/', StringSplitOptions.RemoveEmptyEntries).LastOrDefault() ?? "");
            string filter = null;
            foreach (string pair in query.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                // Only $filter is read here. Other OData query options such as $top, $select or
                // $orderby are ignored, so every matching row comes back, whereas the OData
                // protocol defines those options.
                if (eq > 0 && Decode(pair.Substring(0, eq)) == "$filter") filter = Decode(pair.Substring(eq + 1));
            }
            JsonObject data;
            try { data = JsonNode.Parse(File.ReadAllText(file), new JsonNodeOptions { PropertyNameCaseInsensitive = true })?.AsObject(); }
            catch (Exception ex) { return (500, "Internal Server Error", Error("cannot read " + file + ": " + ex.Message)); }
            if (data == null || !(data[set] is JsonArray || KnownSets.Contains(set)))
                return (404, "Not Found", Error("unknown entity set '" + set + "'"));
            List<JsonObject> rows = (data[set] as JsonArray ?? new JsonArray()).OfType<JsonObject>().ToList();
            if (filter != null)
            {
                try
                {
                    var parser = new FilterParser(filter);
                    Func<JsonObject, bool> predicate = parser.Parse();
                    string unknown = parser.Fields.FirstOrDefault(f => rows.Count > 0 && !rows.Any(r => r.ContainsKey(f)));
                    if (unknown != null) throw new FormatException("unknown property '" + unknown + "'");
                    rows = rows.Where(predicate).ToList();
                }
                catch (FormatException ex) { return (400, "Bad Request", Error("bad $filter: " + ex.Message)); }
            }
            var result = new JsonObject
            {
                ["odata.metadata"] = "http://127.0.0.1:" + port + "/$metadata#" + set,
                ["value"] = new JsonArray(rows.Select(r => r.DeepClone()).ToArray()),
            };
            return (200, "OK", result.ToJsonString(Output));
        }

        static bool Authorized(string header)
        {
            if (header == null || !header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase)) return false;
            try { return Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim())) == credentials; }
            catch (FormatException) { return false; }
        }

        static string Decode(string s) => Uri.UnescapeDataString(s.Replace('+', ' '));

        static string Error(string message) =>
            new JsonObject { ["odata.error"] = new JsonObject { ["code"] = "", ["message"] = new JsonObject { ["lang"] = "en-US", ["value"] = message } } }.ToJsonString(Output);

        static void Send(Stream stream, int code, string reason, string body)
        {
            byte[] payload = Encoding.UTF8.GetBytes(body);
            var head = new StringBuilder();
            head.Append("HTTP/1.1 ").Append(code).Append(' ').Append(reason).Append("\r\n");
            head.Append("Content-Type: application/json; charset=utf-8\r\n");
            if (code == 401) head.Append("WWW-Authenticate: Basic realm=\"StockService\"\r\n");
            if (code == 405) head.Append("Allow: GET\r\n");
            head.Append("Content-Length: ").Append(payload.Length).Append("\r\nConnection: close\r\n\r\n");
            byte[] headBytes = Encoding.ASCII.GetBytes(head.ToString());
            stream.Write(headBytes, 0, headBytes.Length);
            stream.Write(payload, 0, payload.Length);
            stream.Flush();
        }
    }

    /// <summary>
    /// Recursive descent over the $filter forms the client writes:
    /// expr := and ('or' and)* ; and := primary ('and' primary)* ;
    /// primary := '(' expr ')' | Field ('eq'|'ne') literal ; literal := 'text' ('' = quote) | number | null | true | false.
    /// </summary>
    sealed class FilterParser
    {
        readonly string s;
        int i;
        public readonly List<string> Fields = new List<string>();

        public FilterParser(string text) { s = text; }

        public Func<JsonObject, bool> Parse()
        {
            var e = Or();
            SkipSpaces();
            if (i < s.Length) throw Fail("unexpected '" + s.Substring(i) + "'");
            return e;
        }

        Func<JsonObject, bool> Or()
        {
            var left = And();
            while (Keyword("or")) { var a = left; var b = And(); left = r => a(r) || b(r); }
            return left;
        }

        Func<JsonObject, bool> And()
        {
            var left = Primary();
            while (Keyword("and")) { var a = left; var b = Primary(); left = r => a(r) && b(r); }
            return left;
        }

        Func<JsonObject, bool> Primary()
        {
            SkipSpaces();
            if (i < s.Length && s[i] == '(')
            {
                i++;
                var inner = Or();
                SkipSpaces();
                if (i >= s.Length || s[i] != ')') throw Fail("')' expected");
                i++;
                return inner;
            }
            string field = Word();
            if (field == null) throw Fail("property name expected");
            Fields.Add(field);
            bool negate;
            // Only eq and ne are accepted. The other OData comparison operators (gt, ge, lt, le)
            // and functions end in a 400 response here.
            if (Keyword("eq")) negate = false;
            else if (Keyword("ne")) negate = true;
            else throw Fail("'eq' or 'ne' expected after " + field);
            object literal = Literal();
            return r => Matches(r[field], literal) != negate;
        }

        object Literal()
        {
            SkipSpaces();
            if (i < s.Length && s[i] == '\'')
            {
                var text = new StringBuilder();
                for (i++; ; i++)
                {
                    if (i >= s.Length) throw Fail("unterminated string literal");
                    if (s[i] == '\'') { if (i + 1 < s.Length && s[i + 1] == '\'') i++; else { i++; return text.ToString(); } }
                    text.Append(s[i]);
                }
            }
            int start = i;
            while (i < s.Length && (char.IsDigit(s[i]) || "+-.eE".IndexOf(s[i]) >= 0)) i++;
            if (i > start)
            {
                if (double.TryParse(s.Substring(start, i - start), NumberStyles.Float, CultureInfo.InvariantCulture, out double d)) return d;
                throw Fail("bad number '" + s.Substring(start, i - start) + "'");
            }
            switch (Word())
            {
                case "null": return null;
                case "true": return true;
                case "false": return false;
                default: throw Fail("literal expected");
            }
        }

        static bool Matches(JsonNode value, object literal)
        {
            if (literal == null) return value == null || value.GetValueKind() == JsonValueKind.Null;
            if (value == null) return false;
            JsonValueKind kind = value.GetValueKind();
            if (literal is double d) return kind == JsonValueKind.Number && value.GetValue<double>() == d;
            if (literal is string text) return kind == JsonValueKind.String && value.GetValue<string>() == text;
            return (kind == JsonValueKind.True && (bool)literal) || (kind == JsonValueKind.False && !(bool)literal);
        }

        bool Keyword(string word)
        {
            int save = i;
            if (Word() == word) return true;
            i = save;
            return false;
        }

        string Word()
        {
            SkipSpaces();
            int start = i;
            while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_') && (i > start || !char.IsDigit(s[i]))) i++;
            return i > start ? s.Substring(start, i - start) : null;
        }

        void SkipSpaces() { while (i < s.Length && char.IsWhiteSpace(s[i])) i++; }

        FormatException Fail(string message) => new FormatException(message + " at position " + i);
    }
}
