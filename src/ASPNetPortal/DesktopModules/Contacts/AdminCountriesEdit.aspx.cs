namespace ASPNetPortal.DesktopModules.Contacts
{
	/// <summary>
	/// Page of a country's edit form (AdminCountriesEditControl): a new one, or IDCountry's.
	/// </summary>
	public class AdminCountriesEdit : Dorledex.Portal
	{
	}
}
