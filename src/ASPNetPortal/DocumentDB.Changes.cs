using System;
using System.Data;
using System.Data.SqlClient;
using Ixleria.Torlafen.Contacts.Support;

namespace ASPNetPortal
{
	/// <summary>
	/// The documents of the portal: those changed between two dates (changes watcher).
	/// </summary>
	public partial class DocumentDB
	{
		/// <summary>
		/// Documents created or modified between the two dates (whole days; either may be left
		/// out): Title, Description, CreatedDate, ModifiedDate, CreatedByUser, ModifiedByUser.
		/// </summary>
		public static DataTable GetChangedDocuments(NullableDateTime from, NullableDateTime since)
		{
			SqlDataAdapter adapter = new SqlDataAdapter("proc_DOCS_GetChangedDocuments", Connections.Portal);
			adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
			if (from != null && from != NullableDateTime.Null)
				adapter.SelectCommand.Parameters.Add(new SqlParameter("@From", from.GetDateTime.Date));
			if (since != null && since != NullableDateTime.Null)
				adapter.SelectCommand.Parameters.Add(new SqlParameter("@Since", since.GetDateTime.Date));
			DataTable result = new DataTable();
			adapter.Fill(result);
			return result;
		}
	}
}
