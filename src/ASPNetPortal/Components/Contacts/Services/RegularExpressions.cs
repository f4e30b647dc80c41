using System.Data;
using System.Data.SqlClient;
using ASPNetPortal.Components.Contacts.PublicEntities;

namespace ASPNetPortal.Components.Contacts.Services
{
	/// <summary>
	/// The validation patterns of contact properties (table CON_RegularExpression).
	/// </summary>
	public class RegularExpressions
	{
		/// <summary>The pattern of the property (its lower-case name); null when it has none.</summary>
		public static RegularExpression GetRegExpByPropertyName(string propertyName)
		{
			SqlDataAdapter adapter = new SqlDataAdapter("proc_CON_GetRegularExpression", Connections.Portal);
			adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
			adapter.SelectCommand.Parameters.Add(new SqlParameter("@PropertyName", SqlDbType.NVarChar, 50)).Value = propertyName;
			DataTable table = new DataTable();
			adapter.Fill(table);
			return table.Rows.Count == 0 ? null : new RegularExpression(table.Rows[0]);
		}
	}
}
