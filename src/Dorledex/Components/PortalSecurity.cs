namespace Dorledex.Components
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using ASPNetPortal;

	/// <summary>
	/// Rights to the document folders; derives the portal security so that files importing this
	/// namespace still reach the user's roles and id through the same name.
	/// </summary>
	public class PortalSecurity : ASPNetPortal.PortalSecurity
	{
		/// <summary>
		/// The read, write and manage roles of the folder (";"-joined; a folder without its own
		/// roles has the default ones); false when there is no such folder.
		/// </summary>
		public static bool GetFolderRoles(int folderId, ref string readRoles, ref string writeRoles, ref string adminRoles)
		{
			SqlCommand command = new SqlCommand("GetFolderRoles", Connections.Portal);
			command.CommandType = CommandType.StoredProcedure;
			command.Parameters.Add("@FolderID", SqlDbType.Int).Value = folderId;
			SqlParameter read = command.Parameters.Add("@ReadRoles", SqlDbType.NVarChar, 256);
			SqlParameter write = command.Parameters.Add("@WriteRoles", SqlDbType.NVarChar, 256);
			SqlParameter admin = command.Parameters.Add("@AdminRoles", SqlDbType.NVarChar, 256);
			SqlParameter found = command.Parameters.Add("@Found", SqlDbType.Bit);
			read.Direction = write.Direction = admin.Direction = found.Direction = ParameterDirection.Output;
			command.Connection.Open();
			try
			{
				command.ExecuteNonQuery();
			}
			finally
			{
				command.Connection.Close();
			}
			if (!Convert.ToBoolean(found.Value))
				return false;
			readRoles = read.Value is DBNull ? FolderDB.DefaultFolderReadRoles : (string)read.Value;
			writeRoles = write.Value is DBNull ? FolderDB.DefaultFolderWriteRoles : (string)write.Value;
			adminRoles = admin.Value is DBNull ? FolderDB.DefaultFolderAdminRoles : (string)admin.Value;
			return true;
		}
	}
}
