using System;
using System.Data;

namespace Ixleria.Torlafen.Activities.Shared
{
	/// <summary>
	/// Reads database values of a row into the types of the business entities.
	/// </summary>
	public class DbToBusinessTypesConverter
	{
		/// <summary>
		/// The column's text, or null for a database NULL.
		/// </summary>
		public static string GetNullableString(DataRow data, string columnName)
		{
			if (data[columnName] == DBNull.Value)
				return null;
			return data[columnName].ToString();
		}
	}
}
