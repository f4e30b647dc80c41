using System;
using System.Data;

namespace ASPNetPortal.Components.Campaigns.Entities
{
	/// <summary>
	/// A list of contacts imported into the imported-lists database (a row of
	/// proc_CAMPAIGN_GetAllImportedDataLists): the table that holds it, and its number of rows.
	/// </summary>
	public class ImportedDataList
	{
		private string name;
		private int numberOfItems;

		public ImportedDataList(DataRow row)
		{
			name = row["Name"].ToString();
			numberOfItems = row["NumberOfItems"] == DBNull.Value ? 0 : Convert.ToInt32(row["NumberOfItems"]);
		}

		public static ImportedDataList[] InstancesFromTable(DataTable table)
		{
			ImportedDataList[] result = new ImportedDataList[table.Rows.Count];
			for (int i = 0; i < table.Rows.Count; i++)
				result[i] = new ImportedDataList(table.Rows[i]);
			return result;
		}

		public string Name { get { return name; } }
		public int NumberOfItems { get { return numberOfItems; } }
	}
}
