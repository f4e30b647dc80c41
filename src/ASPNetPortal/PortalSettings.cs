using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Web;

namespace ASPNetPortal
{
	/// <summary>
	/// The portal's tabs, their names per culture and their modules, read from the database once
	/// and kept until DestroyPortalSettingsCache. Each request gets its own copy of the active tab;
	/// Items is shared by all requests of the portal (a cache of role strings and user lists).
	/// </summary>
	public class PortalSettings
	{
		public int PortalId;
		public ArrayList DesktopTabs = new ArrayList();
		public TabSettings ActiveTab = new TabSettings();
		/// <summary>
		/// Synchronized because one table serves concurrent requests: GetPortalSettings gives every
		/// copy the cached instance's table.
		/// </summary>
		public Hashtable Items = Hashtable.Synchronized(new Hashtable());

		private Hashtable tabs = new Hashtable();		// TabID -> TabSettings as loaded
		private Hashtable modules = new Hashtable();	// ModuleID -> ModuleSettings
		private Hashtable moduleSettings = new Hashtable();	// ModuleID -> Hashtable of settings

		/// <summary>
		/// Maps PortalId to the fully loaded settings. It is read and written only under a lock on
		/// itself.
		/// </summary>
		private static Hashtable portals = new Hashtable();

		public static PortalSettings Current
		{
			get
			{
				HttpContext context = HttpContext.Current;
				if (context == null)
					return null;
				// Null outside a request, or when nothing is stored under "PortalSettings".
				return context.Items["PortalSettings"] as PortalSettings;
			}
		}

		/// <summary>
		/// Settings of the portal with tabId as active tab; -1 gives the first visible tab.
		/// </summary>
		public static PortalSettings GetPortalSettings(int portalId, int tabId)
		{
			// The copy shares the tab list, tabs, modules and module settings with the cached
			// instance. Only ActiveTab is new, so a change to anything else reaches every request.
			PortalSettings loaded = Load(portalId);
			PortalSettings result = new PortalSettings();
			result.PortalId = portalId;
			result.DesktopTabs = loaded.DesktopTabs;
			result.Items = loaded.Items;
			result.tabs = loaded.tabs;
			result.modules = loaded.modules;
			result.moduleSettings = loaded.moduleSettings;

			// -1 picks the first visible tab in the loaded order. If no tab is visible, it stays
			// -1.
			if (tabId == -1)
				foreach (TabStripDetails tab in loaded.DesktopTabs)
					if (tab.Visible)
					{
						tabId = tab.TabId;
						break;
					}

			TabSettings loadedTab = loaded.tabs[tabId] as TabSettings;
			// An unknown tab still gets settings: the requested id and layout 1, with nothing else
			// set here.
			if (loadedTab == null)
			{
				result.ActiveTab.TabId = tabId;
				result.ActiveTab.Layout = 1;
			}
			else
			{
				TabSettings tab = result.ActiveTab;
				tab.TabId = loadedTab.TabId;
				tab.TabOrder = loadedTab.TabOrder;
				tab.Layout = loadedTab.Layout;
				tab.AuthorizedRoles = loadedTab.AuthorizedRoles;
				tab.AuthorizedEditors = loadedTab.AuthorizedEditors;
				tab.AuthorizedManagers = loadedTab.AuthorizedManagers;
				tab.TopBanner = loadedTab.TopBanner;
				tab.BannerLink = loadedTab.BannerLink;
				tab.CssClass = loadedTab.CssClass;
				tab.Visible = loadedTab.Visible;
				tab.ShowMobile = loadedTab.ShowMobile;
				tab.MobileTabName = loadedTab.MobileTabName;
				tab.TabNames = loadedTab.TabNames;
				tab.Titles1 = loadedTab.Titles1;
				tab.Titles2 = loadedTab.Titles2;
				// A new list, so a request can reorder or drop modules without touching the cache.
				// The module objects themselves are shared.
				tab.Modules = new ArrayList(loadedTab.Modules);
			}
			return result;
		}

		private static PortalSettings Load(int portalId)
		{
			// The whole read runs under the lock, so concurrent first requests hit the database
			// once. If the read fails, nothing is cached and the next call tries again.
			lock (portals)
			{
				PortalSettings loaded = portals[portalId] as PortalSettings;
				if (loaded != null)
					return loaded;

				SqlConnection connection = Connections.Portal;
				SqlDataAdapter adapter = new SqlDataAdapter("proc_PORTAL_GetPortalSettings", connection);
				adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
				SqlParameter parameterPortalId = new SqlParameter("@PortalID", SqlDbType.Int, 4);
				parameterPortalId.Value = portalId;
				adapter.SelectCommand.Parameters.Add(parameterPortalId);
				DataSet ds = new DataSet();
				adapter.Fill(ds);

				loaded = new PortalSettings();
				loaded.PortalId = portalId;

				// T0 tabs (by TabOrder), T1 tab names per culture
				foreach (DataRow row in ds.Tables[0].Rows)
				{
					TabSettings tab = new TabSettings();
					tab.TabId = (int)row["TabID"];
					tab.TabOrder = (int)row["TabOrder"];
					tab.Layout = (int)row["Layout"];
					tab.AuthorizedRoles = "" + row["AuthorizedRoles"];
					tab.AuthorizedEditors = "" + row["AuthorizedEditors"];
					tab.AuthorizedManagers = "" + row["AuthorizedManagers"];
					tab.TopBanner = "" + row["TopBanner"];
					tab.BannerLink = "" + row["BannerLink"];
					tab.CssClass = "" + row["CssClass"];
					tab.Visible = Convert.ToBoolean(row["Visible"]);
					tab.ShowMobile = Convert.ToBoolean(row["ShowMobile"]);
					tab.MobileTabName = "" + row["MobileTabName"];
					// A duplicate TabID overwrites the earlier settings but still adds a second
					// strip entry.
					loaded.tabs[tab.TabId] = tab;

					TabStripDetails details = new TabStripDetails();
					details.TabId = tab.TabId;
					details.TabOrder = tab.TabOrder;
					details.AuthorizedRoles = tab.AuthorizedRoles;
					details.TopBanner = tab.TopBanner;
					details.BannerLink = tab.BannerLink;
					details.Layout = tab.Layout;
					details.Visible = tab.Visible;
					details.IsSystemPage = Convert.ToBoolean(row["IsSystemPage"]);
					details.TabNames = tab.TabNames;
					details.Titles1 = tab.Titles1;
					details.Titles2 = tab.Titles2;
					loaded.DesktopTabs.Add(details);
				}
				foreach (DataRow row in ds.Tables[1].Rows)
				{
					TabSettings tab = loaded.tabs[(int)row["TabID"]] as TabSettings;
					// Names for tabs that are not in T0 are dropped.
					if (tab == null) continue;
					string culture = (string)row["CultureName"];
					tab.TabNames[culture] = "" + row["TabName"];
					tab.Titles1[culture] = "" + row["Title1"];
					tab.Titles2[culture] = "" + row["Title2"];
				}

				// T2 modules with their definitions (by TabID, PaneName, ModuleOrder), T3 titles
				foreach (DataRow row in ds.Tables[2].Rows)
				{
					ModuleSettingsWithPortal module = new ModuleSettingsWithPortal();
					module.PortalId = portalId;
					module.ModuleId = (int)row["ModuleID"];
					module.TabId = (int)row["TabID"];
					module.ModuleDefId = (int)row["ModuleDefID"];
					module.ModuleOrder = (int)row["ModuleOrder"];
					module.PaneName = "" + row["PaneName"];
					module.CacheTime = (int)row["CacheTime"];
					module.AuthorizedAccessRoles = "" + row["AuthorizedAccessRoles"];
					module.AuthorizedEditRoles = "" + row["AuthorizedEditRoles"];
					module.AuthorizedRoles = "" + row["AuthorizedRoles"];
					module.ShowMobile = Convert.ToBoolean(row["ShowMobile"]);
					module.ShowModuleTitle = Convert.ToBoolean(row["ShowModuleTitle"]);
					module.FriendlyModuleName = "" + row["FriendlyName"];
					module.DesktopSrc = "" + row["DesktopSrc"];
					module.MobileSrc = "" + row["MobileSrc"];
					module.HelpUrl = "" + row["HelpUrl"];
					module.ModuleDefinitionAuthorizedAccessRoles = "" + row["ModuleDefinitionAccessRoles"];
					module.ModuleDefinitionAuthorizedEditorsRoles = "" + row["ModuleDefinitionEditRoles"];
					module.ModuleDefinitionAuthorizedManagersRoles = "" + row["ModuleDefinitionManagingRoles"];
					// Every module is indexed by id, even when its tab is not loaded. Such a
					// module is found by GetModuleById but appears on no tab.
					loaded.modules[module.ModuleId] = module;
					TabSettings tab = loaded.tabs[module.TabId] as TabSettings;
					if (tab != null)
						tab.Modules.Add(module);
				}
				foreach (DataRow row in ds.Tables[3].Rows)
				{
					ModuleSettings module = loaded.modules[(int)row["ModuleID"]] as ModuleSettings;
					if (module != null)
						module.ModuleTitles[(string)row["CultureName"]] = "" + row["ModuleTitle"];
				}

				// T4 module settings
				foreach (DataRow row in ds.Tables[4].Rows)
				{
					Hashtable settings = loaded.moduleSettings[(int)row["ModuleID"]] as Hashtable;
					// A module's table is created by its first setting, so modules without
					// settings have no entry.
					if (settings == null)
						loaded.moduleSettings[(int)row["ModuleID"]] = settings = new Hashtable();
					// DBNull values are stored as empty strings.
					settings[(string)row["SettingName"]] = "" + row["SettingValue"];
				}

				// Stored only after all five tables are read.
				portals[portalId] = loaded;
				return loaded;
			}
		}

		/// <summary>
		/// Drops the loaded portals, so that the next request reads the database again.
		/// </summary>
		public static void DestroyPortalSettingsCache()
		{
			// Requests already holding a PortalSettings keep the old data. Only later Load calls
			// read the database again.
			lock (portals)
			{
				portals.Clear();
			}
		}

		private static int CurrentPortalId
		{
			get
			{
				PortalSettings current = Current;
				// Outside a request, portal 0 is used.
				return current == null ? 0 : current.PortalId;
			}
		}

		public static ModuleSettings GetModuleById(int moduleId)
		{
			return GetModuleByIdWithPortal(moduleId);
		}

		public static ModuleSettingsWithPortal GetModuleByIdWithPortal(int moduleId)
		{
			// May load the portal on first use. An unknown module id gives null.
			return Load(CurrentPortalId).modules[moduleId] as ModuleSettingsWithPortal;
		}

		/// <summary>
		/// The settings of a module instance by name; empty when it has none.
		/// </summary>
		public static Hashtable GetModuleSettings(int moduleId)
		{
			Hashtable settings = Load(CurrentPortalId).moduleSettings[moduleId] as Hashtable;
			// Callers get a clone, so changing it leaves the cache as it was. The values are
			// strings, so the shallow copy is enough.
			return settings == null ? new Hashtable() : (Hashtable)settings.Clone();
		}
	}
}
