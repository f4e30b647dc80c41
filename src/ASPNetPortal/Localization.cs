namespace ASPNetPortal
{
	/// <summary>
	/// Localized strings of the portal; a name without text (e.g. a role name) comes back as it is.
	/// </summary>
	public class Localization
	{
		public static readonly Components._ Strings = new Components._();
	}
}
