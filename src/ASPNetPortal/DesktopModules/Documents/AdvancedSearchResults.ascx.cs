namespace ASPNetPortal.DesktopModules.Documents
{
	using System;
	using System.Web.UI.WebControls;

	/// <summary>
	///		The documents found by the advanced search; setting RowBinder runs the search with its
	///		criteria and lists what was found, each title a link to the document.
	/// </summary>
	public abstract class AdvancedSearchResults : System.Web.UI.UserControl
	{
		protected DataGrid ResultsGrid;
		protected Label NoResults;

		public RowFilling RowBinder
		{
			set
			{
				ResultsGrid.DataSource = new DocumentDB().SearchDocuments(value);
				ResultsGrid.DataBind();
				NoResults.Visible = ResultsGrid.Items.Count == 0;
				ResultsGrid.Visible = !NoResults.Visible;
			}
		}
	}
}
