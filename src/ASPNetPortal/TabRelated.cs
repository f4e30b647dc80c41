using System;
using System.Collections;

namespace ASPNetPortal
{
	/// <summary>
	/// Used to store Tab Title, Tab Border Style,etc. Useful for rendering
	/// the TabStrip. Look at TabStrip.cs
	/// </summary>
	public class TabStripDetails
	{
		// Tab Editable Information
		public int TabOrder;
		public string AuthorizedRoles;
		public string TopBanner;
		public string BannerLink;
		public int Layout;
		public bool IsSystemPage;
		/// <summary>
		/// Public field behind TabId; both give the same value, so writing either changes the
		/// other.
		/// </summary>
		public int _TabId;

		public int TabId 
        {
			get {return _TabId;}
			set {_TabId = value;}
		}
		
		//Next properties: for multilanguage support

		public Hashtable TabNames = new Hashtable();
		/// <summary>
		/// Looks up the current session culture's name and returns an empty string, never null,
		/// when the table is empty or has no entry for it.
		/// </summary>
		public String TabName 
        {
			get 
            {
				// The culture is worked out twice per successful read, once for the check and once
				// for the fetch.
				if(TabNames.Count > 0)
					if(TabNames[ CulturesDB.SetCultureInfoFromSession().Name ] != null)
						return TabNames[ CulturesDB.SetCultureInfoFromSession().Name ].ToString();
					else return "";
				else
					return "";
			}
		}
		
		public Hashtable Titles1 = new Hashtable();
		public String Title1 
        {
			get
            {
				if(Titles1.Count > 0)
					if(Titles1[ CulturesDB.SetCultureInfoFromSession().Name ] != null)
						return Titles1[ CulturesDB.SetCultureInfoFromSession().Name ].ToString();
					else return "";
				else 
					return "";
			}
		}

		public Hashtable Titles2 = new Hashtable();
		public String Title2 
        {
			get
            {
				if(Titles2.Count > 0)
					if(Titles2[ CulturesDB.SetCultureInfoFromSession().Name ] != null)
						return Titles2[ CulturesDB.SetCultureInfoFromSession().Name ].ToString();
					else return "";
				else 
					return "";
			}
		}

		private string _imageUnSelected;
		public string ImageUnSelected {
			get {return _imageUnSelected;}
			set {_imageUnSelected = value;}
		}

        // WINDOW characteristics
		public string StyleModifier;
		/// <summary>
		/// Tabs are shown unless set otherwise; Disabled defaults to false.
		/// </summary>
		public bool Visible = true;
		// Determines whether this tab is disabled 
		public Boolean Disabled = false;
        /// <summary>
        /// returns the correct disabled syntax to appear in the <code>button</code> tag.
        /// </summary>
        public string DisabledString
        {
            // The value is placed straight into the button markup, so it is either the full
            // attribute or an empty string.
            get
            {
                if(Disabled)
                    return "disabled=\"disabled\"";
                else
                    return "";
            }
        }

		private string _imageSelected;
		public string ImageSelected {
			get {return _imageSelected;}
			set {_imageSelected = value;}
		}
	}

	/// <summary>
	/// Used to store module information for each tab. Used when we
	/// create a page with TabIndex
	/// </summary>
	public class TabSettings
	{
		public int HighlightTabId = 0;
		public int TabId;
		public bool Visible;
		public int TabOrder;
		public string MobileTabName;
		public string AuthorizedRoles;
		public string AuthorizedManagers;
		public string AuthorizedEditors;
		public bool ShowMobile;
		public string TopBanner;
		public string BannerLink;
		public int Layout;
		public string CssClass;
		public string StyleModifier 
        {
			get
            {
				// Reads PortalSettings.Current on each access, so this works only while a request
				// with an active tab is running.
				if(PortalSettings.Current.ActiveTab.TabId == AdminDB.CRMTabID)
					return PortalFunctions.ReturnPageColorStyle(PortalEnumerationTypes.ColorStyles.CompanyColorStyle);
				else
					return PortalFunctions.ReturnPageColorStyle(PortalEnumerationTypes.ColorStyles.WinXPDefaultDesktop);
			}
		}

		/// <summary>
		/// Per-instance cache keyed by lower-case pane name, so "Left" and "left" share one
		/// database lookup.
		/// </summary>
		private Hashtable isOnlyOneModuleOnPaneData = new Hashtable(10);
		//caches is only one module on paneitem
		//This function checks if is there only one content module on the specified pane
		//This function is useful when we need to check if there is content on the specificed pane
		public bool IsOnlyOneModuleOnPane(string paneName)
		{
			// ToLower uses the current culture; the lower-case key is used only for the cache,
			// while the database gets the name as given.
			string paneNameLower = paneName.ToLower();
			if (!isOnlyOneModuleOnPaneData.ContainsKey(paneNameLower))
			{
				// Results are cached for the life of this object and never refreshed, so pane
				// changes after the first call are not seen through it.
				bool result = AdminDB.IsOnlyOneModuleOnPane(TabId, paneName);
				isOnlyOneModuleOnPaneData.Add(paneNameLower, result);
				return result;
			}
			else
			{
				return (bool) isOnlyOneModuleOnPaneData[paneNameLower];
			}
		}

		/// Used for Multilanguage support
		/// Creates the hash table into which we store the titles 
		/// in several languages, with the language's name
		/// as the key
		public Hashtable TabNames = new Hashtable();
		/// <summary>
		/// Same culture lookup as in TabStripDetails; a missing title gives an empty string.
		/// </summary>
		public String TabName 
        {
			get 
            {
				if(TabNames.Count > 0)
					if(TabNames[ CulturesDB.SetCultureInfoFromSession().Name ] != null)
						return TabNames[ CulturesDB.SetCultureInfoFromSession().Name ].ToString();
					else return "";
				else
					return "";
			}
		}
		
		public Hashtable Titles1 = new Hashtable();
		public String Title1 
        {
			get
            {
				if(Titles1.Count > 0)
					if(Titles1[ CulturesDB.SetCultureInfoFromSession().Name ] != null)
						return Titles1[ CulturesDB.SetCultureInfoFromSession().Name ].ToString();
					else return "";
				else 
					return "";
			}
		}

		public Hashtable Titles2 = new Hashtable();
		public String Title2 
        {
			get
            {
				if(Titles2.Count > 0)
					if(Titles2[ CulturesDB.SetCultureInfoFromSession().Name ] != null)
						return Titles2[ CulturesDB.SetCultureInfoFromSession().Name ].ToString();
					else return "";
				else 
					return "";
			}
		}
	
		/// <summary>
		/// Each tab can have a number of modules associated with it
		/// </summary>
		public ArrayList Modules = new ArrayList();
	}

	/// <summary>
	/// Used to store module information for each module
	/// </summary>
	public class ModuleSettings
	{
		/// <summary>
		/// A ModuleId of -1 means the settings are not yet tied to a stored module.
		/// </summary>
		public int ModuleId = -1;
		public int ModuleDefId;
		public int TabId;
		public int CacheTime;
		public int ModuleOrder;
		public string PaneName;
		public Hashtable ModuleTitles;
		public string AuthorizedEditRoles;
		public string AuthorizedAccessRoles;
		public string AuthorizedRoles;
		public string ModuleDefinitionAuthorizedManagersRoles;
		public string ModuleDefinitionAuthorizedEditorsRoles;
		public string ModuleDefinitionAuthorizedAccessRoles;
		public bool ShowMobile;
		public string DesktopSrc;
		public string MobileSrc;
		public String FriendlyModuleName;
		public bool EditRights;
		public String HelpUrl;
		public bool ShowModuleTitle;

		/// <summary>
		/// ModuleTitles is created here so ModuleTitle can read Count without a null check.
		/// </summary>
		public ModuleSettings()
		{
			ModuleTitles = new Hashtable();
		}

		/// <summary>
		/// Returns the title for the session's culture, or an empty string when there is none.
		/// </summary>
		public string ModuleTitle 
        {
            get
            {
                if (ModuleTitles.Count > 0)
                    if (ModuleTitles[CulturesDB.SetCultureInfoFromSession().Name] != null)
                        return ModuleTitles[CulturesDB.SetCultureInfoFromSession().Name].ToString();
                    else return "";
                else
                    return "";
            }
		}
	}

	/// <summary>
	/// Module settings that also carry the portal the module belongs to.
	/// </summary>
	public class ModuleSettingsWithPortal : ModuleSettings
	{
		public int PortalId;
	}
}
