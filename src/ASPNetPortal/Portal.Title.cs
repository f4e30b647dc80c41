namespace ASPNetPortal
{
	/// <summary>
	/// Title of a page: the text of the key, then each value after a dash ("Person - John Smith").
	/// </summary>
	public partial class Portal
	{
		protected string GetTitle(string key, params string[] values)
		{
			string title = ASPNetPortal._.__[key];
			foreach (string value in values)
				title += " - " + value;
			return title;
		}
	}
}
