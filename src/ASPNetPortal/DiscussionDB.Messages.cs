using System;
using System.Data;
using System.Data.SqlClient;

namespace ASPNetPortal
{
	/// <summary>
	/// Data access for the Discussion module: threads of messages, each thread keyed by the
	/// display order of its first message (the key the thread list binds as DataKeyField "Parent").
	/// </summary>
	public partial class DiscussionDB
	{
		/// <summary>
		/// The first message of each thread of the module, with its count of replies.
		/// </summary>
		public SqlDataReader GetTopLevelMessages(int moduleId)
		{
			SqlConnection myConnection = Connections.Portal;
			SqlCommand myCommand = new SqlCommand("GetTopLevelMessages", myConnection);
			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterModuleId = new SqlParameter("@ModuleID", SqlDbType.Int, 4);
			parameterModuleId.Value = moduleId;
			myCommand.Parameters.Add(parameterModuleId);

			myConnection.Open();
			return myCommand.ExecuteReader(CommandBehavior.CloseConnection);
		}

		/// <summary>
		/// The replies of one thread in thread order.
		/// </summary>
		public SqlDataReader GetThreadMessages(string parent)
		{
			SqlConnection myConnection = Connections.Portal;
			SqlCommand myCommand = new SqlCommand("GetThreadMessages", myConnection);
			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterParent = new SqlParameter("@Parent", SqlDbType.NVarChar, 750);
			parameterParent.Value = parent;
			myCommand.Parameters.Add(parameterParent);

			myConnection.Open();
			return myCommand.ExecuteReader(CommandBehavior.CloseConnection);
		}

		/// <summary>
		/// One message with its author's name and the previous and next message of its thread.
		/// </summary>
		public SqlDataReader GetSingleMessage(int itemId)
		{
			SqlConnection myConnection = Connections.Portal;
			SqlCommand myCommand = new SqlCommand("GetSingleMessage", myConnection);
			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterItemId = new SqlParameter("@ItemID", SqlDbType.Int, 4);
			parameterItemId.Value = itemId;
			myCommand.Parameters.Add(parameterItemId);

			myConnection.Open();
			return myCommand.ExecuteReader(CommandBehavior.CloseConnection);
		}

		/// <summary>
		/// Adds a message; parentId -1 starts a new thread, else the message replies to parentId.
		/// Returns the new message's id.
		/// </summary>
		public int AddMessage(int moduleId, int parentId, string userName, string title, string body, bool sendResponseInfo)
		{
			if (userName.Length < 1)
				userName = "unknown";

			SqlConnection myConnection = Connections.Portal;
			SqlCommand myCommand = new SqlCommand("AddMessage", myConnection);
			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterItemID = new SqlParameter("@ItemID", SqlDbType.Int, 4);
			parameterItemID.Direction = ParameterDirection.Output;
			myCommand.Parameters.Add(parameterItemID);

			SqlParameter parameterTitle = new SqlParameter("@Title", SqlDbType.NVarChar, 100);
			parameterTitle.Value = title;
			myCommand.Parameters.Add(parameterTitle);

			SqlParameter parameterBody = new SqlParameter("@Body", SqlDbType.NVarChar, 3000);
			parameterBody.Value = body;
			myCommand.Parameters.Add(parameterBody);

			SqlParameter parameterParentID = new SqlParameter("@ParentID", SqlDbType.Int, 4);
			parameterParentID.Value = parentId;
			myCommand.Parameters.Add(parameterParentID);

			SqlParameter parameterUserName = new SqlParameter("@UserName", SqlDbType.NVarChar, 100);
			parameterUserName.Value = userName;
			myCommand.Parameters.Add(parameterUserName);

			SqlParameter parameterModuleID = new SqlParameter("@ModuleID", SqlDbType.Int, 4);
			parameterModuleID.Value = moduleId;
			myCommand.Parameters.Add(parameterModuleID);

			SqlParameter parameterSendResponseInfo = new SqlParameter("@SendResponseInfo", SqlDbType.Bit);
			parameterSendResponseInfo.Value = sendResponseInfo;
			myCommand.Parameters.Add(parameterSendResponseInfo);

			myConnection.Open();
			try
			{
				myCommand.ExecuteNonQuery();
			}
			finally
			{
				myConnection.Close();
			}
			return (int)parameterItemID.Value;
		}

		/// <summary>
		/// Deletes a message and the replies under it.
		/// </summary>
		public void DeleteMessage(int itemId)
		{
			SqlConnection myConnection = Connections.Portal;
			SqlCommand myCommand = new SqlCommand("DeleteMessage", myConnection);
			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterItemId = new SqlParameter("@ItemID", SqlDbType.Int, 4);
			parameterItemId.Value = itemId;
			myCommand.Parameters.Add(parameterItemId);

			myConnection.Open();
			try
			{
				myCommand.ExecuteNonQuery();
			}
			finally
			{
				myConnection.Close();
			}
		}
	}
}
