namespace Dorledex.DesktopModules.Omega
{
	using System;

	/// <summary>
	///		Page of an Omega invoicing request (new or detail); the OmegaCreateInvoicingControl on it
	///		reads IdInvoicing, or IdFirm and Periodical, from the query.
	/// </summary>
	public class OmegaCreateInvoicing : ASPNetPortal.Portal
	{
		public static string GetRedirectURL(int idInvoicing)
		{
			return ASPNetPortal.Portal.GetPageUrl(typeof(OmegaCreateInvoicing)) + "?IdInvoicing=" + idInvoicing.ToString();
		}

		public static string GetRedirectURL(Guid idFirm, bool periodical)
		{
			return ASPNetPortal.Portal.GetPageUrl(typeof(OmegaCreateInvoicing)) + "?IdFirm=" + idFirm.ToString() + "&Periodical=" + periodical.ToString();
		}
	}
}
