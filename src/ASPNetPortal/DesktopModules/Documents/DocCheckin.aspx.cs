namespace ASPNetPortal.DesktopModules.Documents
{
	using System.Collections;

	/// <summary>
	/// Page filing (checking in) a new version of one document.
	/// </summary>
	public class DocCheckin : ASPNetPortal.Portal
	{
		public static void Redirect(PortalModuleControl control, Hashtable contextParams)
		{
			control.Redirect(typeof(DocCheckin), contextParams);
		}
	}
}
