using System;
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Activities.Shared
{
	/// <summary>
	/// Yes/no that may be missing (a database NULL), as the activities use it.
	/// </summary>
	[Serializable]
	public class NullableBoolean : NullableValue
	{
		public static readonly NullableBoolean Null = new NullableBoolean((string)null);

		public NullableBoolean(bool value) : base(value) { }

		/// <summary>
		/// Parses "True"/"False"; null or empty text gives no value
		/// </summary>
		public NullableBoolean(string value) : base(value == null || value.Length == 0 ? null : (object)bool.Parse(value)) { }

		/// <summary>
		/// The value; throws when there is none
		/// </summary>
		public bool ToBoolean()
		{
			return (bool)value;
		}

		public static implicit operator NullableBoolean(bool value)
		{
			return new NullableBoolean(value);
		}
	}
}
