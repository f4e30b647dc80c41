namespace ASPNetPortal.DesktopModules.Documents
{
	using System.Collections;
	using Dorledex.DesktopModules.Documents;

	/// <summary>
	/// The documents of one firm (Documents tab of the firm detail): the document list of the
	/// firm's contact, whatever module or folder; new documents and new versions are filed
	/// against the firm on DocCheckinFirm.aspx.
	/// </summary>
	public abstract class FirmDocument : Document
	{
		public override void RedirectToDocCheckin(Document sender, Hashtable contextParams)
		{
			DocCheckinFirmControl.Redirect(sender, contextParams);
		}

		protected override void CreateNewDoc()
		{
			Hashtable contextParams = new Hashtable();
			contextParams.Add("ContactId", ContactId);
			DocCheckinFirmControl.Redirect(this, contextParams);
		}
	}
}
