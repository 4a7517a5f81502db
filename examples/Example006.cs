/*
 * Creates the tabWeb_Aggiornamenti schema, inserts two rows through a LINQ to SQL DataContext,
 * then marks the unprocessed type-2 row as processed with an error text and prints the table.
 */
using System;
using System.Data.Linq;
using System.Linq;
using DuePrestashopUploader;

namespace Examples
{
    /// <summary>
    /// Part 006 as a LINQ to SQL caller uses it: 006 &lt;connection string&gt;, against the SQL Server stand-in.
    /// </summary>
    public static class Example006
    {
        public static void Run(string[] args)
        {
            string conn = args[1];
            Db.Run(conn, "006_DuePrestashopUploader/schema.sql");

            using (var db = new DataContext(conn))
            {
                Table<tabWeb_Aggiornamenti> table = db.GetTable<tabWeb_Aggiornamenti>();
                var first = new tabWeb_Aggiornamenti { idTipoDato = 1, Codice1 = "ART001", DescrizioneBreve = "Articolo uno", Processato = false, DataAgg = DateTime.Now, isAttivo = true };
                var second = new tabWeb_Aggiornamenti { idTipoDato = 2, Codice1 = "IMG001", ChangedIMG = true, Processato = false, DataAgg = DateTime.Now };
                table.InsertAllOnSubmit(new[] { first, second });
                db.SubmitChanges();
                // The ids are read only after SubmitChanges, which is when the inserts run.
                Console.WriteLine("inserted ids " + first.id + " and " + second.id);

                // Single throws unless exactly one row is unprocessed with idTipoDato 2; when the
                // table held no rows before, that row is second.
                tabWeb_Aggiornamenti toProcess = table.Where(a => a.Processato == false && a.idTipoDato == 2).Single();
                toProcess.Processato = true;
                toProcess.DataFineElaborazione = DateTime.Now;
                toProcess.descrizioneErrore = "immagine non trovata";
                // The context tracks the loaded row, so this SubmitChanges sends its changed
                // properties as an update.
                db.SubmitChanges();
                Console.WriteLine("processed id " + toProcess.id);
            }
            Db.Print(conn, "SELECT id, idTipoDato, Codice1, DescrizioneBreve, Processato, DataAgg, DataFineElaborazione, descrizioneErrore FROM dbo.tabWeb_Aggiornamenti");
        }
    }
}
