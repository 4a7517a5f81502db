/*
 * Exposes stock queries from DataServiceWrapper's GiacenzaHandler to COM clients. Init must run
 * first, because it builds the WrapperConfigurator that every other call uses to create a handler;
 * calling them without it throws. GetGiacenza and GetGiacenzaArticoli run on the caller's thread
 * and return the handler's error text through Errore. GetGiacenzaBarcode instead stores its lists
 * and a handler in fields and starts ExecAsincronousODATADownload on a pool thread. The two sides
 * share those fields, onDownload and AbortRequested, and the download reports back through
 * OnProgress, OnError and OnOperationComplete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataServiceWrapper;
using DataServiceWrapper.Handlers;
using System.Runtime.InteropServices;
using System.EnterpriseServices;

using DataTable = System.Data.DataTable;
using System.Data.SqlClient;
using log4net;

namespace Due_NETUtilities
{
    /// <summary>
    /// Defines the interface we expose to COM
    /// </summary>
    [Guid("E228D419-C24C-449c-8A9B-11ED90A69444")]
    public interface IDataService
    {
        /// <summary>
        /// Also settable from COM. It is true while a barcode download runs, and GetGiacenzaBarcode
        /// refuses new work while it is true.
        /// </summary>
        bool onDownload { get; set; } 
        string ConnectionString { get; set; } 

        string Url { get; set; } 

        string UserName { get; set; } 

        string Password { get; set; } 

        /// <summary>
        /// Must be called before any query; it returns false and sets Errore if the wrapper cannot
        /// be configured.
        /// </summary>
        bool Init(string ConnectionString, string Url, string username, string password);

        bool GetGiacenza(string csvIdMagazzino, string separatore);

        bool GetGiacenzaArticoli(string csvIdArticolo, string separatore);

        /// <summary>
        /// Both lists are split on the first character of separatore.
        /// </summary>
        bool GetGiacenzaBarcode(string csvBarcode, string csvMagazziniById, string separatore);

        string GetErrorDescription();
    }

    /// <summary>
    /// With ClassInterfaceType.None, COM sees only IDataService, so StopExecution, GetData and
    /// Errore are reachable only from .NET code.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("8A6470AD-4F77-43E4-B891-5B34B9C3848A")]
    [ComSourceInterfaces(typeof(IDataServiceEvents))]
    public class DataService : ServicedComponent, IDataService
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(DataService).Name);

        [ComVisible(false)]
        public delegate void RaiseError(string message);

        [ComVisible(false)]
        public delegate void RaiseProgress(string message, int CurrentVal, int TotalVal);

        [ComVisible(false)]
        public delegate void RaiseSuccess(string message);


        // The events we raise. 
        public event RaiseError OnError;
        public event RaiseProgress OnProgress;
        public event RaiseSuccess OnOperationComplete;
        /// <summary>
        /// Set to true before the pool thread starts, and back to false on every exit of the
        /// download method: completion, abort or exception.
        /// </summary>
        public bool onDownload { get; set; }


        private delegate void MakeOdataDownload();

        /// <summary>
        /// The handler and the lists below are written by GetGiacenzaBarcode and read by the
        /// background thread. Each new call replaces them, and onDownload keeps that from happening
        /// while a download runs.
        /// </summary>
        private GiacenzaHandler ghAsync;         
        private MakeOdataDownload MOD;
        private List<string> listaArticoliByBarcodeAsync;
        private List<string> listaMagazziniByIdAsync;

        public string ConnectionString { get; set; }
        public string Url { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Errore { get; set; }
        private WrapperConfigurator conf { get; set; }
        /// <summary>
        /// Set by StopExecution and cleared when GetGiacenzaBarcode starts a download. It is checked
        /// only between blocks of 40 barcodes and before the single request.
        /// </summary>
        private bool AbortRequested = false;


        /// <summary>
        /// Metodo generico per lo stop dell' esecuzione
        /// </summary>
        public bool StopExecution()
        {
            this.AbortRequested = true;
            return true;
        }


        /// <summary>
        /// Errore is set only on failure; a successful Init does not clear an earlier message.
        /// </summary>
        public bool Init(string connectionString, string url, string username, string password)
        {
            try
            {
                //wrapper settings
                this.ConnectionString = connectionString;
                this.Url = url;
                this.UserName = username;
                this.Password = password;
                this.conf = new WrapperConfigurator();

                this.conf.Configure(this.ConnectionString, this.Url, this.UserName, this.Password);

                return true;
            }
            catch (Exception ex)
            {
                this.Errore = "Errore in inizializzazione del wrapper \n" + ex.Message;
                return false;
            }
        }

        public bool GetGiacenza(string csvIDMagazzino, string separatore)
        {
            GiacenzaHandler gh = (GiacenzaHandler)this.conf.BuildHandler(HandlerTypes.GIACENZA_HANDLER);

            char[] sep = separatore.ToCharArray();
            if (sep.Length == 0) 
                return false;

            // Only the first character of separatore splits the list: "1;2;3" with ";" gives [1,
            // 2, 3]. An empty or non-numeric part, such as the one after a trailing separator,
            // makes int.Parse throw, and the exception is not caught here.
            List<int> idMag = (from num in csvIDMagazzino.Split(sep[0]) select int.Parse(num)).ToList();

            // The handler returns null on success, and that is the only case counted as true.
            this.Errore = gh.GetGiacenza(idMag, false, true);
            if (this.Errore == null)
                return true;
            else
                return false;
        }

        public bool GetGiacenzaArticoli(string csvIdArticolo, string separatore)
        {
            GiacenzaHandler gh = (GiacenzaHandler)this.conf.BuildHandler(HandlerTypes.GIACENZA_HANDLER);
            char[] sep = separatore.ToCharArray();
            if (sep.Length == 0) 
                return false;


            // Same parsing and error rules as GetGiacenza; only the handler call differs.
            List<int> idMag = (from num in csvIdArticolo.Split(sep[0]) select int.Parse(num)).ToList();

            this.Errore = gh.GetGiacenzaArticoli(idMag, true, false);
            if (this.Errore == null)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Queues the download and returns at once; while one runs (onDownload) another is refused
        /// with false. The result reflects Errore at that moment; the outcome of the download
        /// arrives through OnError, OnProgress and OnOperationComplete, raised on the background
        /// thread.
        /// </summary>
        public bool GetGiacenzaBarcode(string csvBarcode, string csvMagazziniById, string separatore)
        {
            try
            {
                if (this.onDownload)
                    return false;

                logger.Debug("GetGiacenzaBarcode -> Start time:" + DateTime.Now);
                logger.Debug("GetGiacenzaBarcode -> List barcode:\n" + csvBarcode);
                logger.Debug("GetGiacenzaBarcode -> List stock:\n" + csvMagazziniById);

                // The handler is built before the separator check, so an empty separator still
                // creates one, then returns false with Errore unchanged.
                this.ghAsync = (GiacenzaHandler)this.conf.BuildHandler(HandlerTypes.GIACENZA_HANDLER);

                char[] sep = separatore.ToCharArray();
                if (sep.Length == 0)
                    return false;

                // Barcodes and warehouse ids stay strings here; the warehouse ids are parsed only
                // if the download takes its large-request branch.
                this.listaArticoliByBarcodeAsync = (from num in csvBarcode.Split(sep[0]) select (num)).ToList();
                this.listaMagazziniByIdAsync = (from num in csvMagazziniById.Split(sep[0]) select (num)).ToList();


                logger.Debug("GetGiacenzaBarcode -> Count barcode:" + this.listaArticoliByBarcodeAsync.Count());
                logger.Debug("GetGiacenzaBarcode -> List stock:" + this.listaMagazziniByIdAsync.Count());

                // All shared state is set before GetData starts the thread, so the thread sees the
                // new lists, a cleared abort flag and an empty Errore.
                this.MOD = new MakeOdataDownload(ExecAsincronousODATADownload);
                this.AbortRequested = false;
                this.Errore = null;
                this.onDownload = true;
                GetData();
                if (this.Errore == "" || this.Errore == null)
                    return true;
                else
                    return false;
            }
            catch (Exception ex)
            {
                logger.Error("GetGiacenzaBarcode -> ERRORE:\n" + ex.Message); 
                return false;
            }
        }

        /// <summary>
        /// Scatena thread separato
        /// </summary>
        public void GetData()
        {
            // BeginInvoke runs the delegate on a thread-pool thread and returns at once. No
            // callback is passed, so errors are handled inside the delegate itself.
            this.MOD.BeginInvoke(null, null);
        }
        private void ExecAsincronousODATADownload()
        {
            try
            {
                this.onDownload = true;
                logger.Debug("ExecAsincronousODATADownload -> Start time:" + DateTime.Now);
                

                int TotalValues = 0;
                TotalValues = listaArticoliByBarcodeAsync.Count();
                
                // The product of the barcode and warehouse counts picks the mode. 100 barcodes by
                // 20 warehouses is 2000 and uses the barcode queries; 101 by 20 is 2020 and
                // downloads the whole stock of the warehouses instead.
                if (this.listaArticoliByBarcodeAsync.Count() * this.listaMagazziniByIdAsync.Count() <= 2000)
                {
                    if (OnProgress != null)
                        OnProgress("Estrazione Dati in corso", 0, TotalValues);

                    // With 95 barcodes, blocks of 40, 40 and 15 are sent, and progress reads 40, 80
                    // and 95 of 95.
                    if (listaArticoliByBarcodeAsync.Count() > 40)
                    {
                        //eseguo le singole query a blocchi di 40 alla volta
                        for (int i = 0; (i * 40 < listaArticoliByBarcodeAsync.Count()); )
                        {
                            // The loop stops only here, between blocks; a block already sent runs
                            // to its end.
                            if (this.AbortRequested)
                            {
                                this.onDownload = false;
                                if (OnProgress != null)
                                    OnProgress("RICHIESTA INTERRUZIONE", i * 40, listaArticoliByBarcodeAsync.Count());
                                return;
                            }

                            string errore = this.ghAsync.GetGiacenzaArticoliByBarcode((from num in listaArticoliByBarcodeAsync.Skip(i * 40).Take(40) select (num)).ToList(), listaMagazziniByIdAsync, true);
                            // A non-empty block error is raised at once and also appended to
                            // Errore, so Errore collects the text of every failing block.
                            if (errore.Length > 0 && OnError != null)
                                OnError(errore);
                            this.Errore += errore;
                            i++;

                            if (!this.AbortRequested)
                            {
                                if (OnProgress != null)
                                    OnProgress("Estrazione Dati in corso - Modalita MultiRichiesta", Math.Min(i * 40, TotalValues), TotalValues);
                            }
                        }
                    }
                    else
                    {
                        if (this.AbortRequested)
                        {
                            this.onDownload = false;
                            return;
                        }
                        
                        if (OnProgress != null)
                            OnProgress("Estrazione Dati In Corso - Modalità singola richiesta", 0, TotalValues);

                        // In single-request mode the error text goes only to Errore, not to
                        // OnError.
                        this.Errore = this.ghAsync.GetGiacenzaArticoliByBarcode(listaArticoliByBarcodeAsync, listaMagazziniByIdAsync, true);

                        if (OnProgress != null)
                            OnProgress("Estrazione Dati Terminata - Modalita singola richiesta Abortrequested = " + this.AbortRequested + " + OnOperationCompleteNUll = " + (OnOperationComplete == null), listaArticoliByBarcodeAsync.Count(), TotalValues);

                        // In this mode a listener receives OnOperationComplete twice: here, and
                        // again after the download ends.
                        if (OnOperationComplete != null && !this.AbortRequested)
                            OnOperationComplete("Estrazione Dati Completata -Modalita singolarichiesta");
                    }
                }
                else
                {
                    // Warehouse ids are parsed here, and a non-numeric id throws into the catch
                    // below. This branch leaves Errore unchanged and reports only through OnError.
                    string errore = this.ghAsync.GetGiacenza(listaMagazziniByIdAsync.Select(int.Parse).ToList(), true, true);

                    if (this.OnError != null && !string.IsNullOrEmpty(errore))
                        OnError(errore);
                }
                // Cleared before OnOperationComplete is raised, so a handler of that event can
                // start a new download.
                this.onDownload = false;
                logger.Debug("ExecAsincronousODATADownload -> End time:" + DateTime.Now);

                if (this.OnOperationComplete != null && !this.AbortRequested)
                    OnOperationComplete("Esecuzione Terminata");
                

            }
            catch (Exception ex)
            {
                // Resetting onDownload lets later calls start again after a failure.
                logger.Error("ExecAsincronousODATADownload -> ERROR:", ex);                
                this.onDownload = false;
                this.Errore = ex.Message;
                if (this.OnError != null)
                    OnError(ex.Message);
            }
        }

        public string GetErrorDescription()
        {
            return this.Errore;
        }





    }






}
