/*
 * StockFixture owns a SQL Server database with the wrapper and utility schemas, plus a JSON file
 * served by a stock web service. The tests run GiacenzaHandler, built through WrapperConfigurator,
 * against them. Reset rewrites both sides before each test, Handler configures and builds a
 * handler aimed at the fixture, and Rows reads dbo.tabGiacenze back in a fixed order so whole
 * tables can be compared. The tests fetch stock by warehouse id, warehouse description, exclusion
 * list, article and barcode/warehouse pair, with the third argument on and off. They also check
 * the texts returned on bad input or a refused request. A null return means success, except for
 * GetGiacenzaArticoliByBarcode, which returns an empty string.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using DataServiceWrapper;
using DataServiceWrapper.Handlers;
using DataServiceWrapper.Interfaces;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Both stand-ins with the schemas of parts 001 and 005; each test writes its own rows on both sides.
    /// </summary>
    public sealed class StockFixture : IDisposable
    {
        public readonly StandIn Sql = StandIn.SqlServer("001_DataServiceWrapper", "005_DueNETUtilities");
        /// <summary>
        /// The stock service answers from this file, which Reset rewrites for each test.
        /// </summary>
        public readonly string Json = Path.GetTempFileName();
        public readonly StandIn Service;

        public StockFixture()
        {
            // Set here rather than in an initializer because it needs Json, and field initializers
            // cannot read other instance fields.
            Service = StandIn.StockService(Json);
        }

        /// <summary>
        /// Local warehouses 1 Centrale, 2 Nord, 3 Sud; barcodes A, B, C active, D missing; local stock rows as given.
        /// Remote: warehouse 1 holds A (article 10), B (11), D (13); 2 holds A (10), C (12); 3 holds B (11); then remoteRows.
        /// </summary>
        public void Reset(string localRows = "", string remoteRows = "")
        {
            // Local rows are appended after these inserts so they can use the warehouses. D stays
            // out of tabBarcode, and several tests rely on that.
            Sql.Execute("DELETE FROM dbo.tabGiacenze; DELETE FROM dbo.tabMagazzini; DELETE FROM dbo.tabBarcode;" +
                "INSERT INTO dbo.tabMagazzini (IdMagazzino, Magazzino) VALUES (1, N'Centrale'), (2, N'Nord'), (3, N'Sud');" +
                "INSERT INTO dbo.tabBarcode (Barcode, Annullato) VALUES (N'A', 0), (N'B', 0), (N'C', 0);" + localRows);
            // remoteRows is appended right after the last fixed row, so each of its entries must
            // start with a comma.
            File.WriteAllText(Json, "{\"tabMagazzini\": [" + Mag(1, "Centrale") + "," + Mag(2, "Nord") + "," + Mag(3, "Sud") + "],"
                + "\"tabGiacenze\": [" + Giac(1, "A", 10, 5) + "," + Giac(1, "B", 11, 6) + "," + Giac(1, "D", 13, 1) + ","
                + Giac(2, "A", 10, 7) + "," + Giac(2, "C", 12, 8) + "," + Giac(3, "B", 11, 9) + remoteRows + "]}");
        }

        public static string Local(int mag, string barcode, int art, double giacenza)
        {
            // Only the warehouse, barcode, article and stock vary; the other quantity columns are
            // 0.
            return "INSERT INTO dbo.tabGiacenze (IdMagazzino, Barcode, IdArticolo, Giacenza, Ordinato, Arrivato, Impegnato, Disponibile, ScortaMinima) VALUES ("
                + mag + ", N'" + barcode + "', " + art + ", " + giacenza + ", 0, 0, 0, 0, 0);";
        }

        /// <summary>Rows of dbo.tabGiacenze as "warehouse:barcode:article:stock", sorted.</summary>
        public List<string> Rows()
        {
            var rows = new List<string>();
            using (var conn = new SqlConnection(Sql.ConnectionString))
            using (var cmd = new SqlCommand("SELECT IdMagazzino, Barcode, IdArticolo, Giacenza FROM dbo.tabGiacenze", conn))
            {
                conn.Open();
                using (var r = cmd.ExecuteReader())
                    while (r.Read())
                        rows.Add(r.GetInt32(0) + ":" + r.GetString(1) + ":" + r.GetInt32(2) + ":" + r.GetDouble(3));
            }
            // The ordinal sort keeps the comparison independent of the order the database returns
            // rows in. A stock of 5.0 prints as 5.
            rows.Sort(StringComparer.Ordinal);
            return rows;
        }

        public IGiacenzaHandler Handler(string url = null, string pwd = "pwd")
        {
            var conf = new WrapperConfigurator();
            // A null url uses the fixture's service. A password other than pwd gets the request
            // refused, as the error-path test shows.
            conf.Configure(Sql.ConnectionString, url ?? Service.Url, "user", pwd);
            return (IGiacenzaHandler)conf.BuildHandler(HandlerTypes.GIACENZA_HANDLER);
        }

        private static string Mag(int id, string name)
        {
            return "{\"IdMagazzino\":" + id + ",\"Magazzino\":\"" + name + "\"}";
        }

        public static string Giac(int mag, string barcode, int art, double giacenza)
        {
            // IdGiacenza is mag × 100 + art, so warehouse 2 with article 12 gives 212. Disponibile
            // copies the stock.
            return "{\"IdGiacenza\":" + (mag * 100 + art) + ",\"IdMagazzino\":" + mag + ",\"Barcode\":\"" + barcode + "\",\"IdArticolo\":" + art
                + ",\"Giacenza\":" + giacenza + ",\"Ordinato\":0,\"Arrivato\":0,\"Impegnato\":0,\"Disponibile\":" + giacenza + ",\"ScortaMinima\":0}";
        }

        public void Dispose()
        {
            Service.Dispose();
            Sql.Dispose();
            File.Delete(Json);
        }
    }

    public class GiacenzaHandlerTests : IClassFixture<StockFixture>
    {
        private readonly StockFixture f;

        public GiacenzaHandlerTests(StockFixture fixture)
        {
            f = fixture;
        }

        [Fact]
        public void BuildHandlerGivesAHandlerOnlyForItsType()
        {
            var conf = new WrapperConfigurator();
            conf.Configure(f.Sql.ConnectionString, f.Service.Url, "user", "pwd");
            Assert.IsType<GiacenzaHandler>(conf.BuildHandler(HandlerTypes.GIACENZA_HANDLER));
            // Any other handler type gives null.
            Assert.Null(conf.BuildHandler((HandlerTypes)1));
        }

        [Fact]
        public void GetGiacenzaByIdsWithCancellaReplacesTheListedWarehouses()
        {
            f.Reset(StockFixture.Local(1, "X", 99, 1) + StockFixture.Local(3, "Y", 98, 2));
            // Warehouses 1 and 2 are replaced whole, with D added and 1:X gone, while warehouse
            // 3's local Y row is left alone.
            Assert.Null(f.Handler().GetGiacenza(new List<int> { 1, 2 }, false, true));
            Assert.Equal(new[] { "1:A:10:5", "1:B:11:6", "1:D:13:1", "2:A:10:7", "2:C:12:8", "3:Y:98:2" }, f.Rows());

            f.Reset(StockFixture.Local(1, "A", 10, 1));
            // An empty id list covers every warehouse, so the result is exactly the remote table.
            Assert.Null(f.Handler().GetGiacenza(new List<int>(), false, true));
            Assert.Equal(AllRemote, f.Rows());
        }

        private static readonly string[] AllRemote = { "1:A:10:5", "1:B:11:6", "1:D:13:1", "2:A:10:7", "2:C:12:8", "3:B:11:9" };

        [Fact]
        public void GetGiacenzaByIdsWithoutCancellaUpsertsEachWarehouseAndSkipsMissingBarcodes()
        {
            f.Reset(StockFixture.Local(1, "A", 10, 1) + StockFixture.Local(1, "X", 99, 3));
            // 1:A goes from 1 to 5, 1:X stays, and B plus warehouse 2 are added. With the second
            // flag true, D, which is missing from tabBarcode, is skipped.
            Assert.Null(f.Handler().GetGiacenza(new List<int> { 1, 2 }, true, false));
            Assert.Equal(new[] { "1:A:10:5", "1:B:11:6", "1:X:99:3", "2:A:10:7", "2:C:12:8" }, f.Rows());

            f.Reset();
            // With the second flag false and no local rows, D is saved.
            Assert.Null(f.Handler().GetGiacenza(new List<int> { 1 }, false, false));
            Assert.Equal(new[] { "1:A:10:5", "1:B:11:6", "1:D:13:1" }, f.Rows());
        }

        [Fact]
        public void GetGiacenzaByDescriptionsSkipsAnUnknownDescription()
        {
            f.Reset(StockFixture.Local(2, "X", 99, 1));
            // Nord resolves to warehouse 2, whose X row is replaced; the unknown Ovest adds
            // nothing and does not make the call fail.
            Assert.Null(f.Handler().GetGiacenza(new List<string> { "Nord", "Ovest" }, false, true));
            Assert.Equal(new[] { "2:A:10:7", "2:C:12:8" }, f.Rows());
        }

        [Fact]
        public void GetGiacenzaExceptIDLIstBringsEveryOtherWarehouse()
        {
            string local = StockFixture.Local(1, "X", 99, 1) + StockFixture.Local(2, "A", 10, 1);
            foreach (bool cancella in new[] { true, false })
            {
                f.Reset(local);
                Assert.Null(f.Handler().GetGiacenzaExceptIDLIst(new List<int> { 1 }, false, cancella));
                // Both modes give the same rows: the excluded warehouse 1 keeps X, 2:A:10:1
                // becomes 7, and warehouse 3 is filled.
                Assert.Equal(new[] { "1:X:99:1", "2:A:10:7", "2:C:12:8", "3:B:11:9" }, f.Rows());
            }

            f.Reset();
            // An empty exclusion list brings in every warehouse.
            Assert.Null(f.Handler().GetGiacenzaExceptIDLIst(new List<int>(), false, true));
            Assert.Equal(AllRemote, f.Rows());
        }

        [Fact]
        public void GetGiacenzaArticoliSavesEachArticleRows()
        {
            f.Reset(StockFixture.Local(1, "B", 11, 1) + StockFixture.Local(2, "C", 12, 4));
            Assert.Null(f.Handler().GetGiacenzaArticoli(new List<int> { 11, 12 }, true, true));
            // The local stocks 1 and 4 become 6 and 8, and the 3:B row of article 11 is added.
            Assert.Equal(new[] { "1:B:11:6", "2:C:12:8", "3:B:11:9" }, f.Rows());

            f.Reset(StockFixture.Local(2, "C", 12, 4) + StockFixture.Local(1, "B", 11, 1));
            // The same local rows are inserted in the opposite order, and article 13 is added to
            // the request; its only barcode, D, is missing from tabBarcode. The result is
            // unchanged.
            Assert.Null(f.Handler().GetGiacenzaArticoli(new List<int> { 11, 12, 13 }, true, false));
            Assert.Equal(new[] { "1:B:11:6", "2:C:12:8", "3:B:11:9" }, f.Rows());
        }

        [Fact]
        public void GetGiacenzaArticoliByBarcodeReplacesThosePairs()
        {
            f.Reset(StockFixture.Local(1, "A", 10, 1) + StockFixture.Local(1, "B", 11, 2) + StockFixture.Local(3, "A", 10, 3));
            // Only the listed pairs change: 1:A becomes 5, and 2:A and 2:C arrive. 1:C has no
            // remote row, and 1:B and 3:A, which are outside the pairs, stay as they were.
            Assert.Equal("", f.Handler().GetGiacenzaArticoliByBarcode(new List<string> { "A", "C" }, new List<string> { "1", "2" }, true));
            Assert.Equal(new[] { "1:A:10:5", "1:B:11:2", "2:A:10:7", "2:C:12:8", "3:A:10:3" }, f.Rows());
        }

        [Fact]
        public void GetNewIdGivesOnePastTheLargest()
        {
            f.Reset(StockFixture.Local(1, "A", 10, 1) + StockFixture.Local(1, "B", 41, 2));
            int? newId = null;
            new Due_dbDataContext(f.Sql.ConnectionString).GetNewId("dbo", "tabGiacenze", "IdArticolo", false, ref newId);
            // The largest IdArticolo is 41, so the next id is 42.
            Assert.Equal(42, newId);
        }

        [Fact]
        public void ErrorPathsReturnTheirTexts()
        {
            f.Reset(StockFixture.Local(1, "A", 10, 1));
            var conf = new WrapperConfigurator();
            // Configure is never called, so no URL is set and the handler returns that text.
            var noUrl = (IGiacenzaHandler)conf.BuildHandler(HandlerTypes.GIACENZA_HANDLER);
            Assert.Equal("Non è stato impostato l'URL del web service da richiamare", noUrl.GetGiacenza(new List<int> { 1 }, false, true));

            IGiacenzaHandler h = f.Handler();
            // The cast picks the description overload for a null list.
            Assert.Equal("Non è stata valorizzata la lista dei magazzini di cui recuperare le giacenze", h.GetGiacenza((List<string>)null, false, true));
            Assert.Equal("Non è stata impostata la lista degli articoli di cui recuperare la giacenza", h.GetGiacenzaArticoli(new List<int>(), false, true));
            Assert.Equal("Non è stata impostata la lista degli articoli di cui recuperare la giacenza", h.GetGiacenzaArticoliByBarcode(null, new List<string> { "1" }, true));

            string refused = f.Handler(pwd: "wrong").GetGiacenza(new List<int> { 1 }, false, true);
            Assert.StartsWith("Errore generale nel salvataggio dei dati di giacenza.", refused);
            refused = f.Handler(pwd: "wrong").GetGiacenzaArticoliByBarcode(new List<string> { "A" }, new List<string> { "1" }, true);
            Assert.StartsWith("Errore generale nel salvataggio dei dati di giacenza per articolo.", refused);
            // None of the failed calls touched the local row.
            Assert.Equal(new[] { "1:A:10:1" }, f.Rows());
        }
    }
}
