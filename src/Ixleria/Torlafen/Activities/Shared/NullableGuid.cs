using System;
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Activities.Shared
{
	/// <summary>
	/// Guid that may be missing (a database NULL), as the activities use it.
	/// </summary>
	[Serializable]
	public class NullableGuid : NullableValue
	{
		/// <summary>
		/// No guid
		/// </summary>
		public static readonly NullableGuid Null = new NullableGuid((string)null);

		public NullableGuid(Guid value) : base(value) { }

		/// <summary>
		/// Parses the text as a guid; null or empty text gives no guid
		/// </summary>
		public NullableGuid(string value) : base(value == null || value.Length == 0 ? null : (object)new Guid(value)) { }

		/// <summary>
		/// The guid; throws when there is none
		/// </summary>
		public Guid ToGuid()
		{
			return (Guid)value;
		}

		public static explicit operator Guid(NullableGuid x)
		{
			return x.ToGuid();
		}

		/// <summary>
		/// The same value as the Ixleria.Torlafen.Contacts.Support type
		/// </summary>
		public static implicit operator Ixleria.Torlafen.Contacts.Support.NullableGuid(NullableGuid x)
		{
			return ((object)x == null || x.IsNull) ? Ixleria.Torlafen.Contacts.Support.NullableGuid.Null : new Ixleria.Torlafen.Contacts.Support.NullableGuid(x.ToGuid());
		}

		/// <summary>
		/// The same value as the Ixleria.Torlafen.Contacts.Support type
		/// </summary>
		public static implicit operator NullableGuid(Ixleria.Torlafen.Contacts.Support.NullableGuid x)
		{
			return ((object)x == null || x.IsNull) ? Null : new NullableGuid(x.ToGuid());
		}

		public static explicit operator NullableGuid(string value)
		{
			return new NullableGuid(value);
		}
	}
}
