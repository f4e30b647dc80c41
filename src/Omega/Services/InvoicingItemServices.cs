using System;
using System.Data;
using System.Data.SqlClient;
using Omega.DataLayer;
using Omega.Entities;

namespace Omega.Services
{
	/// <summary>
	/// Items of the invoicing requests (OMEGA_InvoicingItem).
	/// </summary>
	public class InvoicingItemServices
	{
		public static void CreateInvoicingItem(InvoicingItem ii)
		{
			// Only the parts of the price are stored; the item's taxed Price is worked out again
			// from them when read.
			OmegaDataLayer.Execute("proc_OMEGA_CreateInvoicingItem", new SqlParameter[] {
				OmegaDataLayer.Parameter("@IdInvoicing", ii.IdInvoicing),
				OmegaDataLayer.Parameter("@Description", ii.Description),
				OmegaDataLayer.Parameter("@IdItemType", ii.IdItemType),
				OmegaDataLayer.Parameter("@IdProductGroup", ii.IdProductGroup),
				OmegaDataLayer.Parameter("@Amount", ii.Amount),
				OmegaDataLayer.Parameter("@IdUnit", ii.IdUnit),
				OmegaDataLayer.Parameter("@UnitPrice", ii.UnitPrice),
				OmegaDataLayer.Parameter("@IdTaxRate", ii.IdTaxRate) });
		}

		internal static InvoicingItem[] GetInvoicingItems(int idInvoicing)
		{
			DataTable table = OmegaDataLayer.GetTable("proc_OMEGA_GetInvoicingItems", new SqlParameter[] { OmegaDataLayer.Parameter("@IdInvoicing", idInvoicing) });
			// The items keep the order of the procedure's rows. No rows give an empty array, so
			// Invoicing.Price is then 0.
			InvoicingItem[] items = new InvoicingItem[table.Rows.Count];
			for (int n = 0; n < items.Length; n++)
				items[n] = new InvoicingItem(table.Rows[n]);
			return items;
		}

		internal static void DeleteAllInvoicingItems(int idInvoicing)
		{
			// Deletes only in the database; Invoicing.DeleteAllItems also clears its cached items.
			OmegaDataLayer.Execute("proc_OMEGA_DeleteInvoicingItems", new SqlParameter[] { OmegaDataLayer.Parameter("@IdInvoicing", idInvoicing) });
		}
	}
}
