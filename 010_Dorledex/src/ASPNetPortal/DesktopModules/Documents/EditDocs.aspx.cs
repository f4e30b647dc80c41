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

		public static void CompleteRedirectWithItemId(PortalModuleControl control, int folderId, int projectId, int documentTypeId, int itemId)
		{
			CompleteRedirectWithItemId(control, folderId, projectId, documentTypeId, itemId, typeof(EditDocs));
		}

		/// <summary>
		/// Goes to the target document page with the list's folder, project, type, item and
		/// module, and the way back to the list.
		/// </summary>
		public static void CompleteRedirectWithItemId(PortalModuleControl control, int folderId, int projectId, int documentTypeId, int itemId, Type target)
		{
			Hashtable parameters = new Hashtable();
			parameters.Add(folderIdReq, folderId);
			parameters.Add(projectIdReq, projectId);
			parameters.Add(documentTypeIdReq, documentTypeId);
			parameters.Add(ItemIdReq, itemId);
			parameters.Add(DocumentFromTemplate.moduleIdReq, control.ModuleId);
			parameters.Add("GoBackUrl", control.Server.UrlEncode(control.Request.Url.AbsoluteUri));
			control.Redirect(target, parameters);
		}
	}
}
