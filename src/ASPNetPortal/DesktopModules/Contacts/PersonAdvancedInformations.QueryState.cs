namespace ASPNetPortal.DesktopModules.Contacts
{
	using System;
	using System.Web;
	using Ixleria.Torlafen.Contacts.Support;
	using ContactServices = Ixleria.Torlafen.Contacts.Services.Contacts;

	/// <summary>
	/// The page's state from the query keys its Redirect helpers write: the person (IdContact),
	/// the wizard flag (Wizzard) and the primary firm chosen in the wizard (IdPrimaryHQ). Only an
	/// existing, undeleted person is editable.
	/// </summary>
	public partial class PersonAdvancedInformations
	{
		public PersonAdvancedInformations()
		{
			HttpRequest request = HttpContext.Current.Request;
			if (ASPNetPortal.Functions.IsConvertibleToGuid(request["IdContact"]))
			{
				EditedPersonId = new Guid(request["IdContact"]);
				EditedPerson = ContactServices.GetPersonById(EditedPersonId);
			}
			IsContactEditable = EditedPerson != null && !EditedPerson.IsDeleted;
			IsWizzardUsed = request["Wizzard"] == true.ToString();
			PrimaryHQIdAssignedFromURL = ASPNetPortal.Functions.IsConvertibleToGuid(request["IdPrimaryHQ"])
				? new NullableGuid(new Guid(request["IdPrimaryHQ"])) : NullableGuid.Null;
			IsPrimaryHQAssignedFromURL = !PrimaryHQIdAssignedFromURL.IsNull;
			if (IsPrimaryHQAssignedFromURL)
				PrimaryHQAssignedFromURL = ContactServices.GetHeadquartersById(PrimaryHQIdAssignedFromURL.ToGuid());
		}
	}
}
