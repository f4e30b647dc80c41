using System.Data.SqlClient;

namespace Talteria.CRM.Campaigns.Entities
{
	/// <summary>
	/// The SQL source of a campaign: a report's query, or the table of an imported list. The data
	/// services put their import around it (SetOutterQuery: an outer query with {0} where the source
	/// goes); the source text in that place is the query itself, or the list table's full name when
	/// given.
	/// </summary>
	public class ReportQuery : IReportQuery
	{
		private string query;
		private string source;
		private string outterQuery = null;

		public ReportQuery(string query) : this(query, query)
		{
		}

		public ReportQuery(string query, string source)
		{
			this.query = query;
			this.source = source;
		}

		public string Query
		{
			get { return query; }
		}

		public void SetOutterQuery(string outterQuery)
		{
			this.outterQuery = outterQuery;
		}

		/// <summary>
		/// The query needs no preparing statement.
		/// </summary>
		public SqlCommand GetPrepareQuery(SqlConnection connection)
		{
			return null;
		}

		public SqlCommand GetExecutionQuery(SqlConnection connection)
		{
			return new SqlCommand(outterQuery == null ? query : string.Format(outterQuery, source), connection);
		}
	}
}
