/*
 * Reads and writes chat messages through stored procedures, and each call creates its own
 * SqlConnection from the configured connection string. Reads fill a DataTable through
 * SqlDataAdapter, which opens and closes the connection itself. Writes open the connection
 * explicitly and close it in a finally block.
 */
using System.Data;
using System.Data.SqlClient;

namespace Chat.DataLayer
{
	public class MessageDataLayer
	{
		/// <summary>
		/// Returns the raw rows of the filled table, and MessageServices turns them into Message
		/// objects.
		/// </summary>
		public static DataRowCollection GetMessagesForUser(int idUser)
		{
			SqlConnection conn = new SqlConnection(Chat.Services.CommonServices.ConnectionString);
			SqlDataAdapter da = new SqlDataAdapter("proc_CHAT_GetMessagesForUser", conn);
			da.SelectCommand.CommandType = CommandType.StoredProcedure;
			da.SelectCommand.Parameters.Add(new SqlParameter("@IdUser", SqlDbType.Int)).Value = idUser;

			DataTable dt = new DataTable();
			da.Fill(dt);

			return dt.Rows;
		}

		public static void CreateMessage(Chat.Entities.Message m)
		{
			SqlConnection conn = new SqlConnection(Chat.Services.CommonServices.ConnectionString);
			SqlCommand cmd = new SqlCommand("proc_CHAT_CreateMessage", conn);
			cmd.CommandType = CommandType.StoredProcedure;

			cmd.Parameters.Add(new SqlParameter("@MessageText", SqlDbType.NVarChar, 2000)).Value = m.MessageText;
			cmd.Parameters.Add(new SqlParameter("@FromUser", SqlDbType.Int)).Value = m.FromUser;
			// When there is no recipient, @ToUser is left out entirely rather than sent as DBNull.
			if (!m.ToUser.IsNull)
				cmd.Parameters.Add(new SqlParameter("@ToUser", SqlDbType.Int)).Value = m.ToUser.ToInt();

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
	}
}
