using System;
using System.Data;
using System.Web.UI.WebControls;
using ASPNetPortal ;
using Core;

namespace ASPNetPortal.Components
{
	/// <summary>
	/// The CheckBoxSupport class defines helper methods to support the portal.
	/// </summary>
	public class CheckBoxSupport
	{



		/// <summary>
		/// The SetAuthRolesCheckboxes method is a helper function that is used
		/// to set the checkboxlist that describes which roles are authorized
		/// to edit content within a given portal module.
		/// </summary>
		public static void SetAuthRolesCheckboxes(CheckBoxList list)
		{
			// Obtain PortalSettings from Current Context

            PortalSettings portalSettings = (PortalSettings) System.Web.HttpContext.Current.Items["PortalSettings"];

			// The AdminDB instance is not used; the roles come from the static call below.
			AdminDB admindb = new AdminDB();

			// Work with Security model #3
			DataTable roles = Core.AdminDB.GetAllPortalRolesWithoutCache(portalSettings.PortalId) ;
			
			// Empty the current CheckBoxList
			list.Items.Clear();
			
			// Create a first static list item for "All Users"
			ListItem allUsers = new ListItem();
			// "All Users" has no value, so its Value falls back to its Text.
			allUsers.Text = "All Users";
			list.Items.Add(allUsers);
			
			// Populate checkboxlist with all security roles available in database
			foreach (DataRow role in roles.Rows)
			{
				ListItem item = new ListItem();
				// The database role name is used as a key into the localization strings.
				item.Text = Localization.Strings[role["RoleName"].ToString()];
				item.Value = role["RoleID"].ToString();
				list.Items.Add(item);
			}

		}


		/// <summary>
		/// The CheckAdminRoles method is a helper function that is used to check 
		/// those items within a CheckBoxList that are authorized for a particular module.
		/// </summary>
		public static void CheckAdminRoles(string rolesString, CheckBoxList list)
		{
			
			// Entries are separated by ';'. Empty entries from ";;" or a trailing ';' do not match
			// any item.
			string[] roles = rolesString.Split(';');

			foreach (ListItem item in list.Items)
			{
				foreach (string role in roles)
				{
					// Selection requires a whole-text match with CompareTo, which is
					// case-sensitive and culture-aware. Items are only selected here, never
					// cleared.
					if (item.Text.CompareTo(role) == 0)
					{
						item.Selected = true;
					}
				}
			}
		}


		/// <summary>
		/// The SetAuthorizedRoles method is a helper function that is used to
		/// create a semi-colon delimited string of all roles selected by a CheckBoxList.
		/// </summary>
		public static string SetAuthorizedRoles(CheckBoxList list, string defaultRole)
		{
			// Create temp string to build return value
			string tempString = "";
			// Counts the selected items so the first one is written without a leading ';'.
			int first = 0;
			
			// Item Text is joined, not Value. For example, "All Users" and "Editors" selected give
			// "All Users;Editors".
			for (int i=0; i<list.Items.Count; i++)
			{
				// Put a semicolon between each value
				if (list.Items[i].Selected == true)
				{
					if (first == 0)
						tempString += list.Items[i].Text;
					else
						tempString += ";" + list.Items[i].Text;
					first++;
				}
			}
        
			// Add in a default role if the string is empty
			if (defaultRole != null && defaultRole != "")
				if (tempString == null || tempString == "")
					tempString = defaultRole;
                
			return tempString;
		}


		/// <summary>
		/// The SetAuthorizedEditRolesCheckboxes methad perform much the same 
		/// functionality as the SetAuthRoleCheckboxes functionality, but will also 
		/// set the roles as selected if they exist in the AuthorizedEditRoles 
		/// string that exists within the passed in module settings object.
		/// </summary>
		public static void SetAuthorizedEditRolesCheckboxes(CheckBoxList list, bool setRoles, ModuleSettings settings, int modId)
		{
			// Obtain PortalSettings from Current Context
			PortalSettings portalSettings = (PortalSettings) System.Web.HttpContext.Current.Items["PortalSettings"];

			// The AdminDB instance is not used; the roles come from the static call below.
			AdminDB admindb = new AdminDB();
			
			// Work with Security model #3
			DataTable roles = Core.AdminDB.GetAllPortalRoles(portalSettings.PortalId) ;
			
			// Empty the current CheckBoxList
			list.Items.Clear();
			
			// Create a first static list item for "All Users"
			ListItem allUsers = new ListItem();
			allUsers.Text = "All Users";
			// Only a whole ';' entry of the role string ticks a role ("Admin" is not in "Admins;").
			if (setRoles && (";" + settings.AuthorizedEditRoles + ";").IndexOf(";All Users;") > -1)
				allUsers.Selected = true;
			list.Items.Add(allUsers);
			
			// Populate checkboxlist with all security roles desired at the moment
			foreach (DataRow role in roles.Rows)
			{
				ListItem item = new ListItem();
				// This cast throws if RoleName is DBNull.
				item.Text = (string) role["RoleName"];
				item.Value = role["RoleID"].ToString();
				if (setRoles && (";" + settings.AuthorizedEditRoles + ";").IndexOf(";" + item.Text + ";") > -1)
					item.Selected = true;
				list.Items.Add(item);
			}

            DataSet obj;

            // Only runs when setRoles is false. The first row's AuthorizedRoles value is then
            // applied through CheckAdminRoles.
            if (!setRoles)
            {
                obj = Dorledex.PortalSecurity.GetAuthorizedRolesForSingleModuleInstance(modId);
                if (obj != null)
                {
                    if (obj.Tables.Count > 0)
                    {
                        DataTable result = obj.Tables[0];
                        if (result.Rows.Count > 0)
                        {
                            string rolesString = Convert.ToString(result.Rows[0]["AuthorizedRoles"]);
                            // A DBNull converts to an empty string, which this check skips.
                            if (rolesString != null)
                                if (rolesString != "")
                                    CheckBoxSupport.CheckAdminRoles(rolesString, list);
                        }
                    }
                }
            }

		}


		/// <summary>
		/// Both text and value are the role name, so the selection is kept as names rather than
		/// IDs.
		/// </summary>
		public static void SetPortalRolesForListbox(ListBox box, int portalId)
		{
			
			// Work with Security model #3
			DataTable roles = Core.AdminDB.GetAllPortalRoles(portalId) ;
			
			// Empty the current ListBox
			box.Items.Clear();

            // Populate first item (All users)
            box.Items.Add(new ListItem("All Users", "All Users"));
			
			// Populate listbox with all security roles available in database
			foreach (DataRow role in roles.Rows)
			{
				box.Items.Add(new ListItem(role["RoleName"].ToString(), role["RoleName"].ToString()));
			}

		}

		/// <summary>
		/// Joins the trimmed Values of the selected items with ';', for example "All
		/// Users;Editors". Returns an empty string when nothing is selected.
		/// </summary>
		public static string SetModuleInstanceAccessAuthorizedRoles(ListBox box)
		{
			// Create temp string to build return value
			string tempString = "";
			int first = 0;
			
			foreach(ListItem item in box.Items)
			{
				// Put a semicolon between each value
				if (item.Selected == true)
				{
					if (first == 0)
						tempString += item.Value.Trim();
					else
						tempString += ";" + item.Value.Trim();
					first++;
				}
			}
            
			return tempString;
		}

		/// <summary>
		/// Selection looks for whole entries of the instance's access-role string. That string is
		/// fetched before the list is rebuilt.
		/// </summary>
		public static void SetAuthorizedAccessRolesCheckboxes(CheckBoxList list, bool setRoles, ModuleSettings settings, int modId)
		{

            string rolesString;
            rolesString = Dorledex.PortalSecurity.GetAuthorizedAccessRolesForSingleModuleInstance(modId);

			// Obtain PortalSettings from Current Context
			PortalSettings portalSettings = (PortalSettings) System.Web.HttpContext.Current.Items["PortalSettings"];
			
			// Work with Security model #3
			DataTable roles = Core.AdminDB.GetAllPortalRoles(portalSettings.PortalId) ;
			
			// Empty the current CheckBoxList
			list.Items.Clear();
			
			// Create a first static list item for "All Users"
			ListItem allUsers = new ListItem();
			allUsers.Text = "All Users";
			// rolesString must not be null when setRoles is true.
			if (setRoles && (";" + rolesString + ";").IndexOf(";All Users;") > -1)
				allUsers.Selected = true;
			list.Items.Add(allUsers);
			
			// Populate checkboxlist with all security roles desired at the moment
			foreach (DataRow role in roles.Rows)
			{
				ListItem item = new ListItem();
				item.Text = (string) role["RoleName"];
				item.Value = role["RoleID"].ToString();
				if (setRoles && (";" + rolesString + ";").IndexOf(";" + item.Text + ";") > -1)
					item.Selected = true;
				list.Items.Add(item);
			}

		}

	}

}
