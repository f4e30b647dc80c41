using System;
using System.Data;
using System.Data.SqlClient;
using Pharma.Entities;
using Talteria.CRM.Core.DataLayer;

namespace Pharma.DataLayer
{
	/// <summary>
	/// Stored-procedure access for the research projects, their contracts, sections, doctors,
	/// patients and units. The writing calls give the number of rows the procedure changed; the
	/// deletes mark rows deleted.
	/// </summary>
	public class ResearchDataServices
	{
		#region Contract
		public static int CreateContract(ResearchContract contract, out int newContractId)
		{
			// @id_ResearchContract is the OUTPUT parameter, and the new key comes back through
			// newContractId.
			return Create("proc_PHARMA_CreateResearchContract", "@id_ResearchContract", out newContractId,
				"@ContractName", contract.ContractName, "@Content", contract.Content);
		}

		public static int UpdateContract(ResearchContract contract)
		{
			return Execute("proc_PHARMA_UpdateResearchContract", "@id_ResearchContract", contract.PrimaryKey,
				"@ContractName", contract.ContractName, "@Content", contract.Content);
		}

		public static int DeleteContract(int idContract)
		{
			return Execute("proc_PHARMA_DeleteResearchContract", "@id_ResearchContract", idContract);
		}

		public static DataRow GetContract(int idContract)
		{
			return Row(Fill("proc_PHARMA_GetResearchContract", "@id_ResearchContract", idContract));
		}

		/// <summary>
		/// Without full content the Content column is empty.
		/// </summary>
		public static DataTable GetNonDeletedContracts(bool withFullContent)
		{
			return Fill("proc_PHARMA_GetNonDeletedResearchContracts", "@WithFullContent", withFullContent);
		}
		#endregion

		#region Patient
		public static int DeleteResearchPatient(int idPatient)
		{
			return Execute("proc_PHARMA_DeleteResearchPatient", "@id_ResearchPatient", idPatient);
		}

		public static int DeleteResearchPatientUnits(int idPatient)
		{
			return Execute("proc_PHARMA_DeleteResearchPatientUnits", "@id_ResearchPatient", idPatient);
		}

		public static int CreateResearchPatientUnit(int idPatient, int idUnit)
		{
			return Execute("proc_PHARMA_CreateResearchPatientUnit", "@id_ResearchPatient", idPatient, "@id_ResearchUnit", idUnit);
		}

		public static int CreateResearchPatient(ResearchPatient patient, out int newPatientId)
		{
			return Create("proc_PHARMA_CreateResearchPatient", "@id_ResearchPatient", out newPatientId,
				"@id_ResearchDoctor", patient.Id_ResearchDoctor, "@Name", patient.Name);
		}

		public static DataTable GetResearchDoctorNonDeletedPatients(int idResearchDoctor)
		{
			return Fill("proc_PHARMA_GetResearchDoctorNonDeletedPatients", "@id_ResearchDoctor", idResearchDoctor);
		}

		public static DataTable GetPatientUnitsIds(int idPatient)
		{
			return Fill("proc_PHARMA_GetResearchPatientUnits", "@id_ResearchPatient", idPatient);
		}
		#endregion

		#region Doctor
		/// <summary>
		/// close: the doctor's study is closed too.
		/// </summary>
		public static int UpdateResearchDoctor(ResearchDoctor doctor, bool close)
		{
			return Execute("proc_PHARMA_UpdateResearchDoctor", "@id_ResearchDoctor", doctor.PrimaryKey,
				"@id_Contact", doctor.Id_Contact, "@Close", close);
		}

		public static int CreateResearchDoctor(ResearchDoctor doctor, out int newDoctorId)
		{
			return Create("proc_PHARMA_CreateResearchDoctor", "@id_ResearchDoctor", out newDoctorId,
				"@id_ResearchSection", doctor.Id_ResearchSection, "@id_Contact", doctor.Id_Contact);
		}

		public static int DeleteResearchDoctor(int idResearchDoctor)
		{
			return Execute("proc_PHARMA_DeleteResearchDoctor", "@id_ResearchDoctor", idResearchDoctor);
		}

		public static DataRow GetResearchDoctor(int idResearchDoctor)
		{
			return Row(Fill("proc_PHARMA_GetResearchDoctor", "@id_ResearchDoctor", idResearchDoctor));
		}

		public static DataTable GetResearchSectionNonDeletedDoctors(int idResearchSection)
		{
			return Fill("proc_PHARMA_GetResearchSectionNonDeletedDoctors", "@id_ResearchSection", idResearchSection);
		}
		#endregion

		#region Unit
		public static DataTable GetResearchNonDeletedUnits(int idResearch)
		{
			return Fill("proc_PHARMA_GetResearchNonDeletedUnits", "@id_Research", idResearch);
		}

		public static int CreateResearchUnit(ResearchUnit unit)
		{
			// This goes through Execute, so no new key is returned, unlike the Create calls.
			return Execute("proc_PHARMA_CreateResearchUnit", "@id_Research", unit.Id_Research, "@Name", unit.Name, "@Amount", unit.Amount);
		}

		public static int DeleteResearchUnit(int idResearchUnit)
		{
			return Execute("proc_PHARMA_DeleteResearchUnit", "@id_ResearchUnit", idResearchUnit);
		}
		#endregion

		#region Section
		public static DataRow GetResearchRepresentantSectionId(int idResearch, int idRepresentant)
		{
			return Row(Fill("proc_PHARMA_GetResearchRepresentantSection", "@id_Research", idResearch, "@id_Representant", idRepresentant));
		}

		public static DataRow GetResearchSection(int idResearchSection)
		{
			return Row(Fill("proc_PHARMA_GetResearchSection", "@id_ResearchSection", idResearchSection));
		}

		public static int CloseResearchSection(int idResearchSection)
		{
			return Execute("proc_PHARMA_CloseResearchSection", "@id_ResearchSection", idResearchSection);
		}

		public static int UpdateResearchSection(int idResearchSection, decimal budget)
		{
			return Execute("proc_PHARMA_UpdateResearchSection", "@id_ResearchSection", idResearchSection, "@Budget", budget);
		}

		public static DataTable GetResearchNonDeletedSections(int idResearch)
		{
			return Fill("proc_PHARMA_GetResearchNonDeletedSections", "@id_Research", idResearch);
		}

		public static int CreateResearchSection(ResearchSection section)
		{
			// Like CreateResearchUnit, this returns only the row count and no key for the new
			// section.
			return Execute("proc_PHARMA_CreateResearchSection", "@id_Research", section.Id_Research,
				"@id_Representant", section.Id_Representant, "@Budget", section.Budget);
		}

		public static int DeleteResearchSection(int idResearchSection)
		{
			return Execute("proc_PHARMA_DeleteResearchSection", "@id_ResearchSection", idResearchSection);
		}
		#endregion

		#region Research
		public static DataTable GetAllNonDeletedResearches()
		{
			// This is the same procedure as GetRepresentantNonDeletedResearches, with
			// @id_Representant sent as DBNull instead of a key.
			return Fill("proc_PHARMA_GetNonDeletedResearches", "@id_Representant", null);
		}

		/// <summary>
		/// The researches in which the representative has a section.
		/// </summary>
		public static DataTable GetRepresentantNonDeletedResearches(int idRepresentant)
		{
			return Fill("proc_PHARMA_GetNonDeletedResearches", "@id_Representant", idRepresentant);
		}

		public static int DeleteResearch(int idResearch)
		{
			return Execute("proc_PHARMA_DeleteResearch", "@id_Research", idResearch);
		}

		public static DataRow GetResearch(int idResearch)
		{
			return Row(Fill("proc_PHARMA_GetResearch", "@id_Research", idResearch));
		}

		/// <summary>
		/// run: a planned research starts running.
		/// </summary>
		public static int UpdateResearch(Research research, bool run)
		{
			return Execute("proc_PHARMA_UpdateResearch", "@id_Research", research.PrimaryKey, "@Name", research.Name,
				"@Owner", research.Owner, "@Budget", research.Budget, "@Run", run);
		}

		public static int CloseResearch(int idResearch)
		{
			return Execute("proc_PHARMA_CloseResearch", "@id_Research", idResearch);
		}

		public static int CreateResearch(Research research, out int newResearchId)
		{
			return Create("proc_PHARMA_CreateResearch", "@id_Research", out newResearchId,
				"@Name", research.Name, "@Owner", research.Owner, "@Budget", research.Budget);
		}
		#endregion

		#region helpers
		private static void AddParameters(SqlCommand command, object[] nameValues)
		{
			// nameValues alternates name and value. A trailing name with no value is skipped. A
			// null value goes as DBNull, because a parameter whose Value is null is not sent at
			// all.
			for (int i = 0; i + 1 < nameValues.Length; i += 2)
				command.Parameters.AddWithValue((string)nameValues[i], nameValues[i + 1] == null ? DBNull.Value : nameValues[i + 1]);
		}

		private static DataTable Fill(string procedure, params object[] nameValues)
		{
			try
			{
				SqlConnection conn;
				SqlDataAdapter adapter;
				// The connection is left closed here; SqlDataAdapter.Fill opens and closes it
				// itself.
				DataLayerService.GetConnectionAndAdapterForStoredProcedure(procedure, out conn, out adapter);
				AddParameters(adapter.SelectCommand, nameValues);
				DataTable dt = new DataTable();
				adapter.Fill(dt);
				return dt;
			}
			catch (SqlException ex)
			{
				// Only SqlException is wrapped; other exceptions pass through as they are.
				throw new DataLayerException(ex);
			}
		}

		private static DataRow Row(DataTable table)
		{
			// Null when the procedure gives no row, so callers must check before reading columns.
			return table.Rows.Count > 0 ? table.Rows[0] : null;
		}

		private static int Execute(string procedure, params object[] nameValues)
		{
			SqlParameter id;
			// No OUTPUT parameter is added, so the key of a new row is not read.
			return Execute(procedure, null, out id, nameValues);
		}

		/// <summary>
		/// Runs the procedure with an OUTPUT parameter idName for the key of the new row.
		/// </summary>
		private static int Create(string procedure, string idName, out int newId, params object[] nameValues)
		{
			SqlParameter id;
			int status = Execute(procedure, idName, out id, nameValues);
			// The OUTPUT value can only be read once the command has run. If the procedure leaves
			// it unset, newId is Research.NullInt.
			newId = id.Value == null || id.Value == DBNull.Value ? Research.NullInt : Convert.ToInt32(id.Value);
			return status;
		}

		private static int Execute(string procedure, string idName, out SqlParameter id, object[] nameValues)
		{
			SqlConnection conn;
			SqlCommand cmd;
			DataLayerService.GetConnectionAndCommandForStoredProcedure(procedure, out conn, out cmd);
			AddParameters(cmd, nameValues);
			id = null;
			if (idName != null)
			{
				// The OUTPUT parameter is added after the input pairs, so idName must not repeat a
				// name among them.
				id = cmd.Parameters.Add(idName, SqlDbType.Int);
				id.Direction = ParameterDirection.Output;
			}
			try
			{
				conn.Open();
				// Returns the row count the procedure reports, which is -1 if it reports none.
				return cmd.ExecuteNonQuery();
			}
			catch (SqlException ex)
			{
				throw new DataLayerException(ex);
			}
			finally
			{
				// Closes the connection on success and on failure alike.
				conn.Close();
			}
		}
		#endregion
	}
}
