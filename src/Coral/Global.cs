using System;
using System.Security.Principal;
using System.Threading;
using System.Web;
using ASPNetPortal;
using ASPNetPortal.Components;

namespace Coral
{
	/// <summary>
	/// The portal's application: starts the IIS-style log, builds the portal settings of the
	/// requested tab, gives the signed-in user the portal roles and sends errors to the error page.
	/// </summary>
	public class Global : HttpApplication
	{
		private const string UserActiveRolesKey = "UserActiveRoles";

		/// <summary>
		/// Roles of the user of the current request.
		/// </summary>
		public static string[] UserActiveRoles
		{
			get
			{
				HttpContext context = HttpContext.Current;
				if (context == null)
					return new string[0];
				string[] roles = context.Items[UserActiveRolesKey] as string[];
				return roles == null ? new string[0] : roles;
			}
		}

		protected void Application_Start(Object sender, EventArgs e)
		{
			IISLog.StartIISLog();
		}

		/// <summary>
		/// Builds the settings of the tab named by "tabid" (-1 = the first tab) for this request.
		/// </summary>
		protected virtual void Application_BeginRequest(Object sender, EventArgs e)
		{
			int tabId = -1;
			int highlightTabId = 0;
			string param = Request.Params["tabid"];
			if (param != null && param.Length > 0)
				tabId = Int32.Parse(param);
			param = Request.Params["highlightTabId"];
			if (param != null && param.Length > 0)
				highlightTabId = Int32.Parse(param);

			PortalSettings settings = PortalSettings.GetPortalSettings(0, tabId);
			settings.ActiveTab.HighlightTabId = highlightTabId;
			Context.Items["PortalSettings"] = settings;
		}

		/// <summary>
		/// Replaces the signed-in principal with one that holds the user's portal roles.
		/// </summary>
		protected virtual void Application_AuthenticateRequest(Object sender, EventArgs e)
		{
			if (Request.IsAuthenticated)
			{
				string[] roles = UserRolesCache.GetRoles(User);
				Context.Items[UserActiveRolesKey] = roles;
				Context.User = new GenericPrincipal(User.Identity, roles);
				Thread.CurrentPrincipal = Context.User;
			}
		}

		protected void Application_Error(Object sender, EventArgs e)
		{
			Server.Transfer("~/ErrorPages/ErrorPage.aspx");
		}
	}
}
