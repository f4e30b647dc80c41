using System.Data;

namespace Talteria.CRM.Core.Entities
{
	/// <summary>
	/// A start page a user can choose, a row of the HomePages table.
	/// </summary>
	public class HomePage
	{
		private string _URL;

		/// <summary>
		/// Address relative to the site root; "LastContact" opens the last contact.
		/// </summary>
		public string URL
		{
			get { return _URL; }
		}

		public HomePage(DataRow row)
		{
			_URL = (string)row["URL"];
		}

		public static HomePage[] GetObjectsFromDataTable(DataTable table)
		{
			HomePage[] pages = new HomePage[table.Rows.Count];

			for (int i = 0; i < pages.Length; i++)
				pages[i] = new HomePage(table.Rows[i]);

			return pages;
		}
	}
}
