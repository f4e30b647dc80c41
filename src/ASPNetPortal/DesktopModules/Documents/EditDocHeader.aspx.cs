namespace ASPNetPortal.DesktopModules.Documents
{
	/// <summary>
	/// Page editing the header (title, description, type) of one document.
	/// </summary>
	public class EditDocHeader : ASPNetPortal.Portal
	{
	}
}
