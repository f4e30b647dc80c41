namespace Ixleria.Torlafen.Activities.Web
{
	/// <summary>
	/// Raised by the event editor after the event has been saved.
	/// </summary>
	public delegate void EventSaveHandler(object sender, System.EventArgs e);
}
