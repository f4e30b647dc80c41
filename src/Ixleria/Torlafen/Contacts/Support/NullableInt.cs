using System;

namespace Ixleria.Torlafen.Contacts.Support
{
	/// <summary>
	/// Integer that may be missing (a database NULL).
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
	}
}
