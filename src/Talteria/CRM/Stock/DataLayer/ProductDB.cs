/*
 * Reads and writes stock products through stored procedures on the portal connection. Product
 * names are not stored as text on the row. Creating a product stores its name under a new GUID key
 * in the translation store and saves that key as L_Name. Updating rewrites the translation for the
 * current culture's language through that key. GetAllProducts and GetActiveProducts pass the
 * current culture's LCID, and the single-product lookups take the first instance returned.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Talteria.CRM.Core.Localization;
using System.Threading;
using Talteria.CRM.Stock.Entities;
namespace Talteria.CRM.Stock.DataLayer
{
	/// <summary>
	/// Summary description for ProductDB.
	/// </summary>
	public class ProductDB
	{
		public ProductDB()
		{
		}

		public static Product[] GetAllProducts() 
		{
			SqlDataAdapter dbsql=new SqlDataAdapter("proc_STOCK_GetAllProducts", ASPNetPortal.Connections.Portal);
			dbsql.SelectCommand.CommandType=CommandType.StoredProcedure;
			SqlParameter param=new SqlParameter("@LCID", SqlDbType.Int);
			param.Value=Thread.CurrentThread.CurrentCulture.LCID;

			dbsql.SelectCommand.Parameters.Add(param);
			
			DataTable dt=new DataTable();
			dbsql.Fill(dt);

			return Product.InstancesFromTable(dt);
		}

        /// <summary>
        /// Returns all products of a status in LCID
        /// </summary>
        /// <returns>Product[]</returns>
        public static Product[] GetActiveProducts(DBStatus status)
        {
            SqlDataAdapter dbsql = new SqlDataAdapter("proc_STOCK_GetActiveProducts", ASPNetPortal.Connections.Portal);
            dbsql.SelectCommand.CommandType = CommandType.StoredProcedure;
            // status is dereferenced for its id, so a null status throws NullReferenceException
            // before any query runs.
            SqlParameter param = new SqlParameter("@id_stock_ProductStatus", SqlDbType.Int);
            param.Value = status.id;
            dbsql.SelectCommand.Parameters.Add(param);
            
            SqlParameter param1 = new SqlParameter("@LCID", SqlDbType.Int);
            param1.Value = Thread.CurrentThread.CurrentCulture.LCID;
            dbsql.SelectCommand.Parameters.Add(param1);

            DataTable dt = new DataTable();
            dbsql.Fill(dt);
            return Product.InstancesFromTable(dt);
        }
        
		public static void CreateProduct(string Name, string Description, string Code, float Price, int id_Measurement, int id_Status, int id_Hierarchy)
		{
            // A fresh GUID string of 36 characters, which fits the 100-character @L_Name, becomes
            // the translation key. The name is stored for every language before the insert and in
            // a separate operation, so a failing insert leaves that translation behind.
            string key = Convert.ToString(Guid.NewGuid());
            Translator.CreateLocStringForAllLanguages(key, Name);
			SqlConnection conn=ASPNetPortal.Connections.Portal;
			SqlCommand cmd=new SqlCommand("proc_STOCK_CreateProduct", conn);
			cmd.CommandType=CommandType.StoredProcedure;
			
			SqlParameter param=new SqlParameter("@L_Name", SqlDbType.NVarChar, 100);
            param.Value = key;
			cmd.Parameters.Add(param);

			param=new SqlParameter("@Description", SqlDbType.NVarChar, 256);
			param.Value=Description;
			cmd.Parameters.Add(param);

			param=new SqlParameter("@PCode", SqlDbType.NVarChar, 32);
			param.Value=Code;
			cmd.Parameters.Add(param);

			param=new SqlParameter("@Price", SqlDbType.Money);
			param.Value=Price;
			cmd.Parameters.Add(param);

			param=new SqlParameter("@id_MeasurementUnits", SqlDbType.Int);
			param.Value=id_Measurement;
			cmd.Parameters.Add(param);

			param=new SqlParameter("@id_stock_ProductStatus", SqlDbType.Int);
			param.Value=id_Status;
			cmd.Parameters.Add(param);

			param=new SqlParameter("@id_stock_ProductHierarchy", SqlDbType.Int);
			param.Value=id_Hierarchy;
			cmd.Parameters.Add(param);
			
			// The connection is opened only after all parameters are built, and it is closed in
			// finally even when the insert throws.
			conn.Open();
			try
			{
				cmd.ExecuteNonQuery();
			}
			finally
			{
				conn.Close();
			}
		}

		/// <summary>
		/// Name is not sent to the procedure. It only rewrites the translation under key l_Name,
		/// and only for the language of the current culture, by casting the LCID straight to
		/// Languages; other languages keep their earlier text. The translation is written before
		/// the row update and separately from it.
		/// </summary>
		public static void UpdateProduct(int id, string Name, string l_Name, string Description, string Code, float Price, int id_Measurement, int id_Status, int id_Hierarchy)
		{
            Translator.UpdateLocString(l_Name, (Languages) Thread.CurrentThread.CurrentCulture.LCID, Name); 
			SqlConnection conn=ASPNetPortal.Connections.Portal;
			SqlCommand cmd=new SqlCommand("proc_STOCK_UpdateProduct", conn);
			cmd.CommandType=CommandType.StoredProcedure;

			SqlParameter param=new SqlParameter("@id", SqlDbType.Int);
			param.Value=id;
			cmd.Parameters.Add(param);
			
			param=new SqlParameter("@L_Name", SqlDbType.NVarChar, 100);
            param.Value = l_Name;
			cmd.Parameters.Add(param);

			param=new SqlParameter("@Description", SqlDbType.NVarChar, 256);
			param.Value=Description;
			cmd.Parameters.Add(param);

			param=new SqlParameter("@PCode", SqlDbType.NVarChar, 32);
			param.Value=Code;
			cmd.Parameters.Add(param);

			param=new SqlParameter("@Price", SqlDbType.Money);
			param.Value=Price;
			cmd.Parameters.Add(param);

			param=new SqlParameter("@id_MeasurementUnits", SqlDbType.Int);
			param.Value=id_Measurement;
			cmd.Parameters.Add(param);

			param=new SqlParameter("@id_stock_ProductStatus", SqlDbType.Int);
			param.Value=id_Status;
			cmd.Parameters.Add(param);

			param=new SqlParameter("@id_stock_ProductHierarchy", SqlDbType.Int);
			param.Value=id_Hierarchy;
			cmd.Parameters.Add(param);

			conn.Open();
			try
			{
				cmd.ExecuteNonQuery();
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				conn.Close();
			}
		}
		
        public static Product GetProduct(int id)
        {
            // Turns the id into a string; GetProductByID converts it back to an int.
            return GetProductByID(Convert.ToString(id));
        }

		/// <summary>
		/// Convert.ToInt32 throws FormatException for non-numeric text and gives 0 for null.
		/// Indexing [0] throws when the returned array is empty, so a missing id raises an
		/// exception rather than returning null.
		/// </summary>
		public static Product GetProductByID(string id)
		{
			SqlDataAdapter da=new SqlDataAdapter("proc_STOCK_GetProductByID", ASPNetPortal.Connections.Portal);
			da.SelectCommand.CommandType=CommandType.StoredProcedure;
			
			SqlParameter param=new SqlParameter("@id", SqlDbType.Int);
			param.Value=Convert.ToInt32(id);
			da.SelectCommand.Parameters.Add(param);
				
			DataTable dt=new DataTable();
			da.Fill(dt);
			return Product.InstancesFromTable(dt)[0];
		}

        /// <summary>
        /// Overload choice matters here: GetProduct("42") searches by product code, while
        /// GetProduct(42) and GetProductByID("42") search by id.
        /// </summary>
        public static Product GetProduct(string pcode)
        {
            SqlDataAdapter da = new SqlDataAdapter("proc_STOCK_GetProductByPCode", ASPNetPortal.Connections.Portal);
            da.SelectCommand.CommandType = CommandType.StoredProcedure;

            SqlParameter param = new SqlParameter("@PCode", SqlDbType.VarChar);
            param.Value = pcode;
            da.SelectCommand.Parameters.Add(param);

            DataTable dt = new DataTable();
            da.Fill(dt);
            return Product.InstancesFromTable(dt)[0];
        }

		/// <summary>
		/// Matches the same hierarchy value that CreateProduct and UpdateProduct write from
		/// id_Hierarchy; no LCID is passed here.
		/// </summary>
		public static Product[] GetProductByHierarchyParentID(int id_stock_ProductHierarchy)
		{
			SqlDataAdapter da=new SqlDataAdapter("proc_STOCK_GetProductByHierarchyParentID", ASPNetPortal.Connections.Portal);
			da.SelectCommand.CommandType=CommandType.StoredProcedure;
			
			SqlParameter param=new SqlParameter("@id_stock_ProductHierarchy", SqlDbType.Int);
			param.Value=id_stock_ProductHierarchy;
			da.SelectCommand.Parameters.Add(param);
				
			DataTable dt=new DataTable();
			da.Fill(dt);
			return Product.InstancesFromTable(dt);
		}
	}
}
