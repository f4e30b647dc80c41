using System;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;

namespace Talteria.CRM.Core.Services
{
	/// <summary>
	/// Writes a DataSet as an Excel workbook (the XML Spreadsheet format of Excel 2002/2003, which
	/// Excel opens as .xls): one worksheet per table, a header row of the column names, numbers as
	/// numbers and everything else as text.
	/// </summary>
	public class ExcelConvertor
	{
		private const string ss = "urn:schemas-microsoft-com:office:spreadsheet";

		public static void ExportDataSetToExcel(DataSet dataSet, Stream stream)
		{
			XmlTextWriter w = new XmlTextWriter(stream, new UTF8Encoding(false));
			w.WriteStartDocument();
			w.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
			w.WriteStartElement("Workbook", ss);
			w.WriteAttributeString("xmlns", "ss", null, ss);
			foreach (DataTable table in dataSet.Tables)
			{
				w.WriteStartElement("Worksheet", ss);
				// sheet names are at most 31 characters long
				w.WriteAttributeString("Name", ss, table.TableName.Length > 31 ? table.TableName.Substring(0, 31) : table.TableName);
				w.WriteStartElement("Table", ss);
				w.WriteStartElement("Row", ss);
				foreach (DataColumn column in table.Columns)
					WriteCell(w, "String", column.ColumnName);
				w.WriteEndElement();
				foreach (DataRow row in table.Rows)
				{
					w.WriteStartElement("Row", ss);
					foreach (DataColumn column in table.Columns)
					{
						object value = row[column];
						if (value == DBNull.Value)
							WriteCell(w, null, null);
						else if (value is DateTime)
							WriteCell(w, "String", ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss"));
						else if (value is IConvertible && value.GetType().IsPrimitive && !(value is bool) && !(value is char) || value is decimal)
							WriteCell(w, "Number", Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
						else
							WriteCell(w, "String", value.ToString());
					}
					w.WriteEndElement();
				}
				w.WriteEndElement();
				w.WriteEndElement();
			}
			w.WriteEndElement();
			w.Flush();
		}

		private static void WriteCell(XmlTextWriter w, string type, string text)
		{
			w.WriteStartElement("Cell", ss);
			if (type != null)
			{
				w.WriteStartElement("Data", ss);
				w.WriteAttributeString("Type", ss, type);
				w.WriteString(text);
				w.WriteEndElement();
			}
			w.WriteEndElement();
		}
	}
}
