using System;
using System.Data;
using System.Data.SqlClient;

namespace ASPNetPortal
{
	/// <summary>
	/// The module lists of the portal administration (menu tree, site map).
	/// </summary>
	public partial class AdminDB
	{
		private static DataSet Fill(string procedure)
		{
			SqlDataAdapter adapter = new SqlDataAdapter(procedure, Connections.Portal);
			adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
			DataSet result = new DataSet();
			adapter.Fill(result);
			return result;
		}

		/// <summary>
		/// Every module on a tab: ModuleId, TabId, ModuleTitle (session culture), friendlyName.
		/// </summary>
		public DataSet GetModules()
		{
			SqlDataAdapter adapter = new SqlDataAdapter("GetModules", Connections.Portal);
			adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
			adapter.SelectCommand.Parameters.Add(new SqlParameter("@Culture", CulturesDB.SetCultureInfoFromSession().Name));
			DataSet result = new DataSet();
			adapter.Fill(result);
			return result;
		}

		/// <summary>
		/// The modules per tab for the site map: ModuleID, TabID, TabName, TabOrder, AuthorizedRoles,
		/// visible, desktopSRC, ModuleTitle, ModuleDefID, ModuleOrder.
		/// </summary>
		public DataSet GetSiteMapModules()
		{
			return Fill("GetSiteMapModules");
		}
	}
}
