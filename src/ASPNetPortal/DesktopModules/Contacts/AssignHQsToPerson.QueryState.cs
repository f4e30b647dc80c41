namespace ASPNetPortal.DesktopModules.Contacts
{
	using System;
	using System.Web;
	using Ixleria.Torlafen.Contacts.Support;
	using ContactServices = Ixleria.Torlafen.Contacts.Services.Contacts;

	/// <summary>
	/// The page's state from the query keys its Redirect helpers write: the person (Id_Contact),
	/// the wizard flag (Wizzard) and the primary firm chosen in the wizard (IdPrimaryHQ).
	/// </summary>
	public partial class AssignHQsToPerson
	{
		public AssignHQsToPerson()
		{
			HttpRequest request = HttpContext.Current.Request;
			if (ASPNetPortal.Functions.IsConvertibleToGuid(request[PersonDetail.Id_ContactSettingKey]))
			{
				PersonId = new Guid(request[PersonDetail.Id_ContactSettingKey]);
				person = ContactServices.GetPersonById(PersonId);
			}
			IsWizzardUsed = request["Wizzard"] == true.ToString();
			PrimaryHQIdAssignedFromURL = ASPNetPortal.Functions.IsConvertibleToGuid(request["IdPrimaryHQ"])
				? new NullableGuid(new Guid(request["IdPrimaryHQ"])) : NullableGuid.Null;
			IsPrimaryHQAssignedFromURL = !PrimaryHQIdAssignedFromURL.IsNull;
			if (IsPrimaryHQAssignedFromURL)
				PrimaryHQAssignedFromURL = ContactServices.GetHeadquartersById(PrimaryHQIdAssignedFromURL.ToGuid());
		}
	}
}
