namespace Dorledex.DesktopModules.Documents
{
	using System;
	using Ixleria.Torlafen.Contacts.Support;

	/// <summary>
	/// Base of the controls filing a document against a contact (ContactId in the query); the
	/// subclass says where to go after the document is filed.
	/// </summary>
	public abstract class DocCheckinContactControl : ASPNetPortal.PortalModuleControl
	{
		public NullableGuid contactId = NullableGuid.Null;

		public abstract void AfterUpdate(NullableGuid contactId);

		protected override void OnInit(EventArgs e)
		{
			string id = Request["ContactId"];
			if (id != null && id.Length > 0)
				contactId = new NullableGuid(new Guid(id));
			base.OnInit(e);
		}
	}
}
