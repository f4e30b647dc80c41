using System;

namespace Ixleria.Torlafen.Contacts.Support
{
	/// <summary>
	/// Byte that may be missing (a database NULL).
	/// </summary>
	[Serializable]
	public class NullableByte : NullableValue
	{
		public static readonly NullableByte Null = new NullableByte((string)null);

		public NullableByte(byte value) : base(value) { }

		/// <summary>
		/// Parses the text as a byte; null or empty text gives no value
		/// </summary>
		public NullableByte(string value) : base(value == null || value.Length == 0 ? null : (object)byte.Parse(value)) { }

		/// <summary>
		/// The value; throws when there is none
		/// </summary>
		public byte ToByte()
		{
			return (byte)value;
		}
	}
}
