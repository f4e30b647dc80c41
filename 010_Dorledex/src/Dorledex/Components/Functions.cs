namespace Dorledex.Components
{
	using System;
	using System.Web.UI;
	using ASPNetPortal;

	/// <summary>
	/// Helpers of the CRM pages.
	/// </summary>
	public partial class Functions
	{
		/// <summary>
		/// Whether the CRM tab is shown to the current user: the tab is visible and the user is in
		/// its roles.
		/// </summary>
		public static bool IsCRMTabVisible
		{
			get
			{
				foreach (TabStripDetails tab in PortalSettings.Current.DesktopTabs)
					if (tab.TabId == AdminDB.CRMTabID)
						return tab.Visible && ASPNetPortal.PortalSecurity.IsInRoles(tab.AuthorizedRoles);
				return false;
			}
		}

		/// <summary>
		/// Whether the module belongs to the corporate portal that only the CRM.NET editions hold:
		/// every module outside the CRM tab and the administration tab.
		/// </summary>
		public static bool IsOnlyForCRMNet(ModuleSettings settings)
		{
			return settings.TabId != AdminDB.CRMTabID && settings.TabId != Talteria.CRM.Core.DataLayer.Security.AdminTabId;
		}

		/// <summary>
		/// Shows the message to the user in a message box when the page has loaded.
		/// </summary>
		public static void RegisterInformingFunction(Page page, string message)
		{
			page.RegisterStartupScript("InformingFunction", "<script type='text/javascript'>alert('" + message.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "").Replace("\n", "\\n") + "');</script>");
		}
	}
}
