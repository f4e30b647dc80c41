namespace Dorledex.DesktopModules.Omega
{
	using System;

	/// <summary>
	///		Page of an Omega invoicing request (new or detail); the OmegaCreateInvoicingControl on it
	///		reads IdInvoicing, or IdFirm and Periodical, from the query.
	/// </summary>
	public class OmegaCreateInvoicing : ASPNetPortal.Portal
	{
		/// <summary>
		/// The firm of the request, which the control names for the request (Functions.ContactId).
		/// </summary>
		public override Ixleria.Torlafen.Contacts.PublicEntities.IBasicHeadQuarters HeadQuarter
		{
			get
			{
				Ixleria.Torlafen.Activities.Shared.NullableGuid id = Dorledex.Components.Functions.ContactId;
				return id.IsNull ? null : Ixleria.Torlafen.Contacts.Services.Contacts.GetHeadquartersById((Guid)id);
			}
		}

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
