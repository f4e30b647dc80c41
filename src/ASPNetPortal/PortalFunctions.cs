/*
 * Groups static helpers that portal pages and modules call during a request. Control lookup climbs
 * the Parent chain to the nearest enclosing PortalModuleControl. The edit-permission overloads
 * resolve a module's settings from a control or an ID and pass them to one method that combines
 * tab, module-definition and module role checks into a single rights value. The permission and
 * redirect helpers both read the PortalSettings stored in HttpContext.Current.Items under
 * "PortalSettings", so they only work inside a request where that item has been set.
 */
using System;
using System.Data.OleDb;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Security.Cryptography;
using System.Text;
using Dorledex;

namespace ASPNetPortal
{
	/// <summary>
	/// The PortalFunctions are a series of utility functions that are used internally
	/// and are available to the entire Portal application.
	/// </summary>
	public class PortalFunctions
	{
		/// <summary>
		/// FindParentPortalModuleControl() finds the parent <see cref="PortalModuleControl"/> of 
		/// the <see cref="System.Web.UI.Control"/> referenced as currentControl.
		/// </summary>
		/// <param name="currentControl">The child control from which to find the parent control.</param>
		/// <returns>The parent <see cref="PortalModuleControl"/>.</returns>
		public static PortalModuleControl FindParentPortalModuleControl(Control currentControl, params Type[] excludedTypes)
		{
			// A null start control, or reaching the top of the tree without a match, yields null.
			if (currentControl != null)
			{
				bool isExcludedType = false;
				// Matching is by exact runtime type, so a subclass of an excluded type is not
				// excluded.
				if (excludedTypes != null && excludedTypes.Length>0)
				{
					foreach (Type excludedType in excludedTypes)
						if (currentControl.GetType().Equals(excludedType))
						{
							isExcludedType = true;
							break;
						}
				}

				PortalModuleControl checkedControl = currentControl as PortalModuleControl;
				if (checkedControl != null && !isExcludedType)
				{
					return checkedControl;
				}

				if (currentControl.Parent != null)
				{
					// The recursion calls the single-argument overload, so excludedTypes applies
					// only to the starting control, and an ancestor of an excluded type is still
					// returned.
					PortalModuleControl result = FindParentPortalModuleControl(currentControl.Parent);
					if (result != null)
						return result;
					else
						return null;
				}
				else
				{
					return null;
				}
			}
			else
			{
				return null;
			}
		}

		public static PortalModuleControl FindParentPortalModuleControl(Control currentControl)
		{
			// A null array reaches excludedTypes, which the null check in the other overload
			// accepts.
			return FindParentPortalModuleControl(currentControl, null);
		}

		/// <summary>
		/// Reads the configuration (what are the user roles that have rights to edit the passed module) 
		/// of the passed module and determines functional rights of the current user on this module, editing
		/// </summary>
		public static PortalEnumerationTypes.EditRightsType GetEditPermissions(ModuleSettings moduleSettings)
		{
            PortalSettings portalSettings = (PortalSettings)HttpContext.Current.Items["PortalSettings"];
			bool allowedToEditTab = PortalSecurity.IsInRoles(Dorledex.PortalSecurity.GetTabAuthorizedEditors(portalSettings.ActiveTab.TabId));
			bool allowedToEditClassModule = false;
			bool allowedToEditModule = false;
			// With no settings both module-level flags count as granted, so the result is
			// AllEditRights when the user may edit the tab and NoRights otherwise.
			if (moduleSettings == null)
			{
				allowedToEditClassModule = true;
				allowedToEditModule = true;
			}
			else
			{
				allowedToEditClassModule = PortalSecurity.IsInRoles(moduleSettings.ModuleDefinitionAuthorizedEditorsRoles);
				allowedToEditModule = PortalSecurity.IsInRoles(moduleSettings.AuthorizedEditRoles);
			}

			// Rights build on each other: tab only gives TabEditRights, tab plus definition gives
			// TabAndModuleClassEditRights, and all three give AllEditRights. Any other mix, such
			// as tab and module rights without definition rights, falls through to NoRights.
			if (allowedToEditTab && !allowedToEditClassModule && !allowedToEditModule) { return PortalEnumerationTypes.EditRightsType.TabEditRights; }
			if (allowedToEditTab && allowedToEditClassModule && !allowedToEditModule) { return PortalEnumerationTypes.EditRightsType.TabAndModuleClassEditRights; }
			if (allowedToEditTab && allowedToEditClassModule && allowedToEditModule) { return PortalEnumerationTypes.EditRightsType.AllEditRights; }
			return PortalEnumerationTypes.EditRightsType.NoRights;
		}
		
		public static PortalEnumerationTypes.EditRightsType GetEditPermissions(PortalModuleControl checkedControl)
		{
			
			if (checkedControl != null)
			{
				ModuleSettings moduleSettings = checkedControl.ModuleConfiguration;
				// The configuration attached to the control is used first, and the lookup by
				// ModuleId is the fallback.
				if (moduleSettings == null) moduleSettings = PortalSettings.GetModuleById(checkedControl.ModuleId);
					if (moduleSettings != null)
						return GetEditPermissions(moduleSettings);
			}
			// A null control or an unresolved module is judged on tab rights alone, through the
			// null-settings path.
			return GetEditPermissions((ModuleSettings)null);
		}

		public static PortalEnumerationTypes.EditRightsType GetEditPermissions(int moduleID)
		{
		    ModuleSettings moduleSettings = PortalSettings.GetModuleById(moduleID);
		    if (moduleSettings != null)
		        return GetEditPermissions(moduleSettings);
		
		    // An ID with no module settings gets the same tab-only result.
		    return GetEditPermissions((ModuleSettings)null);
		}

		public static void GoToInitialTab()
		{
			// Guid.Empty and an empty string mean no selected item and no extra query text.
			GoToInitialTab(Guid.Empty, string.Empty);
		}

		public static void GoToInitialTab(Guid selectedId)
		{
			GoToInitialTab(selectedId, string.Empty);
		}

		public static void GoToInitialTab(string additionaRequest)
		{
			GoToInitialTab(Guid.Empty, additionaRequest);
		}

		public static void GoToInitialTab(Guid selectedId, string additionalRequest)
		{
            PortalSettings portalSettings = (PortalSettings)HttpContext.Current.Items["PortalSettings"];
            string tabIds = portalSettings.ActiveTab.TabId.ToString();
            string highlightedTabIds = portalSettings.ActiveTab.HighlightTabId.ToString();

			// Tab IDs are compared as strings. When the active or highlighted tab is the CRM tab,
			// the current URL is reloaded instead of building a ShowTabs link.
			if (tabIds.Equals(AdminDB.CRMTabID.ToString()) || highlightedTabIds.Equals(AdminDB.CRMTabID.ToString()) )
				HttpContext.Current.Response.Redirect(Functions.GetCurrentFullURL);
            else if (!Functions.IsEmptyString(tabIds) && tabIds != "0")
            {
                StringBuilder q = new StringBuilder();
                // For example, TabId 5, HighlightTabId 3 and additionalRequest "mode=edit" give
                // "~/ShowTabs.aspx?highlightTabId=3&tabid=5&mode=edit".
                q.Append("~/ShowTabs.aspx?highlightTabId=" + highlightedTabIds + "&tabid=" + tabIds);
                if (selectedId != System.Guid.Empty) q.Append("&Selected_Id=" + selectedId.ToString());
                // The extra text is appended unchanged after "&", so callers must pass key=value
                // pairs that are already formed and encoded.
                if (additionalRequest != null && additionalRequest.Length > 0) q.Append("&" + additionalRequest);
                // Response.Redirect with only a URL ends the current response, so code after a
                // GoToInitialTab call does not run.
                HttpContext.Current.Response.Redirect(q.ToString());
            }
            else
                HttpContext.Current.Response.Redirect("~/ShowTabs.aspx?tabid=-1");
		}



        public static string ReturnPageColorStyle(PortalEnumerationTypes.ColorStyles colEnum)
        {
            // Every color style gets an empty string.
            return String.Empty;
        }

    }

}
