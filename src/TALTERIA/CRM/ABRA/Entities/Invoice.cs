/*
 * Holds one invoice read from a data row, taken column by column in the constructor; every
 * property can be changed afterwards.
 */
using System;
using System.Data;

namespace TALTERIA.CRM.ABRA.Entities
{
	/// <summary>
	/// An ABRA invoice read from a row of the proc_ABRA_Get*Invoices procedures.
	/// </summary>
	public class Invoice : IInvoice
	{
		/// <summary>
		/// These fields are filled through ToString, so they hold text whatever the column's type.
		/// </summary>
		private string number, name, text, center;
		private DateTime invoiceDate, dzoDate;
		private decimal amount;
		private bool isPaid;

		public Invoice(DataRow row)
		{
			number = row["Number"].ToString();
			name = row["Name"].ToString();
			text = row["Text"].ToString();
			// The dates are cast directly, so a NULL date column raises InvalidCastException,
			// while NULL text columns become empty strings through ToString.
			invoiceDate = (DateTime)row["InvoiceDate"];
			dzoDate = (DateTime)row["DZO_Date"];
			amount = Convert.ToDecimal(row["Amount"]);
			center = row["Center"].ToString();
			isPaid = Convert.ToBoolean(row["IsPaid"]);
		}

		public string Number { get { return number; } set { number = value; } }
		public string Name { get { return name; } set { name = value; } }
		public string Text { get { return text; } set { text = value; } }
		public DateTime InvoiceDate { get { return invoiceDate; } set { invoiceDate = value; } }
		public DateTime DZO_Date { get { return dzoDate; } set { dzoDate = value; } }
		public decimal Amount { get { return amount; } set { amount = value; } }
		public string Center { get { return center; } set { center = value; } }
		public bool IsPaid { get { return isPaid; } set { isPaid = value; } }
	}
}
