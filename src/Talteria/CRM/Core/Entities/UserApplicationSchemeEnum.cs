namespace Talteria.CRM.Core.Entities
{
	/// <summary>
	/// How the portal opens for a user (User.ApplicationScheme): by default the start page opens
	/// the CRM in its own main window; ToSaveCRMWindow keeps the window the user started in.
	/// </summary>
	public enum UserApplicationSchemeEnum
	{
		Default = 0,
		ToSaveCRMWindow = 1
	}
}
