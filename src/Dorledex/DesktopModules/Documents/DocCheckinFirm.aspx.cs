namespace Dorledex.DesktopModules.Documents
{
	/// <summary>
	/// Page that files a document against a firm (hosts DocCheckinFirmControl).
	/// </summary>
	public class DocCheckinFirm : Dorledex.Portal
	{
	}
}
