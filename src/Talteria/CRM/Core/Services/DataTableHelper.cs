  /*
   * Writes a DataTable as comma-separated text: an optional header line of column names, then one
   * line per row. GetWriteableValue converts every header name and cell, so both get the same
   * quoting and line-break removal. The two ProduceCSV overloads differ only in the writer type
   * they accept.
   */
  using System;
using System.Data;
using System.IO;

namespace Talteria.CRM.Core.Services
{
	/// <summary>
	/// Summary description for DataTableHelper.
	/// </summary>
	public class DataTableHelper
	{
        #region Import/Export
        /// <summary>
        /// Columns keep their table order on each line. An empty table produces only the header
        /// line, or nothing when WriteHeader is false.
        /// </summary>
        public static void ProduceCSV(DataTable dt, TextWriter httpStream, bool WriteHeader)
        {
            if (WriteHeader)
            {
                string[] tmp = new string[dt.Columns.Count];
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    tmp[i] = dt.Columns[i].ColumnName;
                    // Column names go through the same escaping as cells, so a name containing a
                    // comma is quoted too.
                    tmp[i] = GetWriteableValue(tmp[i]);
                }
                httpStream.WriteLine(String.Join(",", tmp));
            }

            for (int row = 0; row < dt.Rows.Count; row++)
            {
                string[] tmp = new string[dt.Columns.Count];

                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    object o = dt.Rows[row][i];
                    tmp[i] = GetWriteableValue(o);
                }

                httpStream.WriteLine(String.Join(",", tmp));
            }
        }
        /// <summary>
        /// StreamWriter derives from TextWriter, so a StreamWriter argument binds here. The output
        /// is the same as from the TextWriter overload.
        /// </summary>
        public static void ProduceCSV(DataTable dt, StreamWriter file, bool WriteHeader)
        {
            if (WriteHeader)
            {
                string[] tmp = new string[dt.Columns.Count];
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    tmp[i] = dt.Columns[i].ColumnName;
                    tmp[i] = GetWriteableValue(tmp[i]);
                }
                file.WriteLine(String.Join(",", tmp));
            }

            for (int row = 0; row < dt.Rows.Count; row++)
            {
                string[] tmp = new string[dt.Columns.Count];

                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    object o = dt.Rows[row][i];
                    tmp[i] = GetWriteableValue(o);
                }
                file.WriteLine(String.Join(",", tmp));
            }
        }
        public static string GetWriteableValue(object o)
        {
            // Both null and DBNull become an empty field, so a row of 1, DBNull, 3 is written as
            // "1,,3".
            if (o == null || o == Convert.DBNull)
                 return string.Empty;

            string field = string.Empty;

            // Under a culture whose decimal separator is a comma, 3.5 prints as "3,5". It is
            // rewritten to "3.5" so that it is not quoted or split into two fields.
            if (o is decimal || o is double)
                 field = o.ToString().Replace(",", ".");
            else
                 field = o.ToString();

            // Values containing a comma are wrapped in quotes; embedded quotes are doubled.
            if (field.IndexOf(",") != -1)
                 field = "\"" + field.Replace("\"", "\"\"") + "\"";

            // Runs after quoting, so line breaks are dropped even inside quoted text: "a\r\nb"
            // becomes "ab". A lone '\r' is kept.
            field = field.Replace("\r\n", "").Replace("\n\r", "").Replace("\n", "");

            return field;
        }
        #endregion Import/Export
	}
}
