using System;
using System.Collections;
using System.Web;

namespace ASPNetPortal.Admin
{
	public partial class TabLayout
	{
		/// <summary>
		/// The modules on the pane of the active tab (PortalSettings in Context.Items), by order.
		/// </summary>
		public static ArrayList GetModules(string pane)
		{
			PortalSettings settings = (PortalSettings)HttpContext.Current.Items["PortalSettings"];
			ArrayList list = new ArrayList();
			foreach (ModuleSettings module in settings.ActiveTab.Modules)
				if (string.Compare(module.PaneName, pane, true) == 0)
				{
					ModuleItem item = new ModuleItem();
					item.ModuleTitle = module.ModuleTitle;
					item.ModuleId = module.ModuleId;
					item.ModuleDefId = module.ModuleDefId;
					item.ModuleOrder = module.ModuleOrder;
					list.Add(item);
				}
			list.Sort();
			return list;
		}

		/// <summary>
		/// Sorts the modules by order and renumbers them 1, 3, 5, ...
		/// </summary>
		public static void OrderModules(ArrayList list)
		{
			list.Sort();
			int order = 1;
			foreach (ModuleItem item in list)
			{
				item.ModuleOrder = order;
				order += 2;
			}
		}
	}
}
