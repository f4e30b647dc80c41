/*
 * Reads and writes firm categories through stored procedures on the portal connection. Each
 * category is keyed by a one-character code. The readers fill a DataSet through an adapter and
 * return a table or a single row. The writers, and the existence check, open the connection
 * themselves and close it in a finally block, so it is released even when the command throws. A
 * caller can use FirmCategoryExists before CreateFirmCategory, or before a code change in
 * UpdateFirmCategory, to avoid clashing codes.
 */
using System.Data;
using System.Data.SqlClient;
using ASPNetPortal;
using Contacts.publicentities;


namespace Contacts.datalayer
{
    public class FirmCategoryDataLayer
    {
        /// <summary>
        /// Returns every category, active or not. GetAllActiveFirmCategories below differs only in
        /// the procedure it calls.
        /// </summary>
        public static DataTable GetAllFirmCategories()
        {
            SqlConnection conn = Connections.Portal;
            SqlDataAdapter sda = new SqlDataAdapter("proc_CON_GetFirmCategories", conn);
            sda.SelectCommand.CommandType = CommandType.StoredProcedure;

            DataSet ds = new DataSet();
            sda.Fill(ds);

            return ds.Tables[0];

        }
        public static DataTable GetAllActiveFirmCategories()
        {
            SqlConnection conn = Connections.Portal;
            SqlDataAdapter sda = new SqlDataAdapter("proc_CON_GetAllActiveFirmCategories", conn);
            sda.SelectCommand.CommandType = CommandType.StoredProcedure;

            DataSet ds = new DataSet();
            sda.Fill(ds);

            return ds.Tables[0];
        }
        public static DataRow GetFirmCategoryByCode(string code)
        {
            SqlConnection conn = Connections.Portal;
            SqlDataAdapter sda = new SqlDataAdapter("proc_CON_GetFirmCategoryById", conn);
            sda.SelectCommand.CommandType = CommandType.StoredProcedure;
            // The code parameter holds a single character, so any longer string is cut to its
            // first character before it reaches the procedure.
            sda.SelectCommand.Parameters.Add(new SqlParameter("@Code", SqlDbType.NVarChar, 1)).Value = code;


            DataSet ds = new DataSet();
            sda.Fill(ds);

            DataRow result = null;


            // Returns null when no table or no row comes back, and only the first row when several
            // match. Callers must check for null.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                result = ds.Tables[0].Rows[0];

            return result;


        }

        /// <summary>
        /// oldCode locates the row, and fc.Code is the value written. This lets the code itself
        /// change, for example from 'A' to 'B', in one call. Passing the same code for both updates
        /// the row in place.
        /// </summary>
        public static void UpdateFirmCategory(FirmCategory fc, string oldCode)
        {
            SqlConnection conn = Connections.Portal;
            SqlCommand command = new SqlCommand("proc_CON_UpdateFirmCategory", conn);
            command.CommandType = CommandType.StoredProcedure;


            command.Parameters.Add(new SqlParameter("@Code", SqlDbType.NVarChar, 1)).Value = fc.Code;
            command.Parameters.Add(new SqlParameter("@OldCode", SqlDbType.NVarChar, 1)).Value = oldCode;
            command.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, 200)).Value = fc.Description;
            command.Parameters.Add(new SqlParameter("@Color", SqlDbType.NVarChar, 50)).Value = fc.Color;
            command.Parameters.Add(new SqlParameter("@IsActive", SqlDbType.Bit)).Value = fc.IsActive;
            
            // Open is called before the try block, so a failed open throws without reaching the
            // finally. Once it is open, the finally always closes it.
            conn.Open();
            try
            {
                command.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        }

        public static void CreateFirmCategory(FirmCategory fc)
        {
             SqlConnection conn = Connections.Portal;
             SqlCommand command = new SqlCommand("proc_CON_CreateFirmCategory", conn);
            command.CommandType = CommandType.StoredProcedure;

            command.Parameters.Add(new SqlParameter("@Code", SqlDbType.NVarChar, 1)).Value = fc.Code;
            command.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, 200)).Value = fc.Description;
            command.Parameters.Add(new SqlParameter("@Color", SqlDbType.NVarChar, 50)).Value = fc.Color;
            command.Parameters.Add(new SqlParameter("@IsActive", SqlDbType.Bit)).Value = fc.IsActive;
            conn.Open();

            try
            {
                command.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Returns true when the procedure's scalar parses to a number above zero. A result of 0
        /// gives false, and 2 gives true.
        /// </summary>
        public static bool FirmCategoryExists(string code)
        {
            SqlConnection conn = Connections.Portal;
            SqlCommand command = new SqlCommand("proc_CON_FirmCategoryExists", conn);
            command.CommandType = CommandType.StoredProcedure;

            command.Parameters.Add(new SqlParameter("@Code", SqlDbType.NVarChar, 1)).Value = code;

            conn.Open();
            int res = 0;
            try
            {
                // The scalar is read through its text form. A null scalar, or text that is not an
                // integer, makes this line throw, and the method returns no answer.
                res = int.Parse(command.ExecuteScalar().ToString());
            }
            finally
            {
                conn.Close();
            }

            return res > 0;

        }

        /// <summary>
        /// Deletes by the one-character code. The call gives no sign of whether a row was actually
        /// removed.
        /// </summary>
        public static void DeleteFirmCategory(string code)
        {
            SqlConnection conn = Connections.Portal;
            SqlCommand command = new SqlCommand("proc_CON_DeleteFirmCategory", conn);
            command.CommandType = CommandType.StoredProcedure;

            command.Parameters.Add(new SqlParameter("@Code", SqlDbType.NVarChar, 1)).Value = code;

            conn.Open();

            try
            {
                command.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        
        }
        
    }
}
