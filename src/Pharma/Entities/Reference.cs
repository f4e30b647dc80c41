using System;
using Ixleria.Torlafen.Contacts.Support;

namespace Pharma.Entities
{
	/// <summary>
	/// A reference given to a contact (ForContactId) by another contact (FromContactId), of a
	/// reference type; saved through ReferencesDataLayer.
	/// </summary>
	public class Reference
	{
		public int Id_Reference;
		public Guid ForContactId;
		public NullableGuid FromContactId = NullableGuid.Null;
		public int Id_ReferenceType;
		public int CreatedBy;
		public NullableInt ModifiedBy = NullableInt.Null;
		public NullableDateTime ModifiedDate = NullableDateTime.Null;
		public NullableInt DeletedBy = NullableInt.Null;
		public NullableDateTime DeletedDate = NullableDateTime.Null;
	}
}
