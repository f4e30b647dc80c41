using System;
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	/// <summary>
	/// Interface of the basic contact entity (firm, centre or person)
	/// </summary>
	public interface IBasicContact
	{
		Guid Id_Contact { get; }
		/// <summary>
		/// Nullable, unlike Id_Contact, so a contact need not have a primary HQ.
		/// </summary>
		NullableGuid Id_PrimaryHQ { get; set; }
		string PrimaryHQName { get; }
		string Id_Manager { get; set; }
		string Category { get; set; }
		string Note { get; set; }
		bool IsNoteVisible { get; set; }
		bool IsActive { get; set; }
		bool IsDeleted { get; }
		/// <summary>
		/// Read-only here; HeadQuarters adds setters for Phone, Email and WWW that pass the value
		/// through Normalize.
		/// </summary>
		IPhone Phone { get; }
		IPhone Fax { get; set; }
		IEmail Email { get; }
		IWWW WWW { get; }
		IAddress Address { get; }
		int TerritoryId { get; set; }
		string OwnerName { get; }
		DateTime CreatedDate { get; }
		string ModifiedBy { get; }
		NullableDateTime ModifiedDate { get; }
	}
}
