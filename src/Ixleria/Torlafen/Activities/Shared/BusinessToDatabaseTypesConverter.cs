using System;

namespace Ixleria.Torlafen.Activities.Shared
{
	/// <summary>
	/// Turns values of the business entities into parameter values for the database.
	/// </summary>
	public class BusinessToDatabaseTypesConverter
	{
		/// <summary>
		/// The text, or a database NULL for a missing text.
		/// </summary>
		public static object GetStringValue(string value)
		{
			if (value == null)
				return DBNull.Value;
			return value;
		}

		/// <summary>
		/// -1 is the code's "no id" value and is stored as NULL.
		/// </summary>
		public static object GetIntegerValue(int value)
		{
			return value == -1 ? (object)DBNull.Value : value;
		}

		public static object GetNullableDateTimeValue(NullableDateTime value)
		{
			return ((object)value == null || value.IsNull) ? (object)DBNull.Value : value.GetDateTime;
		}

		public static object GetNullableGuidValue(NullableGuid value)
		{
			return ((object)value == null || value.IsNull) ? (object)DBNull.Value : value.ToGuid();
		}
	}
}
