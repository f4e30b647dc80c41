/*
 * Site banner control that extends the base portal banner with a CRM link, an administration link,
 * a back link, a favourites button and an optional waiting screen. The constructor hooks Init,
 * where handlers are attached and modules are injected from the request's PortalSettings.
 * OnPreRender then sets link targets and visibility and saves the current persistable URL in
 * session for the favourites click.
 */
namespace Dorledex {
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Web.UI;
	using ASPNetPortal;
	using ASPNetPortal.Components;

	public abstract class DesktopPortalBanner : ASPNetPortal.DesktopPortalBanner 
	{
		protected System.Web.UI.WebControls.Panel panWaitingScreen;	
		protected System.Web.UI.WebControls.LinkButton AddToFavorites;
		protected System.Web.UI.WebControls.LinkButton GoBack;

		protected System.Web.UI.WebControls.LinkButton Administrate;
		protected System.Web.UI.HtmlControls.HtmlControl administrateSpan;
		protected System.Web.UI.HtmlControls.HtmlTableCell TdSpacer;		
		protected System.Web.UI.WebControls.HyperLink HyperLinkGoCRM;
		
		
		protected bool ShowWaitingScreen
		{
			get
			{

				// A per-request value in HttpContext.Items overrides the app setting. For example,
				// an Items value of false hides the panel even when the setting is true.
				object o = HttpContext.Current.Items[ "ShowWaitingScreen" ];
				if(o == null)
					return Functions.GetBooleanFromAppSettings("ShowWaitingScreen");
				return (bool)o; 
			}
		}

		public string StyleModifier
		{
			get { return this.portalSettings.ActiveTab.StyleModifier; }
		}

		protected override void OnPreRender(EventArgs e) 
		{  
			base.OnPreRender(e);

			this.HyperLinkGoCRM.NavigateUrl = "~/Default.aspx?tabid=" + AdminDB.CRMTabID.ToString() + "&highlightTabId=" + AdminDB.CRMTabID.ToString();

			// The span is shown only on ShowTabs pages, with the tab strip visible, and only for
			// users in the active tab's manager roles.
			this.administrateSpan.Visible = base.Request.Path.IndexOf("ShowTabs") > 0 && tabs.Visible && PortalSecurity.IsInRoles(PortalSecurity.GetTabAuthorizedManagers(portalSettings.ActiveTab.TabId));

			string persistableURL = Functions.GetCurrentPersistableURL;
			// A null URL disables the button. The same value goes to session so that
			// AddToFavorites_Click can read it on the next postback.
			AddToFavorites.Enabled = persistableURL != null;
			base.Session["CurrentURL"] = persistableURL;
			this.panWaitingScreen.Visible = this.ShowWaitingScreen;
			RegisterFunction();
		}

		protected void GoBack_Click(object sender, System.EventArgs e)
		{
			string l_goBackUri = ((this.Page as ASPNetPortal.Portal).GoBackUri.AbsoluteUri);
			if(l_goBackUri.Length > 0)
				base.Response.Redirect(l_goBackUri, true);
		}

		protected void AddToFavorites_Click(Object sender, EventArgs e) 
		{
			string url = (string)base.Session["CurrentURL"];
			if(url != null)
				BookmarkDB.Add( url, Functions.IdentifyName );
		}

		private void AdministrateRedirect(Object sender, EventArgs e) 
		{
			base.Response.Redirect("~/Admin/TabLayout.aspx?tabid=" + portalSettings.ActiveTab.TabId + "&friendlyname=");
		}	
	
		public static string GoToPage(int tabid)
		{
			// The CRM tab lives on Default.aspx, and every other tab id maps to ShowTabs.aspx.
			if(tabid.Equals(AdminDB.CRMTabID))
				return Functions.GetCurrentFullURL + "/Default.aspx";
			else
				return Functions.GetCurrentFullURL + "/ShowTabs.aspx";
		}

		private void Page_Init(System.Object sender, System.EventArgs e) 
		{
			InitializeComponent();

			PortalSettings pSettings = (PortalSettings) HttpContext.Current.Items[ "PortalSettings" ];
			this.InjectModules( pSettings );
		}

		/// <summary>
		/// The optional buttons are checked for null before wiring, while HomeLink is always wired.
		/// </summary>
		private void InitializeComponent() 
		{
			this.HomeLink.Click += new System.EventHandler(base.HomeLink_Click);
			if(this.AddToFavorites != null)		this.AddToFavorites.Click += new System.EventHandler(this.AddToFavorites_Click);
			if(this.Administrate != null)		this.Administrate.Click += new System.EventHandler(this.AdministrateRedirect);	
			if(this.GoBack != null)				this.GoBack.Click += new System.EventHandler(this.GoBack_Click);				
		}

		public DesktopPortalBanner() 
		{
			this.Init += new System.EventHandler(this.Page_Init);
		}

	}
}
