using System;
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Activities.Shared
{
	/// <summary>
	/// Date and time that may be missing (a database NULL), as the activities use it.
	/// </summary>
	[Serializable]
	public class NullableDateTime : NullableValue
	{
		/// <summary>
		/// No date
		/// </summary>
		public static readonly NullableDateTime Null = new NullableDateTime((string)null);

		public NullableDateTime(DateTime value) : base(value) { }

		/// <summary>
		/// Parses the text as a date in the current culture; null or empty text gives no date
		/// </summary>
		public NullableDateTime(string value) : base(value == null || value.Length == 0 ? null : (object)DateTime.Parse(value)) { }

		/// <summary>
		/// The date; throws when there is none
		/// </summary>
		public DateTime GetDateTime
		{
			get { return (DateTime)value; }
		}

		/// <summary>
		/// The same date as the Ixleria.Torlafen.Contacts.Support type
		/// </summary>
		public Ixleria.Torlafen.Contacts.Support.NullableDateTime ToIxleriaUniversalNullableDateTime()
		{
			return IsNull ? Ixleria.Torlafen.Contacts.Support.NullableDateTime.Null : new Ixleria.Torlafen.Contacts.Support.NullableDateTime(GetDateTime);
		}

		/// <summary>
		/// The date; throws when there is none
		/// </summary>
		public static explicit operator DateTime(NullableDateTime x)
		{
			return x.GetDateTime;
		}

		/// <summary>
		/// Compares the date with a DateTime; no date is neither earlier nor later
		/// </summary>
		public static bool operator <(NullableDateTime x, DateTime y)
		{
			return (object)x != null && !x.IsNull && x.GetDateTime < y;
		}

		public static bool operator >(NullableDateTime x, DateTime y)
		{
			return (object)x != null && !x.IsNull && x.GetDateTime > y;
		}

		public static explicit operator NullableDateTime(string value)
		{
			return new NullableDateTime(value);
		}

		/// <summary>
		/// The same value as the Ixleria.Torlafen.Contacts.Support type
		/// </summary>
		public static implicit operator Ixleria.Torlafen.Contacts.Support.NullableDateTime(NullableDateTime x)
		{
			return ((object)x == null || x.IsNull) ? Ixleria.Torlafen.Contacts.Support.NullableDateTime.Null : new Ixleria.Torlafen.Contacts.Support.NullableDateTime(x.GetDateTime);
		}

		/// <summary>
		/// The same value as the Ixleria.Torlafen.Contacts.Support type
		/// </summary>
		public static implicit operator NullableDateTime(Ixleria.Torlafen.Contacts.Support.NullableDateTime x)
		{
			return ((object)x == null || x.IsNull) ? Null : new NullableDateTime(x.GetDateTime);
		}
	}
}
