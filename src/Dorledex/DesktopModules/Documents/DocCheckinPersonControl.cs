/*
 * Static navigation helpers for person document check-in, plus the step taken after a person
 * contact is updated. Most helpers redirect to the EditDocs page, adding query parameters as name
 * and value pairs with each integer id written as its decimal string. The two Redirect overloads
 * taking an item id or a parameter table open DocCheckinPerson instead. AfterUpdate leaves for the
 * person's detail view, on its documents section. Keys come from BaseDocs and EditDocs constants,
 * apart from one literal.
 */
namespace Dorledex.DesktopModules.Documents
{
	using System;
	using System.Collections;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using Ixleria.Torlafen.Contracts.PublicEntities;
	using Ixleria.Torlafen.Documents;
	using Ixleria.Torlafen.Documents.Entities;
	using Ixleria.Torlafen.Documents.Exceptions;
	using Ixleria.Torlafen.Documents.PublicEntities;
	using Ixleria.Torlafen.Documents.Services;
	using Dorledex.DesktopModules.Documents;

	using ASPNetPortal.DesktopModules.Contacts;
	using ASPNetPortal.DesktopModules.Documents;

	public abstract class DocCheckinPersonControl : DocCheckinContactControl
	{
		#region Redirect

        /// <summary>
        /// Opens EditDocs without any parameters.
        /// </summary>
        public static void Redirect(ASPNetPortal.PortalModuleControl control)
		{
			control.Redirect(typeof (ASPNetPortal.DesktopModules.Documents.EditDocs));
		}

        public static void RedirectWithFolder(ASPNetPortal.PortalModuleControl control, int folderID)
		{
			control.Redirect(typeof (EditDocs),
				BaseDocs.folderIdReq, folderID.ToString()
				);
		}
		public static void RedirectWithFolder(ASPNetPortal.PortalModuleControl control, int folderID, int documentTypeId)
		{
			control.Redirect(typeof (EditDocs),
				BaseDocs.folderIdReq, folderID.ToString(),
                BaseDocs.documentTypeIdReq, documentTypeId.ToString()
				);
		}

        public static void RedirectWithProject(ASPNetPortal.PortalModuleControl control, int projectId, int folderID)
        {
            control.Redirect(typeof(EditDocs),
                BaseDocs.folderIdReq, folderID.ToString(),
                BaseDocs.projectIdReq, projectId.ToString()
                );
        }

        public static void CompleteRedirect(ASPNetPortal.PortalModuleControl control, int folderId,  int projectId, int documentTypeId)
        {
            // With folderId 4, projectId 9 and documentTypeId 1, EditDocs receives "4", "9" and
            // "1" under the folder, project and document type keys.
            control.Redirect(typeof(EditDocs), 
                BaseDocs.folderIdReq, folderId.ToString(),
                BaseDocs.projectIdReq, projectId.ToString(),
                BaseDocs.documentTypeIdReq, documentTypeId.ToString()
                );
        }

        /// <summary>
        /// Sends the item id only as OldItemIdReq; ItemIdReq is left out.
        /// </summary>
        public static void CompleteRedirectWithItemId(ASPNetPortal.PortalModuleControl sender, int folderId, int projectId, int documentTypeId, int itemId)
        {
            sender.Redirect(typeof(EditDocs),
                BaseDocs.folderIdReq, folderId.ToString(),
                BaseDocs.projectIdReq, projectId.ToString(),
                BaseDocs.documentTypeIdReq, documentTypeId.ToString(),
                BaseDocs.OldItemIdReq, itemId.ToString());
        }

        /// <summary>
        /// The destination page is chosen by the caller, and the item id is repeated under
        /// OldItemIdReq and ItemIdReq so either key finds it.
        /// </summary>
        public static void CompleteRedirectWithItemId(ASPNetPortal.PortalModuleControl sender, int folderId, int projectId, int documentTypeId, int itemId, Type target)
        {
            sender.Redirect(target,
                BaseDocs.folderIdReq, folderId.ToString(),
                BaseDocs.projectIdReq, projectId.ToString(),
                BaseDocs.documentTypeIdReq, documentTypeId.ToString(),
                BaseDocs.OldItemIdReq, itemId.ToString(),
                BaseDocs.ItemIdReq, itemId.ToString());
        }


		public static void RedirectWithItem(ASPNetPortal.PortalModuleControl sender, int itemId)
		{
			sender.Redirect(typeof(EditDocs), 
				BaseDocs.OldItemIdReq, itemId.ToString());
		}
		public static void RedirectWithActivity (ASPNetPortal.PortalModuleControl sender, string activityId )
		{
			sender.Redirect(typeof(EditDocs), 
				EditDocs.ActivityIdReq, activityId );
		}
		// 28.3.2014
		public static void RedirectWithActivityAndFirm(ASPNetPortal.PortalModuleControl sender, string activityId, string FirmId)
		{
			// The contact id is sent under the literal key "ContactId", not under a named
			// constant.
			sender.Redirect(typeof(EditDocs),
				EditDocs.ActivityIdReq, activityId,
				"ContactId", FirmId);
		}
		/// <summary>
		/// This overload targets DocCheckinPerson, not EditDocs, and passes the id under
		/// BaseDocs.ItemIdReq.
		/// </summary>
		public static void Redirect(ASPNetPortal.PortalModuleControl sender, int itemId)
		{
			sender.Redirect (typeof (DocCheckinPerson),
				BaseDocs.ItemIdReq, itemId.ToString() );
		}
		/// <summary>
		/// The parameter table is forwarded as given to the DocCheckinPerson redirect.
		/// </summary>
		public static void Redirect(ASPNetPortal.PortalModuleControl sender, Hashtable contextParams)
		{
			sender.Redirect (typeof (DocCheckinPerson), contextParams );
		}
        #endregion
        #region Parent abstract implementations

		/// <summary>
		/// The updated contact's id is cast to Guid and used to open the person detail view on its
		/// Documents section.
		/// </summary>
		public override void AfterUpdate(Ixleria.Torlafen.Contacts.Support.NullableGuid contactId) 
		{
			//Go to PersonDetail by default.
			ShowPersonDetail.Redirect((Guid)contactId,
                ASPNetPortal.DesktopModules.Contacts.PersonDetail.PersonDetailEnum.Documents);
		}
		#endregion
	}
}
