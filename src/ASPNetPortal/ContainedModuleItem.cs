using System;
using System.Data;

namespace ASPNetPortal
{
	/// <summary>
	/// A module of a tab in the site map, with the entries (links) it holds.
	/// </summary>
	public class ContainedModuleItem : ModuleItem
	{
		public SiteMapEntry[] entryArray;

		public ContainedModuleItem(DataRow row)
		{
			ModuleId = Convert.ToInt32(row["ModuleID"]);
			ModuleTitle = row["ModuleTitle"].ToString();
			ModuleDefId = Convert.ToInt32(row["ModuleDefID"]);
			ModuleOrder = Convert.ToInt32(row["ModuleOrder"]);
		}
	}
}
