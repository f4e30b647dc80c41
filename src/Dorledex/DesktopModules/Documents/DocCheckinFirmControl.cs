/*
 * Static navigation helpers for firm document check-in, plus the step taken after a firm contact
 * is updated. Most helpers send the user to the EditDocs page with query parameters built from
 * their arguments, each integer id turned into its decimal string. The Redirect overloads taking
 * an item id or a parameter table open the DocCheckinFirm page instead. AfterUpdate moves on to
 * the firm's detail view, on its documents section. Parameter names come from BaseDocs and
 * EditDocs constants, except one literal key.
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

	public abstract class DocCheckinFirmControl : DocCheckinContactControl
	{
		#region Redirect

        /// <summary>
        /// Opens EditDocs with no parameters.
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
            // Arguments go out as name and value pairs; with folderId 3, projectId 7 and
            // documentTypeId 2 the page receives "3", "7" and "2" under the folder, project and
            // document type keys.
            control.Redirect(typeof(EditDocs), 
                BaseDocs.folderIdReq, folderId.ToString(),
                BaseDocs.projectIdReq, projectId.ToString(),
                BaseDocs.documentTypeIdReq, documentTypeId.ToString()
                );
        }

        /// <summary>
        /// The item id is passed only under OldItemIdReq, not under ItemIdReq.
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
        /// The caller chooses the destination page, and the same item id is sent under both
        /// OldItemIdReq and ItemIdReq, so a target reading either key gets it.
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
			// The firm id travels under the literal key "ContactId" rather than a BaseDocs or
			// EditDocs constant.
			sender.Redirect(typeof(EditDocs),
				EditDocs.ActivityIdReq, activityId,
				"ContactId", FirmId);
		}
		/// <summary>
		/// Unlike the overload without an item id, this one opens DocCheckinFirm, passing the id
		/// under BaseDocs.ItemIdReq.
		/// </summary>
		public static void Redirect(ASPNetPortal.PortalModuleControl sender, int itemId)
		{
			sender.Redirect (typeof (DocCheckinFirm),
				BaseDocs.ItemIdReq, itemId.ToString() );
		}
		/// <summary>
		/// Hands the caller's parameter table unchanged to the redirect to DocCheckinFirm.
		/// </summary>
		public static void Redirect(ASPNetPortal.PortalModuleControl sender, Hashtable contextParams)
		{
			sender.Redirect (typeof (DocCheckinFirm), contextParams );
		}
        #endregion
		#region Parent abstract implementations

		/// <summary>
		/// Receives the updated contact's id, casts it to Guid and opens the firm detail view on
		/// its Documents section.
		/// </summary>
		public override void AfterUpdate(Ixleria.Torlafen.Contacts.Support.NullableGuid contactId) 
		{
			ShowFirmDetail.Redirect((Guid)contactId,
                ASPNetPortal.DesktopModules.Contacts.FirmDetail.FirmDetailEnum.Documents);
		}
		#endregion
	}
}
