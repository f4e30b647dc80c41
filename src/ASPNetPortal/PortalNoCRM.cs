namespace ASPNetPortal
{
	/// <summary>
	/// A CRM page that shows no CRM object (the name its pages use for Dorledex.PortalNoCRM).
	/// </summary>
	public class PortalNoCRM : Dorledex.PortalNoCRM
	{
	}
}
