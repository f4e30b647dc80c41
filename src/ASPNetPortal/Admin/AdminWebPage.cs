namespace ASPNetPortal.Admin
{
	using System;
	using System.Web;

	/// <summary>
	/// Base of the administration pages: only the managers of the tab may use them.
	/// </summary>
	public abstract class AdminWebPage : Portal
	{
		/// <summary>
		/// The roles (";"-joined) that manage the tab being administered.
		/// </summary>
		protected abstract string GetTabManagingRoles();

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (!PortalSecurity.IsInRoles(GetTabManagingRoles()))
				EditAccessDenied.Redirect(PortalSecurity.RightsNotApplicableReason.TabEditor, GetModuleInstanceId());
		}
	}

	/// <summary>
	/// The page that tells the user which rights are missing for an edit.
	/// </summary>
	public class EditAccessDenied : Portal
	{
		/// <summary>
		/// Sends the user to the page with the missing rights (flags) and the module concerned.
		/// </summary>
		public static void Redirect(PortalSecurity.RightsNotApplicableReason reason, int moduleId)
		{
			HttpContext.Current.Response.Redirect("~/Admin/EditAccessDenied.aspx?reason=" + (int)reason + "&mid=" + moduleId, true);
		}
	}
}
