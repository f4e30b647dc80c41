using System;

namespace Ixleria.Torlafen.Contacts.Support
{
	/// <summary>
	/// Decimal number that may be missing (a database NULL).
	/// </summary>
	[Serializable]
	public class NullableDecimal : NullableValue
	{
		/// <summary>
		/// No number
		/// </summary>
		public static readonly NullableDecimal Null = new NullableDecimal((string)null);

		public NullableDecimal(decimal value) : base(value) { }

		/// <summary>
		/// Parses the text as a decimal number; null or empty text gives no number
		/// </summary>
		public NullableDecimal(string value) : base(value == null || value.Length == 0 ? null : (object)decimal.Parse(value)) { }

		/// <summary>
		/// The number; throws when there is none
		/// </summary>
		public decimal ToDecimal()
		{
			return (decimal)value;
		}
	}
}
