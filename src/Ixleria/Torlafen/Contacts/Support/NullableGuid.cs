using System;

namespace Ixleria.Torlafen.Contacts.Support
{
	/// <summary>
	/// Guid that may be missing (a database NULL).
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
		/// Copy of the other nullable guid (null gives no guid)
		/// </summary>
		public NullableGuid(NullableGuid value) : base(value == null ? null : value.value) { }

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

		/// <summary>
		/// The guid; throws when there is none
		/// </summary>
		public Guid _Guid
		{
			get { return (Guid)value; }
		}

		public static explicit operator Guid(NullableGuid x)
		{
			return x.ToGuid();
		}

		public static explicit operator NullableGuid(string value)
		{
			return new NullableGuid(value);
		}
	}
}
