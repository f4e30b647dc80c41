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
	}
}
