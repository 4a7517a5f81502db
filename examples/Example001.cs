/*
 * Builds the schema and seeds two warehouses and three barcodes. It then configures the wrapper,
 * builds the handler and prints the result of each GetGiacenza* call. Finally it prints an id from
 * GetNewId and the rows now in tabGiacenze. Show prints a null result as success and any other
 * result as a quoted message.
 */
using System;
using System.Collections.Generic;
using DataServiceWrapper;
using DataServiceWrapper.Interfaces;

namespace Examples
{
    /// <summary>
    /// Part 001 as a caller uses it: 001 &lt;connection string&gt; &lt;service url&gt; &lt;user&gt; &lt;password&gt;,
    /// against the stand-ins started as the README says (the service serving examples/stock.json).
    /// </summary>
    public static class Example001
    {
        public static void Run(string[] args)
        {
            string conn = args[1];
            // The schema runs first because the inserts below need its tables. args[1] through
            // args[4] are read; args[0] is not used here.
            Db.Run(conn, "001_DataServiceWrapper/schema.sql");
            Db.Run(conn, "INSERT INTO dbo.tabMagazzini (IdMagazzino, Magazzino) VALUES (1, N'Centrale'), (2, N'Nord');" +
                "INSERT INTO dbo.tabBarcode (Barcode, Annullato) VALUES (N'A', 0), (N'B', 0), (N'C', 0)");

            // Configure receives the connection string, service url, user and password before
            // BuildHandler is called. The IHandler it returns is cast to IGiacenzaHandler, and the
            // cast throws InvalidCastException if the object does not implement it.
            IWrapperConfigurator conf = new WrapperConfigurator();
            conf.Configure(conn, args[2], args[3], args[4]);
            var handler = (IGiacenzaHandler)conf.BuildHandler(HandlerTypes.GIACENZA_HANDLER);

            Show("GetGiacenza(ids 1, 2, cancella)", handler.GetGiacenza(new List<int> { 1, 2 }, false, true));
            Show("GetGiacenza(ids 1, salta, no cancella)", handler.GetGiacenza(new List<int> { 1 }, true, false));
            // Only "Nord" was inserted above; "Ovest" has no row in tabMagazzini.
            Show("GetGiacenza(descriptions Nord, Ovest)", handler.GetGiacenza(new List<string> { "Nord", "Ovest" }, false, true));
            Show("GetGiacenzaExceptIDLIst(1)", handler.GetGiacenzaExceptIDLIst(new List<int> { 1 }, false, true));
            Show("GetGiacenzaArticoli(10, 11)", handler.GetGiacenzaArticoli(new List<int> { 10, 11 }, true, false));
            // Barcodes "A" and "C" were inserted; "B" exists but is left out of this call.
            Show("GetGiacenzaArticoliByBarcode(A, C x 1, 2)", handler.GetGiacenzaArticoliByBarcode(new List<string> { "A", "C" }, new List<string> { "1", "2" }, true));

            // GetNewId writes its answer through the ref int?, so the variable starts null. If it
            // stays null, the concatenation prints nothing after the colon.
            int? newId = null;
            new Due_dbDataContext(conn).GetNewId("dbo", "tabGiacenze", "IdGiacenza", false, ref newId);
            Console.WriteLine("GetNewId(dbo.tabGiacenze.IdGiacenza): " + newId);
            // Ordering by IdMagazzino and then Barcode keeps the printed rows in the same order on
            // every run.
            Db.Print(conn, "SELECT IdGiacenza, IdMagazzino, Barcode, IdArticolo, Giacenza, UtenteUltimoAccesso FROM dbo.tabGiacenze ORDER BY IdMagazzino, Barcode");
        }

        private static void Show(string call, string result)
        {
            Console.WriteLine(call + ": " + (result == null ? "null (success)" : "\"" + result + "\""));
        }
    }
}
