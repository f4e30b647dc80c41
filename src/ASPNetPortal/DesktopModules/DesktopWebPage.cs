/*
 * Base page for desktop module pages that hides the tab strip and expires one second after the
 * request. On load it sends the user to the access-denied page unless the module rights check
 * passes for the active roles. Subclasses must override GetModuleInstanceId, which the rights
 * check calls.
 */
namespace ASPNetPortal.DesktopModules
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class DesktopWebPage : Portal
    {
		public DesktopWebPage()
		{
			
		}

		#region Overrides of Portal

		protected override bool ShowTabs()
		{
			return false;
		}

		protected override DateTime Expires
		{
			// Content expires one second after the request, so caches keep it only briefly.
			get { return DateTime.Now.AddSeconds(1); }
		}
		
		#endregion

		#region Event Handlers

		protected override void OnLoad(EventArgs e) 
		{
			base.OnLoad(e);

			string[] userActiveRoles = this.UserActiveRoles;

			int accessModuleId = this.GetAccessModuleId();
			// The flag starts as the OR of every enum value, then each non-empty role's check
			// result is ANDed in, so a reason survives only if every checked role reports it.
			int[] RightsNotApplicableReasonValues = (int[])Enum.GetValues(typeof(Dorledex.PortalSecurity.RightsNotApplicableReason));
			Dorledex.PortalSecurity.RightsNotApplicableReason rightsNotApplicableReasonsFlag = Dorledex.PortalSecurity.RightsNotApplicableReason.NoReason;

			foreach(int RightsNotApplicableReasonValue in RightsNotApplicableReasonValues)
				rightsNotApplicableReasonsFlag |= (Dorledex.PortalSecurity.RightsNotApplicableReason)Enum.Parse(rightsNotApplicableReasonsFlag.GetType(), RightsNotApplicableReasonValue.ToString());

			// When GetAccessModuleId returns -1 the instance id is checked; otherwise the id it
			// returned is checked.
			if(accessModuleId == -1) 
			{
				foreach(string role in userActiveRoles)
					if(role.Length > 0) 
					{
						Dorledex.PortalSecurity.RightsNotApplicableReason moduleDefRightsNotApplicableReasons = Dorledex.PortalSecurity.CheckEffectiveModuleRights(GetModuleInstanceId(), role, true);
						rightsNotApplicableReasonsFlag &= moduleDefRightsNotApplicableReasons;
					}
			}
			else
				foreach(string role in userActiveRoles)
					if(role.Length > 0) 
					{
						Dorledex.PortalSecurity.RightsNotApplicableReason moduleInstanceRightsNotApplicableReasons = Dorledex.PortalSecurity.CheckEffectiveModuleRights(accessModuleId, role, true);
						rightsNotApplicableReasonsFlag &= moduleInstanceRightsNotApplicableReasons;
					}

			// With no non-empty roles the flag keeps the OR of all values; any result other than
			// NoReason redirects with the surviving reasons.
			if(!rightsNotApplicableReasonsFlag.Equals(Dorledex.PortalSecurity.RightsNotApplicableReason.NoReason)) 
			{
				ASPNetPortal.Admin.EditAccessDenied.Redirect(rightsNotApplicableReasonsFlag, accessModuleId);
			}
		}

		#endregion

		#region Protected Virtual Methods

		protected virtual int GetAccessModuleId() 
		{
			return Dorledex.PortalSecurity.GetModuleDefIdByInstanceId(GetModuleInstanceId());
		}

		protected virtual int GetModuleInstanceId() 
		{
			// Throws for any page that does not override it, including when reached through OnLoad
			// or GetAccessModuleId.
			throw new Exception("You have to override GetModuleInstanceId virtual method in an inherited class.");
		}

		protected virtual string GetModuleTabAuthRoles() 
		{
			// Both role helpers read PortalSettings from HttpContext.Items and use the active
			// tab's id.
			PortalSettings portalSettings = (PortalSettings) HttpContext.Current.Items["PortalSettings"];
			return Dorledex.PortalSecurity.GetTabAccessAuthorizedRoles(portalSettings.ActiveTab.TabId);
		}

		protected virtual string GetModuleTabEditRoles() 
		{
			PortalSettings portalSettings = (PortalSettings) HttpContext.Current.Items["PortalSettings"];
			return Dorledex.PortalSecurity.GetTabAuthorizedEditors(portalSettings.ActiveTab.TabId);
		}

		#endregion
	}
}
