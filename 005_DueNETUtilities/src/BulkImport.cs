/*
 * Loads a data file into the SQL Server staging table dbo.ImportFromFile, following an import
 * layout stored in the database. Init stores the server, credentials, layout id and file path.
 * ImportFile then opens one connection and uses it for every step: drop the staging table, have a
 * stored procedure recreate it with as many columns as the layout has fields, read the file into a
 * DataTable chosen by the layout's tipofile, and bulk copy it by position. Helpers report failure
 * by returning a message, by returning false or by throwing. ImportFile turns each of these into
 * Errore, which COM clients read through GetErrorDescription.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Data.SqlClient;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Xml;

namespace Due_NETUtilities
{
    /// <summary>
    /// Defines the interface we expose to COM
    /// </summary>
    [Guid("4C6A046A-515F-40E7-BC31-ECC8115620D4")]
    public interface IBulkImport
    {
        string ServerName { get; set; }

        string DatabaseName { get; set; }

        string UserName { get; set; }

        string Password { get; set; }

        int IdImportazione { get; set; }

        string PathFile { get; set; }

        /// <summary>
        /// Builds a SQL Server connection string; it only checks that server, database and user are
        /// present.
        /// </summary>
        string GetConnectionStringDotNet(string ServerName, string DatabaseName, string username, string password);

        /// <summary>
        /// Only stores the values. ImportFile reads them later, so Init or the property setters
        /// must run first.
        /// </summary>
        void Init(string ServerName, string DatabaseName, string username, string password, int IdImportazione, string PathFile);

        /// <summary>
        /// Returns false when the import fails; GetErrorDescription then gives the reason.
        /// </summary>
        bool ImportFile();

        string GetErrorDescription();

    }

    /// <summary>
    /// Defines the events interface we expose to COM
    /// </summary>
    [Guid("64C7E542-1634-4C6F-A472-3F92DB2191F8")]
    public interface IBulkImportEvents
    {
    }

    /// <summary>
    /// With ClassInterfaceType.None, COM clients see only the IBulkImport members, so
    /// TestConnection and Errore are reachable only from .NET code.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("0D9181F7-DCA9-418A-879A-1785BD37BBBC")]
    [ComSourceInterfaces(typeof(IBulkImportEvents))]
    public class BulkImport : IBulkImport
    {
        /// <summary>
        /// Handler type for OnError, hidden from COM; in this class only GetConnectionStringDotNet
        /// raises the event.
        /// </summary>
        [ComVisible(false)]
        public delegate void RaiseError(string message);

        // The events we raise. 
        public event RaiseError OnError;

        public string ServerName { get; set; }

        public string DatabaseName { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public int IdImportazione { get; set; }

        public string PathFile { get; set; }

        /// <summary>
        /// Last error text. ImportFile clears it at the start of each call, and
        /// GetConnectionStringDotNet also writes it.
        /// </summary>
        public string Errore { get; set; }

        public string GetConnectionStringDotNet(string ServerName, string DatabaseName, string username, string password)
        {
            // An empty password passes the check. A failed check sets Errore and raises OnError
            // but does not stop the method, so the connection string is still built from whatever
            // values were given.
            if (String.IsNullOrEmpty(ServerName) || String.IsNullOrEmpty(DatabaseName) || String.IsNullOrEmpty(username))
            {
                String Msg = "Verificare che tutti i parametri siano stati valorizzati";
                Errore = Msg;
                if (OnError != null)
                {
                    OnError(Msg);
                }
            }
            var builder = new System.Data.SqlClient.SqlConnectionStringBuilder
            {
                DataSource = ServerName,
                UserID = username,
                Password = password,
                InitialCatalog = DatabaseName
            };
            return builder.ConnectionString.ToString();
        }

        public void Init(string ServerName, string DatabaseName, string username, string password, int IdImportazione, string PathFile)
        {
            this.ServerName = ServerName;
            this.DatabaseName = DatabaseName;
            this.UserName = username;
            this.Password = password;
            this.IdImportazione = IdImportazione;
            this.PathFile = PathFile;
        }

        /// <summary>
        /// Polls every 50 ms until Test_Connection sets TestResult, which happens when the
        /// connection opens, when it fails or when its 5-second clock elapses; the calling thread
        /// is blocked until then. Any exception, including one from a rejected connection string,
        /// gives false.
        /// </summary>
        public bool TestConnection(string ConnString)
        {
            try
            {
                Test_Connection TC = new Test_Connection(ConnString);
                TC.StartTest();
                while (TC.TestResult == null)
                {
                    Thread.Sleep(50);
                }
                return TC.TestResult.Value;
            }
            catch
            {
                return false;
            }
        }

        public string GetErrorDescription()
        {
            return this.Errore;
        }

        /// <summary>
        /// Steps run in order: drop the staging table, recreate it sized to the layout, read the
        /// file, bulk copy. A failed step or any exception stops the sequence and its text goes to
        /// Errore, which each call starts empty. The result is false exactly when Errore is set.
        /// </summary>
        public bool ImportFile()
        {
            // Cleared so that an error left by an earlier call or by GetConnectionStringDotNet
            // does not make this call return false.
            this.Errore = null;
            // The connection string is assembled from the stored fields here, not through
            // GetConnectionStringDotNet, so no presence check runs; a bad value makes Open throw
            // into the catch below.
            SqlConnection conn = new SqlConnection("Data Source=" + this.ServerName + ";Initial Catalog=" + this.DatabaseName + ";User id=" + this.UserName + ";Password=" + this.Password + ";");

            try
            {
                conn.Open();
                // Each step must finish before the next: the drop must come before the create, and
                // the create must come before the bulk copy into the new table.
                String temp = EliminaTabellaImport(conn);
                if (temp != "")
                    throw new Exception(temp);
                temp = CreaTabellaImport(conn, this.IdImportazione);
                if (temp != "")
                    throw new Exception(temp);
                System.Data.DataTable dt = CreaDataTableDaFile(conn, this.IdImportazione, this.PathFile);
                // Null means an unknown tipofile; a failure while reading the file has thrown.
                if (dt == null)
                    throw new NotImplementedException("Il file elaborato non contiene dati o non risulta valido. Verificare che il file da importare contenga almeno un foglio, ed i dati siano nel primo foglio.");

                if (!CaricaTabellaImport(conn, dt))
                {
                    throw new NotImplementedException("Problemi verificati durante il caricamento del file in tabella. Verificare che il file da importare contenga contenga almeno un foglio, ed i dati siano nel primo foglio. Inoltre verificare che contenga lo stesso numero di colonne previste nel tracciato.");
                }
            }
            catch (Exception ex)
            {
                // ex.ToString() keeps the exception type and stack trace as well as the message,
                // so the description can be long.
                this.Errore = ex.ToString();
            }
            finally
            {
                // Runs on success and on failure alike, so the connection is closed before the
                // result is decided.
                if (conn.State == ConnectionState.Open)
                    conn.Close();
            }
            if (this.Errore != null)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Maps source columns by position, not by name: the i-th DataTable column goes to
        /// Campo(i+1), so a 3-column file fills Campo1 to Campo3. A file with more columns than the
        /// staging table makes WriteToServer throw. Every exception is turned into false, so
        /// ImportFile reports its own general message and not the cause.
        /// </summary>
        private bool CaricaTabellaImport(SqlConnection conn, System.Data.DataTable dt)
        {
            try
            {
                SqlBulkCopy sbc = new SqlBulkCopy(conn);
                sbc.DestinationTableName = "dbo.ImportFromFile";

                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    sbc.ColumnMappings.Add(dt.Columns[i].ColumnName, "Campo" + (i + 1).ToString());
                }
                // Write from the source to the destination.
                sbc.WriteToServer(dt);
                sbc.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Reads a delimited text file through the Jet text driver, which takes the file's format
        /// from a schema.ini in the same folder. The method writes that schema.ini, replacing any
        /// existing one. It holds a section named after the file, the header flag, the delimiter
        /// and one Text column per layout row. It then opens the folder as the data source and
        /// selects the file as a table.
        /// </summary>
        private System.Data.DataTable GetDataTableFromDelimitedCsv(string path, int intestazione, string separatore, SqlConnection conn, int idImportazione)
        {
            System.Data.DataTable dt;
            String colName = "False";
            // Any positive count of header rows means the first line holds column names, because
            // the driver only knows yes or no.
            if (intestazione > 0)
            {
                colName = "True";
            }

            String schemaIniPath = System.IO.Path.GetDirectoryName(path);
            String schemaIniFileName = System.IO.Path.GetFileName(path);

            using (FileStream fsOutput = new FileStream(schemaIniPath + "\\schema.ini", FileMode.Create, FileAccess.Write))
            {
                using (StreamWriter srOutput = new StreamWriter(fsOutput))
                {
                    srOutput.WriteLine("[" + schemaIniFileName + "]");
                    srOutput.WriteLine("ColNameHeader=" + colName ?? "");
                    // "TAB" is the only named separator. Any other value goes into the brackets as
                    // it is, so ";" gives Format=Delimited(;).
                    if (separatore == "TAB")
                    {
                        srOutput.WriteLine("Format=TabDelimited");
                    }
                    else
                    {
                        srOutput.WriteLine("Format=" + "Delimited" + "(" + separatore + ")");
                    }
                    SqlCommand cmd = new SqlCommand();
                    // Only the number of layout rows is used here: they produce Col1=Colonna1
                    // Text, Col2=Colonna2 Text and so on, so every column is read as text.
                    String sql = "SELECT * from tabdettaglioimportazione where idImportazione= @idTracciato order by idcampo";
                    cmd.CommandText = sql;
                    cmd.Parameters.Add("@idTracciato", SqlDbType.Int);
                    cmd.Parameters["@idTracciato"].Value = idImportazione;
                    cmd.Connection = conn;
                    // The reader runs on ImportFile's open connection and is disposed before
                    // anything else uses it, because by default a SqlConnection allows only one
                    // open reader at a time.
                    using (SqlDataReader sdr = cmd.ExecuteReader())
                    {
                        DataTable ddt = new DataTable();
                        ddt.Load(sdr);
                        for (int i = 0; i < ddt.Rows.Count; i++)
                        {
                            srOutput.WriteLine("Col" + (i + 1).ToString() + "=" + "Colonna" + (i + 1).ToString() + " Text");
                        }
                    }
                    srOutput.Close();
                    srOutput.Dispose();
                }
                fsOutput.Close();
                fsOutput.Dispose();
            }

            // Data Source is the folder and the bracketed file name is the table. The enclosing
            // using blocks have already flushed and closed schema.ini, so the driver can read it.
            using (OleDbConnection connCsv = new OleDbConnection("Provider=Microsoft.Jet.OleDb.4.0;Data Source=" + schemaIniPath + ";Extended Properties=\"Text;\""))
            {
                connCsv.Open();
                using (OleDbDataAdapter sqlDA = new OleDbDataAdapter("select * from [" + schemaIniFileName + "]", connCsv))
                {
                    dt = new DataTable();
                    sqlDA.Fill(dt);
                }
                connCsv.Close();
            }

            return dt;
        }

        /// <summary>
        /// Works like the delimited reader, but schema.ini declares FixedLength and each column's
        /// width comes from the layout's Lunghezza.
        /// </summary>
        private System.Data.DataTable GetDataTableFromFixedLenghtCsv(string path, int intestazione, SqlConnection conn, int idImportazione)
        {
            System.Data.DataTable dt;
            String colName = "False";
            if (intestazione > 0)
            {
                colName = "True";
            }

            String schemaIniPath = System.IO.Path.GetDirectoryName(path);
            String schemaIniFileName = System.IO.Path.GetFileName(path);

            using (FileStream fsOutput = new FileStream(schemaIniPath + "\\schema.ini", FileMode.Create, FileAccess.Write))
            {
                using (StreamWriter srOutput = new StreamWriter(fsOutput))
                {
                    srOutput.WriteLine("[" + schemaIniFileName + "]");
                    srOutput.WriteLine("ColNameHeader=" + colName ?? "");
                    srOutput.WriteLine("Format=FixedLength");
                    SqlCommand cmd = new SqlCommand();
                    String sql = "SELECT * from tabdettaglioimportazione where idImportazione= @idTracciato order by idcampo";
                    cmd.CommandText = sql;
                    cmd.Parameters.Add("@idTracciato", SqlDbType.Int);
                    cmd.Parameters["@idTracciato"].Value = idImportazione;
                    cmd.Connection = conn;
                    using (SqlDataReader sdr = cmd.ExecuteReader())
                    {
                        DataTable ddt = new DataTable();
                        ddt.Load(sdr);
                        for (int i = 0; i < ddt.Rows.Count; i++)
                        {
                            // A layout row with Lunghezza 10 produces "Col1=Colonna1 Text width
                            // 10". Widths are taken in idcampo order, so that order must match the
                            // column order in the file.
                            srOutput.WriteLine("Col" + (i + 1).ToString() + "=" + "Colonna" + (i + 1).ToString() + " Text width " + ddt.Rows[i]["Lunghezza"].ToString() ?? "");
                        }
                    }
                    srOutput.Close();
                    srOutput.Dispose();
                }
                fsOutput.Close();
                fsOutput.Dispose();
            }

            using (OleDbConnection connCsv = new OleDbConnection("Provider=Microsoft.Jet.OleDb.4.0;Data Source=" + schemaIniPath + ";Extended Properties=\"Text;\""))
            {
                connCsv.Open();
                using (OleDbDataAdapter sqlDA = new OleDbDataAdapter("select * from [" + schemaIniFileName + "]", connCsv))
                {
                    dt = new DataTable();
                    sqlDA.Fill(dt);
                }
                connCsv.Close();
            }

            return dt;
        }

        /// <summary>
        /// Chooses the provider by extension, in any case: ".xlsx" uses ACE 12, ".xls" uses Jet 4.
        /// Any other extension leaves Provider unset, so the connection cannot open. HDR=Yes treats
        /// the first row as headers; IMEX=1 reads mixed columns as text.
        /// </summary>
        private System.Data.DataTable GetDataTableFromXLS(string path)
        {
            OleDbConnectionStringBuilder connectionStringBuilder = new OleDbConnectionStringBuilder();

            string extendedProperties = string.Empty;

            connectionStringBuilder.DataSource = path;

            //HDR=Yes/No determines if the first row is considered a header or not
            if (Path.GetExtension(path).Equals(".xlsx", StringComparison.OrdinalIgnoreCase)) //For 2010 version
            {
                connectionStringBuilder.Provider = "Microsoft.ACE.OLEDB.12.0";
                extendedProperties = "Excel 12.0;HDR=Yes;IMEX=1";
            }
            else if (Path.GetExtension(path).Equals(".xls", StringComparison.OrdinalIgnoreCase)) //for 97-03 version of excel
            {
                connectionStringBuilder.Provider = "Microsoft.Jet.OLEDB.4.0";
                extendedProperties = "Excel 8.0;HDR=Yes;IMEX=1";
            }
            // counter becomes 1 once the first sheet is loaded; the loop keeps running but loads
            // nothing more.
            int counter = 0;
            DataTable dataSet = null;
            connectionStringBuilder.Add("Extended Properties", extendedProperties);

            using (OleDbConnection conn = new OleDbConnection(connectionStringBuilder.ToString()))
            {
                conn.Open();

                // Only the first sheet of the schema table is read (a sheet's name ends in "$",
                // a named range's does not); counter skips the rest. A workbook with no sheets
                // returns null.
                var dt = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables_Info, null);
                foreach (DataRow dtRow in dt.Rows)
                {
                    // Sheet names that contain spaces come wrapped in quotes, such as 'Sheet 1$',
                    // so the closing quote is trimmed before the suffix test.
                    if (counter == 0 && dtRow["TABLE_NAME"].ToString().TrimEnd('\'').EndsWith("$"))
                    {
                        using (OleDbCommand cmd = new OleDbCommand())
                        {
                            cmd.Connection = conn;
                            cmd.CommandText = string.Format("SELECT * FROM [{0}]", dtRow["TABLE_NAME"].ToString());
                            using (OleDbDataAdapter adapt = new OleDbDataAdapter())
                            {
                                adapt.SelectCommand = cmd;

                                // The DataTable takes the sheet's name. With HDR=Yes the first row
                                // supplies its column names, which the bulk copy ignores because
                                // it maps by position.
                                dataSet = new DataTable(dtRow["TABLE_NAME"].ToString());
                                adapt.Fill(dataSet);
                                counter++;
                            }
                        }
                    }
                }
                return dataSet;
            }
        }


        /// <summary>
        /// Characters not allowed in XML are stripped into a copy, which DataSet.ReadXml then
        /// loads, and the first table is returned. The copy is 2BitTest.xml in the file's own
        /// folder, so C:\data\in.xml produces C:\data\2BitTest.xml. A document yielding no tables
        /// makes Tables[0] throw.
        /// </summary>
        private System.Data.DataTable GetDataTableFromXML(string path)
        {
            String schemaXmlPath = System.IO.Path.GetDirectoryName(path);
            String schemaXmlFileName = System.IO.Path.GetFileName(path);
            DataSet dt = new DataSet();
            // The whole file is read into memory as text. File.OpenText decodes it as UTF-8 unless
            // a byte order mark says otherwise.
            using (TextReader tr = File.OpenText(path))
            {
                // The cleaned copy overwrites any earlier 2BitTest.xml in that folder and stays
                // there after the import.
                using(StreamWriter sw = new StreamWriter(Path.Combine(schemaXmlPath, "2BitTest.xml")))
                {
                    sw.Write(RemoveInvalidXmlChars(tr.ReadToEnd()));                    
                }
            }
            using (TextReader tr = File.OpenText(Path.Combine(schemaXmlPath, "2BitTest.xml")))
            {
                // ReadXml infers its tables from the element structure, so which table becomes
                // Tables[0] depends on the shape of the document.
                dt.ReadXml(tr);
            }
            return dt.Tables[0];
        }

        /// <summary>
        /// IsXmlChar is false for each half of a surrogate pair, so both halves of a pair are kept
        /// apart from it: characters outside the Basic Multilingual Plane stay, lone halves go.
        /// </summary>
        string RemoveInvalidXmlChars(string text)
        {
            // The index overload of Where lets each character see its neighbours; a control
            // character such as U+0001 fails all three tests and is dropped.
            return new string(text.Where((ch, i) => System.Xml.XmlConvert.IsXmlChar(ch)
                || (i + 1 < text.Length && char.IsSurrogatePair(ch, text[i + 1]))
                || (i > 0 && char.IsSurrogatePair(text[i - 1], ch))).ToArray());
        }


        /// <summary>
        /// Drops the staging table only when it exists as a user table (type U), so a first run on
        /// an empty database succeeds. Returns "" on success or the exception message on failure;
        /// the scalar result is not used.
        /// </summary>
        private String EliminaTabellaImport(SqlConnection conn)
        {
            SqlCommand cmd = new SqlCommand();
            try
            {
                String sql = "IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[ImportFromFile]') " +
                                "AND type in (N'U')) " +
                                "DROP TABLE [dbo].[ImportFromFile] ";
                cmd.CommandText = sql;
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.Connection = conn;
                Object o = cmd.ExecuteScalar();
                return "";

            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Creates the staging table through the stored procedure, passing the number of fields in
        /// the layout. Returns "" on success, else the procedure's error text or the exception
        /// message.
        /// </summary>
        private String CreaTabellaImport(SqlConnection conn, int idImportazione)
        {

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandType = System.Data.CommandType.Text;
                String sql = "SELECT count(idcampo) from tabdettaglioimportazione where idImportazione= @idTracciato";
                cmd.CommandText = sql;
                cmd.Parameters.Add("@idTracciato", SqlDbType.Int);
                cmd.Parameters["@idTracciato"].Value = idImportazione;
                cmd.Connection = conn;
                // COUNT always yields an int, so the cast holds; a layout with no fields passes 0
                // to the procedure.
                Int32 colonne = (Int32)cmd.ExecuteScalar();

                SqlCommand cmdCreate = new SqlCommand();
                cmdCreate.CommandText = "due_import.CreaTabellaImportCsvFile";
                cmdCreate.CommandType = System.Data.CommandType.StoredProcedure;

                cmdCreate.Parameters.Add("@numColonne", SqlDbType.Int);
                cmdCreate.Parameters["@numColonne"].Value = colonne;

                // 8000 is the largest size a non-max varchar parameter can take.
                SqlParameter parErrore = cmdCreate.Parameters.Add("@errore", SqlDbType.VarChar, 8000);
                cmdCreate.Parameters["@errore"].Value = "";
                // The procedure writes its error text back into @errore.
                parErrore.Direction = ParameterDirection.InputOutput;

                cmdCreate.Connection = conn;
                cmdCreate.ExecuteNonQuery();
                cmdCreate.Dispose();

                // If the procedure leaves @errore NULL, Value is DBNull, whose ToString is "", and
                // ImportFile treats that as success too.
                return parErrore.Value.ToString();
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// tipofile 0 is text: tiporiga "F" means fixed width, anything else means delimited by
        /// SeparatoreCampo. 1 is a spreadsheet and 2 is XML; any other tipofile returns null. When
        /// no layout header row exists, ExecuteScalar returns null and the unboxing throws: a
        /// failure throws on to ImportFile, which keeps its text.
        /// </summary>
        private System.Data.DataTable CreaDataTableDaFile(SqlConnection conn, int idImportazione, String pathFile)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = "SELECT tipofile from tabTestateImportazione where idImportazione= @idTracciato";
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.Parameters.Add("@idTracciato", SqlDbType.Int);
                cmd.Parameters["@idTracciato"].Value = idImportazione;
                cmd.Connection = conn;
                // tipofile selects the reader; a NULL tipofile also fails the unboxing.
                Int32 tipology = (Int32)cmd.ExecuteScalar();

                switch (tipology)
                {
                    case 0:
                        SqlCommand cmd1 = new SqlCommand();
                        cmd1.CommandText = "SELECT tiporiga from tabTestateImportazione where idImportazione= @idTracciato";
                        cmd1.CommandType = System.Data.CommandType.Text;
                        cmd1.Parameters.Add("@idTracciato", SqlDbType.Int);
                        cmd1.Parameters["@idTracciato"].Value = idImportazione;
                        cmd1.Connection = conn;
                        // Compared with "F" exactly, so "f" or "F " selects the delimited reader.
                        // A NULL tiporiga comes back as DBNull, and the cast to String throws.
                        String tipoRiga = (String)cmd1.ExecuteScalar();


                        SqlCommand cmd2 = new SqlCommand();
                        cmd2.CommandText = "SELECT RigheIntestazione from tabTestateImportazione where idImportazione= @idTracciato";
                        cmd2.CommandType = System.Data.CommandType.Text;
                        cmd2.Parameters.Add("@idTracciato", SqlDbType.Int);
                        cmd2.Parameters["@idTracciato"].Value = idImportazione;
                        cmd2.Connection = conn;
                        // A RigheIntestazione above zero marks a header line. The column must be
                        // an int, because the unboxing to Int32 throws for NULL or any other type.
                        Int32 intestazione = (Int32)cmd2.ExecuteScalar();

                        if (tipoRiga == "F")
                        {
                            return GetDataTableFromFixedLenghtCsv(pathFile, intestazione, conn, idImportazione);

                        }
                        else
                        {
                            SqlCommand cmd3 = new SqlCommand();
                            cmd3.CommandText = "SELECT SeparatoreCampo from tabTestateImportazione where idImportazione= @idTracciato";
                            cmd3.CommandType = System.Data.CommandType.Text;
                            cmd3.Parameters.Add("@idTracciato", SqlDbType.Int);
                            cmd3.Parameters["@idTracciato"].Value = idImportazione;
                            cmd3.Connection = conn;
                            // Read only for delimited files; the reader gives "TAB" a special
                            // meaning.
                            String separatore = (String)cmd3.ExecuteScalar();

                            return GetDataTableFromDelimitedCsv(pathFile, intestazione, separatore, conn, idImportazione);
                        }
                    case 1:
                        return GetDataTableFromXLS(pathFile);
                    case 2:
                        return GetDataTableFromXML(pathFile);
                    default:
                        return null; ;
                }
            }
            catch (Exception ex)
            {
                // throw without an operand keeps the original stack trace for ImportFile's
                // ex.ToString().
                throw;
            }
        }



    }

}
