/*
 * Runs full-text searches over one announcements or events module at a time, choosing the
 * data-access overload from the current user's roles. Two methods load module identifiers through
 * stored procedures on the portal connection. The two search methods read the module's authorized
 * roles, the request's PortalSettings and the tab and module editor lists. They return an empty
 * DataSet, not null, when the module has no roles row. CheckNumberOfRecords is the guard both use
 * on that roles lookup.
 */
namespace ASPNetPortal.Components
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.Security;

	/// <summary>
	/// Summary description for FullTextSearchSupport.
	/// </summary>
	public class FullTextSearchSupport
	{
		public FullTextSearchSupport()
		{
		}

		public static DataSet GetAllAnnouncementModules()
		{
			SqlConnection connection = Connections.Portal;

			// The adapter's SelectCommand runs this stored procedure on the shared portal
			// connection; Fill opens that connection if it is closed and closes it again
			// afterwards.
			SqlDataAdapter command = new SqlDataAdapter("GetAnnouncementModulesIdentifiers", connection);

			command.SelectCommand.CommandType = CommandType.StoredProcedure;

			DataSet modules = new DataSet();

			command.Fill(modules);

			return modules;
		}

		/// <summary>
		/// Same pattern as GetAllAnnouncementModules, using the event identifiers procedure.
		/// </summary>
		public static DataSet GetAllEventModules()
		{
			SqlConnection connection = Connections.Portal;

			SqlDataAdapter command = new SqlDataAdapter("GetEventModulesIdentifiers", connection);

			command.SelectCommand.CommandType = CommandType.StoredProcedure;

			DataSet modules = new DataSet();

			command.Fill(modules);

			return modules;
		}

		/// <summary>
		/// Members of the module's authorized roles get the plain GetAnnouncementsByFulltext
		/// result. So do users who are editors of both the active tab and this module. Anyone else
		/// gets the overload called with true. With no roles row at all, the empty DataSet created
		/// here is returned unchanged.
		/// </summary>
		public static DataSet GetModuleAnnouncements(int moduleId, string searchText)
		{
			DataSet announcements = new DataSet();

			DataSet AuthorizedRoles = Dorledex.PortalSecurity.GetAuthorizedRolesForSingleModuleInstance(moduleId);

			// Requires PortalSettings to have been stored in the request's Items; its ActiveTab
			// supplies the tab id for the editor test.
			PortalSettings p = (PortalSettings) HttpContext.Current.Items["PortalSettings"];

			if (CheckNumberOfRecords(AuthorizedRoles))
			{
				// Only the first row of the first table is read, and its AuthorizedRoles value is
				// handed whole to IsInRoles as a role list.
				string AuthorizedRolesList = Convert.ToString(AuthorizedRoles.Tables[0].Rows[0]["AuthorizedRoles"]);

				AnnouncementsDB announcementsDB = new AnnouncementsDB();

				if ((AuthorizedRolesList != null) && (AuthorizedRolesList != ""))
				{
					if (PortalSecurity.IsInRoles(AuthorizedRolesList))
						announcements = announcementsDB.GetAnnouncementsByFulltext(moduleId, searchText);
					// If the user is not in the list of authorized roles to access the module
					// is going to be checked if he or is able to access it as an administrator or editor
					else
					{
						// Both lists must match: being an editor of the tab alone, or of the
						// module alone, falls through to the call with true.
						if (PortalSecurity.IsInRoles(Dorledex.PortalSecurity.GetTabAuthorizedEditors(p.ActiveTab.TabId)) && PortalSecurity.IsInRoles(Dorledex.PortalSecurity.GetEditorsForSingleMenuInstance(moduleId)))
							announcements = announcementsDB.GetAnnouncementsByFulltext(moduleId, searchText);
						// If the user is not an administrator or editor the page is going to be loaded without edition capabilities
						else
							announcements = announcementsDB.GetAnnouncementsByFulltext(moduleId, searchText, true);
					}
				}
				else
				{
					// An empty role list skips straight to the editor test, so a non-editor still
					// gets results, but through the overload with true.
					if (PortalSecurity.IsInRoles(Dorledex.PortalSecurity.GetTabAuthorizedEditors(p.ActiveTab.TabId)) && PortalSecurity.IsInRoles(Dorledex.PortalSecurity.GetEditorsForSingleMenuInstance(moduleId)))
						announcements = announcementsDB.GetAnnouncementsByFulltext(moduleId, searchText);
					else
						announcements = announcementsDB.GetAnnouncementsByFulltext(moduleId, searchText, true);
				}
			}

			return announcements;
		}

		/// <summary>
		/// Uses the same role decision as GetModuleAnnouncements, with two more inputs per call.
		/// SqlFunctions.IsMSDEUsed picks GetEventsByFulltext_MSDE over GetEventsByFulltext. The
		/// Name of the culture returned by CulturesDB.SetCultureInfoFromSession is passed along.
		/// </summary>
		public static DataSet GetModuleEvents(int moduleId, string searchText)
		{
			DataSet events = new DataSet();

			DataSet AuthorizedRoles = Dorledex.PortalSecurity.GetAuthorizedRolesForSingleModuleInstance(moduleId);

			// Obtain portalSettings form Context
			PortalSettings p = (PortalSettings) HttpContext.Current.Items["PortalSettings"];

			if (CheckNumberOfRecords(AuthorizedRoles))
			{
				string AuthorizedRolesList = Convert.ToString(AuthorizedRoles.Tables[0].Rows[0]["AuthorizedRoles"]);

				EventsDB eventsDB = new EventsDB();

				if ((AuthorizedRolesList != null) && (AuthorizedRolesList != ""))
				{
					if (PortalSecurity.IsInRoles(AuthorizedRolesList))
					{
						// Every branch repeats this MSDE test and reads the culture from session
						// again for the single call it makes.
						if (!SqlFunctions.IsMSDEUsed())
							events = eventsDB.GetEventsByFulltext(moduleId, searchText, ASPNetPortal.CulturesDB.SetCultureInfoFromSession().Name);
						else
							events = eventsDB.GetEventsByFulltext_MSDE(moduleId, searchText, ASPNetPortal.CulturesDB.SetCultureInfoFromSession().Name);
					}
					else
					{
						if (PortalSecurity.IsInRoles(Dorledex.PortalSecurity.GetTabAuthorizedEditors(p.ActiveTab.TabId)) && PortalSecurity.IsInRoles(Dorledex.PortalSecurity.GetEditorsForSingleMenuInstance(moduleId)))
						{
							if (!SqlFunctions.IsMSDEUsed())
								events = eventsDB.GetEventsByFulltext(moduleId, searchText, ASPNetPortal.CulturesDB.SetCultureInfoFromSession().Name);
							else
								events = eventsDB.GetEventsByFulltext_MSDE(moduleId, searchText, ASPNetPortal.CulturesDB.SetCultureInfoFromSession().Name);
						}
						else
						{
							// Passes true, as in the announcements search, for users outside the
							// roles who are not editors of both tab and module.
							if (!SqlFunctions.IsMSDEUsed())
								events = eventsDB.GetEventsByFulltext(moduleId, searchText, true, ASPNetPortal.CulturesDB.SetCultureInfoFromSession().Name);
							else
								events = eventsDB.GetEventsByFulltext_MSDE(moduleId, searchText, true, ASPNetPortal.CulturesDB.SetCultureInfoFromSession().Name);
						}
					}
				}
				else
				{
					if (PortalSecurity.IsInRoles(Dorledex.PortalSecurity.GetTabAuthorizedEditors(p.ActiveTab.TabId)) && PortalSecurity.IsInRoles(Dorledex.PortalSecurity.GetEditorsForSingleMenuInstance(moduleId)))
					{
						if (!SqlFunctions.IsMSDEUsed())
							events = eventsDB.GetEventsByFulltext(moduleId, searchText, ASPNetPortal.CulturesDB.SetCultureInfoFromSession().Name);
						else
							events = eventsDB.GetEventsByFulltext_MSDE(moduleId, searchText, ASPNetPortal.CulturesDB.SetCultureInfoFromSession().Name);
					}
					else
					{
						if (!SqlFunctions.IsMSDEUsed())
							events = eventsDB.GetEventsByFulltext(moduleId, searchText, true, ASPNetPortal.CulturesDB.SetCultureInfoFromSession().Name);
						else
							events = eventsDB.GetEventsByFulltext_MSDE(moduleId, searchText, true, ASPNetPortal.CulturesDB.SetCultureInfoFromSession().Name);
					}
				}
			}
			return events;
		}

		/// <summary>
		/// True only when ds is non-null, has at least one table and that first table has a row. A
		/// null DataSet or an empty first table gives false, which makes the search methods return
		/// their empty DataSet.
		/// </summary>
		public static bool CheckNumberOfRecords(DataSet ds)
		{
			bool result = false;

			if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
				result = true;

			return(result);
		}
	}
}
