namespace ASPNetPortal.DesktopModules.Contacts
{
	using System;
	using System.Collections;
	using System.Web;
	using Ixleria.Torlafen.Contacts.Support;
	using Talteria.CRM.Contacts.Business;
	using ContactServices = Ixleria.Torlafen.Contacts.Services.Contacts;

	/// <summary>
	/// The page's state from the query keys its Redirect helpers write: the contact (IdContact) or,
	/// for a new centre, its type (ContactType, byte value), the wizard flag (Wizzard) and the
	/// primary firm chosen before (IdPrimaryHQ). The contact itself is never offered as its own
	/// primary firm.
	/// </summary>
	public partial class ChoosePrimaryHQForContact
	{
		public ChoosePrimaryHQForContact()
		{
			HttpRequest request = HttpContext.Current.Request;
			ExcludedContactIdsForFind = new ArrayList();
			if (ASPNetPortal.Functions.IsConvertibleToGuid(request["IdContact"]))
			{
				EditedContactId = new Guid(request["IdContact"]);
				EditedContact = ContactServices.GetContactById(EditedContactId) as Ixleria.Torlafen.Contacts.PublicEntities.Contact;
				ExcludedContactIdsForFind.Add(EditedContactId);
			}
			IsWizzardUsed = request["Wizzard"] == true.ToString();
			foreach (ContactType type in new ContactType[] { ContactType.Firm, ContactType.Center, ContactType.Person })
				if (request["ContactType"] == type.Value.ToString())
					ContactTypeSpecifiedFromURL = type;
			IsContactTypeSpecifiedFromURL = ContactTypeSpecifiedFromURL != null;
			PrimaryHQIdAssignedFromURL = ASPNetPortal.Functions.IsConvertibleToGuid(request["IdPrimaryHQ"])
				? new NullableGuid(new Guid(request["IdPrimaryHQ"])) : NullableGuid.Null;
			IsPrimaryHQAssignedFromURL = !PrimaryHQIdAssignedFromURL.IsNull;
			if (IsPrimaryHQAssignedFromURL)
				PrimaryHQAssignedFromURL = ContactServices.GetHeadquartersById(PrimaryHQIdAssignedFromURL.ToGuid());
		}
	}
}
