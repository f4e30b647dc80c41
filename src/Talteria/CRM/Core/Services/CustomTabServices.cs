using System.Data;
using System.Data.SqlClient;
using Talteria.CRM.Core.Entities;

namespace Talteria.CRM.Core.Services
{
	/// <summary>
	/// The custom tabs of the firm detail, in their order (procedure GetCustomTabs).
	/// </summary>
	public class CustomTabServices
	{
		public static CustomTab[] CustomTabs
		{
			get
			{
				SqlDataAdapter adapter = new SqlDataAdapter("GetCustomTabs", ASPNetPortal.Connections.Portal);
				adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
				DataTable table = new DataTable();
				adapter.Fill(table);
				CustomTab[] tabs = new CustomTab[table.Rows.Count];
				for (int i = 0; i < tabs.Length; i++)
					tabs[i] = new CustomTab(table.Rows[i]);
				return tabs;
			}
		}
	}
}
