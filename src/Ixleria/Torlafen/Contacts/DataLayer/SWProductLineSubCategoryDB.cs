/*
 * Reads and writes product-line subcategories through stored procedures, each method taking its
 * connection from ASPNetPortal.Connections.Portal. Reads fill a DataSet through a SqlDataAdapter
 * and hand back the first table or its first row. Writes and the existence check open the
 * connection themselves and close it in a finally block, so the connection is closed again even
 * when the procedure fails. Every subcategory code is bound as an NVarChar of length 3.
 */
using System.Data;
using System.Data.SqlClient;
using Talteria.CRM.Core.DataLayer;
using Ixleria.Torlafen.Contacts.DataLayer;
using Ixleria.Torlafen.Contacts.PublicEntities;
using Ixleria.Torlafen.Contacts.Support;


namespace Ixleria.Torlafen.Contacts.DataLayer
{
    /// <summary>
    /// Every member is static, so callers use the class without creating an instance.
    /// </summary>
    public class SWProductLineSubCategoryDB : Ixleria.Invoicing.DataLayer.DataLayerService
    {

        public static System.Data.DataTable GetAllActiveSubCategoriesByProductLine(int idProductLine)
        {
            SqlConnection conn = ASPNetPortal.Connections.Portal;

            // Fill opens a closed connection itself and closes it afterwards, which is why this
            // method never calls Open or Close.
            SqlDataAdapter adapter = new SqlDataAdapter("proc_SW_GetSubCategoriesByProductLine", conn);
            adapter.SelectCommand.CommandType = CommandType.StoredProcedure;

            adapter.SelectCommand.Parameters.Add("@idProductLine", SqlDbType.Int).Value = idProductLine;

            DataSet ds = new DataSet();
            adapter.Fill(ds);
            // Only the first result set is returned; if no subcategory matches, the table has no
            // rows.
            return ds.Tables[0];
        }

        public static System.Data.DataTable GetAllCategories(NullableBool isActive)
        {
            SqlConnection conn = ASPNetPortal.Connections.Portal;

            SqlDataAdapter adapter = new SqlDataAdapter("proc_SW_GetSubCategories", conn);
            adapter.SelectCommand.CommandType = CommandType.StoredProcedure;

            // When isActive carries no value, @IsActive is left out entirely rather than sent as
            // DBNull, so the procedure gets no filter value for it.
            if (!isActive.IsNull)
                adapter.SelectCommand.Parameters.Add("@IsActive", SqlDbType.Bit).Value = isActive._Bool;

            DataSet ds = new DataSet();
            adapter.Fill(ds);
            return ds.Tables[0];
        }

        public static DataRow GetCategoryByCode(string code)
        {
            SqlConnection conn = ASPNetPortal.Connections.Portal;

            SqlDataAdapter adapter = new SqlDataAdapter("proc_SW_GetSubCategoryByCode", conn);
            adapter.SelectCommand.CommandType = CommandType.StoredProcedure;

            adapter.SelectCommand.Parameters.Add(new SqlParameter("@Code", SqlDbType.NVarChar, 3)).Value = code;

            DataSet ds = new DataSet();
            adapter.Fill(ds);

            DataRow cat = null;
            // Both checks are needed: a procedure that returns no result set gives Tables.Count 0,
            // and an unmatched code gives an empty table; in either case the method returns null.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                cat = ds.Tables[0].Rows[0];

            return cat;
        }

        public static void SaveCategory(SWProductLineSubCategory fc, string oldCode)
        {
            SqlConnection conn = ASPNetPortal.Connections.Portal;
            SqlCommand com = new SqlCommand("proc_SW_SaveSubCategory", conn);

            com.CommandType = CommandType.StoredProcedure;

            com.Parameters.Add(new SqlParameter("@Code", SqlDbType.NVarChar, 3)).Value = fc.Code;
            // The previous code is sent alongside fc.Code, because the entity itself carries only
            // the new code.
            com.Parameters.Add(new SqlParameter("@OldCode", SqlDbType.NVarChar, 3)).Value = oldCode;
            com.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, 200)).Value = fc.Description;
            com.Parameters.Add(new SqlParameter("@Color", SqlDbType.NVarChar, 50)).Value = fc.Color;
            com.Parameters.Add(new SqlParameter("@IsActive", SqlDbType.Bit)).Value = fc.IsActive;
            com.Parameters.Add(new SqlParameter("@id_ProductLine", SqlDbType.Int)).Value = fc.ProductLine_Id;

            // Open is called before the try block, so if opening fails there is nothing for the
            // finally block to close.
            conn.Open();

            try
            {
                com.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        }

        public static bool CategoryExists(string code)
        {
            SqlConnection conn = ASPNetPortal.Connections.Portal;
            SqlCommand com = new SqlCommand("proc_SW_SubCategoryExists", conn);

            com.CommandType = CommandType.StoredProcedure;
            com.Parameters.Add(new SqlParameter("@Code", SqlDbType.NVarChar, 3)).Value = code;
            conn.Open();
            int count = 0;
            try
            {
                // ExecuteScalar returns the first column of the first row, which is turned into
                // text and parsed; a null result throws a NullReferenceException, and DBNull gives
                // an empty string that int.Parse rejects.
                count = int.Parse(com.ExecuteScalar().ToString());
            }
            finally
            {
                conn.Close();
            }
            // Any positive count counts as existing, so a count of 2 returns true just as 1 does.
            return count > 0;
        }

        public static void DeleteCategory(string code)
        {
            SqlConnection conn = ASPNetPortal.Connections.Portal;
            SqlCommand com = new SqlCommand("proc_SW_DeleteSubCategory", conn);

            com.CommandType = CommandType.StoredProcedure;

            com.Parameters.Add(new SqlParameter("@Code", SqlDbType.NVarChar, 3)).Value = code;

            conn.Open();

            try
            {
                com.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        }

    }
}
