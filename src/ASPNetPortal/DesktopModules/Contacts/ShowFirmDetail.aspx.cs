using System;
using System.Collections;
using Ixleria.Torlafen.Contacts.PublicEntities;

namespace ASPNetPortal.DesktopModules.Contacts
{
	/// <summary>
	/// Page of the firm (centre) detail: hosts FirmDetail, which takes the firm from the query
	/// (Id_Contact) and the opened tab from FirmBookmarkID; the firm is the page's headquarters.
	/// </summary>
	public class ShowFirmDetail : ASPNetPortal.Portal
	{
		protected FirmDetail Detail;

		public override IBasicHeadQuarters HeadQuarter
		{
			get { return Detail == null ? null : Detail.Contact; }
		}

		public static void Redirect(Guid idContact)
		{
			Portal.Redirect(typeof(ShowFirmDetail), "Id_Contact", idContact.ToString());
		}

		public static void Redirect(Guid idContact, FirmDetail.FirmDetailEnum bookmark)
		{
			Portal.Redirect(typeof(ShowFirmDetail), "Id_Contact", idContact.ToString(), "FirmBookmarkID", ((int)bookmark).ToString());
		}

		public static void Redirect(PortalModuleControl control, Guid idContact)
		{
			Redirect(control, idContact.ToString());
		}

		public static void Redirect(PortalModuleControl control, string idContact)
		{
			Hashtable parameters = new Hashtable();
			parameters.Add("Id_Contact", idContact);
			control.Redirect(typeof(ShowFirmDetail), parameters);
		}

		public static void Redirect(PortalModuleControl control, Hashtable parameters)
		{
			control.Redirect(typeof(ShowFirmDetail), parameters);
		}

		public static string GetRedirectURL(Guid idContact)
		{
			return Portal.GetRedirectURL(typeof(ShowFirmDetail), "Id_Contact", idContact.ToString());
		}
	}
}
