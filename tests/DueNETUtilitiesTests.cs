/*
 * Exercises BulkImport and DataService against the SQL Server database and stock web service owned
 * by StockFixture. BulkImport builds connection strings, imports an XML file into
 * dbo.ImportFromFile by a layout kept in tabTestateImportazione and tabdettaglioimportazione, and
 * probes connections. DataService pulls stock rows from the service into dbo.tabGiacenze.
 * GetGiacenzaBarcode finishes in the background, so Download subscribes to its progress, error and
 * completion events, starts it and waits for the expected final event. The DataService tests call
 * f.Reset first because every test in a class shares one fixture and its tables.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Due_NETUtilities;
using Xunit;

namespace Tests
{
    public class ConnectionStringTests
    {
        [Fact]
        public void ConnectionStringJoinsThePartsAndReportsAMissingOne()
        {
            var bi = new BulkImport();
            var errors = new List<string>();
            bi.OnError += errors.Add;
            string full = bi.GetConnectionStringDotNet("srv,1433", "db", "sa", "pwd");
            // The parts are sorted before comparing, so only the set of key=value pairs is checked
            // and not their order.
            Assert.Equal(new[] { "Data Source=srv,1433", "Initial Catalog=db", "User ID=sa", "Password=pwd" }.OrderBy(p => p), full.Split(';').OrderBy(p => p));
            Assert.Null(bi.Errore);

            // An empty user still yields a string with the other parts, but it sets Errore and
            // raises OnError exactly once with that same text.
            string partial = bi.GetConnectionStringDotNet("srv", "db", "", "pwd");
            Assert.Contains("Data Source=srv", partial);
            Assert.Equal("Verificare che tutti i parametri siano stati valorizzati", bi.Errore);
            Assert.Equal(new[] { bi.Errore }, errors);
        }
    }

    public class BulkImportTests : IClassFixture<StockFixture>
    {
        private readonly StockFixture f;

        public BulkImportTests(StockFixture fixture)
        {
            f = fixture;
        }

        [Fact]
        public void XmlFileIsImportedByItsLayout()
        {
            // Layout 7 declares three fields of lengths 10, 30 and 5; the asserts below show each
            // Riga's child elements landing in Campo1, Campo2 and Campo3 in document order.
            f.Sql.Execute("DELETE FROM tabTestateImportazione; DELETE FROM tabdettaglioimportazione;" +
                "INSERT INTO tabTestateImportazione (idImportazione, tipofile, RigheIntestazione) VALUES (7, 2, 0);" +
                "INSERT INTO tabdettaglioimportazione (idImportazione, idcampo, Lunghezza) VALUES (7, 1, 10), (7, 2, 30), (7, 3, 5);");
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string xml = Path.Combine(dir, "righe.xml");
            File.WriteAllText(xml, "<Righe>" + Riga("A1", "Vite\u0001", "3") + Riga("B2", "Dado", "10") + Riga("C3", "Rondella", "7") + "</Righe>");

            Assert.True(Import(7, xml).ImportFile());
            Assert.Equal(3, f.Sql.Scalar("SELECT COUNT(*) FROM dbo.ImportFromFile"));
            Assert.Equal("Vite", f.Sql.Scalar("SELECT Campo2 FROM dbo.ImportFromFile WHERE Campo1 = N'A1'"));
            Assert.Equal("7", f.Sql.Scalar("SELECT Campo3 FROM dbo.ImportFromFile WHERE Campo1 = N'C3'"));

            // Layout 8 exists in tabTestateImportazione but has no field rows, so the import fails
            // before any table loading. The same instance succeeds once the fields are added, so
            // the layout is read when ImportFile runs.
            f.Sql.Execute("INSERT INTO tabTestateImportazione (idImportazione, tipofile, RigheIntestazione) VALUES (8, 2, 0);");
            BulkImport noLayout = Import(8, xml);
            Assert.False(noLayout.ImportFile());
            Assert.DoesNotContain("Problemi verificati durante il caricamento", noLayout.GetErrorDescription());
            f.Sql.Execute("INSERT INTO tabdettaglioimportazione (idImportazione, idcampo, Lunghezza) VALUES (8, 1, 10), (8, 2, 30), (8, 3, 5);");
            Assert.True(noLayout.ImportFile());

            // A fourth child element per row, one more than layout 7 declares, makes the load
            // itself fail with the table-loading message.
            File.WriteAllText(xml, "<Righe>" + Riga("A1", "Vite", "3", "<Extra>x</Extra>") + "</Righe>");
            BulkImport wider = Import(7, xml);
            Assert.False(wider.ImportFile());
            Assert.Contains("Problemi verificati durante il caricamento del file in tabella", wider.GetErrorDescription());
            Directory.Delete(dir, true);
        }

        [Fact]
        public void TestConnectionAnswersWithinItsClock()
        {
            var bi = new BulkImport();
            Assert.True(bi.TestConnection(f.Sql.ConnectionString));
            // Listening on port 0 lets the system pick a free port, and stopping at once leaves it
            // closed. Pooling=false makes the attempt open a new connection.
            var free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            free.Start();
            int closed = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            Assert.False(bi.TestConnection("Data Source=127.0.0.1," + closed + ";Initial Catalog=x;User ID=sa;Password=pwd;Pooling=false"));
        }

        private BulkImport Import(int layout, string path)
        {
            var bi = new BulkImport();
            bi.Init("127.0.0.1," + f.Sql.Port, "DD_RALRADEX", "sa", "pwd", layout, path);
            return bi;
        }

        private static string Riga(string codice, string descrizione, string qta, string extra = "")
        {
            return "<Riga><Codice>" + codice + "</Codice><Descrizione>" + descrizione + "</Descrizione><Qta>" + qta + "</Qta>" + extra + "</Riga>";
        }
    }

    public class DataServiceTests : IClassFixture<StockFixture>
    {
        private readonly StockFixture f;

        public DataServiceTests(StockFixture fixture)
        {
            f = fixture;
        }

        private DataService Service(string pwd = "pwd")
        {
            var ds = new DataService();
            // Init succeeds even with a wrong password; the refusal only comes when a request is
            // made.
            Assert.True(ds.Init(f.Sql.ConnectionString, f.Service.Url, "user", pwd));
            return ds;
        }

        [Fact]
        public void GetGiacenzaAndGetGiacenzaArticoliSaveTheRows()
        {
            f.Reset(StockFixture.Local(1, "X", 99, 1));
            DataService ds = Service();
            // Warehouses 1 and 3 are split on ';'. Their local rows, here 1:X, are replaced by the
            // remote ones, and D is included even though it is missing from tabBarcode.
            Assert.True(ds.GetGiacenza("1;3", ";"));
            Assert.Null(ds.GetErrorDescription());
            Assert.Equal(new[] { "1:A:10:5", "1:B:11:6", "1:D:13:1", "3:B:11:9" }, f.Rows());

            f.Reset(StockFixture.Local(2, "C", 12, 1));
            // Among articles 12 and 13, only the local 2:C row is refreshed to 8. Article 13,
            // whose barcode D is missing from tabBarcode, adds no row.
            Assert.True(ds.GetGiacenzaArticoli("12,13", ","));
            Assert.Equal(new[] { "2:C:12:8" }, f.Rows());

            Assert.False(ds.GetGiacenza("1", ""));
            // With a wrong password the stock request is refused, and the error text names the
            // per-article save.
            DataService refused = Service("wrong");
            Assert.False(refused.GetGiacenzaArticoli("12", ","));
            Assert.StartsWith("Errore generale nel salvataggio dei dati di giacenza per articolo.", refused.GetErrorDescription());
        }

        [Fact]
        public void GetGiacenzaBarcodeUpToFortyBarcodesIsOneRequest()
        {
            f.Reset(StockFixture.Local(1, "A", 10, 1));
            List<string> events = Download(Service(), "A,C", "1,2");
            // Two barcodes stay under the single-request limit, so progress starts at 0 of 2. The
            // stored 1:A:10:1 is overwritten by 5, and 1:C, which has no remote row, adds nothing.
            Assert.Contains("progress Estrazione Dati In Corso - Modalità singola richiesta 0/2", events);
            Assert.Equal("complete Esecuzione Terminata", events.Last());
            Assert.Equal(new[] { "1:A:10:5", "2:A:10:7", "2:C:12:8" }, f.Rows());
        }

        [Fact]
        public void GetGiacenzaBarcodeAboveFortyBarcodesGoesInBlocks()
        {
            // The 45 remote M barcodes are all in warehouse 1 and none is in tabBarcode, yet all
            // 45 get saved.
            f.Reset("", Many());
            string barcodes = string.Join(",", Enumerable.Range(1, 45).Select(i => "M" + i));
            // While the download runs, a second GetGiacenzaBarcode call is refused.
            List<string> events = Download(Service(), barcodes, "1", whileRunning: ds => Assert.False(ds.GetGiacenzaBarcode("A", "1", ",")));
            // The 45 barcodes go in blocks of 40, with one progress event after 40 and another
            // after the remaining 5.
            Assert.Equal(new[] { "progress Estrazione Dati in corso - Modalita MultiRichiesta 40/45", "progress Estrazione Dati in corso - Modalita MultiRichiesta 45/45" },
                events.Where(e => e.Contains("MultiRichiesta")));
            Assert.Equal("complete Esecuzione Terminata", events.Last());
            Assert.Equal(45, f.Rows().Count);

            f.Reset("", Many());
            DataService stopped = Service();
            // Stopping from inside the first progress callback ends the download with the
            // interruption message at 0/45. It saves nothing and clears onDownload, and the same
            // instance can download again afterwards.
            DataService.RaiseProgress stop = (m, cur, tot) => stopped.StopExecution();
            stopped.OnProgress += stop;
            events = Download(stopped, barcodes, "1", "progress RICHIESTA INTERRUZIONE");
            Assert.Equal("progress RICHIESTA INTERRUZIONE 0/45", events.Last());
            Assert.Empty(f.Rows());
            Assert.False(stopped.onDownload);
            stopped.OnProgress -= stop;
            Assert.Equal("complete Esecuzione Terminata", Download(stopped, barcodes, "1").Last());
            Assert.Equal(45, f.Rows().Count);
        }

        [Fact]
        public void GetGiacenzaBarcodeAboveTwoThousandPairsTakesWholeWarehouses()
        {
            f.Reset(StockFixture.Local(2, "X", 99, 1));
            string barcodes = string.Join(",", Enumerable.Range(1, 1001).Select(i => "N" + i));
            // 1001 barcodes across 2 warehouses make 2002 pairs, which is above 2000, so
            // warehouses 1 and 2 are fetched whole. No progress events are raised, the local 2:X
            // row goes, D appears, and no N barcode exists remotely.
            List<string> events = Download(Service(), barcodes, "1,2");
            Assert.Equal(new[] { "complete Esecuzione Terminata" }, events);
            Assert.Equal(new[] { "1:A:10:5", "1:B:11:6", "1:D:13:1", "2:A:10:7", "2:C:12:8" }, f.Rows());
        }

        private static string Many()
        {
            // Each entry starts with a comma because Reset appends remoteRows after its fixed
            // list. Entry i is article 1000 + i with a stock of i.
            return string.Concat(Enumerable.Range(1, 45).Select(i => "," + StockFixture.Giac(1, "M" + i, 1000 + i, i)));
        }

        /// <summary>Starts the download, runs whileRunning, and gathers its events until the last one expected.</summary>
        private static List<string> Download(DataService ds, string barcodes, string warehouses, string last = "complete Esecuzione Terminata", Action<DataService> whileRunning = null)
        {
            var events = new List<string>();
            var done = new ManualResetEventSlim();
            // Events arrive from the download's thread, hence the lock. done fires on the expected
            // event, on a progress message that starts with it and is followed by counts, or on
            // any error.
            Action<string> add = e => { lock (events) events.Add(e); if (e == last || e.StartsWith(last + " ") || e.StartsWith("error")) done.Set(); };
            ds.OnProgress += (m, cur, tot) => add("progress " + m + " " + cur + "/" + tot);
            ds.OnError += m => add("error " + m);
            ds.OnOperationComplete += m => add("complete " + m);
            // The call returns true straight away while the work goes on, which is why
            // whileRunning can still see the download busy.
            Assert.True(ds.GetGiacenzaBarcode(barcodes, warehouses, ","));
            whileRunning?.Invoke(ds);
            Assert.True(done.Wait(60000));
            lock (events) return events.ToList();
        }
    }
}
