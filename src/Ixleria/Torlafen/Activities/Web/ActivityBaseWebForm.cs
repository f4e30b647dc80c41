namespace Ixleria.Torlafen.Activities.Web
{
	/// <summary>
	/// Base of the activity pages (event, task and business opportunity editors): the portal
	/// context of the page and whether it edits an activity for many contacts at once.
	/// </summary>
	public class ActivityBaseWebForm : Dorledex.Portal
	{
		public static string IsForMassContactsParamName = "IsForMassContacts";

		/// <summary>
		/// The page was opened for the contacts marked in a list (campaign contacts).
		/// </summary>
		public bool IsForMassContacts
		{
			get { return Request[IsForMassContactsParamName] == "true"; }
		}

		/// <summary>
		/// "mid=..&amp;tabID=.." of the module and tab the page was opened from (what of them the
		/// request holds); null when it holds neither.
		/// </summary>
		public string GetContextString()
		{
			string mID = Request["mID"];
			string tabID = Request["tabID"];

			string queryString = null;
			if (Dorledex.Functions.IsConvertibleToInt32(mID))
				queryString = "mid=" + mID;
			if (Dorledex.Functions.IsConvertibleToInt32(tabID))
				queryString = (queryString == null ? "" : queryString + "&") + "tabID=" + tabID;
			return queryString;
		}
	}
}
