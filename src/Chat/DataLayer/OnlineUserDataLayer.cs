/*
 * Tracks which users count as online in the chat. One procedure records a user's activity, another
 * removes users the database treats as inactive, and a third returns who is currently in the chat.
 * Commands open and close their own connection, while the query relies on the adapter to do so.
 */
using System.Data;
using System.Data.SqlClient;
using Ixleria.Torlafen.Activities.Shared;

namespace Chat.DataLayer
{
	public class OnlineUserDataLayer
	{
		public static void UpdateUserActivity(int idUser)
		{
			SqlConnection conn = new SqlConnection(Chat.Services.CommonServices.ConnectionString);
			SqlCommand cmd = new SqlCommand("proc_CHAT_UpdateUserActivity", conn);
			cmd.Parameters.Add(new SqlParameter("@IdUser", SqlDbType.Int)).Value = idUser;
			
			cmd.CommandType = CommandType.StoredProcedure;

			try
			{
				conn.Open();
				cmd.ExecuteNonQuery();
			}
			finally
			{
				conn.Close();
			}
		}

		/// <summary>
		/// This takes no parameters, so the procedure alone decides which users count as inactive.
		/// </summary>
		public static void DeleteUnactiveUsers()
		{
			SqlConnection conn = new SqlConnection(Chat.Services.CommonServices.ConnectionString);
			SqlCommand cmd = new SqlCommand("proc_CHAT_DeleteUnactiveUsers", conn);			
			cmd.CommandType = CommandType.StoredProcedure;

			try
			{
				conn.Open();
				cmd.ExecuteNonQuery();
			}
			finally
			{
				conn.Close();
			}
		}

		public static DataTable GetUsersInChat()
		{
			SqlConnection conn = new SqlConnection(Chat.Services.CommonServices.ConnectionString);
			SqlDataAdapter da = new SqlDataAdapter("proc_CHAT_GetUsersInChat", conn);
			da.SelectCommand.CommandType = CommandType.StoredProcedure;
			
			DataTable dt = new DataTable();
			da.Fill(dt);

			return dt;
		}
	}
}
