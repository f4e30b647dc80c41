// Stands in for the Jet OLE DB provider's reading of an Excel workbook (Provider=Microsoft.Jet.OLEDB.4.0,
// Extended Properties "Excel 8.0"), which Mono's System.Data.OleDb does not implement ("OleDb is not
// implemented"). Compiled into the web library and the manager (CRMS3Manager), these internal types take the place of
// the framework's OleDb classes for their code (Pharma.DataLayer.ContactEventDataLayer, the manager's import
// wizard and its Reports connection test); only the members they call.
// The workbook itself is read by the NuGet package ExcelDataReader. As Jet does: each sheet is a table
// named "<sheet>$"; HDR=Yes takes the first row as the column names; a column whose cells are of one
// type keeps it, a mixed one (IMEX=1) is read as text; empty cells are DBNull.
namespace System.Data.OleDb
{
	using System;
	using System.Collections;
	using System.Data;
	using System.Data.Common;
	using System.IO;
	using ExcelDataReader;

	internal sealed class OleDbSchemaGuid
	{
		public static readonly Guid Tables = new Guid("c8b52229-5cf3-11ce-ade5-00aa0044773d");
	}

	internal class OleDbConnection : IDisposable
	{
		private DbConnectionStringBuilder settings = new DbConnectionStringBuilder();
		private DataSet sheets;

		public OleDbConnection(string connectionString)
		{
			settings.ConnectionString = connectionString;
		}

		private bool Option(string name)
		{
			string properties = settings.ContainsKey("Extended Properties") ? Convert.ToString(settings["Extended Properties"]) : string.Empty;
			foreach (string part in properties.Split(';'))
				if (part.Trim().ToUpper() == name.ToUpper())
					return true;
			return false;
		}

		public void Open()
		{
			if (!Convert.ToString(settings["Provider"]).StartsWith("Microsoft.Jet.OLEDB", StringComparison.OrdinalIgnoreCase))
				throw new InvalidOperationException("Provider " + settings["Provider"] + " is not registered.");
			bool header = !Option("HDR=No");
			sheets = new DataSet();
			using (FileStream file = File.OpenRead(Convert.ToString(settings["Data Source"])))
			using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(file))
			{
				do
				{
					ArrayList rows = new ArrayList();
					while (reader.Read())
					{
						object[] values = new object[reader.FieldCount];
						for (int i = 0; i < values.Length; i++)
							values[i] = reader.IsDBNull(i) ? DBNull.Value : reader.GetValue(i);
						rows.Add(values);
					}
					sheets.Tables.Add(ToTable(reader.Name + "$", rows, header));
				}
				while (reader.NextResult());
			}
		}

		private static DataTable ToTable(string name, ArrayList rows, bool header)
		{
			DataTable table = new DataTable(name);
			int width = 0;
			foreach (object[] row in rows)
				width = Math.Max(width, row.Length);
			int first = header && rows.Count > 0 ? 1 : 0;
			for (int i = 0; i < width; i++)
			{
				Type type = null;
				for (int r = first; r < rows.Count; r++)
				{
					object[] row = (object[])rows[r];
					if (i < row.Length && row[i] != DBNull.Value)
						type = type == null || type == row[i].GetType() ? row[i].GetType() : typeof(string);
				}
				string columnName = "F" + (i + 1);
				if (first == 1 && i < ((object[])rows[0]).Length && ((object[])rows[0])[i] != DBNull.Value)
					columnName = Convert.ToString(((object[])rows[0])[i]);
				table.Columns.Add(columnName, type == null ? typeof(string) : type);
			}
			for (int r = first; r < rows.Count; r++)
			{
				object[] row = (object[])rows[r];
				DataRow dataRow = table.NewRow();
				for (int i = 0; i < row.Length; i++)
					dataRow[i] = row[i] == DBNull.Value || table.Columns[i].DataType != typeof(string) ? row[i] : Convert.ToString(row[i]);
				table.Rows.Add(dataRow);
			}
			return table;
		}

		/// <summary>The sheets (schema Tables, restrictions catalog, schema, name, type) as rows with TABLE_NAME and TABLE_TYPE.</summary>
		public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
		{
			DataTable table = new DataTable("Tables");
			table.Columns.Add("TABLE_NAME", typeof(string));
			table.Columns.Add("TABLE_TYPE", typeof(string));
			foreach (DataTable sheet in sheets.Tables)
				if (restrictions == null || restrictions.Length < 3 || restrictions[2] == null || Convert.ToString(restrictions[2]) == sheet.TableName)
					table.Rows.Add(new object[] { sheet.TableName, "TABLE" });
			return table;
		}

		internal DataTable GetSheet(string name)
		{
			if (!sheets.Tables.Contains(name))
				throw new InvalidOperationException("The Microsoft Jet database engine could not find the object '" + name + "'.");
			return sheets.Tables[name];
		}

		public ConnectionState State
		{
			get { return sheets == null ? ConnectionState.Closed : ConnectionState.Open; }
		}

		public void Close()
		{
			sheets = null;
		}

		public void Dispose()
		{
			sheets = null;
		}
	}

	/// <summary>Runs SELECT * FROM [sheet$] over the open workbook.</summary>
	internal class OleDbDataAdapter : IDisposable
	{
		private string selectCommandText;
		private OleDbConnection connection;

		public OleDbDataAdapter(string selectCommandText, OleDbConnection connection)
		{
			this.selectCommandText = selectCommandText;
			this.connection = connection;
		}

		public int Fill(DataSet dataSet)
		{
			int from = selectCommandText.IndexOf('[');
			int to = selectCommandText.LastIndexOf(']');
			if (!selectCommandText.Trim().ToUpper().StartsWith("SELECT * FROM") || from < 0 || to < from)
				throw new InvalidOperationException("Syntax error in query: " + selectCommandText);
			DataTable table = connection.GetSheet(selectCommandText.Substring(from + 1, to - from - 1)).Copy();
			table.TableName = dataSet.Tables.Count == 0 ? "Table" : "Table" + dataSet.Tables.Count;
			dataSet.Tables.Add(table);
			return table.Rows.Count;
		}

		public void Dispose()
		{
		}
	}
}
