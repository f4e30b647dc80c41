using System;
using System.Data;
using System.Data.SqlClient;
using ASPNetPortal;
using CRMPermission.Entities;

namespace CRMPermission.Services
{
	/// <summary>
	/// Stores the department rights of the entities; an entity without a row has no department
	/// rights.
	/// </summary>
	public class PermissionServices
	{
		/// <summary>
		/// Builds a stored-procedure command on Connections.Portal. The entity is keyed by its
		/// type, sent as the enum's int value, and by IdEntity, sent as its ToString text in a
		/// 36-character NVarChar parameter.
		/// </summary>
		private static SqlCommand Command(string procedure, Permission permission)
		{
			SqlCommand command = new SqlCommand(procedure, Connections.Portal);
			command.CommandType = CommandType.StoredProcedure;
			command.Parameters.Add("@EntityType", SqlDbType.Int).Value = (int)permission.EntityType;
			command.Parameters.Add("@IdEntity", SqlDbType.NVarChar, 36).Value = permission.IdEntity.ToString();
			return command;
		}

		public static void LoadBitMasks(Permission permission)
		{
			DataTable table = new DataTable();
			// Fill opens a closed connection itself and closes it again, so no explicit Open is
			// needed here.
			new SqlDataAdapter(Command("proc_PERM_GetBitMasks", permission)).Fill(table);
			// No row means no department rights, so both masks read as 0.
			permission.ReadPermission = table.Rows.Count > 0 ? Convert.ToInt64(table.Rows[0]["ReadPermission"]) : 0;
			permission.WritePermission = table.Rows.Count > 0 ? Convert.ToInt64(table.Rows[0]["WritePermission"]) : 0;
		}

		public static void SaveBitMasks(Permission permission)
		{
			SqlCommand command = Command("proc_PERM_SaveBitMasks", permission);
			command.Parameters.Add("@ReadPermission", SqlDbType.BigInt).Value = permission.ReadPermission;
			command.Parameters.Add("@WritePermission", SqlDbType.BigInt).Value = permission.WritePermission;
			// The connection is closed in finally, even when the procedure fails.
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
	}
}
