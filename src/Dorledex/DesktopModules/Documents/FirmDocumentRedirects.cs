namespace Dorledex.DesktopModules.Documents
{
	using ASPNetPortal;
	using ASPNetPortal.DesktopModules.Documents;

	/// <summary>
	/// Properties of one document of a firm (the firm document pages, reached from a firm's
	/// business opportunity or activity).
	/// </summary>
	public abstract class FirmDocDetailControl : PortalModuleControl
	{
		public static void Redirect(PortalModuleControl control, int itemId)
		{
			control.Redirect(typeof(DocDetail), EditDocs.ItemIdReq, itemId.ToString());
		}
	}

	/// <summary>
	/// Header (title, description, type) of one document of a firm.
	/// </summary>
	public abstract class EditFirmDocHeaderControl : PortalModuleControl
	{
		public static void Redirect(PortalModuleControl control, int itemId)
		{
			control.Redirect(typeof(EditDocHeader), EditDocs.ItemIdReq, itemId.ToString());
		}
	}

	/// <summary>
	/// New document of a firm's business opportunity or activity.
	/// </summary>
	public abstract class EditFirmDocsControl : PortalModuleControl
	{
		public static void RedirectWithActivityAndFirm(PortalModuleControl control, string activityId, string firmId)
		{
			control.Redirect(typeof(EditDocs), EditDocs.ActivityIdReq, activityId, "ContactId", firmId);
		}

		public static void RedirectWithBOAndFirm(PortalModuleControl control, string boId, string firmId)
		{
			control.Redirect(typeof(EditDocs), EditDocs.BOIdReq, boId, "ContactId", firmId);
		}
	}

	/// <summary>
	/// New document from a template for a firm's business opportunity or activity.
	/// </summary>
	public abstract class DocumentFromTemplateForFirmControl : PortalModuleControl
	{
		public static void RedirectWithActivityAndFirm(PortalModuleControl control, string activityId, string firmId)
		{
			control.Redirect(typeof(DocumentFromTemplate), EditDocs.ActivityIdReq, activityId, "ContactId", firmId);
		}

		public static void RedirectWithBOAndFirm(PortalModuleControl control, string boId, string firmId)
		{
			control.Redirect(typeof(DocumentFromTemplate), EditDocs.BOIdReq, boId, "ContactId", firmId);
		}
	}
}
