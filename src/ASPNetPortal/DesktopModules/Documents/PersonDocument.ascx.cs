namespace ASPNetPortal.DesktopModules.Documents
{
	using System.Collections;
	using Dorledex.DesktopModules.Documents;

	/// <summary>
	/// The documents of one person (Documents tab of the person detail); new documents and new
	/// versions are filed against the person on DocCheckinPerson.aspx.
	/// </summary>
	public abstract class PersonDocument : Document
	{
		public override void RedirectToDocCheckin(Document sender, Hashtable contextParams)
		{
			DocCheckinPersonControl.Redirect(sender, contextParams);
		}

		protected override void CreateNewDoc()
		{
			Hashtable contextParams = new Hashtable();
			contextParams.Add("ContactId", ContactId);
			DocCheckinPersonControl.Redirect(this, contextParams);
		}
	}
}
