using System;

namespace Omega.Entities
{
	/// <summary>
	/// A record that a periodical invoicing was sent (the sending time is the time of storing).
	/// </summary>
	public class PeriodicalInvoicingSended
	{
		private int idInvoicing;

		public int IdInvoicing { get { return idInvoicing; } set { idInvoicing = value; } }
	}
}

// Namespaces of search criteria that OmegaSentInvoicesForFirmControl names in its usings; no type
// of them is used.
namespace Omega.Entities.Criterion.Filter
{
}
