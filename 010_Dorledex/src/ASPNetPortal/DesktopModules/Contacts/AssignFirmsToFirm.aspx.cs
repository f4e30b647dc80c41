using System.Collections;

namespace ASPNetPortal.DesktopModules.Contacts
{
	/// <summary>
	/// Page to link more firms to a firm. Only the way to reach it is here so far.
	/// </summary>
	public class AssignFirmsToFirm : ASPNetPortal.Portal
	{
		public static void Redirect(PortalModuleControl control, Hashtable parameters)
		{
			control.Redirect(typeof(AssignFirmsToFirm), parameters);
		}
	}
}
