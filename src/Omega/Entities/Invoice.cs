/*
 * Holds an Omega invoice in the CRM's form, built either from Omega's own invoice (turning its
 * paid part into the sum still due) or from a stored row, and derives its payment state from the
 * sum and the part still due.
 */
using System;
using System.Data;

namespace Omega.Entities
{
	public enum EnumInvoiceState
	{
		UnPaid,
		PartiallyPaid,
		Paid
	}

	/// <summary>
	/// An invoice issued in Omega to a partner, as the CRM keeps it.
	/// </summary>
	public class Invoice
	{
		private int id;
		private int idPartner;
		private string number;
		private DateTime dateOfExposition;
		private DateTime dueDate;
		private decimal amount;
		private decimal toBePaid;

		public Invoice(OmegaInvoice oi)
		{
			id = oi.ID;
			idPartner = oi.PartnerID;
			number = oi.CisloDokladu;
			dateOfExposition = oi.DatumVystavenia;
			dueDate = oi.DatumSplatnosti;
			amount = oi.Suma;
			// The part still due: a sum of 100 with 40 paid gives 60, and an overpayment gives a
			// negative amount.
			toBePaid = oi.Suma - oi.Uhradene;
		}

		public Invoice(DataRow row)
		{
			id = (int)row["Id"];
			idPartner = (int)row["IdPartner"];
			number = row["Number"].ToString();
			dateOfExposition = (DateTime)row["DateOfExposition"];
			dueDate = (DateTime)row["DueDate"];
			amount = (decimal)row["Amount"];
			toBePaid = (decimal)row["ToBePaid"];
		}

		public int Id { get { return id; } }
		public int IdPartner { get { return idPartner; } }
		public string Number { get { return number; } }
		public DateTime DateOfExposition { get { return dateOfExposition; } }
		public DateTime DueDate { get { return dueDate; } }
		public decimal Amount { get { return amount; } }
		public decimal ToBePaid { get { return toBePaid; } }

		public EnumInvoiceState InvoiceState
		{
			get
			{
				// Zero or less still due counts as paid, so an overpaid or zero-sum invoice is
				// Paid; 60 due of 100 gives PartiallyPaid, and 100 due of 100 gives UnPaid.
				if (toBePaid <= 0)
					return EnumInvoiceState.Paid;
				if (toBePaid < amount)
					return EnumInvoiceState.PartiallyPaid;
				return EnumInvoiceState.UnPaid;
			}
		}

		/// <summary>
		/// Converts one for one in the same order; an empty array gives an empty one.
		/// </summary>
		public static Invoice[] GetObjectFromArrayOfInvoice(OmegaInvoice[] omegaInvoices)
		{
			Invoice[] invoices = new Invoice[omegaInvoices.Length];
			for (int i = 0; i < omegaInvoices.Length; i++)
				invoices[i] = new Invoice(omegaInvoices[i]);
			return invoices;
		}
	}
}
