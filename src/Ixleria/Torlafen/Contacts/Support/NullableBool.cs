using System;

namespace Ixleria.Torlafen.Contacts.Support
{
	/// <summary>
	/// Yes/no that may be missing (a database NULL).
	/// </summary>
	[Serializable]
	public class NullableBool : NullableValue
	{
		public static readonly NullableBool Null = new NullableBool((string)null);
		public static readonly NullableBool True = new NullableBool(true);
		public static readonly NullableBool False = new NullableBool(false);

		public NullableBool(bool value) : base(value) { }

		/// <summary>
		/// Parses "True"/"False"; null or empty text gives no value
		/// </summary>
		public NullableBool(string value) : base(value == null || value.Length == 0 ? null : (object)bool.Parse(value)) { }

		/// <summary>
		/// The value; throws when there is none
		/// </summary>
		public bool _Bool
		{
			get { return (bool)value; }
		}
	}
}
