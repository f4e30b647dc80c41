using System;
using System.Collections;
using Ixleria.Torlafen.Contacts.PublicEntities;

namespace ASPNetPortal.DesktopModules.Contacts
{
	/// <summary>
	/// Page of the person detail: hosts PersonDetail, which takes the person from the query
	/// (Id_Contact) and the opened tab from PersonBookmarkID; the person is the page's person.
	/// </summary>
	public class ShowPersonDetail : ASPNetPortal.Portal
	{
		protected PersonDetail Detail;

		public override IBasicPerson Person
		{
			get { return Detail == null || Detail.Id_Contact == Guid.Empty ? null : Detail.Contact; }
		}

		public static void Redirect(Guid idContact)
		{
			Portal.Redirect(typeof(ShowPersonDetail), "Id_Contact", idContact.ToString());
		}

		public static void Redirect(Guid idContact, PersonDetail.PersonDetailEnum bookmark)
		{
			Portal.Redirect(typeof(ShowPersonDetail), "Id_Contact", idContact.ToString(), "PersonBookmarkID", ((int)bookmark).ToString());
		}

		public static void Redirect(PortalModuleControl control, Guid idContact)
		{
			Hashtable parameters = new Hashtable();
			parameters.Add("Id_Contact", idContact.ToString());
			control.Redirect(typeof(ShowPersonDetail), parameters);
		}

		public static string GetRedirectURL(Guid idContact)
		{
			return Portal.GetRedirectURL(typeof(ShowPersonDetail), "Id_Contact", idContact.ToString());
		}
	}
}
