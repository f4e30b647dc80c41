namespace Dorledex.Components
{
	using System;
	using System.Globalization;
	using System.Web;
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

		/// <summary>
		/// Whether the text reads as a number in the current culture (Convert.ToDouble takes it).
		/// </summary>
		public static bool IsConvertibleToDouble(string value)
		{
			double result;
			return double.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out result);
		}

		/// <summary>
		/// Whether the value is a date or a text that reads as one (Convert.ToDateTime takes it);
		/// null and DBNull are not.
		/// </summary>
		public static bool IsConvertibleToDateTime(object value)
		{
			DateTime result;
			return value is DateTime || (value is string && DateTime.TryParse((string)value, out result));
		}

		/// <summary>
		/// The query string that starts with the parameter: "?name=value".
		/// </summary>
		public static string AppendQueryStringParam(string name, string value)
		{
			return "?" + name + "=" + HttpUtility.UrlEncode(value);
		}
	}
}
