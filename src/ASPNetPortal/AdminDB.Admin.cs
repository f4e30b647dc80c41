using System;
using System.Data;
using System.Data.SqlClient;

namespace ASPNetPortal
{
	/// <summary>
	/// The tab and module administration: tabs, their names, module instances, their settings and
	/// the users of the portal.
	/// </summary>
	public partial class AdminDB
	{
		private static DataSet Fill(SqlCommand command)
		{
			DataSet result = new DataSet();
			new SqlDataAdapter(command).Fill(result);
			return result;
		}

		/// <summary>
		/// T0 the module with its definition (friendlyName), T1 its title in the session's culture.
		/// </summary>
		public DataSet GetModule(int moduleId)
		{
			return Fill(Command("GetModule", new string[] {"@ModuleID", "@Culture"}, new object[] {moduleId, CulturesDB.SetCultureInfoFromSession().Name}));
		}

		/// <summary>
		/// The module definitions of the portal: ModuleDefID, FriendlyName, DesktopSrc.
		/// </summary>
		public DataSet GetModuleDefinitions(int portalId)
		{
			return Fill(Command("GetModuleDefinitions", new string[] {"@PortalID"}, new object[] {portalId}));
		}

		/// <summary>
		/// The users of the portal (UserID, Name, Email, InternalEmail) by name.
		/// </summary>
		public DataTable GetUsers()
		{
			return GetUsers(false);
		}

		/// <summary>
		/// The users of the portal; onlyActive leaves out the deactivated ones.
		/// </summary>
		public DataTable GetUsers(bool onlyActive)
		{
			return Fill(Command("GetUsers", new string[] {"@OnlyActive"}, new object[] {onlyActive})).Tables[0];
		}

		/// <summary>
		/// A new module instance of the definition on the pane of the tab, titled in every culture;
		/// returns its id.
		/// </summary>
		public int AddModule(int tabId, int moduleOrder, string paneName, string title, int moduleDefId, int cacheTime, string editRoles, bool showMobile, string accessRoles)
		{
			SqlCommand command = Command("AddModule", new string[] {"@TabID", "@ModuleOrder", "@PaneName", "@ModuleTitle", "@ModuleDefID", "@CacheTime", "@EditRoles", "@ShowMobile", "@AccessRoles"},
				new object[] {tabId, moduleOrder, paneName, title, moduleDefId, cacheTime, editRoles, showMobile, accessRoles});
			SqlParameter id = new SqlParameter("@ModuleID", SqlDbType.Int);
			id.Direction = ParameterDirection.Output;
			command.Parameters.Add(id);
			Execute(command, false);
			return (int)id.Value;
		}

		/// <summary>
		/// Shows an existing module instance on another tab too.
		/// </summary>
		public void AddModuleOnTab(int tabId, int moduleId, int moduleOrder)
		{
			Execute(Command("AddModuleOnTab", new string[] {"@TabID", "@ModuleID", "@ModuleOrder"}, new object[] {tabId, moduleId, moduleOrder}), false);
		}

		public void UpdateModule(int moduleId, int tabId, int moduleOrder, string paneName, int cacheTime, string editRoles, bool showMobile, string authorizedRoles, string accessRoles, bool showModuleTitle)
		{
			Execute(Command("UpdateModule", new string[] {"@ModuleID", "@TabID", "@ModuleOrder", "@PaneName", "@CacheTime", "@EditRoles", "@ShowMobile", "@AuthorizedRoles", "@AccessRoles", "@ShowModuleTitle"},
				new object[] {moduleId, tabId, moduleOrder, paneName, cacheTime, editRoles, showMobile, authorizedRoles, accessRoles, showModuleTitle}), false);
		}

		public void UpdateModuleSetting(int moduleId, string settingName, string settingValue)
		{
			Execute(Command("UpdateModuleSetting", new string[] {"@ModuleID", "@SettingName", "@SettingValue"}, new object[] {moduleId, settingName, settingValue}), false);
		}

		public void DeleteModuleSettings(int moduleId)
		{
			Execute(Command("DeleteModuleSettings", new string[] {"@ModuleID"}, new object[] {moduleId}), false);
		}

		public void UpdateTab(int portalId, int tabId, string tabName, int tabOrder, string authorizedRoles, string mobileTabName, bool showMobile, string authorizedEditors, string authorizedManagers, string topBanner, string bannerLink, int layout, bool visible, string cssClass)
		{
			Execute(Command("UpdateTab", new string[] {"@PortalID", "@TabID", "@TabName", "@TabOrder", "@AuthorizedRoles", "@MobileTabName", "@ShowMobile", "@AuthorizedEditors", "@AuthorizedManagers", "@TopBanner", "@BannerLink", "@Layout", "@Visible", "@CssClass"},
				new object[] {portalId, tabId, tabName, tabOrder, authorizedRoles, mobileTabName, showMobile, authorizedEditors, authorizedManagers, topBanner, bannerLink, layout, visible, cssClass}), false);
		}

		public void UpdateTabName(int tabId, string culture, string tabName, string title1, string title2)
		{
			Execute(Command("UpdateTabName", new string[] {"@TabID", "@Culture", "@TabName", "@Title1", "@Title2"}, new object[] {tabId, culture, tabName, title1, title2}), false);
		}

		/// <summary>
		/// The roles that may read, write and manage a document folder (the documents' tables).
		/// </summary>
		public void UpdateFolderRoles(int folderId, string readRoles, string writeRoles, string adminRoles)
		{
			Execute(Command("UpdateFolderRoles", new string[] {"@FolderID", "@ReadRoles", "@WriteRoles", "@AdminRoles"}, new object[] {folderId, readRoles, writeRoles, adminRoles}), false);
		}
	}
}
