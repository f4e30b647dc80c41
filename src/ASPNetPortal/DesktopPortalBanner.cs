namespace ASPNetPortal
{
	using System;
	using System.Collections;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	/// <summary>
	/// The portal's banner: the strip of tabs that the user may see and the link home.
	/// </summary>
	public abstract class DesktopPortalBanner : UserControl
	{
		public LinkButton HomeLink;
		protected DataList tabs;
		protected PortalSettings portalSettings;

		/// <summary>
		/// Binds the tab strip to the visible tabs whose roles the user has; the active (or
		/// highlighted) tab is the selected item.
		/// </summary>
		protected virtual void InjectModules(PortalSettings settings)
		{
			portalSettings = settings;
			if (tabs == null)
				return;

			ArrayList authorizedTabs = new ArrayList();
			int selected = -1;
			foreach (TabStripDetails tab in settings.DesktopTabs)
				if (tab.Visible && PortalSecurity.IsInRoles(tab.AuthorizedRoles))
				{
					if (tab.TabId == settings.ActiveTab.TabId || tab.TabId == settings.ActiveTab.HighlightTabId)
						selected = authorizedTabs.Count;
					authorizedTabs.Add(tab);
				}
			tabs.DataSource = authorizedTabs;
			tabs.SelectedIndex = selected;
			tabs.DataBind();
		}

		public void HomeLink_Click(object sender, EventArgs e)
		{
			Response.Redirect("~/Default.aspx");
		}

		/// <summary>
		/// Registers the script that the banner's tab links call: GoToTab(url) opens the tab's page.
		/// </summary>
		protected void RegisterFunction()
		{
			if (!Page.IsClientScriptBlockRegistered("GoToTab"))
				Page.RegisterClientScriptBlock("GoToTab", "<script type='text/javascript'>function GoToTab(url) { window.location.href = url; }</script>");
		}
	}
}
