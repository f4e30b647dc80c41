using System;
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Activities.Shared
{
	/// <summary>
	/// Integer that may be missing (a database NULL), as the activities use it.
	/// </summary>
	[Serializable]
	public class NullableInt : NullableValue
	{
		/// <summary>
		/// No number
		/// </summary>
		public static readonly NullableInt Null = new NullableInt((string)null);

		public NullableInt(int value) : base(value) { }

		/// <summary>
		/// Parses the text as an integer; null or empty text gives no number
		/// </summary>
		public NullableInt(string value) : base(value == null || value.Length == 0 ? null : (object)int.Parse(value)) { }

		/// <summary>
		/// The number; throws when there is none
		/// </summary>
		public int ToInt()
		{
			return (int)value;
		}

		public static explicit operator int(NullableInt x)
		{
			return x.ToInt();
		}

		/// <summary>
		/// The same value as the Ixleria.Torlafen.Contacts.Support type
		/// </summary>
		public static implicit operator Ixleria.Torlafen.Contacts.Support.NullableInt(NullableInt x)
		{
			return ((object)x == null || x.IsNull) ? Ixleria.Torlafen.Contacts.Support.NullableInt.Null : new Ixleria.Torlafen.Contacts.Support.NullableInt(x.ToInt());
		}

		/// <summary>
		/// The same value as the Ixleria.Torlafen.Contacts.Support type
		/// </summary>
		public static implicit operator NullableInt(Ixleria.Torlafen.Contacts.Support.NullableInt x)
		{
			return ((object)x == null || x.IsNull) ? Null : new NullableInt(x.ToInt());
		}

		public static implicit operator NullableInt(int value)
		{
			return new NullableInt(value);
		}
	}
}
