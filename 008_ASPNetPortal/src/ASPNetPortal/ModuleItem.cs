using System;

namespace ASPNetPortal
{
	/// <summary>
	/// A module on a pane, as the tab administration lists and orders them (by ModuleOrder).
	/// </summary>
	public class ModuleItem : IComparable
	{
		public string ModuleTitle;
		public int ModuleId;
		public int ModuleDefId;
		public int ModuleOrder;

		public int CompareTo(object value)
		{
			return ModuleOrder.CompareTo(((ModuleItem)value).ModuleOrder);
		}
	}
}
