namespace Ixleria.Torlafen.Activities.Web
{
	/// <summary>
	/// Base of the activity modules and controls (business opportunity lists, detail, open tasks):
	/// a portal module, so that they redirect through the portal with their context.
	/// </summary>
	public abstract class ActivityBaseWebUserControl : ASPNetPortal.PortalModuleControl
	{
		/// <summary>
		/// Back to the page the user came from (the hosting portal page's way back).
		/// </summary>
		protected void GoBack()
		{
			((ASPNetPortal.Portal)Page).GoBack();
		}
	}
}
