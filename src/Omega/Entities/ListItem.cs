using System;
using System.Data;

namespace Omega.Entities
{
	/// <summary>
	/// A row of one of Omega's lists (Id, Name), as the invoicing request picks from them.
	/// </summary>
	public abstract class ListItem
	{
		private int id;
		private object name;

		protected ListItem(DataRow row)
		{
			id = (int)row["Id"];
			name = row["Name"];
		}

		public int Id { get { return id; } }

		protected object Value { get { return name; } }

		/// <summary>
		/// The item of the id, null when the list has none.
		/// </summary>
		public static ListItem Find(ListItem[] items, int id)
		{
			foreach (ListItem item in items)
				if (item.Id == id)
					return item;
			return null;
		}
	}

	public class ItemType : ListItem
	{
		public ItemType(DataRow row) : base(row) { }
		public string Name { get { return (string)Value; } }
	}

	public class ProductGroup : ListItem
	{
		public ProductGroup(DataRow row) : base(row) { }
		public string Name { get { return (string)Value; } }
	}

	public class Unit : ListItem
	{
		public Unit(DataRow row) : base(row) { }
		public string Name { get { return (string)Value; } }
	}

	public class InvoicingType : ListItem
	{
		public InvoicingType(DataRow row) : base(row) { }
		public string Name { get { return (string)Value; } }
	}

	public class Currency : ListItem
	{
		public Currency(DataRow row) : base(row) { }
		public string Name { get { return (string)Value; } }
	}

	/// <summary>
	/// A tax (VAT) rate; its name is the rate in percent.
	/// </summary>
	public class TaxRate : ListItem
	{
		public TaxRate(DataRow row) : base(row) { }
		public decimal Name { get { return (decimal)Value; } }
	}
}
