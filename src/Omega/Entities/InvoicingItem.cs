using System;
using System.Data;

namespace Omega.Entities
{
	/// <summary>
	/// One line of an invoicing request.
	/// </summary>
	public class InvoicingItem
	{
		private int idInvoicing;
		private string description;
		private int idItemType;
		private int idProductGroup;
		private decimal amount;
		private int idUnit;
		private decimal unitPrice;
		private int idTaxRate;

		public InvoicingItem()
		{
		}

		/// <summary>
		/// A copy of the item (for another invoicing).
		/// </summary>
		public InvoicingItem(InvoicingItem item)
		{
			// IdInvoicing is copied too, so set it before saving the copy under another invoicing.
			idInvoicing = item.idInvoicing;
			description = item.description;
			idItemType = item.idItemType;
			idProductGroup = item.idProductGroup;
			amount = item.amount;
			idUnit = item.idUnit;
			unitPrice = item.unitPrice;
			idTaxRate = item.idTaxRate;
		}

		public InvoicingItem(DataRow row)
		{
			// These casts throw on DBNull, so every column except Description must hold a value.
			idInvoicing = (int)row["IdInvoicing"];
			description = row["Description"].ToString();
			idItemType = (int)row["IdItemType"];
			idProductGroup = (int)row["IdProductGroup"];
			amount = (decimal)row["Amount"];
			idUnit = (int)row["IdUnit"];
			unitPrice = (decimal)row["UnitPrice"];
			idTaxRate = (int)row["IdTaxRate"];
		}

		public int IdInvoicing { get { return idInvoicing; } set { idInvoicing = value; } }
		public string Description { get { return description; } set { description = value; } }
		public int IdItemType { get { return idItemType; } set { idItemType = value; } }
		public int IdProductGroup { get { return idProductGroup; } set { idProductGroup = value; } }
		public decimal Amount { get { return amount; } set { amount = value; } }
		public int IdUnit { get { return idUnit; } set { idUnit = value; } }
		public decimal UnitPrice { get { return unitPrice; } set { unitPrice = value; } }
		public int IdTaxRate { get { return idTaxRate; } set { idTaxRate = value; } }

		public ItemType ItemType
		{
			get { return (ItemType)ListItem.Find(Omega.Services.ItemTypeServices.GetAllItemType(), idItemType); }
		}

		public ProductGroup ProductGroup
		{
			get { return (ProductGroup)ListItem.Find(Omega.Services.ProductGroupServices.GetAllProductGroup(), idProductGroup); }
		}

		public Unit Unit
		{
			get { return (Unit)ListItem.Find(Omega.Services.UnitServices.GetAllUnit(), idUnit); }
		}

		public TaxRate TaxRate
		{
			get { return (TaxRate)ListItem.Find(Omega.Services.TaxRateServices.GetAllTaxRate(), idTaxRate); }
		}

		/// <summary>
		/// Amount times unit price, with the tax of the item's rate.
		/// </summary>
		public decimal Price
		{
			// The rate's Name is taken as a percent. For example, amount 3, unit price 10 and Name
			// 20 give 3 * 10 * 120 / 100 = 36. Each access reads the whole tax-rate list again.
			get { return amount * unitPrice * (100 + TaxRate.Name) / 100; }
		}
	}
}
