using System;
using System.Data;
using System.Data.SqlClient;

namespace ASPNetPortal
{
	/// <summary>
	/// The messages of the discussion modules.
	/// </summary>
	public partial class DiscussionDB
	{
		/// <summary>
		/// Messages whose title or body holds the text: ItemID, Title, Description, ModuleID.
		/// </summary>
		public static DataTable FindByFullText(string searchText)
		{
			return Find("DiscussionFindByFulltext", searchText);
		}

		public static DataTable FindByFullText_MSDE(string searchText)
		{
			return Find("DiscussionFindByFulltext_MSDE", searchText);
		}

		private static DataTable Find(string procedure, string searchText)
		{
			SqlDataAdapter adapter = new SqlDataAdapter(procedure, Connections.Portal);
			adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
			adapter.SelectCommand.Parameters.Add(new SqlParameter("@SearchText", searchText));
			DataTable result = new DataTable();
			adapter.Fill(result);
			return result;
		}
	}
}
