/*
 * Wraps the reporting stored procedures of the portal database in static methods that read the
 * report list, create, update and delete reports, and save report snapshots with notes. Each
 * method builds its own command on Connections.Portal, binds its parameters and runs the command
 * once, so the methods share no state and can be called in any order. GetNestedReportsList builds
 * on GetReportsList and groups its flat rows into one parent row per report, each holding a child
 * table of that report's rows. GetImportedReportsList builds its table in memory and does not read
 * the database.
 */
#region
using System;
using System.Data;
using System.Data.SqlClient;

using Campaigns.Entities;

/// <summary>
/// Asociální část DB - získání reportů, uložení reportů, apod.
/// </summary>
#endregion
namespace ASPNetPortal.Components.Campaigns {

	/// <summary>
	/// Every member is static, so callers use the class name and never keep an instance.
	/// </summary>
	public class ReportsDB {

		#region Constructors

		public ReportsDB() {

		} // ReportsDB


		#endregion

		#region Public Methods

		/// <summary>
		/// Vytvoření jakési hierarchické tabulky s reporty.
		/// Parent report je takový, který nemá vyplněnou položku "Od reportu"
		/// </summary>
		/// <returns>Tabulka reportů</returns>
		public static System.Data.DataTable GetNestedReportsList() {
			// Rows with the same ID_Report must come one after another. If an id came back after a
			// different id, a second parent row with that key would be imported and the primary
			// key would reject it.
			System.Data.DataTable tblAll = GetReportsList();
			// Clone copies only the schema, so the parent table starts empty but has the same
			// columns as the flat list.
			System.Data.DataTable tblParent = tblAll.Clone();

			// The key lets Rows.Find locate a report's parent row by its id further down.
			tblParent.PrimaryKey = new DataColumn[] { tblParent.Columns["Id_Report"] };
			// Each parent row gets this extra column, which holds its nested table of rows for the
			// same report.
			tblParent.Columns.Add("SavedReports", typeof(System.Data.DataTable));

			int lastParent = -1;
			DataRow curParentRow = null;
			bool sameAsPrevious = false;
			DataTable partialTable = null;

			foreach(DataRow row in tblAll.Rows) {
				int current = (int)row["ID_Report"];
				// Grouping is by change of id. For ids 1, 1, 2 the result has two parent rows:
				// report 1 with two nested rows and report 2 with one.
				sameAsPrevious = current == lastParent;
				if(sameAsPrevious) {
					partialTable.ImportRow(row);
				} else {
					lastParent = current;
					curParentRow = row;
					// A new nested table is started for each group. The first row of a group
					// becomes the parent row and is also the first entry of its own nested table.
					partialTable = tblAll.Clone();
					tblParent.ImportRow(curParentRow);
					partialTable.ImportRow(row);
				} // if
				// The parent keeps a reference to the nested table. Later rows imported into that
				// table still show up under the parent, so assigning it again on each row does not
				// change the result.
				tblParent.Rows.Find(current)["SavedReports"] = partialTable;
			} // foreach

			return tblParent;

		} // GetNestedReportsList

		/// <summary>
		/// Získání seznamu reportů
		/// </summary>
		/// <returns>Tabulka reportů</returns>
		public static System.Data.DataTable GetReportsList() {
			SqlConnection myConnection = Connections.Portal;

			SqlDataAdapter myCommand = new SqlDataAdapter("proc_CAMPAIGN_GetReports", myConnection);

			myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;

			DataSet ds = new DataSet();
			// Fill opens the connection if it is closed and closes it again afterwards, so no
			// explicit Open is needed here.
			myCommand.Fill(ds, "Reports");

			return ds.Tables["Reports"];
		} // GetReportsList

		/// <summary>
		/// Uložení poznámky k reportu
		/// </summary>
		/// <param name="idSavedReport">ID uloženého reportu.</param>
		/// <param name="Note">Poznámka.</param>
		public static void SaveReportNote(int idSavedReport, string Note) {
			using(SqlConnection myConnection = Connections.Portal) {
				SqlCommand myCommand = new SqlCommand("proc_CAMPAIGN_SaveReportNote", myConnection);

				myCommand.CommandType = CommandType.StoredProcedure;

				// For a fixed-size type such as Int, the size argument has no effect.
				SqlParameter parameterIdSavedReport = new SqlParameter("@idSavedReport", SqlDbType.Int, 255);
				parameterIdSavedReport.Value = idSavedReport;
				myCommand.Parameters.Add(parameterIdSavedReport);

				// The procedure receives the note as NText.
				SqlParameter parameterNote = new SqlParameter("@Note", SqlDbType.NText, 1000);
				parameterNote.Value = Note;
				myCommand.Parameters.Add(parameterNote);

				myConnection.Open();

				myCommand.ExecuteNonQuery();
			} // using
		} // SaveReportNote

		/// <summary>
		/// Uložení reportu
		/// </summary>
		/// <param name="idReport">ID reportu.</param>
		/// <param name="Note">Poznámka.</param>
		/// <returns></returns>
		public static int SaveReport(int idReport, string Note) {
			using(SqlConnection myConnection = Connections.Portal) {
				SqlCommand myCommand = new SqlCommand("proc_CAMPAIGN_SaveReport", myConnection);

				myCommand.CommandType = CommandType.StoredProcedure;

				SqlParameter parameterIdReport = new SqlParameter("@idReport", SqlDbType.Int, 255);
				parameterIdReport.Value = idReport;
				myCommand.Parameters.Add(parameterIdReport);

				SqlParameter parameterNote = new SqlParameter("@Note", SqlDbType.NText, 1000);
				parameterNote.Value = Note;
				myCommand.Parameters.Add(parameterNote);


				// The procedure fills this output parameter with the id of the new saved report,
				// and the method returns it.
				SqlParameter parameterIdSavedReport = new SqlParameter("@idSavedReport", SqlDbType.Int, 255);
				parameterIdSavedReport.Direction = ParameterDirection.Output;
				myCommand.Parameters.Add(parameterIdSavedReport);

				myConnection.Open();

				myCommand.ExecuteNonQuery();

				// If the procedure leaves the output unset, Value is DBNull and the cast throws an
				// InvalidCastException.
				return (int)parameterIdSavedReport.Value;
			} // using
		} // SaveReport


		/// <summary>
		/// Vytvoření reportu
		/// </summary>
		/// <param name="ReportName">Název reportu.</param>
		/// <param name="Note">Poznámka.</param>
		/// <param name="Path">Cesta k reportu.</param>
		public static void CreateReport(string ReportName, string Note, string Path) {
			SqlConnection myConnection = Connections.Portal;

			SqlCommand myCommand = new SqlCommand("proc_RPT_CreateReport", myConnection);
			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterName = new SqlParameter("@ReportName", SqlDbType.NVarChar, 255);
			parameterName.Value = ReportName;
			myCommand.Parameters.Add(parameterName);

			SqlParameter parameterPath = new SqlParameter("@Path", SqlDbType.NVarChar, 255);
			parameterPath.Value = Path;
			myCommand.Parameters.Add(parameterPath);

			SqlParameter parameterUpdatedByUser = new SqlParameter("@CreatedByUser", SqlDbType.NVarChar, 100);
			// The creator name is not passed in by the caller; it is taken from
			// PortalSecurity.UserFriendlyName at the time of the call.
			parameterUpdatedByUser.Value = PortalSecurity.UserFriendlyName;
			myCommand.Parameters.Add(parameterUpdatedByUser);

			SqlParameter parameterNote = new SqlParameter("@Note", SqlDbType.NVarChar, 1000);
			parameterNote.Value = Note;
			myCommand.Parameters.Add(parameterNote);


			myConnection.Open();

			// The finally block closes the connection whether the command succeeds or throws. Any
			// exception still reaches the caller.
			try {
				myCommand.ExecuteNonQuery();
			} catch(Exception ex) {
				throw ex;
			} finally {
				myConnection.Close();
			}
		} // CreateReport

		/// <summary>
		/// Aktualizace reportu
		/// </summary>
		/// <param name="Id_Report">ID reportu.</param>
		/// <param name="ReportName">Název reportu.</param>
		/// <param name="Note">Poznámka.</param>
		/// <param name="Path">Cesta k reportu.</param>
		public static void UpdateReport(
			int Id_Report,
			string ReportName,
			string Note,
			string Path
			) {
			SqlConnection myConnection = Connections.Portal;

			SqlCommand myCommand = new SqlCommand("proc_CAMPAIGN_UpdateReport", myConnection);
			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter paramId_Report = new SqlParameter("@Id_Report", SqlDbType.Int);
			paramId_Report.Value = Id_Report;
			myCommand.Parameters.Add(paramId_Report);

			SqlParameter parameterName = new SqlParameter("@ReportName", SqlDbType.NVarChar, 255);
			parameterName.Value = ReportName;
			myCommand.Parameters.Add(parameterName);

			SqlParameter parameterPath = new SqlParameter("@Path", SqlDbType.NVarChar, 255);
			parameterPath.Value = Path;
			myCommand.Parameters.Add(parameterPath);

			SqlParameter parameterUpdatedByUser = new SqlParameter("@UpdatedByUser", SqlDbType.NVarChar, 100);
			// As in CreateReport, the updating user comes from PortalSecurity.UserFriendlyName and
			// not from a parameter.
			parameterUpdatedByUser.Value = PortalSecurity.UserFriendlyName;
			myCommand.Parameters.Add(parameterUpdatedByUser);

			SqlParameter parameterNote = new SqlParameter("@Note", SqlDbType.NVarChar, 1000);
			parameterNote.Value = Note;
			myCommand.Parameters.Add(parameterNote);


			myConnection.Open();

			try {
				myCommand.ExecuteNonQuery();
			} catch(Exception ex) {
				throw ex;
			} finally {
				myConnection.Close();
			}
		} // UpdateReport

		/// <summary>
		/// Smazání uloženého reportu
		/// </summary>
		/// <param name="Id_SavedReport">ID reportu</param>
		public static void DeleteSavedReport(int Id_SavedReport) {
			using(SqlConnection myConnection = Connections.Portal) {
				SqlCommand myCommand = new SqlCommand("proc_CAMPAIGN_DeleteSavedReport", myConnection);
				myCommand.CommandType = CommandType.StoredProcedure;

				SqlParameter param = new SqlParameter("@Id_SavedReport", SqlDbType.Int);
				param.Value = Id_SavedReport;
				myCommand.Parameters.Add(param);


				// The using block disposes the connection when the command finishes or throws.
				myConnection.Open();

				myCommand.ExecuteNonQuery();

			} // using
		} // DeleteSavedReport

		/// <summary>
		/// Smazání reportu
		/// </summary>
		/// <param name="Id_Report">ID reportu</param>
		public static void DeleteReport(int Id_Report) {
			SqlConnection myConnection = Connections.Portal;

			SqlCommand myCommand = new SqlCommand("proc_CAMPAIGN_DeleteReport", myConnection);
			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter param = new SqlParameter("@Id_Report", SqlDbType.Int);
			param.Value = Id_Report;
			myCommand.Parameters.Add(param);


			myConnection.Open();

			try {
				myCommand.ExecuteNonQuery();
			} catch(Exception ex) {
				throw ex;
			} finally {
				myConnection.Close();
			}
		} // DeleteReport

		/// <summary>
		/// Získání záznamu reportu
		/// </summary>
		/// <param name="Id_Report" type="int">
		///     <para>
		/// ID reportu</para>
		///     <para>
		/// </para>
		/// </param>
		/// <returns>
		/// Vrací záznam reportu ve tvaru DataRow</returns>
		public static DataRow GetSingleReport(int Id_Report) {
			SqlConnection myConnection = Connections.Portal;

			SqlDataAdapter myCommand = new SqlDataAdapter("proc_RPT_GetSingleReport", myConnection);
			myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter paramId_Report = new SqlParameter("@Id_Report", SqlDbType.Int);
			paramId_Report.Value = Id_Report;
			myCommand.SelectCommand.Parameters.Add(paramId_Report);

			DataTable table = new DataTable();
			// Fill manages the connection state itself, as in GetReportsList.
			myCommand.Fill(table);

			DataRow row = null;
			// Returns null when the procedure yields no row. If it yields several, only the first
			// is returned.
			if((table != null) && (table.Rows.Count > 0))
				row = table.Rows[0];

			return row;
		} // GetSingleReport


		/// <summary>
		/// Vytvoření dočasné tabulky s importovanými daty.
		/// </summary>
		/// <returns></returns>
		public static System.Data.DataTable GetImportedReportsList() {
			System.Data.DataTable tbl = new DataTable();
			// IdReport is the only typed column. The others default to string, so NumberOfItems
			// stores 83 as the text "83".
			tbl.Columns.Add("IdReport", typeof(Guid));
			tbl.Columns.Add("ReportName");
			tbl.Columns.Add("NumberOfItems");
			tbl.Columns.Add("CreatedDate");
			tbl.Columns.Add("CreatedBy");
			System.Data.DataRow row = tbl.NewRow();
			row["ReportName"] = "Importovaný seznam 0.0.1.";
			row["IdReport"] = Guid.NewGuid();
			row["NumberOfItems"] = 83;
			// The date is stored as text in day.month.year form, with no leading zeros.
			row["CreatedDate"] = DateTime.Today.ToString("d.M.yyyy");
			row["CreatedBy"] = "Pavel Zkušební";
			System.Data.DataRow row2 = tbl.NewRow();
			row2["ReportName"] = "Importovaný seznam 0.0.2.";
			row2["IdReport"] = Guid.NewGuid();
			row2["NumberOfItems"] = 12;
			row2["CreatedDate"] = DateTime.Today.ToString("d.M.yyyy");
			row2["CreatedBy"] = "Pavel Zkušební1";
			tbl.Rows.Add(row);
			tbl.Rows.Add(row2);
			// AcceptChanges marks both rows as Unchanged, so the table is handed out with no
			// pending changes.
			tbl.AcceptChanges();
			return tbl;
		} // GetImportedReportsList
		#endregion

	} // ReportsDB
} // ASPNetPortal.Components.Campaigns
