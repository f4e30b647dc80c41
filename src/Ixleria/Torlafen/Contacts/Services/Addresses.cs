using System;
using ASPNetPortal.Components.Contacts.DataLayer;
using Ixleria.Torlafen.Contacts.PublicEntities;
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.Services
{
	/// <summary>
	/// Addresses of contacts.
	/// </summary>
	public class Addresses
	{
		/// <summary>
		/// Creates the address and links it to the contact (as its primary address when isPrimary).
		/// </summary>
		public static void CreateAddressForContact(string street, string zipCode, string city, NullableGuid countryId, string note, Address.Type type, Guid idContact, bool isPrimary)
		{
			new AddressesDB().CreateAddressForContact(street, zipCode, city, countryId, note, type, idContact, isPrimary);
		}
	}
}
