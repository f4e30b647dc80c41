namespace Ixleria.Torlafen.Activities.Web
{
	using System.Collections;

	/// <summary>
	/// Page assigning contact persons to a business opportunity (from its detail).
	/// </summary>
	public class AssignPersonsToBusinessOpportunity : ActivityBaseWebForm
	{
		public static void Redirect(ASPNetPortal.PortalModuleControl control, Hashtable contextParams)
		{
			control.Redirect(typeof(AssignPersonsToBusinessOpportunity), contextParams);
		}
	}
}
