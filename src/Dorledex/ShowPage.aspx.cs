namespace Dorledex
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using ASPNetPortal;
    using Talteria.CRM.Core.Licensing;
	using ASPNetPortal.Components;

	/// <summary>
	/// ShowTab stranka vstupni branu do portalu
	/// </summary>
	public class ShowPage : ASPNetPortal.Portal
		{
		protected System.Web.UI.HtmlControls.HtmlTable Layout1, Layout2, Layout3, Layout4, Layout5;		
		protected System.Web.UI.HtmlControls.HtmlTableCell Footer;										
		protected System.Web.UI.HtmlControls.HtmlTableCell Navigation;									
		protected System.Web.UI.HtmlControls.HtmlGenericControl PageTitle;								
		protected System.Web.UI.HtmlControls.HtmlGenericControl layHead1;
		protected System.Web.UI.HtmlControls.HtmlGenericControl layHead2;
		protected System.Web.UI.HtmlControls.HtmlImage TopBanner;										//obrazkovy banner
		protected System.Web.UI.WebControls.Table mainTable;
		protected string CurrentCssStyle;

		protected System.Web.UI.WebControls.Image AdministrateImage;
		protected System.Web.UI.WebControls.HyperLink AdministratePageLink;
		private int layout;

    public ShowPage()
    {
        // Page refers to this page, so Page_Init runs in the Init phase and builds all layout
        // content.
        Page.Init +=new EventHandler(Page_Init);
    }

    /// <summary>
    /// Indikuje, zda ma klientske UI generovat i tlacitko pro print version
    /// </summary>
    public virtual bool RenderPrintVersion()
    {
        return true;
    }

    /// <summary>
    /// Vraci url adresu k print verzi
    /// </summary>
    /// <returns></returns>
    private string GetPrintVersionUrl()
    {
        // The current query string is appended so the print page receives the same parameters as
        // this page.
        string sUrl = Functions.GetCurrentFullURL + "/DesktopModules/PrintVersion.aspx";             

        //do url pridame parametry
        sUrl += this.Request.Url.Query;
        return sUrl;
    }

    /// <summary>
    /// Shows the module title only when the module is found. Otherwise a red "not found" message
    /// goes into the pane.
    /// </summary>
    protected virtual void InjectFooterModule(PortalSettings portalSettings, int moduleIdParam, string modulePath, HtmlTableCell pane)
    {
      HtmlModule control = (HtmlModule) Page.LoadControl(modulePath);
      control.PortalId = portalSettings.PortalId;
      control.ModuleConfiguration = ASPNetPortal.PortalSettings.GetModuleById(moduleIdParam); 

      if (control.ModuleConfiguration != null)
      {

        control.ShowTitleIfRight();
        pane.Controls.Add(control);                         
      }
      else
        pane.Controls.Add(new LiteralControl("<span style='color:red;font-weight:bold;'>Modul nebyl nalezen!</span>"));
    }

    protected virtual void InjectMenuModule(PortalSettings portalSettings, int moduleIdParam, string modulePath, HtmlTableCell pane)
    {
      Links control = (Links) Page.LoadControl(modulePath);
      control.PortalId = portalSettings.PortalId;
      control.ModuleConfiguration = ASPNetPortal.PortalSettings.GetModuleById(moduleIdParam); 

      if (control.ModuleConfiguration != null)
        pane.Controls.Add(control);
      else
        pane.Controls.Add(new LiteralControl("<span style='color:red;font-weight:bold;'>Modul nebyl nalezen!</span>"));
    }


		private void Page_Init(object sender, System.EventArgs e)
		{
			CurrentCssStyle = Coral.Components.Functions.GetHtmlCssLink((PortalSettings)HttpContext.Current.Items["PortalSettings"]);

			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();

			PortalSettings portalSettings = (PortalSettings)HttpContext.Current.Items["PortalSettings"];		
			
			int activeLayout = portalSettings.ActiveTab.Layout;
			// A layout outside 1..5 falls back to 2, so 0 or 7 become 2. The number is the suffix
			// of control names such as Layout2, PageTitle2 and ContentPane2.
			if(activeLayout < 1 || activeLayout > 5) activeLayout = 2; //defaultni je 2
			layout = activeLayout;

			// The tab's roles are checked before any modules are built.
			if(PortalSecurity.IsInRoles(portalSettings.ActiveTab.AuthorizedRoles) == false)
			ASPNetPortal.AccessDeniedPage.Redirect();

			//setovani jednotlivyvh layoutu	
			Layout1.Visible = false;
			Layout2.Visible = false;
			Layout3.Visible = false;
			Layout4.Visible = false;
			Layout5.Visible = false;	

			bool temp = false, temp2 = false, temp3 = false;
			
			//titulky stranek vyplnene obsahem struktury tabu
			Control control = FindControl("PageTitle" + activeLayout.ToString());
			// The title is set only when that control is a Label.
			if(control is Label)
			{
				Label label = (Label) control;
				label.Text = HttpUtility.HtmlEncode(portalSettings.ActiveTab.TabName);
			}

			FindControl("Layout"+activeLayout.ToString()).Visible = true;

			// The footer module id comes from the FooterModuleID app setting.
			InjectFooterModule(portalSettings,Convert.ToInt32(System.Configuration.ConfigurationSettings.AppSettings["FooterModuleID"]), "~/DesktopModules/HtmlModule.ascx",Footer );			
			
			// A tab without modules gets no print version link either.
			if(portalSettings.ActiveTab.Modules.Count > 0)
			{				
				// fetch the userlicense
				Subsystem[] CurrentUserLicencedSubSystems = portalBase.License.AllowedSubSystems;

				// the current user's subsystems (we need only the id)
				System.Data.DataTable cUserSubsystems;
				// fetch the current user's subsystems from the request context (to save many request to DB)
				if(Context.Items["LoggedUserSubsystems"] == null)
				{
					// The user's subsystems are stored in Context.Items, so the database is
					// queried once per request.
					cUserSubsystems = LicenseDB.GetUserSubsystems( PortalSecurity.UserId);
					Context.Items["LoggedUserSubsystems"] = cUserSubsystems;	
				}
				else
				{
					cUserSubsystems = (DataTable)Context.Items["LoggedUserSubsystems"];
				}

				// fetch the number of users per subsystem
				System.Data.DataTable dtUsersPerSubsystem = new Talteria.CRM.Core.Licensing.LicenseDB().GetSubsystemsLicencesCount();
							
				foreach(ModuleSettings module in portalSettings.ActiveTab.Modules)
				{
					// A module whose pane does not exist in the active layout is skipped.
					Control cControl = FindControl(module.PaneName + activeLayout.ToString());

					if(cControl != null)
					{
						{
							PortalModuleControl moduleControl = (PortalModuleControl)Page.LoadControl(module.DesktopSrc);		

							if(moduleControl.Title1 == null)
								moduleControl.Title1 = (DesktopModuleTitle) Page.LoadControl("~/DesktopModuleTitle.ascx");
							
							moduleControl.PortalId = portalSettings.PortalId;
							moduleControl.ModuleConfiguration = module;
							
							moduleControl.ShowTitleIfRight();					

							// ID modulu
							int moduleId = moduleControl.ModuleConfiguration.ModuleDefId;

							// check the access roles of the module definition and of the module
							if(PortalSecurity.IsInRoles(moduleControl.ModuleConfiguration.ModuleDefinitionAuthorizedAccessRoles) &&
								PortalSecurity.IsInRoles(moduleControl.ModuleConfiguration.AuthorizedAccessRoles))
							{
							
							// temp is set when the module's SubsystemId is among the license's
							// allowed subsystems. temp2 is set when it appears in the first column
							// of the user's subsystem rows. temp3 is set when a licensed
							// subsystem's user count is at most its NamedUsers.
							temp = false;
							temp2 = false;
							
							// for each licenced subsystem
							foreach (Subsystem sub in CurrentUserLicencedSubSystems)
							{
								// if the module belongs to a subsystem and the user has licence for it
								if(sub.Id == moduleControl.SubsystemId)
									temp = true;

								// if the user has this subsystem
								foreach(DataRow row in cUserSubsystems.Rows)
								{
									// SubsystemId is compared as a string with the row's text.
									if(row[0].ToString() == moduleControl.SubsystemId)
										temp2 = true;
								}

								// if the number of users of this subsystem is lesser or equal to the maximum amount of users of the module
								if(Talteria.CRM.Core.Licensing.License.CountUsersInSubsystem(sub.Id) <= sub.NamedUsers)
									temp3 = true;
							}

							// A module is added only when temp, temp2 and temp3 are all true.
							if(temp == true) // and the user owns the subsystem
							{
								if(temp2 == true)
								{
									if(temp3 == true) // and it is below the user limit
									{
										// Each added module is followed by a break. In the pane
										// named contentpane (any case), it also gets the content
										// title style and, if print links are enabled, a back to
										// top link.
										cControl.Controls.Add(moduleControl);
										cControl.Controls.Add(new LiteralControl("<br>"));

										//k modulu v contentpane pridame odkaz nahoru
										if((module.PaneName.ToLower() == "contentpane"))
										{
											if( moduleControl.Title1 != null)
												moduleControl.Title1.TitleStyle = "SubHeadContent"; //meni se rovnou styl

											if(RenderPrintVersion())
											{
												cControl.Controls.Add(new LiteralControl("<table width=\"100%\"><tr><td align=\"left\"><a href=\"#PageTopAnchor\"><img src=\"" + ASPNetPortal.Functions.GetCurrentFullURL + "/images/top.gif\" width=\"10\" height=\"18\" border=\"0\" /><img src=\"" + ASPNetPortal.Functions.GetCurrentFullURL + "/images/spacer.gif\" width=\"9\" height=\"18\" border=\"0\" />" + _["PORTAL_MoveUp"] + "</a></td></tr></table>"));
												cControl.Controls.Add(new LiteralControl("<br>"));
											}
										}
									}
								}
							}
							} // end of subsystem check
						} // end of cache check
					}
				} //konec iterace moodulu

				// na konec pridame link na print verzi
				if(RenderPrintVersion())
				{
					// The print link always goes at the end of the active layout's content pane,
					// after all modules.
					Control printVersionParentControl = FindControl("ContentPane" + activeLayout.ToString());					
					printVersionParentControl.Controls.Add(new LiteralControl("<br>"));
					printVersionParentControl.Controls.Add(new LiteralControl("<table width=\"100%\"><tr><td align=\"left\"><a target=\"print\" href=\"" + HttpUtility.HtmlAttributeEncode(GetPrintVersionUrl()) + "\" class=\"lxPrint\">" + _["PORTAL_PrintVersion"] + "</a></td></tr></table>"));
				}
			} //modulu v tabu jsou
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender (e);
			PortalSettings portalSettings = (PortalSettings)HttpContext.Current.Items["PortalSettings"];		

			if(AdministratePageLink != null)
			{
				// The administration link is shown only to the tab's managers, and its image
				// follows the link's visibility.
				AdministratePageLink.Visible = PortalSecurity.IsInRoles(PortalSecurity.GetTabAuthorizedManagers(portalSettings.ActiveTab.TabId));
				AdministrateImage.Visible = AdministratePageLink.Visible;
				AdministratePageLink.NavigateUrl = Functions.GetCurrentFullURL + "/Admin/TabLayout.aspx?tabId=" + portalSettings.ActiveTab.TabId + "&friendlyname=" + portalSettings.ActiveTab.TabName;
				AdministrateImage.ImageUrl = Functions.GetCurrentFullURL + "/images/adminPage.gif";
			}

			layHead1.InnerText = portalSettings.ActiveTab.Title1;
			layHead2.InnerText = portalSettings.ActiveTab.Title2;
			PageTitle.InnerHtml = System.Configuration.ConfigurationSettings.AppSettings["PortatTitlePart"] + HttpUtility.HtmlEncode(portalSettings.ActiveTab.TabName);

			//if TithleLayout has banner defined as url(specific) use it
			if(System.IO.File.Exists(Server.MapPath(portalSettings.ActiveTab.TopBanner))) 
				TopBanner.Src = portalSettings.ActiveTab.TopBanner;
			else //else use (by layout)default banner 
				TopBanner.Src = Coral.Components.Functions.GetDefaultBannerForLayout(layout);
			if(Coral.Components.Functions.IsHeightLayout(layout))
				TopBanner.Height = 158;			
			
			// A log entry with the tab name is written on every request that reaches pre-render.
			IISLog myIISLog = new IISLog();
			myIISLog.CreateIISLog(portalSettings.ActiveTab.TabName);
		}

		#region Web Form Designer generated code
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
		}
		#endregion
	}
}








namespace Coral
{
  using System;
  using System.Data;
  using System.Web;
  using System.Web.UI;
  using System.Web.UI.HtmlControls;
  using System.Web.UI.WebControls;
  using ASPNetPortal;
  using Coral.Components;

	/// <summary>
  /// klientske UI vsech stran mimo administrace
	/// </summary>
	public class _Default : Dorledex.ShowPage
	{
    #region Web Form Designer generated code
    override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

    void Page_Load(object sender, EventArgs e)
    {
    }
  }
}
