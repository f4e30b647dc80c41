using System.Data;
using System.Data.SqlClient;

using ASPNetPortal;

namespace Ixleria.Core.Customization.RequireSwitch
{
    /// <summary>
    /// Reads and writes mandatory-field flags through stored procedures on Connections.Portal. The
    /// UF_ variants use their own procedures, keyed by column name instead of field name.
    /// </summary>
    public class DataLayer
    {
        public static DataRow IsRequire(string fieldName)
        {
            // the current connection
            SqlConnection conn = Connections.Portal;

            // create a data adapter
            SqlDataAdapter adapter = new SqlDataAdapter("sp_GetRequireSwitchField", conn);
            // the type of command we are using
            adapter.SelectCommand.CommandType = CommandType.StoredProcedure;

            // provide the parmeters
            adapter.SelectCommand.Parameters.Add(new SqlParameter("@FieldName", SqlDbType.NVarChar, 50)).Value = fieldName;

            // create and fill the data table and return it to the caller
            DataTable dt = new DataTable();
            // SqlDataAdapter.Fill opens a closed connection itself and closes it again afterwards.
            adapter.Fill(dt);

            // Rows[0] throws IndexOutOfRangeException when the procedure returns no row, so every
            // queried name needs a setting row.
            return dt.Rows[0];
        }

        public static DataRow UF_IsRequire(string columnName)
        {
            // the current connection
            SqlConnection conn = Connections.Portal;

            // create a data adapter
            SqlDataAdapter adapter = new SqlDataAdapter("sp_GetUFRequireSwitchField", conn);
            // the type of command we are using
            adapter.SelectCommand.CommandType = CommandType.StoredProcedure;

            // provide the parmeters
            adapter.SelectCommand.Parameters.Add(new SqlParameter("@ColumnName", SqlDbType.NVarChar, 50)).Value = columnName;

            // create and fill the data table and return it to the caller
            DataTable dt = new DataTable();
            adapter.Fill(dt);

            // Same rule as IsRequire: a column name without a setting row throws here.
            return dt.Rows[0];
        }

        public static void SetRequireSwitchField(string fieldName, bool require)
        {
            // the current connection
            SqlConnection conn = Connections.Portal;

            // create a command
            SqlCommand cmd = new SqlCommand("sp_SetRequireSwitchField", conn);
            // the type of command we are using
            cmd.CommandType = CommandType.StoredProcedure;

            // provide the parmeters
            cmd.Parameters.Add(new SqlParameter("@FieldName", SqlDbType.NVarChar, 50)).Value = fieldName;
            cmd.Parameters.Add(new SqlParameter("@Require", SqlDbType.Bit)).Value = require;

            // open the connection
            conn.Open();

            // The finally closes the connection even when the procedure fails.
            try
            {
                // execute the command
                cmd.ExecuteNonQuery();
            }
            finally
            {
                // close the connection
                conn.Close();
            }
        }

        public static void UF_SetRequireSwitchField(string columnName, bool require)
        {
            // the current connection
            SqlConnection conn = Connections.Portal;

            // create a command
            SqlCommand cmd = new SqlCommand("sp_SetUFRequireSwitchField", conn);
            // the type of command we are using
            cmd.CommandType = CommandType.StoredProcedure;

            // provide the parmeters
            cmd.Parameters.Add(new SqlParameter("@ColumnName", SqlDbType.NVarChar, 50)).Value = columnName;
            cmd.Parameters.Add(new SqlParameter("@Require", SqlDbType.Bit)).Value = require;

            // open the connection
            conn.Open();

            try
            {
                // execute the command
                cmd.ExecuteNonQuery();
            }
            finally
            {
                // close the connection
                conn.Close();
            }
        }
    }
}
