using System;
using System.Data;
using Omega.DataLayer;
using Omega.Entities;

namespace Omega.Services
{
	// Omega's lists that an invoicing request picks from, each from its own table.

	public class ItemTypeServices
	{
		/// <summary>
		/// Each call hits the database, and the entity properties call these lists on every access
		/// without caching.
		/// </summary>
		public static ItemType[] GetAllItemType()
		{
			DataTable table = OmegaDataLayer.GetTable("proc_OMEGA_GetAllItemType", null);
			ItemType[] items = new ItemType[table.Rows.Count];
			for (int n = 0; n < items.Length; n++)
				items[n] = new ItemType(table.Rows[n]);
			return items;
		}
	}

	public class ProductGroupServices
	{
		public static ProductGroup[] GetAllProductGroup()
		{
			DataTable table = OmegaDataLayer.GetTable("proc_OMEGA_GetAllProductGroup", null);
			ProductGroup[] items = new ProductGroup[table.Rows.Count];
			for (int n = 0; n < items.Length; n++)
				items[n] = new ProductGroup(table.Rows[n]);
			return items;
		}
	}

	public class UnitServices
	{
		public static Unit[] GetAllUnit()
		{
			DataTable table = OmegaDataLayer.GetTable("proc_OMEGA_GetAllUnit", null);
			Unit[] items = new Unit[table.Rows.Count];
			for (int n = 0; n < items.Length; n++)
				items[n] = new Unit(table.Rows[n]);
			return items;
		}
	}

	public class TaxRateServices
	{
		public static TaxRate[] GetAllTaxRate()
		{
			// InvoicingItem.Price takes each rate's Name as a percent, so Name must hold a number.
			DataTable table = OmegaDataLayer.GetTable("proc_OMEGA_GetAllTaxRate", null);
			TaxRate[] items = new TaxRate[table.Rows.Count];
			for (int n = 0; n < items.Length; n++)
				items[n] = new TaxRate(table.Rows[n]);
			return items;
		}
	}

	public class InvoicingTypeServices
	{
		public static InvoicingType[] GetAllInvoicingType()
		{
			DataTable table = OmegaDataLayer.GetTable("proc_OMEGA_GetAllInvoicingType", null);
			InvoicingType[] items = new InvoicingType[table.Rows.Count];
			for (int n = 0; n < items.Length; n++)
				items[n] = new InvoicingType(table.Rows[n]);
			return items;
		}
	}

	public class CurrencyServices
	{
		public static Currency[] GetAllCurrency()
		{
			DataTable table = OmegaDataLayer.GetTable("proc_OMEGA_GetAllCurrency", null);
			Currency[] items = new Currency[table.Rows.Count];
			for (int n = 0; n < items.Length; n++)
				items[n] = new Currency(table.Rows[n]);
			return items;
		}
	}
}
