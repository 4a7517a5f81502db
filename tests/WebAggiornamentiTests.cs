/*
 * Inserts two tabWeb_Aggiornamenti rows through LINQ to SQL into a freshly started database with
 * the named schema, then updates one of them. Both rows are read back in a second DataContext to
 * check the generated ids, the update and which columns stay null.
 */
using System;
using System.Data.Linq;
using System.Linq;
using DuePrestashopUploader;
using Xunit;

namespace Tests
{
    public class WebAggiornamentiTests
    {
        [Fact]
        public void RowsGoInAndChangesAreWrittenBack()
        {
            using (StandIn sql = StandIn.SqlServer("006_DuePrestashopUploader"))
            {
                var done = new DateTime(2024, 5, 6, 7, 8, 9);
                int firstId, secondId;
                using (var db = new DataContext(sql.ConnectionString))
                {
                    var first = new tabWeb_Aggiornamenti { idTipoDato = 1, Codice1 = "ART001", Processato = false, isAttivo = true };
                    var second = new tabWeb_Aggiornamenti { idTipoDato = 2, Codice1 = "IMG001", Processato = false };
                    db.GetTable<tabWeb_Aggiornamenti>().InsertAllOnSubmit(new[] { first, second });
                    db.SubmitChanges();
                    // The ids are read only after SubmitChanges, which is expected to fill them
                    // from the database. Two different values show they were generated per row.
                    firstId = first.id;
                    secondId = second.id;
                    Assert.NotEqual(firstId, secondId);

                    // The row is found by its values and is tracked by the context, so the changes
                    // below are written by the next SubmitChanges.
                    var row = db.GetTable<tabWeb_Aggiornamenti>().Single(a => a.Codice1 == "IMG001" && a.Processato == false);
                    row.Processato = true;
                    row.DataFineElaborazione = done;
                    row.descrizioneErrore = "immagine non trovata";
                    db.SubmitChanges();
                }

                // A new DataContext reads from the database instead of returning the first
                // context's cached objects.
                using (var db = new DataContext(sql.ConnectionString))
                {
                    var rows = db.GetTable<tabWeb_Aggiornamenti>().OrderBy(a => a.id).ToList();
                    Assert.Equal(new[] { firstId, secondId }, rows.Select(a => a.id));
                    Assert.Equal(new bool?[] { false, true }, rows.Select(a => a.Processato));
                    Assert.Equal(done, rows[1].DataFineElaborazione);
                    Assert.Equal("immagine non trovata", rows[1].descrizioneErrore);
                    Assert.Null(rows[0].DataFineElaborazione);
                    Assert.Null(rows[0].descrizioneErrore);
                    // The second row was created without isAttivo, so it must come back null,
                    // while the first was set to true.
                    Assert.Null(rows[1].isAttivo);
                    Assert.True(rows[0].isAttivo);
                }
            }
        }
    }
}
