using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using ASPNetPortal;
using CRMS3Manager.Entities;
using CRMS3Manager.Services;

namespace CRMS3Manager.DataLayer
{
	/// <summary>
	/// The import wizard's data work: reads the source (OLE DB, as chosen in steps 1 and 2),
	/// fills the target table (ImporterServices.ImportedTable) with the mapped columns and has
	/// the database take the rows over.
	/// </summary>
	public class ImporterDataLayer
	{
		public delegate void ProcessInfoHandler(object sender, ProcessInfo info);
		public event ProcessInfoHandler OnProcessInfo;

		public void MakeEvent(ProcessInfo info)
		{
			if (OnProcessInfo != null)
				OnProcessInfo(this, info);
		}

		#region Source
		private static DataSet ReadImport(int maxRows, bool schemaOnly)
		{
			if (IsTextFile)
				return ReadTextFile(maxRows, schemaOnly);
			// an Excel sheet, read by the Jet provider's stand-in (stubs/JetOleDb), which fills the whole sheet
			DataSet ds = new DataSet();
			using (OleDbConnection conn = new OleDbConnection(ImporterServices.ImportConnectionString))
			{
				conn.Open();
				new OleDbDataAdapter("SELECT * FROM [" + ImporterServices.TableName + "]", conn).Fill(ds);
			}
			for (int i = ds.Tables[0].Rows.Count - 1; i >= maxRows; i--)
				ds.Tables[0].Rows.RemoveAt(i);
			return ds;
		}

		/// <summary>
		/// A .csv source (the Outlook export: its folder is the connection, the file the table) is read
		/// here as the Jet text driver reads it: comma separated, the first line names the columns,
		/// "quoted" fields may hold commas, quotes ("") and line breaks, empty fields are NULL. The
		/// OLE DB provider for text files exists on Windows only.
		/// </summary>
		private static bool IsTextFile
		{
			get { return ImporterServices.TableName.ToLower().EndsWith(".csv"); }
		}

		private static DataSet ReadTextFile(int maxRows, bool schemaOnly)
		{
			DataSet ds = new DataSet();
			DataTable table = ds.Tables.Add("Table");
			using (StreamReader reader = new StreamReader(Path.Combine(ImporterServices.FilePath, ImporterServices.TableName), Encoding.Default, true))
			{
				ArrayList fields = ReadRecord(reader);
				for (int i = 0; fields != null && i < fields.Count; i++)
				{
					string name = ((string)fields[i]).Trim();
					if (name.Length == 0 || table.Columns.Contains(name))
						name = "F" + (i + 1);
					table.Columns.Add(name, typeof(string));
				}
				while (!schemaOnly && table.Rows.Count < maxRows && (fields = ReadRecord(reader)) != null)
				{
					DataRow row = table.NewRow();
					for (int i = 0; i < fields.Count && i < table.Columns.Count; i++)
						if (((string)fields[i]).Length > 0)
							row[i] = fields[i];
					table.Rows.Add(row);
				}
			}
			return ds;
		}

		/// <summary>
		/// The fields of the next line (null at the end of the file).
		/// </summary>
		private static ArrayList ReadRecord(TextReader reader)
		{
			if (reader.Peek() < 0)
				return null;
			ArrayList fields = new ArrayList();
			StringBuilder field = new StringBuilder();
			bool quoted = false;
			int c;
			while ((c = reader.Read()) >= 0)
			{
				if (quoted)
				{
					if (c != '"')
						field.Append((char)c);
					else if (reader.Peek() == '"')
						field.Append((char)reader.Read());
					else
						quoted = false;
				}
				else if (c == '"')
					quoted = true;
				else if (c == ',')
				{
					fields.Add(field.ToString());
					field.Length = 0;
				}
				else if (c == '\n')
					break;
				else if (c != '\r')
					field.Append((char)c);
			}
			fields.Add(field.ToString());
			return fields;
		}

		public static void TestImportConnection()
		{
			if (IsTextFile)
			{
				ReadTextFile(0, true);
				return;
			}
			using (OleDbConnection conn = new OleDbConnection(ImporterServices.ImportConnectionString))
				conn.Open();
		}

		public static DataTable GetImportFields()
		{
			return ReadImport(0, true).Tables[0];
		}

		public static int GetNumberOfImportFields()
		{
			return GetImportFields().Columns.Count;
		}

		public static DataSet GetDemoImportData()
		{
			return ReadImport(10, false);
		}
		#endregion

		#region CRM
		private static SqlCommand Command(SqlConnection conn, string text, CommandType type)
		{
			SqlCommand cmd = new SqlCommand(text, conn);
			cmd.CommandType = type;
			cmd.CommandTimeout = 0;
			return cmd;
		}

		/// <summary>
		/// Columns of the target table: Name and Description (empty for columns not offered).
		/// </summary>
		public static DataTable GetCRMColumns()
		{
			DataTable dt = new DataTable();
			using (SqlConnection conn = new SqlConnection(ImporterServices.ConnectionString))
			{
				SqlCommand cmd = Command(conn, "proc_IMPORT_GetColumns", CommandType.StoredProcedure);
				cmd.Parameters.Add("@TableName", SqlDbType.NVarChar, 128).Value = ImporterServices.ImportedTable;
				new SqlDataAdapter(cmd).Fill(dt);
			}
			return dt;
		}

		public void ClearTempTable()
		{
			Execute("DELETE FROM [" + ImporterServices.ImportedTable + "]", CommandType.Text, null, 0);
		}

		public void ImportToTempTable()
		{
			ImportRows(null, 0);
		}

		public void ImportToCampaignTable(int idCampaign)
		{
			ImportRows("id_Campaign", idCampaign);
			Execute("proc_CAMPAIGN_SetPositions", CommandType.StoredProcedure, "@IdCampaign", idCampaign);
		}

		public void ImportToCRM()
		{
			Execute("proc_IMPORT_ImportContacts", CommandType.StoredProcedure, null, 0);
		}

		public void ImportToCallCentrumCampaignTable()
		{
			Execute("proc_IMPORT_ImportCallCentrumContacts", CommandType.StoredProcedure, "@IdCampaign", ImporterServices.IdCampaignCC);
		}

		public void ImportToProductTable()
		{
			Execute("proc_IMPORT_ImportProducts", CommandType.StoredProcedure, null, 0);
		}

		/// <summary>
		/// The portal keeps its lists in the web application's memory; touching Web.config makes
		/// the web server restart the application, which starts with an empty cache.
		/// </summary>
		public void ClearCRMCache()
		{
			string webConfig = Path.Combine(Functions.GetStringFromAppSettings("WebFolder"), "Web.config");
			if (File.Exists(webConfig))
				File.SetLastWriteTime(webConfig, DateTime.Now);
		}

		private void Execute(string text, CommandType type, string parameter, int value)
		{
			using (SqlConnection conn = new SqlConnection(ImporterServices.ConnectionString))
			{
				SqlCommand cmd = Command(conn, text, type);
				if (parameter != null)
					cmd.Parameters.Add(parameter, SqlDbType.Int).Value = value;
				conn.Open();
				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Copies every source row into the target table: each mapped CRM column gets its source
		/// column or its fixed text; extraColumn (if any) gets extraValue.
		/// </summary>
		private void ImportRows(string extraColumn, int extraValue)
		{
			DataTable source = ReadImport(int.MaxValue, false).Tables[0];
			ArrayList columns = new ArrayList(ImporterServices.MappedFields.Keys);
			string names = string.Empty, values = string.Empty;
			for (int i = 0; i < columns.Count; i++)
			{
				names += (i > 0 ? ", [" : "[") + columns[i] + "]";
				values += (i > 0 ? ", @p" : "@p") + i;
			}
			if (extraColumn != null)
			{
				names += ", [" + extraColumn + "]";
				values += ", @extra";
			}
			using (SqlConnection conn = new SqlConnection(ImporterServices.ConnectionString))
			{
				conn.Open();
				int done = 0;
				foreach (DataRow row in source.Rows)
				{
					SqlCommand cmd = Command(conn, "INSERT INTO [" + ImporterServices.ImportedTable + "] (" + names + ") VALUES (" + values + ")", CommandType.Text);
					for (int i = 0; i < columns.Count; i++)
					{
						MappedField field = (MappedField)ImporterServices.MappedFields[columns[i]];
						cmd.Parameters.AddWithValue("@p" + i, field.IsText ? field.Text : row[field.ColumnName]);
					}
					if (extraColumn != null)
						cmd.Parameters.AddWithValue("@extra", extraValue);
					cmd.ExecuteNonQuery();
					if (++done % 100 == 0)
						MakeEvent(new ProcessInfo(ProcessInfo.EntityTypes.Import, ProcessInfo.InfoTypes.Progress, done.ToString()));
				}
			}
		}
		#endregion
	}
}
