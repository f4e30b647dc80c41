namespace ASPNetPortal.DesktopModules.Documents
{
	/// <summary>
	/// The documents of one firm (Documents tab of the firm detail): the document list of the
	/// firm's contact, whatever module or folder.
	/// </summary>
	public abstract class FirmDocument : Document
	{
	}
}
