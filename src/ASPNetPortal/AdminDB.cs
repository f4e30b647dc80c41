using System;
using System.Data;
using System.Data.SqlClient;

namespace ASPNetPortal
{
	/// <summary>
	/// Data access of the portal administration: tabs and the modules on them.
	/// </summary>
	public partial class AdminDB
	{
		/// <summary>
		/// The tab that hosts the CRM screens (a fixed row of the portal's seed).
		/// </summary>
		public static readonly int CRMTabID = 2;

		private static SqlCommand Command(string procedure, string[] names, object[] values)
		{
			SqlCommand command = new SqlCommand(procedure, Connections.Portal);
			command.CommandType = CommandType.StoredProcedure;
			for (int i = 0; i < names.Length; i++)
				command.Parameters.Add(new SqlParameter(names[i], values[i]));
			return command;
		}

		private static object Execute(SqlCommand command, bool scalar)
		{
			command.Connection.Open();
			try
			{
				if (scalar)
					return command.ExecuteScalar();
				command.ExecuteNonQuery();
				// the next request reads the changed tabs and modules again
				PortalSettings.DestroyPortalSettingsCache();
				return null;
			}
			finally
			{
				command.Connection.Close();
			}
		}

		/// <summary>
		/// Whether the pane of the tab holds exactly one module.
		/// </summary>
		public static bool IsOnlyOneModuleOnPane(int tabId, string paneName)
		{
			object count = Execute(Command("proc_PORTAL_GetModulesCountOnPane", new string[] {"@TabID", "@PaneName"}, new object[] {tabId, paneName}), true);
			return Convert.ToInt32(count) == 1;
		}

		public void UpdateModuleOrder(int moduleId, int tabId, int moduleOrder, string pane)
		{
			Execute(Command("UpdateModuleOrder", new string[] {"@ModuleID", "@TabID", "@ModuleOrder", "@PaneName"}, new object[] {moduleId, tabId, moduleOrder, pane}), false);
		}

		/// <summary>
		/// Swaps the module with its neighbour above (up) or below on the pane of the tab.
		/// </summary>
		public void SwapModules(int moduleId, int tabId, bool up, string pane)
		{
			Execute(Command("proc_PORTAL_SwapModules", new string[] {"@ModuleID", "@TabID", "@Up", "@PaneName"}, new object[] {moduleId, tabId, up, pane}), false);
		}

		public void UpdateModuleTitle(int moduleId, string culture, string title)
		{
			Execute(Command("UpdateModuleTitle", new string[] {"@ModuleID", "@Culture", "@ModuleTitle"}, new object[] {moduleId, culture, title}), false);
		}

		public void DeleteModule(int tabId, int moduleId)
		{
			Execute(Command("DeleteModule", new string[] {"@TabID", "@ModuleID"}, new object[] {tabId, moduleId}), false);
		}
	}
}
