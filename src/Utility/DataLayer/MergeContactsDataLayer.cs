/*
 * Looks up duplicate contacts and merges them in the database, and writes the process log and the
 * CSV report for the merge tool. Each lookup picks a stored procedure, or runs SQL text from the
 * caller, fills a new DataTable and returns its rows. If the query fails, it prints the error and
 * returns null, which callers treat as no duplicates. MergeDuplicateContacts runs the merge
 * procedure for one source/target pair and returns "ok" or the error message. The file helpers
 * append UTF-16 lines to a log, or to a CSV whose header is written only when the file is created,
 * and GetSqlStringFromFile loads a SQL script for the query methods.
 */
using System;

using System.IO;

using System.Text;

using System.Data;

using System.Data.SqlClient;


namespace Utility.DataLayer
{

    public class MergeContactsDataLayer
    {

        public MergeContactsDataLayer()
        { }

        #region ICO CS spolecnosti
        /// <summary>
        /// Takes no variant argument: one procedure is always used. Fill opens and closes the
        /// connection itself.
        /// </summary>
        public static DataRowCollection GetListDuplicateContactsByIcoCS()
        {
            SqlConnection objSqlConnection = new SqlConnection(Utility.Services.CommonServices.ConnectionString);


            SqlDataAdapter objSqlDataAdapter = new SqlDataAdapter("proc_CON_SearchDuplicityByICOautoCS", objSqlConnection);


            objSqlDataAdapter.SelectCommand.CommandType = CommandType.StoredProcedure;


            DataTable objDataTable = new DataTable();



            // Any failure, including a connection error, is printed to the console and turned into
            // a null result instead of an exception.
            try
            {
                objSqlDataAdapter.Fill(objDataTable);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Nastala chyba při vykonávání uložené procedury proc_CON_SearchDuplicityByICO, " + ex.Message);
                return null;
            }

            return objDataTable.Rows;

        }
        #endregion
        #region ICO
        /// <summary>
        /// parameter selects the variant: "a" picks the oldest procedure, "b" the newest, and
        /// anything else, null included, keeps the default procedure. For example, "/p2:b" on the
        /// command line arrives here as "b".
        /// </summary>
        public static DataRowCollection GetListDuplicateContactsByIco(string parameter)
        {
            string storeProc = "proc_CON_SearchDuplicityByICOauto";

            switch (parameter)
            {
                case "a": storeProc = "proc_CON_SearchDuplicityByICOoldest"; break;
                case "b": storeProc = "proc_CON_SearchDuplicityByICOnewest"; break;
            }


            SqlConnection objSqlConnection = new SqlConnection(Utility.Services.CommonServices.ConnectionString);


            SqlDataAdapter objSqlDataAdapter = new SqlDataAdapter(storeProc, objSqlConnection);


            objSqlDataAdapter.SelectCommand.CommandType = CommandType.StoredProcedure;


            DataTable objDataTable = new DataTable();



            try
            {
                objSqlDataAdapter.Fill(objDataTable);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Nastala chyba při vykonávání uložené procedury proc_CON_SearchDuplicityByICO, " + ex.Message);
                return null;
            }

            return objDataTable.Rows;

        }

        #endregion


        #region ICO a BN
        /// <summary>
        /// Uses the same variant rule as GetListDuplicateContactsByIco, applied to the procedures
        /// that match on both ICO and BN.
        /// </summary>
        public static DataRowCollection GetListDuplicateContactsByIcoBN(string parameter)
        {
            string storeProc = "proc_CON_SearchDuplicityByICOBN";

            switch (parameter)
            {
                case "a": storeProc = "proc_CON_SearchDuplicityByICOBNoldest"; break;
                case "b": storeProc = "proc_CON_SearchDuplicityByICOBNnewest"; break;
            }


            SqlConnection objSqlConnection = new SqlConnection(Utility.Services.CommonServices.ConnectionString);


            SqlDataAdapter objSqlDataAdapter = new SqlDataAdapter(storeProc, objSqlConnection);


            objSqlDataAdapter.SelectCommand.CommandType = CommandType.StoredProcedure;


            DataTable objDataTable = new DataTable();



            try
            {
                objSqlDataAdapter.Fill(objDataTable);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Nastala chyba při vykonávání uložené procedury proc_CON_SearchDuplicityByICO, " + ex.Message);
                return null;
            }

            return objDataTable.Rows;

        }

        #endregion


        #region File - manualMode
        /// <summary>
        /// Runs sqlQuery as plain text, so the columns are whatever the script selects.
        /// MergeContacts reads the first two columns of each row as the source and target Guids.
        /// </summary>
        public static DataRowCollection GetListDuplicateContactsByFile(string sqlQuery)
        {

            SqlConnection objSqlConnection = new SqlConnection(Utility.Services.CommonServices.ConnectionString);


            SqlDataAdapter objSqlDataAdapter = new SqlDataAdapter(sqlQuery, objSqlConnection);


            objSqlDataAdapter.SelectCommand.CommandType = CommandType.Text;


            DataTable objDataTable = new DataTable();



            try
            {
                objSqlDataAdapter.Fill(objDataTable);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Nastala chyba při vykonávání SQL dotazu, který byl zadán v souboru, " + ex.Message);
                return null;
            }

            return objDataTable.Rows;

        }

        /// <summary>
        /// Runs the script as one batch and returns no rows. Open is outside the try, so a failure
        /// to connect reaches the caller. Errors raised while executing are only printed, and the
        /// connection is closed in both cases.
        /// </summary>
        public static void CreateProceduresByQuery(string sqlQuery)
        {
            SqlConnection objSqlConnection = new SqlConnection(Utility.Services.CommonServices.ConnectionString);
            SqlCommand cmd = new SqlCommand(sqlQuery, objSqlConnection);
            cmd.CommandType = CommandType.Text;
            objSqlConnection.Open();
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                
                Console.WriteLine("Nastala chyba při vykonávání SQL dotazu, který byl zadán v souboru, " + ex.Message);
            }
            finally
            {
                objSqlConnection.Close();
            }
        }
        #endregion
        #region BN

        public static DataRowCollection GetListDuplicateContactsByBN(string parameter)
        {
            string storeProc = "proc_CON_SearchDuplicityByBNauto";

            switch (parameter)
            {
                case "a":
                    storeProc = "proc_CON_SearchDuplicityByBNauto";
                    break;
                case "b":
                    storeProc = "proc_CON_SearchDuplicityByBNauto";
                    break;
            }


            SqlConnection objSqlConnection = new SqlConnection(Utility.Services.CommonServices.ConnectionString);


            SqlDataAdapter objSqlDataAdapter = new SqlDataAdapter(storeProc, objSqlConnection);


            objSqlDataAdapter.SelectCommand.CommandType = CommandType.StoredProcedure;


            DataTable objDataTable = new DataTable();



            try
            {
                objSqlDataAdapter.Fill(objDataTable);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Nastala chyba při vykonávání uložené procedury proc_CON_SearchDuplicityByBN, " + ex.Message);
                return null;
            }

            return objDataTable.Rows;

        }

        #endregion


        #region BN+ICO+Jmeno+Adresa

        /// <summary>
        /// Merges the source contact into the target; "ok" is returned on success, otherwise the
        /// error message is printed and returned.
        /// </summary>
        public static string MergeDuplicateContacts(Guid idSourceContact, Guid idTargetContact)
        {

            SqlConnection objSqlConnection = new SqlConnection(Utility.Services.CommonServices.ConnectionString);

            SqlCommand objSqlCommand = new SqlCommand("proc_CON_MergeContacts",objSqlConnection);
            objSqlCommand.CommandType = CommandType.StoredProcedure;

            objSqlCommand.Parameters.Add(new SqlParameter("@idSourceContact", SqlDbType.UniqueIdentifier)).Value = idSourceContact;

            objSqlCommand.Parameters.Add(new SqlParameter("@idTargetContact", SqlDbType.UniqueIdentifier)).Value = idTargetContact;

            // Open sits before the try, so a connection failure throws to the caller instead of
            // coming back as a returned message.
            objSqlConnection.Open();

            try
            {
                objSqlCommand.ExecuteNonQuery();
            }

            catch (Exception ex)
            {
                Console.WriteLine("Nastala chyba při vykonávání uložené procedury proc_CON_MergeContacts, " + ex.Message);
                return ex.Message;
            }

            finally
            {
                objSqlConnection.Close();
            }


            // Reached only when ExecuteNonQuery succeeded. Otherwise the catch has already
            // returned the message, after the finally has closed the connection.
            return "ok";
        }
        #endregion
        #region Zapis

        /// <summary>
        /// Appends LineToWrite to a UTF-16 file and writes FileHead first only when the file does
        /// not exist yet, so a report built over many calls gets its header once, on the first
        /// call.
        /// </summary>
        public static void WriteToLog(string FileName, string LineToWrite, string FileHead)
        {
            try
            {
                // The header writer is closed before the second writer reopens the file in append
                // mode, so the two never hold the file at the same time.
                if (!File.Exists(FileName))
                {
                    StreamWriter Writer =
                            new StreamWriter(FileName,
                                                true,
                                                System.Text.Encoding.Unicode, 512);

                    Writer.WriteLine(FileHead);
                    Writer.Flush();
                    Writer.Close();

                }

                StreamWriter SW = new StreamWriter(FileName,
                                                    true,
                                                    System.Text.Encoding.Unicode, 512);

                SW.WriteLine(LineToWrite);
                SW.Flush();
                SW.Close();
            }
            catch (Exception ex)
            {
                // Write errors are printed and not rethrown, so a row that could not be written
                // does not stop the caller's merge loop.
                Console.WriteLine("Při zápisu do CSV souboru nastala chyba, " + ex.Message);
            }
        }

        /// <summary>
        /// Appends one line and creates the file if needed. It uses the same UTF-16 encoding and
        /// error handling as WriteToLog, but writes no header.
        /// </summary>
        public static void WriteToProcessLog(string FileName, string LineToWrite)
        {
            try
            {

                StreamWriter SW = new StreamWriter(FileName,
                                                    true,
                                                    System.Text.Encoding.Unicode, 512);
                SW.WriteLine(LineToWrite);
                SW.Flush();
                SW.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Při zápisu do LOG souboru nastala chyba, " + ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// Joins all lines with line breaks, so a "--" comment ends at its own line;
        /// returns null for an empty or unreadable file.
        /// </summary>
        public static string GetSqlStringFromFile(string FileName)
        {
            string fileRow = null;

            try
            {

                // The using disposes the reader even when a read fails. The catch then prints the
                // error, and any text already read is still returned.
                using (StreamReader sr = new StreamReader(FileName))
                {

                    // Read the stream to a string.
                    while (sr.Peek() >= 0)
                        fileRow += sr.ReadLine() + Environment.NewLine;

                }

            }
            catch (Exception e)
            {
                Console.WriteLine("Při otevírání souboru s SQL dotazem nastala chyba, " + e.Message);
            }

            return fileRow;
        }
    }
}
