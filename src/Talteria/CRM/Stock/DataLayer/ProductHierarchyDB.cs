/*
 * Manages product categories through stored procedures on the portal connection, keeping each
 * category's display name in the translation store under the key held in L_CategoryName. Creating
 * makes a new key and stores the name only for the current culture's language. Updating rewrites
 * that language's text. Deleting removes the row first and then the key's translations.
 * Translation calls and row commands are separate operations, not one transaction.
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
	/// Summary description for ProductHierarchyDB.
	/// </summary>
	public class ProductHierarchyDB
	{
		public static ProductHierarchy[] GetAllProductHierarchy() 
		{
			SqlDataAdapter dbsql=new SqlDataAdapter("proc_STOCK_GetAllProductHierarchy", ASPNetPortal.Connections.Portal);
			dbsql.SelectCommand.CommandType=CommandType.StoredProcedure;
			
			DataTable dt=new DataTable();
			dbsql.Fill(dt);
			return ProductHierarchy.InstancesFromTable(dt);
		}

        public static ProductHierarchy GetProductHierarchyById(int id)
        {
            SqlDataAdapter dbsql = new SqlDataAdapter("proc_STOCK_GetProductHierarchyById", ASPNetPortal.Connections.Portal);
            dbsql.SelectCommand.CommandType = CommandType.StoredProcedure;

            SqlParameter param = new SqlParameter("@id", SqlDbType.Int);
            param.Value = id;
            dbsql.SelectCommand.Parameters.Add(param);

            DataTable dt = new DataTable();
            dbsql.Fill(dt);
            // The constructor gets null as its second argument; an unknown id makes Rows[0] throw.
            return new ProductHierarchy(dt.Rows[0], null);
        }


		public static void UpdateProductHierarchy(ProductHierarchy productHierarchy)
		{
            // Only the current culture's language is rewritten, and before the row update. The key
            // in L_CategoryName is sent back unchanged along with the parent id and the active
            // flag.
            Translator.UpdateLocString(productHierarchy.L_CategoryName, (Languages)Thread.CurrentThread.CurrentCulture.LCID, productHierarchy.CategoryName);
			SqlConnection conn=ASPNetPortal.Connections.Portal;
			conn.Open();
			SqlCommand cmd=new SqlCommand("proc_STOCK_UpdateProductHierarchy", conn);
			cmd.CommandType=CommandType.StoredProcedure;

			SqlParameter param=new SqlParameter("@id", SqlDbType.Int);
			param.Value=productHierarchy.Id;
			cmd.Parameters.Add(param);
			
			param=new SqlParameter("@L_CategoryName", SqlDbType.VarChar, 100);
			param.Value=productHierarchy.L_CategoryName;
			cmd.Parameters.Add(param);

			param=new SqlParameter("@id_ParentCategory", SqlDbType.Int);
			param.Value=productHierarchy.Id_ParentCategory;
			cmd.Parameters.Add(param);

			param=new SqlParameter("@IsActive", SqlDbType.Bit);
			param.Value=productHierarchy.IsActive;
			cmd.Parameters.Add(param);

			try
			{
				cmd.ExecuteNonQuery();
			}
			finally
			{
				conn.Close();
			}
		}

        public static ProductHierarchy CreateProductHierarchy(string categoryName, int id_ParentCategory)
        {
            //translate categoryName
            string key = Convert.ToString(Guid.NewGuid());
            // Unlike CreateProduct, this stores the name only for the current culture's language
            // under the new key.
            Translator.CreateLocString(key, (Languages)Thread.CurrentThread.CurrentCulture.LCID, categoryName);

            SqlConnection conn = ASPNetPortal.Connections.Portal;
            conn.Open();
            SqlDataAdapter dbsql = new SqlDataAdapter("proc_STOCK_CreateProductHierarchy", conn);
            dbsql.SelectCommand.CommandType = CommandType.StoredProcedure;

            //L_CategoryName
            SqlParameter param = new SqlParameter("@L_CategoryName", SqlDbType.VarChar,100);
            param.Value = key;
            dbsql.SelectCommand.Parameters.Add(param);
            //id_ParentCategory
            SqlParameter param1 = new SqlParameter("@id_ParentCategory", SqlDbType.Int);
            param1.Value = id_ParentCategory;
            dbsql.SelectCommand.Parameters.Add(param1);
            //IsActive
            SqlParameter param2 = new SqlParameter("@IsActive", SqlDbType.Bit);
            // New categories always start active.
            param2.Value = true;
            dbsql.SelectCommand.Parameters.Add(param2);

            try
            {
                DataTable dt = new DataTable();
                // Fill leaves an already-open connection open, so finally must close it. The first
                // returned row is taken as the new category.
                dbsql.Fill(dt);
                return new ProductHierarchy(dt.Rows[0], null);
            }
            finally
            {
                conn.Close();
            }

        }

		public static void DeleteProductHierarchy(ProductHierarchy productHierarchy)
		{
			SqlConnection conn=ASPNetPortal.Connections.Portal;
			conn.Open();
			SqlCommand cmd=new SqlCommand("proc_STOCK_DeleteProductHierarchy", conn);
			cmd.CommandType=CommandType.StoredProcedure;

			SqlParameter param=new SqlParameter("@id", SqlDbType.Int);
			param.Value=productHierarchy.Id;
			cmd.Parameters.Add(param);

			try
			{
				cmd.ExecuteNonQuery();
			}
			finally
			{
				conn.Close();
			}
            // Reached only if the delete succeeded, since an exception skips past it; the
            // translations are removed after the row and after the connection is closed.
            Translator.DeleteLocString(productHierarchy.L_CategoryName);
        }
	}
}
