namespace Dorledex.DesktopModules.Documents
{
	using System;

	/// <summary>
	/// Base of the document pages: the query keys they are opened with and the activity the
	/// document belongs to (-1 none).
	/// </summary>
	public class BaseDocs : Dorledex.Portal
	{
		public static string folderIdReq = ASPNetPortal.DesktopModules.Documents.EditDocs.folderIdReq;
		public static string documentTypeIdReq = ASPNetPortal.DesktopModules.Documents.EditDocs.documentTypeIdReq;
		public static string projectIdReq = ASPNetPortal.DesktopModules.Documents.EditDocs.projectIdReq;
		public static string ItemIdReq = ASPNetPortal.DesktopModules.Documents.EditDocs.ItemIdReq;
		public static string OldItemIdReq = "OldItemID";

		public int ActivityId
		{
			get { return Dorledex.Functions.IsConvertibleToInt32(Request[ASPNetPortal.DesktopModules.Documents.EditDocs.ActivityIdReq]) ? Convert.ToInt32(Request[ASPNetPortal.DesktopModules.Documents.EditDocs.ActivityIdReq]) : -1; }
		}
	}
}
