/*
 * Downloads stock rows (tabGiacenze) from an OData REST service using HTTP basic authentication,
 * then writes them into the local SQL Server table of the same name. Each public entry point
 * selects remote rows by warehouse id, by warehouse description, by excluded warehouse ids, by
 * article id, or by barcode plus warehouse. It then either deletes the local rows in that scope
 * and bulk-inserts the download through LINQ to SQL, or upserts row by row with one reused
 * SqlCommand. The only shared state is the connection string, service URL and credentials set by
 * the constructor, plus a static logger; each call opens its own REST client and connections.
 * Every path downloads before it deletes and deletes before it inserts, and the public methods
 * return errors as text instead of throwing them.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Runtime.InteropServices;
using DataServiceWrapper.Interfaces;
using log4net;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Authenticators;
using DataServiceWrapper.TechEntities;
using System.Data.SqlClient;
using System.Data;

namespace DataServiceWrapper.Handlers
{
    /// <summary>
    /// ClassInterfaceType.None gives COM clients no generated class interface, so they reach the
    /// object only through the interfaces it implements.
    /// </summary>
    [ComSourceInterfaces(typeof(IGiacenzaHandler))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("D72F9F55-5A0F-778B-8F77-E0F3B7B7B77F")]
    public class GiacenzaHandler : IGiacenzaHandler, IHandler
    {
        /// <summary>
        /// Pairs a warehouse description with its remote id and its local id; an idLocale left at
        /// -1 means the local lookup failed.
        /// </summary>
        class Magazzino
        {
            public string descrizione;
            public int idRemoto=-1;
            public int idLocale=-1;
        }

        /// <summary>
        /// Only the constructor sets these four fields, and every download and database call reads
        /// them, so one instance always talks to the same service and database.
        /// </summary>
        private string connectionDB;
        private string URL;
        private string userWS;
        private string pwdWS;
        /// <summary>
        /// Static, so all instances write to the one logger named after this class.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(GiacenzaHandler).Name);

        /// <summary>
        /// Stores the settings without checking them. The public entry points test URL for null
        /// before building a request, and the connection string is first used when a database call
        /// opens it.
        /// </summary>
        public GiacenzaHandler(string connectionDB, string URL, string userWS, string pwdWS)
        {
            this.connectionDB = connectionDB;
            this.URL = URL;
            this.userWS = userWS;
            this.pwdWS = pwdWS;
        }

        #region IGiacenzaHandler Members
        /// <summary>
        /// Both arguments must already be quoted, comma-separated SQL lists, e.g. art = "'A','B'"
        /// and IdMag = "'1','2'". Only rows matching both lists are removed. Errors are logged and
        /// thrown on, so the caller does not insert beside rows it could not delete.
        /// </summary>
        private void DeleteGiacenzaByBarcodeArticoloAndIdMagazzino(string art, string IdMag)
        {
            try
            {
                // Each delete opens its own connection, so it commits on its own and nothing that
                // fails later rolls it back.
                using (SqlConnection conn = new SqlConnection(this.connectionDB))
                {
                    conn.Open();

                    using (SqlCommand comm = conn.CreateCommand())
                    {
                        // Both lists are pasted in unchanged, so each must hold at least one item
                        // for its IN clause to parse; an empty list makes the statement fail, and
                        // that error is rethrown.
                        string s = "delete from dbo.tabGiacenze where Barcode in ("+ art + ") and Idmagazzino in ("+IdMag+")";
                        comm.CommandType = CommandType.Text;
                        comm.CommandText = s;
                        comm.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error("DeleteGiacenzaByBarcodeArticolo -> ERRORE:\n" + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Unlike the other entry points, success returns the empty string from the bulk insert
        /// rather than null. The entries of the second list are parsed as integer warehouse ids.
        /// </summary>
        public string GetGiacenzaArticoliByBarcode(List<string> listaArticoliByBarcode, List<string> listaMagazziniById, bool saltaBarcodeInesistenti)
        {
            string ret = "";
            try {
                #region validazione
                if (this.URL == null)
                    return "Non è stato impostato l'URL del web service da richiamare";

                // Only the article list is checked. A null warehouse list makes the foreach below
                // throw, and an empty one makes the Remove at the trimming step throw; both end in
                // the general error text before anything is deleted.
                if (listaArticoliByBarcode == null || listaArticoliByBarcode.Count == 0)
                    return "Non è stata impostata la lista degli articoli di cui recuperare la giacenza";
                #endregion

                var client = new RestClient(this.URL);
                client.Authenticator = new HttpBasicAuthenticator(this.userWS, this.pwdWS);

                List<tabGiacenze> elencoGiacenzeRetrived = new List<tabGiacenze>();
                      
                OData obj;
                string idMag="";
                string barcode="";
                RestRequest request;

                // For articles A and B and warehouses 1 and 2, the finished path is
                // tabGiacenze?$filter=(Barcode eq 'A' or Barcode eq 'B' ) and (IdMagazzino eq 1 or
                // IdMagazzino eq 2 ). The three-character trims leave a space before each closing
                // parenthesis.
                string url = "tabGiacenze?$filter=(";

                foreach (string id in listaArticoliByBarcode)
                {
                    // OData doubles a quote inside a string literal, as SQL does.
                    url += "Barcode eq '"+EscapeSqlString(id)+"' or ";
                    // Builds the SQL list for the later delete, e.g. 'A','B', with a trailing
                    // comma that the next step strips.
                    barcode += "'" + EscapeSqlString(id) + "'"+",";
                }

                barcode = barcode.Remove(barcode.Length - 1);

                foreach (string idMagazzino in listaMagazziniById)
                {
                    // Warehouse ids are quoted here only for the delete's IN list; the OData
                    // filter below uses them as bare numbers.
                    idMag = idMag + "'" + EscapeSqlString(idMagazzino) + "',";
                }

                idMag = idMag.Remove(idMag.Length - 1);
                // Cuts the final "or " (three characters) and keeps the space before it.
                url = url.Substring(0, url.Length - 3);
                url += ") and (";

                foreach (string id in listaMagazziniById)
                {
                    // A non-numeric id throws FormatException here, before any local row is
                    // deleted.
                    url += "IdMagazzino eq " + int.Parse(id) + " or ";
                }
                url = url.Substring(0, url.Length - 3);
                url += ")";
                request = new RestRequest(url, Method.GET);

                var response = client.Execute(request);

                // Reads the response body as the OData envelope, whose Value list holds the stock
                // rows.
                obj = JsonConvert.DeserializeObject<OData>(response.Content);
                elencoGiacenzeRetrived.AddRange(obj.Value);
                // Local rows are removed only once the download has succeeded, so a failed one
                // leaves them as they were.
                DeleteGiacenzaByBarcodeArticoloAndIdMagazzino(barcode, idMag);

                logger.Info("Numero record ritornati: " + obj.Value.Count);
                logger.Info(DateTime.Now.ToLongTimeString());
                /* IN BULK MODE __ INIZIO */
                ret = SaveGiacenzaToDBInBulkMode(elencoGiacenzeRetrived);
               
                /* IN BULK MODE __ FINE */
            }
            catch (Exception ex)
            {
                logger.Error("GetGiacenzaArticoli -> ERRORE GENERALE:\n" + ex.Message);
                ret = "Errore generale nel salvataggio dei dati di giacenza per articolo. Dettaglio errore: " + ex.Message;
            }

            return ret;
        }

        /// <summary>
        /// Removes this barcode's rows in every warehouse. Errors are only logged, so the caller
        /// cannot tell whether anything was deleted.
        /// </summary>
        private void DeleteGiacenzaByBarcodeArticolo(string art)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(this.connectionDB))
                {
                    conn.Open();

                    using (SqlCommand comm = conn.CreateCommand())
                    {
                        string s = "delete from dbo.tabGiacenze where Barcode='"+EscapeSqlString(art)+"'";
                        comm.CommandType = CommandType.Text;
                        comm.CommandText = s;
                        comm.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error("DeleteGiacenzaByBarcodeArticolo -> ERRORE:\n" + ex.Message);
            }
        }


        /// <summary>
        /// Looks up the named warehouses remotely and returns one Magazzino per remote row, holding
        /// the remote id and the local id found by description. A failure in the request or in
        /// parsing is logged, and the list built so far is returned, possibly empty.
        /// </summary>
        private List<Magazzino> GetMagazzini(List<string> listaMagazziniByDescrizione)
        {
            List<Magazzino> elencoMagazziniRetrived = new List<Magazzino>();

            try
            {
                var client = new RestClient(this.URL);
                client.Authenticator = new HttpBasicAuthenticator(this.userWS, this.pwdWS);

               string url = "tabMagazzini?$filter=";
               
                foreach (string mag in listaMagazziniByDescrizione)
                {
                    // For X and Y the filter becomes Magazzino eq 'X' or Magazzino eq 'Y' once the
                    // trim below cuts the final " or ", all four characters including the leading
                    // space.
                    url += "Magazzino eq '" + EscapeSqlString(mag) + "' or ";
                }
                url = url.Substring(0, url.Length - 4);
                var request = new RestRequest(url, Method.GET);


                var response = client.Execute(request);
                var obj = JsonConvert.DeserializeObject<ODataMagazzini>(response.Content);

                // The remote id comes straight from the response; only the local id needs a
                // database lookup.
                foreach (tabMagazzini m in obj.Value)
                {
                    Magazzino mag=new Magazzino();
                    mag.descrizione = m.Magazzino;
                    mag.idRemoto = m.IdMagazzino;

                    try
                    {
                        // GetIDMagByDescr throws when the description is missing locally or
                        // appears more than once. The exception is discarded and idLocale stays
                        // -1.
                        mag.idLocale = GetIDMagByDescr(m.Magazzino);
                    }
                    catch (Exception)
                    {

                    }
                    
                   
                    elencoMagazziniRetrived.Add(mag);
                }
            }
            catch (Exception ex)
            {
                logger.Error("GetMagazzini -> ERRORE GENERALE:\n" + ex.Message);
            }

            return elencoMagazziniRetrived;
        }

        private int GetIDMagByDescr(string p)
        {
            Due_dbDataContext context = new Due_dbDataContext(this.connectionDB);
            // SingleOrDefault gives null when nothing matches, so the next line throws
            // NullReferenceException; it throws InvalidOperationException when several rows match.
            // Callers get an exception, never a sentinel value.
            var mag = context.tabMagazzinis.Where(m => m.Magazzino == p).SingleOrDefault();
            return mag.IdMagazzino;
        
        }

        /// <summary>
        /// Sends one request per article id. With cancellaByArticolo, once every download has
        /// succeeded the articles' local rows are deleted and everything is bulk-inserted; without
        /// it, rows are upserted per article. Returns null when no text was collected.
        /// </summary>
        public string GetGiacenzaArticoli(List<int> listaArticoliByID, bool saltaBarcodeInesistenti,bool cancellaByArticolo)
        {
            string ret = "";
            try
            {
                #region validazione
                if (this.URL == null)
                    return "Non è stato impostato l'URL del web service da richiamare";

                if (listaArticoliByID == null || listaArticoliByID.Count == 0)
                    return "Non è stata impostata la lista degli articoli di cui recuperare la giacenza";
                #endregion

                var client = new RestClient(this.URL);
                client.Authenticator = new HttpBasicAuthenticator(this.userWS, this.pwdWS);

                List<tabGiacenze> elencoGiacenzeRetrived = new List<tabGiacenze>();

                // Sends one request per article, e.g. tabGiacenze?$filter=IdArticolo eq 42. A
                // repeated id downloads that article's rows twice: the bulk branch inserts both
                // copies, while the upsert branch inserts the first copy and updates it with the
                // second.
                foreach (int id in listaArticoliByID)
                {
                    var request = new RestRequest("tabGiacenze?$filter=IdArticolo eq " + id, Method.GET);
                    var response = client.Execute(request);
                    var obj = JsonConvert.DeserializeObject<OData>(response.Content);
                    elencoGiacenzeRetrived.AddRange(obj.Value);
                }


                /* IN BULK MODE __ INIZIO */
                if (cancellaByArticolo)
                {
                    // A failed request has already thrown, so no article is deleted unless all
                    // were downloaded.
                    foreach (int id in listaArticoliByID)
                    {
                        DeleteGiacenzaByIDArticolo(id);
                    }
                    // Appends the bulk insert's message, or nothing on success.
                    ret += SaveGiacenzaToDBInBulkMode(elencoGiacenzeRetrived);
                }
                else
                {
                    // Each article gets its own rows; a failed save adds a line to ret.
                    foreach (int id in listaArticoliByID)
                    {
                        // Rows are split in memory by IdArticolo, so each call sees only its own
                        // article, which matches the artID it writes into inserted rows.
                        if (!SaveGiacenzaArticoliToDB(elencoGiacenzeRetrived.Where(g => g.IdArticolo == id).ToList(), saltaBarcodeInesistenti, id))
                            ret += "Errore nel salvataggio della giacenza dell'articolo " + id + "\n";
                    }
                }
                /* IN BULK MODE __ FINE */
            }
            catch (Exception ex)
            {
                logger.Error("GetGiacenzaArticoli -> ERRORE GENERALE:\n" + ex.Message);
                ret = "Errore generale nel salvataggio dei dati di giacenza per articolo. Dettaglio errore: " + ex.Message;
            }

            if (ret == "")
                return null;
            else
                return ret;
        }

        
        /// <summary>
        /// Upserts each row keyed by IdArticolo = artID, the row's IdMagazzino and Barcode. An insert
        /// takes IdMagazzino from the row but IdArticolo from artID. A failing row is logged and
        /// skipped. The method returns false only when the connection, a lookup or the loop itself
        /// fails.
        /// </summary>
        private bool SaveGiacenzaArticoliToDB(List<tabGiacenze> listaGiacenze, bool saltaBarcodeInesistenti, int artID)
        {
            bool ret = true;
            SqlConnection conn = null;

            try
            {
                Due_dbDataContext context = new Due_dbDataContext(this.connectionDB);

                using (conn = new SqlConnection(this.connectionDB))
                {
                    conn.Open();

                    // One command serves the barcode check, the existence lookup and the write for
                    // every row. Each step resets CommandText, and each reader is disposed before
                    // the next execute, because a connection without multiple active result sets
                    // allows only one open reader.
                    using (SqlCommand comm = conn.CreateCommand())
                    {
                        foreach (tabGiacenze giacVar in listaGiacenze)
                        {
                            #region Salto barcode inesistenti
                            // With the flag set, a row is kept only if tabBarcode holds its
                            // barcode with Annullato=0. The continue leaves the using block, so
                            // the reader closes before the next row.
                            if (saltaBarcodeInesistenti)
                            {
                                comm.CommandType = CommandType.Text;
                                comm.CommandText = "select Barcode from dbo.tabBarcode where Barcode='" + EscapeSqlString(giacVar.Barcode) + "' and Annullato=0";
                                using (SqlDataReader rdr = comm.ExecuteReader())
                                {
                                    if (!rdr.Read())
                                        continue;
                                }
                            }
                            #endregion

                            // A failed lookup throws out of the loop to the outer catch, so the
                            // remaining rows are not saved and the method returns false.
                            int? giacID = IsProdottoPresenteByArticoloID(comm, giacVar.Barcode, artID, giacVar.IdMagazzino);

                            if (giacID.HasValue) //UPDATE
                            {
                                // The IdGiacenza from the lookup already fixes the barcode and
                                // warehouse, so the filter adds only artID. An update does not
                                // touch dataAgg or UtenteUltimoAccesso.
                                string query = "update dbo.tabGiacenze set " +
                                     " Giacenza=" + giacVar.Giacenza + " " +
                                     ",Ordinato=" + giacVar.Ordinato + " " +
                                     ",Arrivato=" + giacVar.Arrivato + " " +
                                     ",Impegnato=" + giacVar.Impegnato + " " +
                                     ",Disponibile=" + giacVar.Disponibile + " " +
                                    ",ScortaMinima=" + giacVar.ScortaMinima + " " +
                                     " where IdArticolo=" + artID + " " +
                                     " and IdGiacenza=" + giacID;

                                try
                                {
                                    comm.CommandText = query;
                                    comm.CommandType = CommandType.Text;
                                    comm.ExecuteNonQuery();
                                }
                                catch (Exception ex)
                                {
                                    logger.Error("Si è verificato un errore durante il salvataggio della giacenza per il barcode " + giacVar.Barcode);
                                    logger.Error(ex);
                                }
                            }
                            else //INSERT
                            {
                                // An insert stamps dataAgg with the server's GETDATE() and
                                // UtenteUltimoAccesso with the fixed text DataServiceWrapper.
                                string query = "INSERT INTO dbo.tabGiacenze" +
                                      "(" +
                                            "IdMagazzino" +
                                           ",Barcode" +
                                            ",IdArticolo" +
                                           ",Giacenza" +
                                           ",Ordinato" +
                                       ",Arrivato" +
                                       ",Impegnato " +
                                       ",Disponibile" +
                                       ",ScortaMinima " +
                                        ",dataAgg " +
                                        ",UtenteUltimoAccesso" +
                                   ") " +
                                  "VALUES " +
                                  "( " +
                                   giacVar.IdMagazzino +
                                   ",'" + EscapeSqlString(giacVar.Barcode) + "'" +
                                   "," + artID +
                                   "," + giacVar.Giacenza +
                                   "," + giacVar.Ordinato +
                                    "," + giacVar.Arrivato +
                                    "," + giacVar.Impegnato +
                                   "," + giacVar.Disponibile +
                                   "," + giacVar.ScortaMinima +
                                   ",GETDATE()" +
                                    ",'DataServiceWrapper'" +
                                  ")";

                                try
                                {
                                    comm.CommandText = query;
                                    comm.CommandType = CommandType.Text;
                                    comm.ExecuteNonQuery();
                                }
                                catch (Exception ex)
                                {
                                    logger.Error("Si è verificato un errore durante il salvataggio della giacenza per il barcode " + giacVar.Barcode);
                                    logger.Error(ex);
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error("SaveGiacenzaArticoliToDB -> ERRORE GENERALE:\n" + ex.Message);
                if (conn != null && conn.State == ConnectionState.Open)
                    conn.Close();

                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Returns the first IdGiacenza for this article, warehouse and barcode, or null when there
        /// is none. A failed lookup throws, so the caller does not insert a second row.
        /// </summary>
        private int? IsProdottoPresenteByArticoloID(SqlCommand command, string barcode, int artID, int magID)
        {
            int? ret;
            try
            {
                command.CommandType = CommandType.Text;
                // A null barcode stays null through EscapeSqlString and concatenates as '', so it
                // matches only rows whose BarCode is the empty string.
                command.CommandText = "select IdGiacenza from dbo.tabGiacenze where IdArticolo=" + artID + " and IdMagazzino=" + magID + " and BarCode='" + EscapeSqlString(barcode) + "'";
                using (SqlDataReader rdr = command.ExecuteReader())
                {
                    if (rdr.Read())
                    {
                        // GetInt32 needs a non-null int column. Only the first matching row is
                        // read, so any further duplicates are left untouched.
                        ret =(int?)rdr.GetInt32(0);
                    }
                    else
                    {
                        ret = null;
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error("IsProdottoPresenteByArticoloID -> ERRORE GENERALE:\n" + ex.Message);
                throw;
            }
            return ret;
        }

        /// <summary>
        /// Errors are logged and thrown on, so the caller does not insert beside rows it could not
        /// delete.
        /// </summary>
        private void DeleteGiacenzaByIDArticolo(int artID)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(this.connectionDB))
                {
                    conn.Open();

                    using (SqlCommand comm = conn.CreateCommand())
                    {
                        // Covers the article in every warehouse, which matches the download, since
                        // that was filtered by article only.
                        string s = "delete from dbo.tabGiacenze where IdArticolo=" + artID;
                        comm.CommandType = CommandType.Text;
                        comm.CommandText = s;
                        comm.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error("DeleteGiacenzaByIDArticolo -> ERRORE:\n" + ex.Message);
                throw;
            }
        }


        /// <summary>
        /// Removes one barcode in one warehouse. Like the one-argument overload, it logs errors
        /// without rethrowing.
        /// </summary>
        private void DeleteGiacenzaByBarcodeArticolo(string barcode,int magID)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(this.connectionDB))
                {
                    conn.Open();

                    using (SqlCommand comm = conn.CreateCommand())
                    {
                        string s = "delete from dbo.tabGiacenze where Barcode='" + EscapeSqlString(barcode) + "' and IdMagazzino=" + magID;
                        comm.CommandType = CommandType.Text;
                        comm.CommandText = s;
                        comm.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error("DeleteGiacenzaByBarcodeArticolo -> ERRORE:\n" + ex.Message);
            }
        }

        /// <summary>
        /// With a null or empty list the whole remote table is downloaded and stands for every
        /// warehouse it holds. With cancellaByMagazzino, once every download has succeeded those
        /// warehouses' local rows are deleted and the downloaded rows bulk-inserted; without it,
        /// each warehouse is upserted. Returns null when no text was collected.
        /// </summary>
        public string GetGiacenza(List<int> listaMagazziniByID, bool saltaBarcodeInesistenti, bool cancellaByMagazzino)
        {
            string ret = "";
            try
            {
                #region validazione
                if (this.URL == null)
                    return "Non è stato impostato l'URL del web service da richiamare";
                #endregion

                var client = new RestClient(this.URL);
                client.Authenticator = new HttpBasicAuthenticator(this.userWS, this.pwdWS);

                List<tabGiacenze> elencoGiacenzeRetrived = new List<tabGiacenze>();

                // With no list, a single unfiltered request fetches the whole remote table.
                if (listaMagazziniByID == null || listaMagazziniByID.Count == 0)
                {
                    var request = new RestRequest("tabGiacenze", Method.GET);
                    var response = client.Execute(request);

                    elencoGiacenzeRetrived = JsonConvert.DeserializeObject<OData>(response.Content).Value;
                    // The warehouse list is rebuilt from the downloaded rows, so only warehouses
                    // present remotely are deleted or upserted; a local warehouse missing from the
                    // download keeps its rows.
                    listaMagazziniByID = elencoGiacenzeRetrived.Select(g => g.IdMagazzino).Distinct().ToList();
                }
                else
                {
                    foreach (int id in listaMagazziniByID)
                    {
                        // E.g. tabGiacenze?$filter=IdMagazzino eq 3. As with articles, a repeated
                        // id downloads its rows twice, and the bulk branch then inserts both
                        // copies.
                        var request = new RestRequest("tabGiacenze?$filter=IdMagazzino eq " + id, Method.GET);
                        var response = client.Execute(request);
                        var obj = JsonConvert.DeserializeObject<OData>(response.Content);
                            elencoGiacenzeRetrived.AddRange(obj.Value);
                    }
                }
                /* IN BULK MODE __ INIZIO */
                if (cancellaByMagazzino)
                {
                    // A failed request has already thrown, so no warehouse is deleted unless all
                    // were downloaded.
                    foreach (int id in listaMagazziniByID)
                    {
                        DeleteGiacenzaByIDMagazzino(id);
                    }
                    ret += SaveGiacenzaToDBInBulkMode(elencoGiacenzeRetrived);
                }
                else
                {
                    foreach (int id in listaMagazziniByID)
                    {
                        // Each warehouse yields "" or an error message ending in a newline, so
                        // failures pile up one per line while later warehouses still run.
                        ret += SaveGiacenzaToDB(elencoGiacenzeRetrived.Where(g => g.IdMagazzino == id).ToList(), saltaBarcodeInesistenti, id);
                    }
                }
                /* IN BULK MODE __ FINE */
            }
            catch (Exception ex)
            {
                logger.Error("GetGiacenza -> ERRORE GENERALE:\n" + ex.Message);
                ret = "Errore generale nel salvataggio dei dati di giacenza. Dettaglio errore: " + ex.Message;
            }

            if (ret == "")
                return null;
            else
                return ret;
        }


        /// <summary>
        /// Downloads the rows of every warehouse not in the list (all of them when the list is null
        /// or empty). With cancellaByMagazzino, the local rows of the downloaded warehouses are
        /// deleted and the downloaded rows bulk-inserted; without it, each downloaded warehouse is
        /// upserted. The listed warehouses are left as they are.
        /// </summary>
        public string GetGiacenzaExceptIDLIst(List<int> listaMagazziniByID, bool saltaBarcodeInesistenti, bool cancellaByMagazzino)
        {
            string ret = "";
            try
            {
                #region validazione
                if (this.URL == null)
                    return "Non è stato impostato l'URL del web service da richiamare";
                #endregion

                var client = new RestClient(this.URL);
                client.Authenticator = new HttpBasicAuthenticator(this.userWS, this.pwdWS);
                List<tabGiacenze> elencoGiacenzeRetrived;
                // With no exclusions, the whole remote table is fetched in one request.
                if (listaMagazziniByID == null || listaMagazziniByID.Count == 0)
                {
                    var request = new RestRequest("tabGiacenze", Method.GET);
                    var response = client.Execute(request);

                    elencoGiacenzeRetrived = JsonConvert.DeserializeObject<OData>(response.Content).Value;

                }
                else
                {

                    elencoGiacenzeRetrived = new List<tabGiacenze>();
                    // For ids 1 and 2 the loop gives tabGiacenze?$filter=IdMagazzino ne 1 and
                    // IdMagazzino ne 2 and IdMagazzino ne . Cutting the last 20 characters,
                    // exactly " and IdMagazzino ne ", leaves the filter ending after 2.
                    string url = "tabGiacenze?$filter=IdMagazzino ne ";
                    foreach (int id in listaMagazziniByID)
                    {
                        url +=  id + " and IdMagazzino ne ";
                    }
                    url = url.Substring(0, url.Length - 20);
                    var request = new RestRequest(url, Method.GET);
                    var response = client.Execute(request);
                    var obj = JsonConvert.DeserializeObject<OData>(response.Content);
                    elencoGiacenzeRetrived.AddRange(obj.Value);
                }

                // The downloaded warehouses, not the listed ones, are replaced or updated.
                List<int> magazziniScaricati = elencoGiacenzeRetrived.Select(g => g.IdMagazzino).Distinct().ToList();
                /* IN BULK MODE __ INIZIO */
                if (cancellaByMagazzino)
                {
                    foreach (int id in magazziniScaricati)
                    {
                        // Only warehouses that returned at least one row are cleared; an excluded
                        // warehouse, or one that is empty remotely, keeps its local rows.
                        DeleteGiacenzaByIDMagazzino(id);
                    }
                    ret += SaveGiacenzaToDBInBulkMode(elencoGiacenzeRetrived);
                }
                else
                {
                    foreach (int id in magazziniScaricati)
                    {
                        ret += SaveGiacenzaToDB(elencoGiacenzeRetrived.Where(g => g.IdMagazzino == id).ToList(), saltaBarcodeInesistenti, id);
                    }
                }
                /* IN BULK MODE __ FINE */


            }
            catch (Exception ex)
            {
                logger.Error("GetGiacenzaExceptIDLIst -> ERRORE GENERALE:\n" + ex.Message);
                ret = "Errore generale nel salvataggio dei dati di giacenza. Dettaglio errore: " + ex.Message;
            }

            if (ret == "")
                return null;
            else
                return ret;
        }

       

        /// <summary>
        /// Queues every row as a new LINQ to SQL entity and writes them all in one SubmitChanges.
        /// Deletes made before this call used their own connections, so if this insert fails those
        /// rows stay deleted and the failure appears only as the returned message.
        /// </summary>
        private string SaveGiacenzaToDBInBulkMode(List<tabGiacenze> listaGiacenze)
        {
            string ret = "";
            Due_dbDataContext context = new Due_dbDataContext(this.connectionDB);

            try
            {
                context.tabGiacenzes.InsertAllOnSubmit(listaGiacenze);
                // SubmitChanges opens its own transaction when none is active, so a failure leaves
                // none of this batch inserted.
                context.SubmitChanges();
            }
            catch (Exception ex)
            {
                logger.Error("SaveGiacenzaToDBInBulkMode -> ERRORE:\n" + ex.Message);
                return ex.Message + "\n";
            }
            return ret;
        }

        /// <summary>
        /// Errors are logged and thrown on, so the caller does not insert beside rows it could not
        /// delete.
        /// </summary>
        private void DeleteGiacenzaByIDMagazzino(int magID)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(this.connectionDB))
                {
                    conn.Open();

                    using (SqlCommand comm = conn.CreateCommand())
                    {
                        // Clears the warehouse's rows for every article and barcode.
                        string s = "delete from dbo.tabGiacenze where IdMagazzino=" + magID;
                        comm.CommandType = CommandType.Text;
                        comm.CommandText = s;
                        comm.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error("DeleteGiacenzaByIDMagazzino -> ERRORE:\n" + ex.Message);
                throw;
            }
        }

 
        /// <summary>
        /// Resolves each description to a local warehouse id and uses that id unchanged in the
        /// remote filter. Unlike the id overload, each warehouse is downloaded, deleted and
        /// reloaded before the next one is fetched. An error midway therefore leaves earlier
        /// warehouses already replaced and later ones untouched.
        /// </summary>
        public string GetGiacenza(List<string> listaMagazziniByDescrizione, bool saltaBarcodeInesistenti, bool cancellaByMagazzino)
        {
            string ret = "";
            try
            {
                #region validazione
                if (listaMagazziniByDescrizione == null || listaMagazziniByDescrizione.Count == 0)
                    return "Non è stata valorizzata la lista dei magazzini di cui recuperare le giacenze";

                if (this.URL == null)
                    return "Non è stato impostato l'URL del web service da richiamare";

                #endregion

                var client = new RestClient(this.URL);
                client.Authenticator = new HttpBasicAuthenticator(this.userWS, this.pwdWS);

                Due_dbDataContext context = new Due_dbDataContext(this.connectionDB);
                foreach (string magDescr in listaMagazziniByDescrizione)
                {
                    #region Elaborazione literale
                    #region Recupero ID magazzino locale
                    int? magID = null;
                    try
                    {
                       // First throws when no local warehouse has this description; the exception
                       // is logged at Debug level and magID stays null. When several warehouses
                       // share the description, the first match wins.
                       magID = context.tabMagazzinis.Where(mag => mag.Magazzino == magDescr).First().IdMagazzino;
                    }
                    catch (Exception ex)
                    {
                        logger.Debug(ex.Message);
                    }

                    // An unresolved description is skipped with a warning and adds nothing to the
                    // returned text, so the call can return null even when no warehouse was
                    // processed.
                    if (!magID.HasValue)
                    {
                        logger.Warn("GetGiacenza -> non è stato reperito l'ID del magazzino " + magDescr);
                        continue;
                    }
                    #endregion

                    #region recupero giacenze magazzino
                    var request = new RestRequest("tabGiacenze?$filter=IdMagazzino eq " + magID, Method.GET);
                    var response = client.Execute(request);
                    var obj = JsonConvert.DeserializeObject<OData>(response.Content);

                    if (cancellaByMagazzino)
                    {
                        // The cast holds because unresolved ids were skipped above. The delete
                        // throws on failure, which stops the loop before this warehouse's insert.
                        DeleteGiacenzaByIDMagazzino((int)magID);
                        ret += SaveGiacenzaToDBInBulkMode(obj.Value);
                    }
                    else
                    {
                        ret += SaveGiacenzaToDB(obj.Value, saltaBarcodeInesistenti, (int)magID);
                    }
                    #endregion
                    #endregion
                }

            }
            catch (Exception ex)
            {
                logger.Error("GetGiacenza -> ERRORE GENERALE:\n" + ex.Message);
                ret = "Errore generale nel salvataggio dei dati di giacenza. Dettaglio errore: " + ex.Message;
            }

            if (ret == "")
                return null;
            else
                return ret;
        }

        /// <summary>
        /// Upserts one warehouse's rows keyed by magID and barcode. Inserts take IdMagazzino from
        /// magID and IdArticolo from the row, the reverse of SaveGiacenzaArticoliToDB. A failing
        /// row is logged and skipped. A failing connection, barcode check or lookup ends the loop
        /// and returns the exception message with a newline; otherwise the result is "".
        /// </summary>
        private string SaveGiacenzaToDB(List<tabGiacenze> listaGiacenze, bool saltaBarcodeInesistenti, int magID)
        {
            string ret = "";
            SqlConnection conn = null;

            try
            {
                Due_dbDataContext context = new Due_dbDataContext(this.connectionDB);

                using (conn = new SqlConnection(this.connectionDB))
                {
                    conn.Open();

                    using (SqlCommand comm = conn.CreateCommand())
                    {
                        foreach (tabGiacenze giacVar in listaGiacenze)
                        {
                            #region Salto barcode inesistenti
                            if (saltaBarcodeInesistenti)
                            {
                                comm.CommandType = CommandType.Text;
                                comm.CommandText = "select Barcode from dbo.tabBarcode where Barcode='" + EscapeSqlString(giacVar.Barcode) + "' and Annullato=0";
                                using (SqlDataReader rdr = comm.ExecuteReader())
                                {
                                    if (!rdr.Read())
                                        continue;
                                }
                            }
                            #endregion

                            // Existence is checked by barcode and warehouse only, so rows for one
                            // barcode under two articles in the same warehouse end up as a single
                            // local row.
                            int? giacID = IsProdottoPresente(comm, giacVar.Barcode,magID);

                            if (giacID.HasValue) //UPDATE
                            {
                                string query = "update dbo.tabGiacenze set " +
                                      " Giacenza=" + giacVar.Giacenza + " " +
                                      ",Ordinato=" + giacVar.Ordinato + " " +
                                      ",Arrivato=" + giacVar.Arrivato + " " +
                                      ",Impegnato=" + giacVar.Impegnato + " " +
                                      ",Disponibile=" + giacVar.Disponibile + " " +
                                     ",ScortaMinima=" + giacVar.ScortaMinima + " " +
                                      " where IdMagazzino=" + magID + " " +
                                      " and IdGiacenza=" + giacID;

                                try
                                {
                                    comm.CommandText = query;
                                    comm.CommandType = CommandType.Text;
                                    comm.ExecuteNonQuery();
                                }
                                catch (Exception ex)
                                {
                                    logger.Error("Si è verificato un errore durante il salvataggio della giacenza per il barcode " + giacVar.Barcode);
                                    logger.Error(ex);
                                }
                            }
                            else //INSERT
                            {
                                string query = "INSERT INTO dbo.tabGiacenze" +
                                      "(" +
                                        "IdMagazzino" +
                                       ",Barcode" +
                                        ",IdArticolo" +
                                       ",Giacenza" +
                                        ",Ordinato" +
                                       ",Arrivato" +
                                       ",Impegnato " +
                                        ",Disponibile" +
                                       ",ScortaMinima " +
                                        ",dataAgg " +
                                        ",UtenteUltimoAccesso" +
                                   ") " +
                              "VALUES " +
                              "( " +
                               magID +
                               ",'" + EscapeSqlString(giacVar.Barcode) + "'" +
                               "," + giacVar.IdArticolo +
                               "," + giacVar.Giacenza +
                               "," + giacVar.Ordinato +
                                "," + giacVar.Arrivato +
                                "," + giacVar.Impegnato +
                               "," + giacVar.Disponibile +
                               "," + giacVar.ScortaMinima +
                               ",GETDATE()" +
                                ",'DataServiceWrapper'" +
                              ")";

                                try
                                {
                                    comm.CommandText = query;
                                    comm.CommandType = CommandType.Text;
                                    comm.ExecuteNonQuery();
                                }
                                catch (Exception ex)
                                {
                                    logger.Error("Si è verificato un errore durante il salvataggio della giacenza per il barcode " + giacVar.Barcode);
                                    logger.Error(ex);
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error("SaveGiacenzaToDB -> ERRORE GENERALE:\n" + ex.Message);
                if (conn != null && conn.State == ConnectionState.Open)
                    conn.Close();

                ret = ex.Message + "\n";
            }

            return ret;
        }

        /// <summary>
        /// Returns the first IdGiacenza for this warehouse and barcode, or null when there is none.
        /// A failed query throws, so the caller does not insert a second row.
        /// </summary>
        private int? IsProdottoPresente(SqlCommand command, string barcode, int idMAG)
        {
            int? ret;
            try
            {
                command.CommandType = CommandType.Text;
                // Both values are concatenated in; EscapeSqlString doubles any quote in the
                // barcode so the value stays inside the literal.
                command.CommandText = "select IdGiacenza from dbo.tabGiacenze where IdMagazzino=" + idMAG + " and BarCode='" + EscapeSqlString(barcode) + "'";
                using (SqlDataReader rdr = command.ExecuteReader())
                {
                    if (rdr.Read())
                    {
                        ret = (int?)rdr.GetInt32(0);
                    }
                    else
                    {
                        ret = null;
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error("IsProdottoPresente -> ERRORE GENERALE:\n" + ex.Message);
                throw;
            }

            return ret;
        }
        #endregion

        /// <summary>
        /// Doubles every single quote, so O'K becomes O''K inside a quoted SQL or OData literal.
        /// Null stays null, which concatenates as an empty string.
        /// </summary>
        private static string EscapeSqlString(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

    }
}
