using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace Talteria.CRM.Core.DataLayer
{
    /// <summary>
    /// Common services used by data layer
    /// </summary>
	public class DataLayerService
	{
        /// <summary>
        /// Executes SQL statement and returns value from specified column
        /// </summary>
        public static int ExecuteSQL(CommandType commandType, string commandText, SqlParameter[] parameters, string resultColumn)
        {
            SqlConnection connection = ASPNetPortal.Connections.Portal;
            SqlDataAdapter adapter = new SqlDataAdapter(commandText, connection);
            adapter.SelectCommand.CommandType = commandType;
            if (parameters != null)
            {
                // The passed parameter objects are attached to this command and cannot be added to
                // another command while still attached here.
                foreach (SqlParameter param in parameters)
                    adapter.SelectCommand.Parameters.Add(param);
            }
            DataSet dataset = new DataSet();
            adapter.Fill(dataset);
            DataRow row = null;
            if (dataset.Tables.Count > 0 && dataset.Tables[0].Rows.Count > 0)
                row = dataset.Tables[0].Rows[0];
            int result = -1;
            if (row != null)
                result = int.Parse(row[resultColumn].ToString()); 
            return result;
        }

        #region GetConnectionAndAdapterForStoredProcedure

        /// <summary>
        /// Create connection and command for stored procedure call
        /// </summary>
        /// <param name="storedProcedureName">Stored procedure name</param>
        /// <param name="connection">Output SQL connection</param>
        /// <param name="command">Output SQL command</param>
        public static void GetConnectionAndCommandForStoredProcedure(string storedProcedureName, out SqlConnection connection, out SqlCommand command)
        {
            connection = ASPNetPortal.Connections.Portal;
            command = new SqlCommand(storedProcedureName, connection);
            command.CommandType = CommandType.StoredProcedure;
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
        /// Create connection and data adapter for stored procedure call
        /// </summary>
        /// <param name="storedProcedureName">Stored procedure name</param>
        /// <param name="connection">Output SQL connection</param>
        /// <param name="adapter">Output SQL data adapter</param>
        public static void GetConnectionAndAdapterForStoredProcedure(string storedProcedureName, out SqlConnection connection, out SqlDataAdapter adapter)
        {
            connection = ASPNetPortal.Connections.Portal;
            adapter = new SqlDataAdapter(storedProcedureName, connection);
            adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
        }

        /// <summary>
        /// Create connection and data adapter for stored procedure call
        /// </summary>
        /// <param name="storedProcedureName">Stored procedure name</param>
        /// <param name="connectionString">Connection string</param>
        /// <param name="connection">Output SQL connection</param>
        /// <param name="adapter">Output SQL data adapter</param>
        public static void GetConnectionAndAdapterForStoredProcedure(string storedProcedureName, string connectionString, out SqlConnection connection, out SqlDataAdapter adapter)
        {
            connection = new SqlConnection(connectionString);
            adapter = new SqlDataAdapter(storedProcedureName, connection);
            adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
        }
           #endregion

        #region GetConnectionAndCommandForSQLCommand

        /// <summary>
        /// Create connection and command for SQL command
        /// </summary>
        /// <param name="SQLCommand">Query</param>
        /// <param name="connection">Output SQL connection</param>
        /// <param name="command">Output SQL command</param>
        public static void GetConnectionAndCommandForSQLCommand(string SQLCommand, out SqlConnection connection, out SqlCommand command)
        {
            connection = ASPNetPortal.Connections.Portal;

            command = new SqlCommand(SQLCommand, connection);
            command.CommandType = CommandType.Text;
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
        /// <param name="connection">Output SQL connection</param>
        /// <param name="adapter">Output SQL data adapter</param>
        public static void GetConnectionAndAdapterForSQLCommand(string SQLCommand, out SqlConnection connection, out SqlDataAdapter adapter)
        {
            connection = ASPNetPortal.Connections.Portal;
            adapter = new SqlDataAdapter(SQLCommand, connection);
            adapter.SelectCommand.CommandType = CommandType.Text;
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
        #endregion
    }

    /// <summary>
    /// Wraps a database error so that the message and stack trace shown are those of the inner
    /// exception.
    /// </summary>
    public class DataLayerException : SystemException
    {
        public DataLayerException(Exception innerException) :
            base("Error in communication with database : ", innerException)
        {
        }

        /// <summary>
        /// Reports where the original error was raised rather than where it was wrapped.
        /// </summary>
        public override string StackTrace
        {
            get
            {
                if (InnerException != null)
                    return InnerException.StackTrace;
                else
                    return base.StackTrace;
            }
        }

        public override string Message
        {
            get
            {
                if (InnerException != null)
                    return base.Message + " '" + InnerException.Message + "'";
                else
                    return base.Message;
            }
        }
    }
}

namespace Ixleria.Invoicing.DataLayer
{
    /// <summary>
    /// The common data layer services under the name that the invoicing, contacts and documents
    /// data layers use (kept beside its base, so both come into the build together).
    /// </summary>
    public class DataLayerService : Talteria.CRM.Core.DataLayer.DataLayerService
    {
    }
}
