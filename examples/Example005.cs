/*
 * Builds a receipt barcode from today's date, receipt 123 and till 5 and decodes it back, then
 * stops unless four more arguments follow the part number. With them it creates the schemas and
 * seed rows over the SQL connection, imports a two-row XML file through BulkImport under import
 * definition 1, and queries stock through DataService, whose barcode query reports through events.
 * Each call's return value is printed next to the object's error text.
 */
using System;
using System.IO;
using System.Threading;
using Due_NETUtilities;

namespace Examples
{
    /// <summary>
    /// Part 005 as a COM caller uses it: 005 [&lt;SQL server&gt; &lt;service url&gt; &lt;user&gt; &lt;password&gt;];
    /// without arguments only the receipt barcode, with them against the stand-ins started as the README says.
    /// </summary>
    public static class Example005
    {
        public static void Run(string[] args)
        {
            IBarcodeScontrino bs = new BarcodeScontrino();
            string code = bs.GetBarcodeScontrinoToPrint(DateTime.Today, 123, 5);
            Console.WriteLine("receipt barcode: " + code);
            bool ok = bs.IsBarcodeScontrinoNewGen(code, out DateTime data, out int numero, out int cassa);
            Console.WriteLine("decoded: " + ok + " date " + data.ToString("yyyy-MM-dd") + " receipt " + numero + " till " + cassa);
            // args[0] is the part number, so args[1] to args[4] are the server, service url, user
            // and password.
            if (args.Length < 5)
                return;

            var bi = new BulkImport();
            bi.OnError += m => Console.WriteLine("OnError: " + m);
            string conn = bi.GetConnectionStringDotNet(args[1], "DD_RALRADEX", "sa", "pwd");
            Console.WriteLine("GetConnectionStringDotNet: " + conn + ", Errore: " + bi.Errore);
            // A separate instance keeps the empty-user result and its Errore apart from bi, which
            // goes on to the import.
            var noUser = new BulkImport();
            noUser.OnError += m => Console.WriteLine("OnError: " + m);
            Console.WriteLine("GetConnectionStringDotNet without user: " + noUser.GetConnectionStringDotNet(args[1], "DD_RALRADEX", "", "pwd") + ", Errore: " + noUser.Errore);

            Db.Run(conn, "001_DataServiceWrapper/schema.sql");
            Db.Run(conn, "005_DueNETUtilities/schema.sql");
            // Import definition 1 matches the id passed to Init below and has three fields of
            // lengths 10, 30 and 5; the two warehouses and three barcodes are what
            // GetGiacenzaBarcode is asked for.
            Db.Run(conn, "INSERT INTO tabTestateImportazione (idImportazione, tipofile, RigheIntestazione) VALUES (1, 2, 0);" +
                "INSERT INTO tabdettaglioimportazione (idImportazione, idcampo, Lunghezza) VALUES (1, 1, 10), (1, 2, 30), (1, 3, 5);" +
                "INSERT INTO dbo.tabMagazzini (IdMagazzino, Magazzino) VALUES (1, N'Centrale'), (2, N'Nord');" +
                "INSERT INTO dbo.tabBarcode (Barcode, Annullato) VALUES (N'A', 0), (N'B', 0), (N'C', 0)");
            string dir = Path.Combine(Path.GetTempPath(), "example005");
            Directory.CreateDirectory(dir);
            string xml = Path.Combine(dir, "righe.xml");
            File.WriteAllText(xml, "<Righe><Riga><Codice>A1</Codice><Descrizione>Vite</Descrizione><Qta>3</Qta></Riga>" +
                "<Riga><Codice>B2</Codice><Descrizione>Dado</Descrizione><Qta>10</Qta></Riga></Righe>");
            bi.Init(args[1], "DD_RALRADEX", "sa", "pwd", 1, xml);
            Console.WriteLine("ImportFile: " + bi.ImportFile() + ", GetErrorDescription: " + bi.GetErrorDescription());
            Db.Print(conn, "SELECT * FROM dbo.ImportFromFile");
            Console.WriteLine("TestConnection: " + bi.TestConnection(conn));

            var ds = new DataService();
            Console.WriteLine("Init: " + ds.Init(conn, args[2], args[3], args[4]));
            Console.WriteLine("GetGiacenza(1,2): " + ds.GetGiacenza("1,2", ",") + ", GetErrorDescription: " + ds.GetErrorDescription());
            Console.WriteLine("GetGiacenzaArticoli(10,11): " + ds.GetGiacenzaArticoli("10,11", ",") + ", GetErrorDescription: " + ds.GetErrorDescription());
            // The handlers are attached before GetGiacenzaBarcode so that no event is missed; done
            // is set on an error or on the Esecuzione Terminata message.
            var done = new ManualResetEventSlim();
            ds.OnProgress += (m, cur, tot) => Console.WriteLine("OnProgress: " + m + " " + cur + "/" + tot);
            ds.OnError += m => { Console.WriteLine("OnError: " + m); done.Set(); };
            ds.OnOperationComplete += m => { Console.WriteLine("OnOperationComplete: " + m); if (m == "Esecuzione Terminata") done.Set(); };
            Console.WriteLine("GetGiacenzaBarcode(A,B,C x 1,2): " + ds.GetGiacenzaBarcode("A,B,C", "1,2", ","));
            // Waits at most 60 seconds, then goes on even if neither event came.
            done.Wait(60000);
            Console.WriteLine("GetErrorDescription: " + ds.GetErrorDescription());
            Db.Print(conn, "SELECT IdMagazzino, Barcode, IdArticolo, Giacenza FROM dbo.tabGiacenze ORDER BY IdMagazzino, Barcode");
        }
    }
}
