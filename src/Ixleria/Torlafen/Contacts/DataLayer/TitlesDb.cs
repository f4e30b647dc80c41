/*
 * Reads, adds and removes titles linked to a contact at a given title position, through proc_CON_*
 * stored procedures. Each method holds its connection in a using block, so the connection is
 * disposed when the method leaves, whether it returns or throws. Every failure is rethrown as a
 * plain Exception that keeps the original as InnerException.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Ixleria.Invoicing.DataLayer;

namespace Ixleria.Torlafen.Contacts.DataLayer
{
	public class TitlesDb : DataLayerService
	{
		#region class methods

		 

		public static DataTable GetTitlesForPerson (  Guid	idContact,    		int titlePos)
		{
			// The using block disposes the connection even after the return inside the try block
			// has run.
			using ( SqlConnection conn = ASPNetPortal.Connections.Portal  )
			{
				SqlDataAdapter adapter = new SqlDataAdapter("proc_CON_GetTitlesForContact", conn);
				adapter.SelectCommand.CommandType = CommandType.StoredProcedure;

				SqlParameter parameterIdContact = new SqlParameter("@idContact", SqlDbType.UniqueIdentifier, 1000);
				parameterIdContact.Value = idContact;
				adapter.SelectCommand.Parameters.Add( parameterIdContact );

				SqlParameter parameterTitlePos = new SqlParameter("@TitlePosition", SqlDbType.Int);
				parameterTitlePos.Value = titlePos;
				adapter.SelectCommand.Parameters.Add( parameterTitlePos );

				try
				{
					DataSet dset = new DataSet();
					adapter.Fill(dset);
					// The DataTable is disconnected, so the caller can still use it after the
					// connection is disposed.
					return dset.Tables[0];

				}
				catch(Exception ex) {
					// Wrapping keeps the message and the inner exception, but the specific
					// exception type is lost to callers.
					throw new Exception  ( ex.Message , ex ) ; 
				}
			}
		}
 
		 

		public static void InsertTitleForPerson ( Guid idContact, Guid idTitle ,
			int titlePos, int orderBy )
		{
			using(SqlConnection conn = ASPNetPortal.Connections.Portal)
			{
				SqlCommand com = new SqlCommand("proc_CON_InsertTitleForContact", conn);
				com.CommandType = CommandType.StoredProcedure;

				SqlParameter param1 = new SqlParameter("@IdContact", SqlDbType.UniqueIdentifier);
				param1.Value = idContact;
				com.Parameters.Add(param1);

				SqlParameter param2 = new SqlParameter("@IdTitle", SqlDbType.UniqueIdentifier);
				param2.Value = idTitle;
				com.Parameters.Add(param2);
				 
				SqlParameter param4 = new SqlParameter("@TitlePosition", SqlDbType.Int);
				param4.Value = titlePos;
				com.Parameters.Add(param4);

				SqlParameter param5 = new SqlParameter("@TitleOrder", SqlDbType.Int);
				param5.Value = orderBy;
				com.Parameters.Add(param5);
				try
				{
					// Open is inside the try block here, so a failure to connect is wrapped the
					// same way as a failure in the procedure.
					conn.Open() ;
					com.ExecuteNonQuery();
				}
				catch(Exception ex) {
					throw new Exception ( ex.Message , ex ) ; 
				}
			}
		}

		/// <summary>
		/// Deletion is keyed on the contact and the title position only; no title id is passed.
		/// </summary>
		public static void DeleteTitleForPerson( Guid idContact,  int titlePos )
		{
			using(SqlConnection conn = ASPNetPortal.Connections.Portal)
			{
				SqlCommand com = new SqlCommand("proc_CON_DeleteTitleForContact", conn);
				com.CommandType = CommandType.StoredProcedure;

				SqlParameter param1 = new SqlParameter("@IdContact", SqlDbType.UniqueIdentifier);
				param1.Value = idContact;
				com.Parameters.Add(param1);

				SqlParameter param2 = new SqlParameter("@TitlePosition", SqlDbType.Int);
				param2.Value = titlePos;
				com.Parameters.Add(param2);
				try
				{
					conn.Open() ;
					com.ExecuteNonQuery();
				}
				catch(Exception ex) {
					throw new Exception  ( ex.Message , ex ) ; 
				}
			}
     		}

		/// <summary>
		/// This variant stores a free-text title of up to 500 characters instead of a title guid,
		/// and it passes no ordering value.
		/// </summary>
		public static void InsertTextTitleForPerson ( Guid idContact, string title ,
			int titlePos  )
		{
			using(SqlConnection conn = ASPNetPortal.Connections.Portal)
			{
				SqlCommand com = new SqlCommand("proc_CON_InsertTextTitleForContact", conn);
				com.CommandType = CommandType.StoredProcedure;

				SqlParameter param1 = new SqlParameter("@IdContact", SqlDbType.UniqueIdentifier);
				param1.Value = idContact;
				com.Parameters.Add(param1);

				SqlParameter param2 = new SqlParameter("@Title", SqlDbType.NVarChar,500);
				param2.Value = title;
				com.Parameters.Add(param2);
				 
				SqlParameter param4 = new SqlParameter("@TitlePosition", SqlDbType.Int);
				param4.Value = titlePos;
				com.Parameters.Add(param4);
				try
				{
					conn.Open() ;
					com.ExecuteNonQuery();
				}
				catch(Exception ex) {
					throw new Exception ( ex.Message , ex ) ; 
				}
			}
		}
		#endregion 
	}
}
