namespace Ixleria.Torlafen.Activities.Web
{
	/// <summary>
	/// The date field of the activity screens (markup /DesktopModules/Activities/DaySelector.ascx);
	/// the portal's DaySelector.
	/// </summary>
	public abstract class DaySelector : ASPNetPortal.Components.UserControls.DaySelector
	{
	}
}
