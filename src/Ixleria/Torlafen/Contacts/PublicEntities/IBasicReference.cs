using System;
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	#region docs
	/// <summary>
	/// Entity that represents a reference to some another contact that still is in the system
	/// </summary>
	#endregion
	public interface IBasicReference
		: IBasicReferenceEditationValues
	{
		#region docs
		/// <summary>
		/// Primary key
		/// </summary>
		#endregion
		Guid Id_Reference { get; set; }

		#region docs
		/// <summary>
		/// Primary key of contact, for which is this reference
		/// </summary>
		#endregion
		Guid ForContactId { get; set; }

		#region docs
		/// <summary>
		/// Primary ley of contact, from which is this reference
		/// </summary>
		#endregion
		NullableGuid FromContactId { get; set; }

		#region docs
		/// <summary>
		/// Is reference in deleted contact?
		/// </summary>
		#endregion
		bool IsDeleted { get; }
	}
}
