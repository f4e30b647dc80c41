using System;
using System.Data;

namespace Dorledex.Projects.Entities
{
	/// <summary>
	/// A project leader: a portal user in the role of PortalSecurity.EnumRoles.SEP_ProjectManager; its SEP user is the portal user.
	/// </summary>
	public class Leader : ILeader
	{
		private int id;
		private int id_SepUser;
		private string userName;
		private string userFriendlyName;
		private string internalEmail;

		public Leader(DataRow row)
		{
			id = (int)row["Id"];
			id_SepUser = id;
			userName = Convert.ToString(row["UserName"]);
			userFriendlyName = Convert.ToString(row["UserFriendlyName"]);
			internalEmail = Convert.ToString(row["InternalEmail"]);
		}

		public int Id
		{
			get { return id; }
		}

		public int Id_SepUser
		{
			get { return id_SepUser; }
			set { id_SepUser = value; }
		}

		public string UserName
		{
			get { return userName; }
		}

		public string UserFriendlyName
		{
			get { return userFriendlyName; }
		}

		public string InternalEmail
		{
			get { return internalEmail; }
			set { internalEmail = value; }
		}
	}
}
