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

		/// <summary>
		/// The column's value, or defaultValue when the column is DBNull or missing from the row.
		/// </summary>
		public static object NormalizeDataColumnValue(DataRow data, string columnName, object defaultValue)
		{
			if (!data.Table.Columns.Contains(columnName) || data[columnName] == DBNull.Value)
				return defaultValue;
			return data[columnName];
		}

		public static NullableInt GetNullableInt(DataRow data, string columnName)
		{
			object value = NormalizeDataColumnValue(data, columnName, null);
			return value == null ? NullableInt.Null : new NullableInt(Convert.ToInt32(value));
		}

		public static NullableDateTime GetNullableDateTime(DataRow data, string columnName)
		{
			object value = NormalizeDataColumnValue(data, columnName, null);
			return value == null ? NullableDateTime.Null : new NullableDateTime((DateTime)value);
		}

		public static NullableGuid GetNullableGuid(DataRow data, string columnName)
		{
			object value = NormalizeDataColumnValue(data, columnName, null);
			return value == null ? NullableGuid.Null : new NullableGuid((Guid)value);
		}
	}
}
