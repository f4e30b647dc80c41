/*
 * Runs stored procedures and raw SQL text against the portal database and returns the first result
 * table. LaunchProcedure turns a list of .NET values into literal SQL arguments after the
 * procedure name and hands that text to GetData. The two-argument overload of
 * GetConnectionAndAdapterForStoredProcedure leaves the command type as Text, so the procedure name
 * followed by literals runs as a batch. The remaining helpers pair a new SqlConnection with a
 * command or adapter. They take either an explicit connection string or
 * Connections.ConnectionString.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using ASPNetPortal;
using TALTERIA.CRM.Core;
using Talteria.CRM.Core.Entities;


namespace Talteria.CRM.Core.DataLayer
{
    public class FastSQL
    {
        /// <summary>
        /// Builds text of the form "name v1, v2, …" from Values in enumeration order. Example: {5,
        /// "O'Neil", null, true} gives "name 5, 'O''Neil', NULL, 1".
        /// </summary>
        public static DataTable LaunchProcedure(string ProcedureName, ICollection Values)
        {
            string Query = ProcedureName;

            foreach (object o in Values)
            {
                //  nulove objekty
                if (o == null)
                {
                    Query += " NULL,";
                    continue;
                }

                // The switch matches the exact full type name. Enums, decimals, doubles, unsigned
                // integers and every other type fall to the default and throw.
                switch (o.GetType().FullName)
                {


                    case "System.String":
                        //  escapovani retezcu pro dotaz
                        Query += " '" +
                                 ((string)o).Replace("'", "''") + "',";
                        break;
                    case "System.DBNull":
                        Query += " NULL,";
                        break;
                    // DateTime is formatted without fractional seconds, so 10:15:30.750 is sent as
                    // 10:15:30.
                    case "System.DateTime":
                        Query += " '" +
                                 ((DateTime)o).ToString("yyyy-MM-dd HH:mm:ss") + "',";
                        break;
                    // All three integer sizes are widened to Int64 and written without quotes.
                    case "System.Int16":
                    case "System.Int32":
                    case "System.Int64":
                        Query += " " +
                                 Convert.ToInt64(o).ToString() + ",";
                        break;
                    case "System.Boolean":
                        Query += ((bool)o ? " 1," : " 0,");
                        break;
                    // The error message carries the query built so far, which shows the values
                    // that came before the unsupported one.
                    default:
                        throw new Exception("Typ " + o.GetType().FullName + " neni definovat ve FastSQL. QUERY: " + Query);

                }
            }

            // Drops the trailing comma left by the last value.
            if (Values.Count > 0)
                Query = Query.Substring(0, Query.Length - 1);

            // Any failure in GetData is rethrown as a new exception whose message is just the
            // built query text.
            try
            {
                return FastSQL.GetData(Query);

            }
            catch
            {
                throw new Exception(Query);
            }
        }

        /// <summary>
        /// Returns the first result table, or null when the batch yields no result set. Fill opens
        /// and closes the connection itself.
        /// </summary>
        public static DataTable GetData(string ProcedureName)
        {
            SqlConnection connection;
            SqlDataAdapter adapter;
            GetConnectionAndAdapterForStoredProcedure(ProcedureName, out connection, out adapter);
            DataTable dataTable = null;
            DataSet ds = new DataSet();
            adapter.Fill(ds);
            if (ds.Tables.Count > 0)
                dataTable = ds.Tables[0];
            return dataTable;
        }

        /// <summary>
        /// Same as GetData, but the text is run with CommandType.Text, so it can be any SQL batch.
        /// </summary>
        public static DataTable GetDataFromCommand(string SQLCommand)
        {
            SqlConnection connection;
            SqlDataAdapter adapter;
            GetConnectionAndAdapterForSQLCommand(SQLCommand, out connection, out adapter);
            DataTable dataTable = null;
            DataSet ds = new DataSet();
            adapter.Fill(ds);
            if (ds.Tables.Count > 0)
                dataTable = ds.Tables[0];
            return dataTable;
        }

        /// <summary>
        /// Create connection and command for stored procedure call
        /// </summary>
        /// <param name="storedProcedureName">Stored procedure name</param>
        /// <param name="connectionString">Connection string</param>
        /// <param name="connection">Output SQL connection</param>
        /// <param name="command">Output SQL command</param>
        public static void GetConnectionAndCommandForStoredProcedure(string storedProcedureName, string connectionString, out SqlConnection connection, out SqlCommand command)
        {
            connection = new SqlConnection(connectionString);
            command = new SqlCommand(storedProcedureName, connection);
            command.CommandType = CommandType.StoredProcedure;
        }

        /// <summary>
        /// Unlike the overload below, this one keeps the adapter's default CommandType.Text. That
        /// is why LaunchProcedure's name-plus-literals text runs as a batch whose first statement
        /// calls the procedure.
        /// </summary>
        public static void GetConnectionAndAdapterForStoredProcedure(string storedProcedureName, out SqlConnection connection, out SqlDataAdapter adapter)
        {
            connection = new SqlConnection(Connections.ConnectionString);
            adapter = new SqlDataAdapter(storedProcedureName, connection);
        }

        /// <summary>
        /// Sets StoredProcedure, so the text must be a bare procedure name, with any arguments
        /// added as parameters.
        /// </summary>
        public static void GetConnectionAndAdapterForStoredProcedure(string storedProcedureName, string connectionString, out SqlConnection connection, out SqlDataAdapter adapter)
        {
            connection = new SqlConnection(connectionString);
            adapter = new SqlDataAdapter(storedProcedureName, connection);
            adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
        }

        /// <summary>
        /// Create connection and command for SQL command
        /// </summary>
        /// <param name="SQLCommand">Query</param>
        /// <param name="connectionString">Connection string</param>
        /// <param name="connection">Output SQL connection</param>
        /// <param name="command">Output SQL command</param>
        public static void GetConnectionAndCommandForSQLCommand(string SQLCommand, string connectionString, out SqlConnection connection, out SqlCommand command)
        {
            connection = new SqlConnection(connectionString);
            command = new SqlCommand(SQLCommand, connection);
            command.CommandType = CommandType.Text;
        }

        /// <summary>
        /// Create connection and data adapter for SQL command
        /// </summary>
        /// <param name="SQLCommand">Query</param>
        /// <param name="connectionString">Connection string</param>
        /// <param name="connection">Output SQL connection</param>
        /// <param name="adapter">Output SQL data adapter</param>
        public static void GetConnectionAndAdapterForSQLCommand(string SQLCommand, string connectionString, out SqlConnection connection, out SqlDataAdapter adapter)
        {
            connection = new SqlConnection(connectionString);
            adapter = new SqlDataAdapter(SQLCommand, connection);
            adapter.SelectCommand.CommandType = CommandType.Text;
        }

        /// <summary>
        /// Each call creates a new SqlConnection from Connections.ConnectionString. Nothing is
        /// shared between calls.
        /// </summary>
        public static void GetConnectionAndAdapterForSQLCommand(string SQLCommand, out SqlConnection connection, out SqlDataAdapter adapter)
        {
            connection = new SqlConnection(Connections.ConnectionString);
            adapter = new SqlDataAdapter(SQLCommand, connection);
            adapter.SelectCommand.CommandType = CommandType.Text;
        }


    }
}
