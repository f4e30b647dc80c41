namespace ASPNetPortal.DesktopModules.Documents
{
	/// <summary>
	/// Page creating a document from a document template, reached like the document editor.
	/// </summary>
	public class DocumentFromTemplate : ASPNetPortal.Portal
	{
		public static string moduleIdReq = "ModuleIdReq";

		/// <summary>
		/// Goes through EditDocs with the item id under BaseDocs.OldItemIdReq, but the target is
		/// this page instead of the editor.
		/// </summary>
		public static void CompleteRedirectWithItemId(PortalModuleControl control, int folderId, int projectId, int documentTypeId, int itemId)
		{
			EditDocs.Redirect(control, folderId, projectId, documentTypeId, Dorledex.DesktopModules.Documents.BaseDocs.OldItemIdReq, itemId, typeof(DocumentFromTemplate));
		}

		/// <summary>
		/// Only the activity id is passed on.
		/// </summary>
		public static void RedirectWithActivity(PortalModuleControl control, string activityId)
		{
			control.Redirect(typeof(DocumentFromTemplate), EditDocs.ActivityIdReq, activityId);
		}

		/// <summary>
		/// Only the business object id is passed on.
		/// </summary>
		public static void RedirectWithBO(PortalModuleControl control, string boId)
		{
			control.Redirect(typeof(DocumentFromTemplate), EditDocs.BOIdReq, boId);
		}
	}
}
