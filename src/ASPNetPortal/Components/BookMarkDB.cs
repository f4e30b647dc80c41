/*
 * Wraps the bookmark stored procedures on the connection from Connections.Portal as static calls.
 * The write methods (Update, Delete, Add, SetLastVisitedPage) build a SqlCommand with typed
 * parameters, open the connection, run ExecuteNonQuery and close the connection in a finally
 * block, so it is closed whether or not the call throws. The read methods fill a new DataTable
 * through SqlDataAdapter, which opens and closes a closed connection by itself.
 */
using System;
using System.Web;
using System.Data;
using System.Data.SqlClient;

using ASPNetPortal;


namespace ASPNetPortal.Components
{
	public class BookmarkDB
	{
		public static void Update(int id, string Name)
		{
			SqlCommand command = new SqlCommand("UpdateBookmark", Connections.Portal);
			command.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterId = new SqlParameter("@Id", SqlDbType.Int, 4000);
			parameterId.Value = id;
			command.Parameters.Add(parameterId);

			SqlParameter parameterName = new SqlParameter("@Name", SqlDbType.NVarChar, 50);
			parameterName.Value = Name;
			command.Parameters.Add(parameterName);

			command.Connection.Open();
			try
			{
				command.ExecuteNonQuery();
			}
			finally
			{
				command.Connection.Close();
			}
		}

		/// <summary>
		/// The table is created before Fill, so an id with no matching row yields an empty table
		/// rather than null.
		/// </summary>
		public static DataTable GetById(int id)
		{
			SqlDataAdapter command = new SqlDataAdapter("GetMyBookmarkById", Connections.Portal);
			command.SelectCommand.CommandType = CommandType.StoredProcedure;
			
			SqlParameter parameterId = new SqlParameter("@Id", SqlDbType.Int, 4000);
			parameterId.Value = id;
			command.SelectCommand.Parameters.Add(parameterId);
			

			DataTable result = new DataTable();
			command.Fill(result);
			return result;
		}

		/// <summary>
		/// No parameter is passed, so which rows are returned is decided entirely by the
		/// GetMyBookmarks procedure.
		/// </summary>
		public static DataTable GetMy()
		{
			SqlDataAdapter command = new SqlDataAdapter("GetMyBookmarks", Connections.Portal);
			command.SelectCommand.CommandType = CommandType.StoredProcedure;

			DataTable result = new DataTable();
			command.Fill(result);
			return result;
		}

		public static void Delete(int id) {
			SqlCommand command = new SqlCommand("DeleteBookmark", Connections.Portal);
			command.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterId = new SqlParameter("@id", SqlDbType.Int, 4000);
			parameterId.Value = id;
			command.Parameters.Add(parameterId);

			command.Connection.Open();
			try
			{
				command.ExecuteNonQuery();
			}
			finally
			{
				command.Connection.Close();
			}
		}

		public static void Add(string Url, string Name)
		{
			SqlCommand command = new SqlCommand("AddBookmark", Connections.Portal);
			command.CommandType = CommandType.StoredProcedure;

			// Url is declared with size 4000, while Name below is declared with size 50.
			SqlParameter parameterUrl = new SqlParameter("@Url", SqlDbType.NVarChar, 4000);
			parameterUrl.Value = Url;
			command.Parameters.Add(parameterUrl);

			SqlParameter parameterName = new SqlParameter("@Name", SqlDbType.NVarChar, 50);
			parameterName.Value = Name;
			command.Parameters.Add(parameterName);

			command.Connection.Open();
			try
			{
				command.ExecuteNonQuery();
			}
			finally
			{
				command.Connection.Close();
			}
		}


		/// <summary>
		/// Stores Url through SetLastPage; the connection is closed in finally whether the call
		/// succeeds or throws.
		/// </summary>
		public static void SetLastVisitedPage(string Url)
		{
			SqlCommand command = new SqlCommand("SetLastPage", Connections.Portal);
			command.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterUrl = new SqlParameter("@Url", SqlDbType.NVarChar, 4000);
			parameterUrl.Value = Url;
			command.Parameters.Add(parameterUrl);
			
			command.Connection.Open();
			try
			{
				command.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				command.Connection.Close();
			}
		}
	}
}
