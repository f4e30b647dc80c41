using System;

namespace ASPNetPortal
{
	/// <summary>
	/// A module on a pane, as the tab administration lists (data-bound by ModuleTitle and ModuleId)
	/// and orders them (by ModuleOrder).
	/// </summary>
	public class ModuleItem : IComparable
	{
		private string _title;
		private int _id;
		private int _defId;
		private int _order;

		public string ModuleTitle { get { return _title; } set { _title = value; } }
		public int ModuleId { get { return _id; } set { _id = value; } }
		public int ModuleDefId { get { return _defId; } set { _defId = value; } }
		public int ModuleOrder { get { return _order; } set { _order = value; } }

		public int CompareTo(object value)
		{
			return ModuleOrder.CompareTo(((ModuleItem)value).ModuleOrder);
		}
	}
}
