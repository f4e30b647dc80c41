using System;
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	/// <summary>
	/// Address of a contact
	/// </summary>
	public interface IAddress
	{
		/// <summary>
		/// A plain Guid, so every address has an id; only CountryId may be null.
		/// </summary>
		Guid Id_Address { get; }
		string Street { get; }
		string ZIPCode { get; }
		string City { get; }
		string Country { get; }
		NullableGuid CountryId { get; }
		string Note { get; }
	}
}
