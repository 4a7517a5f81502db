using System;
using System.Timers;
using System.Data.SqlClient;
using System.Runtime.InteropServices;

namespace Due_NETUtilities
{
    /// <summary>
    /// questa Classe è stata creata al fine di effetuare un test di connessione ad uno specifico server SQL SERVER con un timeout di 5 sec
    /// Nella parte .Net era sufficiente passare parametri di tipo locale (es .SQLEXPRESS) allo scopo di ovviare alla mancata risposta anche in caso di nomi errati
    /// Il problema deriva dal fatto che in caso di server online il test connessione richiede molto tempo (1 min e 13 sec nei vari sistemi utilizzati)
    /// Per risolvere il problema ho creato una classe che entro 5 sec effettua il test connessione
    /// </summary>
    [ComVisible(false)]
    public class Test_Connection
    {
        private delegate void StartConn();
        // delegate for call StartConn (test of connection)
        StartConn Starter;
        // The Clock Object
        private System.Timers.Timer tmr;
        // Connection object
        private SqlConnection Conn;
        // Public result of test
        public bool? TestResult;

        /// <summary>
        /// Instance of the object with relative connection string
        /// </summary>
        /// <param name="ConnStr"></param>
        public Test_Connection(String ConnStr)
        {
            Conn = new SqlConnection(ConnStr);
        }

        /// <summary>
        /// Start the test and the clock
        /// </summary>
        public void StartTest()
        {
            // The attempt runs on a pool thread, while the 5 second clock records false if the
            // connection is still not open by then.
            tmr = new System.Timers.Timer(5000); // 5 sec
            tmr.Elapsed += new System.Timers.ElapsedEventHandler(tmr_Elapsed);
            Starter = new StartConn(Connect);
            // The clock starts first, so an Open that ends at once still finds it to stop.
            tmr.Start();
            // BeginInvoke returns at once, so StartTest does not wait for Open.
            Starter.BeginInvoke(Starter.EndInvoke, null);
        }

        // function for open the connection in asincronous
        private void Connect()
        {
            try
            {
                Conn.Open();
                // An Open that ends after the clock does not change the result the clock gave.
                if (TestResult == null)
                    TestResult = true;
            }
            catch
            {
                TestResult = false;
            }
            finally
            {
                try
                {
                    // Stops the clock once the attempt has its own result.
                    tmr.Stop();
                    Conn.Close();
                }
                catch
                {
                }
            }
        }

        // Clock elapsed methonod
        private void tmr_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // If reading the state throws, the catch retries every 200 ms instead of leaving
                // TestResult unset.
                tmr.Start();
                if (Conn.State == System.Data.ConnectionState.Open)
                {
                    TestResult = true;
                    tmr.Enabled = false;
                    tmr.Stop();
                    return;
                }
                else
                {
                    TestResult = false;
                    tmr.Enabled = false;
                    tmr.Stop();
                }
            }
            catch
            {
                tmr.Stop();
                tmr.Interval = 200;
                tmr.Start();
            }
        }

        // Destructor
        ~Test_Connection()
        {
            // Exceptions are swallowed because an exception escaping a finalizer ends the process.
            try
            {
                tmr.Dispose();
                Conn.Dispose();
            }
            catch
            {
            }
        }

    }
}
