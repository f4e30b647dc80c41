using System;

namespace Ixleria.Torlafen.Activities.Shared
{
	/// <summary>
	/// Turns the business values into parameter values; a missing value becomes DBNull.
	/// </summary>
	public class BusinessToDatabaseTypesConverter
	{
		/// <summary>
		/// A null or empty text is stored as NULL.
		/// </summary>
		public static object GetStringValue(string value)
		{
			return (value == null || value.Length == 0) ? (object)DBNull.Value : value;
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
