namespace ASPNetPortal
{
	/// <summary>
	/// Portal-wide objects: the localized strings.
	/// </summary>
	public class PortalGlobals
	{
		public static readonly Components._ GlobalResourceManager = new Components._();
	}
}
