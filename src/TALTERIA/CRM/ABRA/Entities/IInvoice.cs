/*
 * Declares the contract for a single invoice record: its number, name, text, two dates, amount,
 * center and a paid flag.
 */
using System;

namespace TALTERIA.CRM.ABRA.Entities
{
	public interface IInvoice
	{
		string Number
		{
			get;
			set;
		}

		string Name
		{
			get;
			set;
		}

		string Text
		{
			get;
			set;
		}

		DateTime InvoiceDate
		{
			get;
			set;
		}

		DateTime DZO_Date
		{
			get;
			set;
		}

		decimal Amount
		{
			get;
			set;
		}

		string Center
		{
			get;
			set;
		}

		bool IsPaid
		{
			get;
			set;
		}
	}
}
