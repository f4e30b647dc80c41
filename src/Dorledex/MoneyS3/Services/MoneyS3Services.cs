using System;
using Dorledex.MoneyS3.DataLayer;

namespace Dorledex.MoneyS3.Services
{
	/// <summary>
	/// Money S3 settings and conversions of the invoicing library, with the partner code lookup.
	/// </summary>
	public class MoneyS3Services : Talteria.CRM.Invoicing.Services.InvoicingServices
	{
		/// <summary>
		/// The contact's Money S3 partner code from the user-field column named; empty when none.
		/// </summary>
		public static string GetKodPartnByContactId(Guid idContact, string UFRelatedFieldName)
		{
			return MoneyS3DataLayer.GetKodPartnByContactId(idContact, UFRelatedFieldName);
		}
	}
}
