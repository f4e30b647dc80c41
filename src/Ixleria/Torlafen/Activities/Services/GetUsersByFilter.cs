using System;
using System.Collections;
using System.Data;
using ASPNetPortal;

namespace Ixleria.Torlafen.Activities.Services
{
	/// <summary>
	/// The portal users a list of people to choose from offers (e.g. the applicant of an invoicing
	/// request): UserId, Name, Email, InternalEmail.
	/// </summary>
	public class GetUsersByFilter
	{
		/// <summary>
		/// The active users of the role ("All users": every active user), by name.
		/// </summary>
		public static DataTable ExecuteActive(string role)
		{
			Hashtable active = new Hashtable();
			foreach (DataRow row in new AdminDB().GetUsers(true).Rows)
				active[Convert.ToInt32(row["UserID"])] = null;

			DataTable users = new UsersDB().GetUsersByRole(role);
			DataTable result = users.Clone();
			foreach (DataRow row in users.Rows)
				if (active.ContainsKey(Convert.ToInt32(row["UserId"])))
					result.ImportRow(row);
			return result;
		}
	}
}
