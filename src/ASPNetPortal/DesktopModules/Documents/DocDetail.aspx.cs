namespace ASPNetPortal.DesktopModules.Documents
{
	using System;

	/// <summary>
	/// Page with the properties of one document.
	/// </summary>
	public class DocDetail : ASPNetPortal.Portal
	{
		public static void FullRedirect(PortalModuleControl control, string projectId, string folderId, string itemId)
		{
			EditDocs.CompleteRedirectWithItemId(control, Convert.ToInt32(folderId), Convert.ToInt32(projectId), -1, Convert.ToInt32(itemId), typeof(DocDetail));
		}
	}
}
