using System;
using System.Data;
using System.Data.SqlClient;
using Ixleria.Torlafen.Contacts.Support;
using Omega.DataLayer;
using Omega.Entities;

namespace Omega.Services
{
	/// <summary>
	/// Omega's invoices as the CRM keeps them (OMEGA_Invoice), tied to firms by the partner's
	/// Omega id.
	/// </summary>
	public class InvoiceServices
	{
		/// <summary>
		/// The firm's invoices issued in the range (a null bound leaves that side open).
		/// </summary>
		public static Invoice[] GetInvoiceForFirm(Guid idFirm, NullableDateTime from, NullableDateTime to)
		{
			DataTable table = OmegaDataLayer.GetTable("proc_OMEGA_GetInvoiceForFirm", new SqlParameter[] {
				OmegaDataLayer.Parameter("@IdFirm", idFirm),
				OmegaDataLayer.Parameter("@DateFrom", from == null || from.IsNull ? null : (object)from.GetDateTime),
				OmegaDataLayer.Parameter("@DateTo", to == null || to.IsNull ? null : (object)to.GetDateTime) });
			Invoice[] invoices = new Invoice[table.Rows.Count];
			for (int n = 0; n < invoices.Length; n++)
				invoices[n] = new Invoice(table.Rows[n]);
			return invoices;
		}

		/// <summary>
		/// Stores the invoice, or updates it when it is kept already.
		/// </summary>
		public static void CreateInvoice(Invoice i)
		{
			OmegaDataLayer.Execute("proc_OMEGA_CreateInvoice", new SqlParameter[] {
				OmegaDataLayer.Parameter("@Id", i.Id),
				OmegaDataLayer.Parameter("@IdPartner", i.IdPartner),
				OmegaDataLayer.Parameter("@Number", i.Number),
				OmegaDataLayer.Parameter("@DateOfExposition", i.DateOfExposition),
				OmegaDataLayer.Parameter("@DueDate", i.DueDate),
				OmegaDataLayer.Parameter("@Amount", i.Amount),
				OmegaDataLayer.Parameter("@ToBePaid", i.ToBePaid) });
		}
	}

	/// <summary>
	/// Omega's partners (OMEGA_Partner).
	/// </summary>
	public class OmegaPartnerServices
	{
		public static OmegaPartner[] GetAllPartners()
		{
			DataTable table = OmegaDataLayer.GetTable("proc_OMEGA_GetAllPartners", null);
			OmegaPartner[] partners = new OmegaPartner[table.Rows.Count];
			for (int n = 0; n < partners.Length; n++)
				partners[n] = new OmegaPartner(table.Rows[n]);
			return partners;
		}

		/// <summary>
		/// Marks the CRM firm as the partner of the Omega id.
		/// </summary>
		public static void UpdateOmegaId(int id, Guid idFirm)
		{
			OmegaDataLayer.Execute("proc_OMEGA_UpdateOmegaId", new SqlParameter[] {
				OmegaDataLayer.Parameter("@OmegaId", id), OmegaDataLayer.Parameter("@IdFirm", idFirm) });
		}
	}

	/// <summary>
	/// Omega's issued invoices (OMEGA_Faktura).
	/// </summary>
	public class OmegaInvoiceServices
	{
		public static OmegaInvoice[] GetAllInvoices()
		{
			DataTable table = OmegaDataLayer.GetTable("proc_OMEGA_GetAllInvoices", null);
			OmegaInvoice[] invoices = new OmegaInvoice[table.Rows.Count];
			for (int n = 0; n < invoices.Length; n++)
				invoices[n] = new OmegaInvoice(table.Rows[n]);
			return invoices;
		}
	}

	public class PeriodicalInvoicingSendedServices
	{
		public static void AddPeriodicalInvoicingSended(PeriodicalInvoicingSended pis)
		{
			OmegaDataLayer.Execute("proc_OMEGA_AddPeriodicalInvoicingSended", new SqlParameter[] { OmegaDataLayer.Parameter("@IdInvoicing", pis.IdInvoicing) });
		}
	}
}
