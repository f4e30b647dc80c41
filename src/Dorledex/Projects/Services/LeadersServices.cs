using System.Data;
using Dorledex.Projects.DataLayer;
using Dorledex.Projects.Entities;

namespace Dorledex.Projects.Services
{
	public class LeadersServices
	{
		/// <summary>
		/// The active portal users in the project leaders' role (PortalSecurity.EnumRoles.SEP_ProjectManager).
		/// </summary>
		public static ILeader[] GetAllActiveProjectLeaders()
		{
			DataTable dt = ProjectsDataLayer.GetAllActiveProjectLeaders();
			ILeader[] leaders = new ILeader[dt.Rows.Count];
			for (int i = 0; i < leaders.Length; i++)
				leaders[i] = new Leader(dt.Rows[i]);
			return leaders;
		}
	}
}
