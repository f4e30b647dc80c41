namespace ASPNetPortal.DesktopModules.Documents
{
	using System;
	using System.Collections;

	/// <summary>
	/// Page of the document editor; the document lists come here with the folder, project,
	/// document type and item (0 = a new document) in the query.
	/// </summary>
	public class EditDocs : ASPNetPortal.Portal
	{
		public static string folderIdReq = "FolderID";
		public static string documentTypeIdReq = "DocumentTypeID";
		public static string projectIdReq = "ProjectID";
		public static string ItemIdReq = "ItemID";
		public static string ActivityIdReq = "ActivityID";
		public static string BOIdReq = "BOID";

		/// <summary>
		/// Opens the editor for a new document of the business opportunity.
		/// </summary>
		public static void RedirectWithBO(PortalModuleControl control, string boId)
		{
			control.Redirect(typeof(EditDocs), BOIdReq, boId);
		}

		/// <summary>
		/// Opens the editor for a new document of the activity.
		/// </summary>
		public static void RedirectWithActivity(PortalModuleControl control, string activityId)
		{
			control.Redirect(typeof(EditDocs), ActivityIdReq, activityId);
		}

		/// <summary>
		/// Opens the editor for a new document with the list's folder, project and type; the
		/// list's selected item goes along as the old item.
		/// </summary>
		public static void CompleteRedirectWithItemId(PortalModuleControl control, int folderId, int projectId, int documentTypeId, int itemId)
		{
			Redirect(control, folderId, projectId, documentTypeId, Dorledex.DesktopModules.Documents.BaseDocs.OldItemIdReq, itemId, typeof(EditDocs));
		}

		/// <summary>
		/// Goes to the target page of the item (properties, header, check-in) with the list's
		/// folder, project and type.
		/// </summary>
		public static void CompleteRedirectWithItemId(PortalModuleControl control, int folderId, int projectId, int documentTypeId, int itemId, Type target)
		{
			Redirect(control, folderId, projectId, documentTypeId, ItemIdReq, itemId, target);
		}

		// The list's module and the way back to the list go along.
		internal static void Redirect(PortalModuleControl control, int folderId, int projectId, int documentTypeId, string itemKey, int itemId, Type target)
		{
			Hashtable parameters = new Hashtable();
			parameters.Add(folderIdReq, folderId);
			parameters.Add(projectIdReq, projectId);
			parameters.Add(documentTypeIdReq, documentTypeId);
			parameters.Add(itemKey, itemId);
			parameters.Add(DocumentFromTemplate.moduleIdReq, control.ModuleId);
			parameters.Add("GoBackUrl", control.Server.UrlEncode(control.Request.Url.AbsoluteUri));
			control.Redirect(target, parameters);
		}
	}
}
