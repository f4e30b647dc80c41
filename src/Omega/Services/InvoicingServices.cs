/*
 * Reads and writes invoicing requests through OmegaDataLayer's stored procedures. Every read turns
 * the rows of the procedure's first result set into Invoicing objects through ToArray. A firm's
 * one-off and periodical requests come from the same procedure, told apart by the @Periodical
 * flag. Create and update share the list built by Parameters, which drops @Id for a new request so
 * that the procedure supplies the id.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Omega.DataLayer;
using Omega.Entities;

namespace Omega.Services
{
	/// <summary>
	/// Invoicing requests to Omega, stored in OMEGA_Invoicing.
	/// </summary>
	public class InvoicingServices
	{
		/// <summary>
		/// The invoicing, null when there is none of the id.
		/// </summary>
		public static Invoicing GetInvoicingById(int id)
		{
			Invoicing[] invoicings = ToArray(OmegaDataLayer.GetTable("proc_OMEGA_GetInvoicingById", new SqlParameter[] { OmegaDataLayer.Parameter("@Id", id) }));
			// Only the first row counts when the procedure gives several.
			return invoicings.Length > 0 ? invoicings[0] : null;
		}

		/// <summary>
		/// Stores the invoicing (without its items) and returns its new id.
		/// </summary>
		public static int CreateInvoicing(Invoicing i)
		{
			// Execute gives the procedure's Id column, or -1 when the procedure returns no row.
			return OmegaDataLayer.Execute("proc_OMEGA_CreateInvoicing", Parameters(i, false));
		}

		public static void UpdateInvoicing(Invoicing i)
		{
			OmegaDataLayer.Execute("proc_OMEGA_UpdateInvoicing", Parameters(i, true));
		}

		/// <summary>
		/// The firm's one-off invoicings.
		/// </summary>
		public static Invoicing[] GetInvoicingForFirm(Guid idFirm)
		{
			return GetForFirm(idFirm, false);
		}

		public static Invoicing[] GetPeriodicalInvoicingForFirm(Guid idFirm)
		{
			return GetForFirm(idFirm, true);
		}

		/// <summary>
		/// The active periodical invoicings that have begun and were not sent yet this month.
		/// </summary>
		public static Invoicing[] GetPeriodicalInvoicingForSending()
		{
			return ToArray(OmegaDataLayer.GetTable("proc_OMEGA_GetPeriodicalInvoicingForSending", null));
		}

		/// <summary>
		/// The flag is false for one-off invoicings and true for periodical ones.
		/// </summary>
		private static Invoicing[] GetForFirm(Guid idFirm, bool periodical)
		{
			return ToArray(OmegaDataLayer.GetTable("proc_OMEGA_GetInvoicingForFirm", new SqlParameter[] {
				OmegaDataLayer.Parameter("@IdFirm", idFirm), OmegaDataLayer.Parameter("@Periodical", periodical) }));
		}

		private static Invoicing[] ToArray(DataTable table)
		{
			Invoicing[] invoicings = new Invoicing[table.Rows.Count];
			for (int n = 0; n < invoicings.Length; n++)
				invoicings[n] = new Invoicing(table.Rows[n]);
			return invoicings;
		}

		private static SqlParameter[] Parameters(Invoicing i, bool withId)
		{
			// A missing contact person or periodical begin date is sent as null, which Parameter
			// turns into DBNull.
			SqlParameter[] parameters = new SqlParameter[] {
				OmegaDataLayer.Parameter("@IdFirm", i.IdFirm),
				OmegaDataLayer.Parameter("@Description", i.Description),
				OmegaDataLayer.Parameter("@DateOfExposition", i.DateOfExposition),
				OmegaDataLayer.Parameter("@DateOfTaxFilling", i.DateOfTaxFilling),
				OmegaDataLayer.Parameter("@IdInvoicingType", i.IdInvoicingType),
				OmegaDataLayer.Parameter("@IdContactPerson", i.IdContactPerson.IsNull ? null : (object)i.IdContactPerson.ToGuid()),
				OmegaDataLayer.Parameter("@OrderNumber", i.OrderNumber),
				OmegaDataLayer.Parameter("@IdCurrency", i.IdCurrency),
				OmegaDataLayer.Parameter("@IdApplicant", i.IdApplicant),
				OmegaDataLayer.Parameter("@Periodical", i.Periodical),
				OmegaDataLayer.Parameter("@PeriodicalIsActive", i.PeriodicalIsActive),
				OmegaDataLayer.Parameter("@DateOfPeriodicalBegin", i.DateOfPeriodicalBegin.IsNull ? null : (object)i.DateOfPeriodicalBegin.GetDateTime),
				OmegaDataLayer.Parameter("@Id", i.Id) };
			// @Id must stay last in the array, because the resize cuts only the final element: the
			// 13 parameters shrink to the first 12.
			if (!withId)
				Array.Resize(ref parameters, parameters.Length - 1);
			return parameters;
		}
	}
}
