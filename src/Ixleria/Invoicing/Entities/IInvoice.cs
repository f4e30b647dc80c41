using System;
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Invoicing.Entities
{
	/// <summary>
	/// An invoice of the Money S3 link as the CRM keeps it (issued or received).
	/// </summary>
	public interface IInvoice
	{
		int Id { get; }
		string Number { get; set; }
		string Popis { get; set; }
		DateTime DatumVystaveni { get; set; }
		DateTime DatumSplatnosti { get; set; }
		NullableDateTime DatumUhrady { get; set; }
		decimal Amount { get; set; }
		decimal DPH { get; set; }
		decimal ToBePaid { get; set; }
		bool IsPaid { get; }
		string Centre { get; set; }
		string Order { get; set; }
		string Activity { get; set; }
		bool Prijata { get; }
		Guid IdContact { get; set; }
		InvoiceItem[] Items { get; set; }
		string ContactName { get; }
	}
}
