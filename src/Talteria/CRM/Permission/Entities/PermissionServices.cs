using System;
using System.Data;
using System.Data.SqlClient;
using Talteria.CRM.Core.DataLayer;

namespace Talteria.CRM.Permission.Entities
{
	/// <summary>
	/// Kinds of entity that carry access rights of users and departments.
	/// </summary>
	public enum EnumEntityType
	{
		Firm = 0,
		Center = 1,
		Contact = 2,
		ACT_Event = 3,
		AM_BusinessOpportunity = 4
	}
}

namespace Talteria.CRM.Permission.Services
{
	using Talteria.CRM.Permission.Entities;

	/// <summary>
	/// Access rights to the entities.
	/// </summary>
	public class PermissionServices : DataLayerService
	{
		/// <summary>
		/// Gives the user (the creator) the rights to the entity.
		/// </summary>
		public static void SetPermission(int userId, EnumEntityType entityType, int entityId)
		{
			SqlConnection conn;
			SqlCommand cmd;
			GetConnectionAndCommandForStoredProcedure("proc_PERM_SetPermission", out conn, out cmd);
			cmd.Parameters.Add("@IdUser", SqlDbType.Int).Value = userId;
			cmd.Parameters.Add("@EntityType", SqlDbType.Int).Value = (int)entityType;
			cmd.Parameters.Add("@IdEntity", SqlDbType.Int).Value = entityId;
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
