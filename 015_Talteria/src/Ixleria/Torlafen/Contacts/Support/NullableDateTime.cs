using System;

namespace Ixleria.Torlafen.Contacts.Support
{
	/// <summary>
	/// Date and time that may be missing (a database NULL).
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
		/// The date; throws when there is none
		/// </summary>
		public DateTime _DateTime
		{
			get { return (DateTime)value; }
		}

		/// <summary>
		/// The date as short date text of the current culture; empty when there is none
		/// </summary>
		public string ToDateString()
		{
			return IsNull ? string.Empty : GetDateTime.ToShortDateString();
		}

		public static explicit operator DateTime(NullableDateTime x)
		{
			return x.GetDateTime;
		}

		public static explicit operator NullableDateTime(string value)
		{
			return new NullableDateTime(value);
		}
	}
}
