using System.Data;
using System.Data.SqlClient;

using Talteria.CRM.Core.Entities;

using ASPNetPortal;

namespace Talteria.CRM.Core.DataLayer
{
	/// <summary>
	/// Data access layer for User entities (table Users)
	/// </summary>
	public class UserDataLayer
	{
		/// <summary>
		/// Fills a table from a procedure with at most one parameter
		/// </summary>
		private static DataTable GetTable(string procedure, string parameter, object value)
		{
			SqlConnection connection = Connections.Portal;

			SqlDataAdapter adapter = new SqlDataAdapter(procedure, connection);
			adapter.SelectCommand.CommandType = CommandType.StoredProcedure;

			if (parameter != null)
				adapter.SelectCommand.Parameters.Add(new SqlParameter(parameter, SqlDbType.Int)).Value = value;

			DataSet ds = new DataSet();
			adapter.Fill(ds);

			return ds.Tables[0];
		}

		private static DataRow FirstRow(DataTable table)
		{
			return (table.Rows.Count > 0) ? table.Rows[0] : null;
		}

		/// <summary>
		/// Gets the user created last, null when there is none
		/// </summary>
		public static DataRow GetLastCreatedUser()
		{
			return FirstRow(GetTable("proc_CORE_GetLastCreatedUser", null, null));
		}

		/// <summary>
		/// Gets the active users in a role; ActiveUser gives all active users
		/// </summary>
		public static DataTable GetUsersByRole(PortalSecurity.EnumRoles role)
		{
			if (role == PortalSecurity.EnumRoles.ActiveUser)
				return GetAllActiveUsers();

			// The role values are the RoleID values of the Roles table.
			return GetTable("proc_CORE_GetUsersByRole", "@RoleID", (int)role);
		}

		public static DataTable GetAllUsers()
		{
			return GetTable("proc_CORE_GetAllUsers", null, null);
		}

		public static DataTable GetAllActiveUsers()
		{
			return GetTable("proc_CORE_GetAllActiveUsers", null, null);
		}

		/// <summary>
		/// Gets the user of the id, null when there is none
		/// </summary>
		public static DataRow GetUserById(int id)
		{
			return FirstRow(GetTable("proc_CORE_GetUserById", "@UserID", id));
		}

		/// <summary>
		/// Stores a new user
		/// </summary>
		/// <returns>Id of the new user</returns>
		public static int CreateUser(User user)
		{
			SqlCommand cmd = UserCommand("proc_CORE_CreateUser", user);
			cmd.Parameters["@UserID"].Direction = ParameterDirection.Output;

			Execute(cmd);

			return (int)cmd.Parameters["@UserID"].Value;
		}

		/// <summary>
		/// Stores the fields of an existing user
		/// </summary>
		public static void UpdateUser(User user)
		{
			Execute(UserCommand("proc_CORE_UpdateUser", user));
		}

		private static SqlCommand UserCommand(string procedure, User user)
		{
			SqlCommand cmd = new SqlCommand(procedure, Connections.Portal);
			cmd.CommandType = CommandType.StoredProcedure;

			cmd.Parameters.Add(new SqlParameter("@UserID", SqlDbType.Int)).Value = user.UserID;
			cmd.Parameters.Add(new SqlParameter("@Name", SqlDbType.NVarChar, 50)).Value = Value(user.Name);
			cmd.Parameters.Add(new SqlParameter("@Email", SqlDbType.NVarChar, 100)).Value = Value(user.Email);
			cmd.Parameters.Add(new SqlParameter("@InternalEmail", SqlDbType.NVarChar, 100)).Value = Value(user.InternalEmail);
			cmd.Parameters.Add(new SqlParameter("@EmailTemplateURL", SqlDbType.NVarChar, 255)).Value = Value(user.EmailTemplateURL);
			cmd.Parameters.Add(new SqlParameter("@ApplicationScheme", SqlDbType.Int)).Value = user.ApplicationScheme;
			cmd.Parameters.Add(new SqlParameter("@TaskListSettings", SqlDbType.Int)).Value = user.TaskListSettings;
			cmd.Parameters.Add(new SqlParameter("@LanguageCulture", SqlDbType.NVarChar, 10)).Value = Value(user.LanguageCulture);

			return cmd;
		}

		private static object Value(string text)
		{
			return (text == null) ? (object)System.DBNull.Value : text;
		}

		private static void Execute(SqlCommand cmd)
		{
			cmd.Connection.Open();
			try
			{
				cmd.ExecuteNonQuery();
			}
			finally
			{
				cmd.Connection.Close();
			}
		}
	}
}
