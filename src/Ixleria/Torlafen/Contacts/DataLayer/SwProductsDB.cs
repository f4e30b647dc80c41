/*
 * Stores and loads software product records, and the links between products and contacts, through
 * proc_SW_* stored procedures. Connections, commands and adapters come from the DataLayerService
 * helpers. AddProduct and UpdateProduct bind the same set of fields, and UpdateProduct adds the
 * product id first; nullable fields are left out when they hold no value. Every write opens the
 * connection itself, wraps any failure in a plain Exception that keeps the original as
 * InnerException, and closes the connection in finally. GetProduct and GetContactForProduct fill a
 * DataSet and turn each row of the first table into an object.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Ixleria.Torlafen.Contacts.Support ; 
using Ixleria.Torlafen.Contacts.PublicEntities ;
using Ixleria.Torlafen.Activities.Shared ; 
using NullableDateTime = Ixleria.Torlafen.Contacts.Support.NullableDateTime;
using NullableGuid = Ixleria.Torlafen.Contacts.Support.NullableGuid;
using NullableInt = Ixleria.Torlafen.Contacts.Support.NullableInt;
using Ixleria.Invoicing.DataLayer;


namespace Ixleria.Torlafen.Contacts.DataLayer
{
	public class SwProductsDB : DataLayerService
	{
		public static int AddProduct(SwProduct product)
		{
		
			SqlConnection conn;
			SqlCommand cmd;
			// The helper hands back both the connection and a command already bound to the named
			// procedure; the connection is opened further down, once all parameters are set.
			DataLayerService.GetConnectionAndCommandForStoredProcedure("proc_SW_AddProduct",out conn,out cmd);

			cmd.Parameters.Add(new SqlParameter ("@Id_ProductLine", SqlDbType.Int)).Value = product.IdProductLine;
			cmd.Parameters.Add(new SqlParameter ("@NumberOfLicence", SqlDbType.Int)).Value = product.NumberOfLicence;
			cmd.Parameters.Add(new SqlParameter ("@Id_ProductName", SqlDbType.Int)).Value = product.IdProductName;
			cmd.Parameters.Add(new SqlParameter ("@Version", SqlDbType.NVarChar,50)).Value = product.Version ;
			cmd.Parameters.Add(new SqlParameter ("@Id_LicenseType", SqlDbType.Int)).Value = product.IdLicenseType;
			cmd.Parameters.Add(new SqlParameter ("@Id_ProductMaintainance", SqlDbType.Int)).Value = product.IdProductMaintainance;
			// A null expiration date leaves @MaintainanceExpiration out entirely instead of
			// sending DBNull; the two other expiration dates follow the same pattern.
			if (!product.MaintainanceExpiration.IsNull)
				cmd.Parameters.Add(new SqlParameter ("@MaintainanceExpiration", SqlDbType.DateTime)).Value = product.MaintainanceExpiration.GetDateTime.ToString("yyyy-MM-dd");
			// AuthorizationNumber is bound as NText, so unlike the NVarChar fields it has no
			// length limit here.
			cmd.Parameters.Add(new SqlParameter ("@AuthorizationNumber", SqlDbType.NText)).Value = product.AuthorizationNumber;

			if (!product.AuthorizationNumberExpiration.IsNull)
				cmd.Parameters.Add(new SqlParameter ("@AuthorizationNumberExpiration", SqlDbType.DateTime)).Value = product.AuthorizationNumberExpiration.GetDateTime.ToString("yyyy-MM-dd");
			cmd.Parameters.Add(new SqlParameter ("@Id_ProductSupport", SqlDbType.Int)).Value = product.IdProductSupport;
			if (!product.SupportExpiration.IsNull)
				cmd.Parameters.Add(new SqlParameter ("@SupportExpiration", SqlDbType.DateTime)).Value = product.SupportExpiration.GetDateTime.ToString("yyyy-MM-dd");
			cmd.Parameters.Add(new SqlParameter ("@LoginName", SqlDbType.NVarChar,250)).Value = product.LoginName;
			cmd.Parameters.Add(new SqlParameter ("@Password", SqlDbType.NVarChar,250)).Value = product.Password;
			cmd.Parameters.Add(new SqlParameter ("@ContactInternalID", SqlDbType.NVarChar,500)).Value = product.ContactInternalID;
			
			// OperationSystemId and NumberOfCPU are NullableInt values: they are sent through
			// ToInt only when they are set, and are otherwise left out.
			if (!product.OperationSystemId.IsNull)
				cmd.Parameters.Add(new SqlParameter ("@OperationSystemId", SqlDbType.Int)).Value = product.OperationSystemId.ToInt();
			
			if (!product.NumberOfCPU.IsNull)
				cmd.Parameters.Add(new SqlParameter ("@NumberOfCPU", SqlDbType.Int)).Value = product.NumberOfCPU.ToInt();
			
			// The subcategories value goes as a single string of at most 50 characters.
			cmd.Parameters.Add(new SqlParameter ("@ProductLineSubCategories", SqlDbType.NVarChar, 50)).Value = product.ProductLineSubCategories;

			conn.Open();
			int returnValue = 0;
			try
			{
				// The first column of the first returned row is parsed as an int and becomes the
				// method's result; a null or non-numeric scalar raises an exception, which the
				// catch block below wraps.
				returnValue = int.Parse(cmd.ExecuteScalar().ToString());
			}
			catch (Exception sqle)
			{
				// Rethrowing as a plain Exception keeps the message and the original as
				// InnerException, but callers that catch SqlException will no longer match it.
				throw new Exception (sqle.Message , sqle) ; 
			}
			finally
			{
				conn.Close();
			}
			return returnValue;
		}

		public static void UpdateProduct(SwProduct product)
		{
			SqlConnection conn;
			SqlCommand cmd;
			DataLayerService.GetConnectionAndCommandForStoredProcedure("proc_SW_EditProduct",out conn,out cmd);

			// @Id_Product picks which product is edited; the parameters after it are the same as
			// in AddProduct.
			cmd.Parameters.Add(new SqlParameter ("@Id_Product", SqlDbType.Int)).Value = product.IdProduct;
			cmd.Parameters.Add(new SqlParameter ("@Id_ProductLine", SqlDbType.Int)).Value = product.IdProductLine;
			cmd.Parameters.Add(new SqlParameter ("@NumberOfLicence", SqlDbType.Int)).Value = product.NumberOfLicence;
			cmd.Parameters.Add(new SqlParameter ("@Id_ProductName", SqlDbType.Int)).Value = product.IdProductName;
			cmd.Parameters.Add(new SqlParameter ("@Version", SqlDbType.NVarChar,50)).Value = product.Version ;
			cmd.Parameters.Add(new SqlParameter ("@Id_LicenseType", SqlDbType.Int)).Value = product.IdLicenseType;
			cmd.Parameters.Add(new SqlParameter ("@Id_ProductMaintainance", SqlDbType.Int)).Value = product.IdProductMaintainance;
			if (!product.MaintainanceExpiration.IsNull)
				cmd.Parameters.Add(new SqlParameter ("@MaintainanceExpiration", SqlDbType.DateTime)).Value = product.MaintainanceExpiration.GetDateTime.ToString("yyyy-MM-dd");
			cmd.Parameters.Add(new SqlParameter ("@AuthorizationNumber", SqlDbType.NText)).Value = product.AuthorizationNumber;

			if (!product.AuthorizationNumberExpiration.IsNull)
				cmd.Parameters.Add(new SqlParameter ("@AuthorizationNumberExpiration", SqlDbType.DateTime)).Value = product.AuthorizationNumberExpiration.GetDateTime.ToString("yyyy-MM-dd");
			cmd.Parameters.Add(new SqlParameter ("@Id_ProductSupport", SqlDbType.Int)).Value = product.IdProductSupport;
			if (!product.SupportExpiration.IsNull)
				cmd.Parameters.Add(new SqlParameter ("@SupportExpiration", SqlDbType.DateTime)).Value = product.SupportExpiration.GetDateTime.ToString("yyyy-MM-dd");
			cmd.Parameters.Add(new SqlParameter ("@LoginName", SqlDbType.NVarChar,250)).Value = product.LoginName;
			cmd.Parameters.Add(new SqlParameter ("@Password", SqlDbType.NVarChar,250)).Value = product.Password;
			cmd.Parameters.Add(new SqlParameter ("@ContactInternalID", SqlDbType.NVarChar,500)).Value = product.ContactInternalID;
			
			if (!product.OperationSystemId.IsNull)
				cmd.Parameters.Add(new SqlParameter ("@OperationSystemId", SqlDbType.Int)).Value = product.OperationSystemId.ToInt();
			
			if (!product.NumberOfCPU.IsNull)
				cmd.Parameters.Add(new SqlParameter ("@NumberOfCPU", SqlDbType.Int)).Value = product.NumberOfCPU.ToInt();

			cmd.Parameters.Add(new SqlParameter ("@ProductLineSubCategories", SqlDbType.NVarChar, 50)).Value = product.ProductLineSubCategories;

			conn.Open();
			try
			{
				// The procedure's scalar result is not used; ExecuteScalar here serves only to run
				// the update.
				cmd.ExecuteScalar();
			}
			catch (Exception sqle)
			{
				throw new Exception (sqle.Message , sqle) ; 
			}
			finally
			{
				conn.Close();
			}
		}
		
		public static void AddContactForProduct(int idProduct , NullableGuid idContact )
		{
			SqlConnection conn;
			SqlCommand cmd;
			DataLayerService.GetConnectionAndCommandForStoredProcedure("proc_SW_AddContactForProduct",out conn,out cmd);

			cmd.Parameters.Add(new SqlParameter ("@Id_Product", SqlDbType.Int)).Value = idProduct ; 
			// No IsNull check is made here, so the guid comes straight from ToGuid, unlike in
			// RemoveContactFromProduct.
			cmd.Parameters.Add(new SqlParameter ("@Id_Contact", SqlDbType.UniqueIdentifier)).Value = idContact.ToGuid(); 
			
			conn.Open();
			try
			{
				cmd.ExecuteNonQuery();
			}
			catch (Exception sqle)
			{
				throw new Exception (sqle.Message , sqle) ; 
			}
			finally
			{
				conn.Close();
			}
		}
		public static void RemoveContactFromProduct(int idProduct , NullableGuid idContact )
		{
			SqlConnection conn;
			SqlCommand cmd;
			DataLayerService.GetConnectionAndCommandForStoredProcedure("proc_SW_RemoveContactFromProduct",out conn,out cmd);

			cmd.Parameters.Add(new SqlParameter ("@Id_Product", SqlDbType.Int)).Value = idProduct ; 
			// When idContact is null, @Id_Contact is not sent, and the procedure runs with only
			// the product id.
			if (!idContact.IsNull)
			cmd.Parameters.Add(new SqlParameter ("@Id_Contact", SqlDbType.UniqueIdentifier)).Value = idContact.ToGuid(); 
			
			conn.Open();
			try
			{
				cmd.ExecuteNonQuery();
			}
			catch (Exception sqle)
			{
				throw new Exception (sqle.Message , sqle) ; 
			}
			finally
			{
				conn.Close();
			}
		}
		
		public static void RemoveProduct(int idProduct)
		{
			SqlConnection conn;
			SqlCommand cmd;

			DataLayerService.GetConnectionAndCommandForStoredProcedure("proc_SW_RemoveProduct", out conn, out cmd);

			cmd.Parameters.Add(new SqlParameter ("@Id_Product", SqlDbType.Int)).Value = idProduct; 

			conn.Open();
			try
			{
				cmd.ExecuteNonQuery();
			}
			catch (Exception sqle)
			{
				throw new Exception (sqle.Message , sqle) ; 
			}
			finally
			{
				conn.Close();
			}
		}
		
		
		public static SwProduct[] GetProduct(NullableGuid idContact, NullableGuid idPerson, int idProduct)
		{
			SqlConnection conn;
			SqlDataAdapter adapter;
			
			DataLayerService.GetConnectionAndAdapterForStoredProcedure("proc_SW_GetProducts", out conn, out adapter);		
			
			// Each filter is added only when it has a value, so a call with two null guids and an
			// idProduct of 0 sends no parameters at all.
			if (!idContact.IsNull)
				adapter.SelectCommand.Parameters.Add(new SqlParameter ("@Id_Contact", SqlDbType.UniqueIdentifier)).Value = idContact.ToGuid(); 

			if (!idPerson.IsNull)
				adapter.SelectCommand.Parameters.Add(new SqlParameter ("@Id_Person", SqlDbType.UniqueIdentifier)).Value = idPerson.ToGuid(); 

			// Only positive product ids count as a filter; 0 or a negative id leaves @Id_Product
			// out.
			if (idProduct > 0)
				adapter.SelectCommand.Parameters.Add(new SqlParameter ("@Id_Product", SqlDbType.Int)).Value = idProduct ; 


			DataSet ds = new DataSet();
			adapter.Fill(ds);
			
			// The array is sized to the row count, so an empty result gives a zero-length array
			// rather than null.
			SwProduct[] products = new SwProduct [ds.Tables[0].Rows.Count]; 
			DataTable dt = ds.Tables[0] ; 
			for (int i = 0; i < dt.Rows.Count; i++) 
			{
				DataRow row = dt.Rows[i];
				SwProduct product = new SwProduct();
				// The direct int casts require these columns to be non-null; a DBNull value would
				// throw an InvalidCastException.
				product.IdProduct = (int)row ["Id_Product"];
				product.IdProductLine = (int)row ["Id_ProductLine"] ; 
				product.IdProductMaintainance  = (int)row ["Id_ProductMaintainance"] ; 
				product.IdProductName  = (int)row ["Id_ProductName"] ; 
				product.IdProductSupport   = (int)row ["Id_ProductSupport"] ; 
				product.IdLicenseType  = (int)row ["Id_LicenseType"] ; 
				product.ProductLine = row ["ProductLine"].ToString();
				product.ProductMaintainance  = row ["ProductMaintainance"].ToString();
				product.ProductName = row ["ProductName"].ToString();
				product.ProductSupport  = row ["ProductSupport"].ToString();
				// The column ProductLicenseType fills the LicenseType property; the names differ
				// on purpose here.
				product.LicenseType   = row ["ProductLicenseType"].ToString();
				product.Version = row ["Version"] .ToString() ; 
				product.NumberOfLicence = (int)row ["NumberOfLicence"] ; 
				// Nullable columns go through ToString first, so DBNull reaches the
				// NullableDateTime or NullableInt constructor as an empty string.
				product.MaintainanceExpiration = new NullableDateTime(row ["MaintainanceExpiration"].ToString()) ; 
				product.AuthorizationNumberExpiration = new NullableDateTime(row ["AuthorizationNumberExpiration"].ToString()) ; 
				product.SupportExpiration = new NullableDateTime(row ["SupportExpiration"].ToString()) ; 
				product.AuthorizationNumber  = row ["AuthorizationNumber"].ToString() ; 
				product.LoginName   = row ["LoginName"].ToString() ; 
				product.Password   = row ["Password"].ToString() ; 
				product.ContactInternalID    = row ["ContactInternalID"].ToString() ; 
				product.OperationSystemId = new NullableInt(row ["OperationSystemId"].ToString()) ; 
				product.NumberOfCPU = new NullableInt(row ["NumberOfCPU"].ToString()) ; 
				product.ProductLineSubCategories = row ["ProductLineSubCategories"].ToString(); 

				products [i]= product ;
			}
			return products; 
		}

		public static ISubordinatedPerson[] GetContactForProduct( int idProduct)
		{
			SqlConnection conn;
			SqlDataAdapter adapter;
			
			DataLayerService.GetConnectionAndAdapterForStoredProcedure("proc_SW_GetContactForProduct", out conn, out adapter);		
			
			adapter.SelectCommand.Parameters.Add(new SqlParameter ("@Id_Product", SqlDbType.Int)).Value = idProduct ; 

			DataSet ds = new DataSet();
			adapter.Fill(ds);
			
			DataTable dt = ds.Tables[0] ; 

			// The array is created as SubordinatedPerson but exposed as ISubordinatedPerson, and
			// each element is built from its own row.
			ISubordinatedPerson[] Contacts = new SubordinatedPerson [dt.Rows.Count]; 
			for (int i = 0; i < dt.Rows.Count; i++) 
				Contacts [i]= new SubordinatedPerson( dt.Rows[i] );

			return Contacts;				
		}

		
	}
}
