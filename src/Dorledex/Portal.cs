namespace Dorledex
{
	/// <summary>
	/// Base of the CRM pages: a portal page that shows CRM objects (ICRMWebPage; the page says
	/// which through the overrides of BusinessOpportunity, HeadQuarter and Person) in the colour
	/// style the page gives.
	/// </summary>
	public class Portal : ASPNetPortal.Portal, ASPNetPortal.ICRMWebPage
	{
		/// <summary>
		/// The colour style of the page (PortalFunctions.ReturnPageColorStyle); empty by default.
		/// </summary>
		protected internal virtual string GetStyleModifier()
		{
			return string.Empty;
		}
	}
}
