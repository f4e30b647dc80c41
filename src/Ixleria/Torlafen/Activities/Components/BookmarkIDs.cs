namespace Ixleria.Torlafen.Activities.Components
{
	/// <summary>
	/// Tabs of the firm and person detail (FirmBookmarkID, PersonBookmarkID) that the activity
	/// pages return to.
	/// </summary>
	public class BookmarkIDs
	{
		public const int Firm_BusinessOpportunities = 3;
		public const int Person_BusinessOpportunities = 8;
	}
}
