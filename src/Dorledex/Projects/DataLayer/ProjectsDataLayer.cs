using System;
using System.Data;
using System.Data.SqlClient;
using Dorledex.Projects.Entities;

namespace Dorledex.Projects.DataLayer
{
	/// <summary>
	/// Projects, project types and project leaders in the database (db/12-projects.sql).
	/// </summary>
	public class ProjectsDataLayer
	{
		/// <summary>
		/// Opens and disposes one connection per call, and every command here is a stored
		/// procedure. The adapter opens the closed connection itself.
		/// </summary>
		private static DataTable Fill(SqlCommand command)
		{
			using (SqlConnection conn = ASPNetPortal.Connections.Portal)
			{
				command.Connection = conn;
				command.CommandType = CommandType.StoredProcedure;
				DataTable dt = new DataTable();
				new SqlDataAdapter(command).Fill(dt);
				return dt;
			}
		}

		private static object Value(object value)
		{
			// A parameter whose value is null is not sent at all, so null references become DBNull
			// and the procedure receives NULL.
			return value == null ? DBNull.Value : value;
		}

		private static SqlCommand ProjectCommand(string procedure, IProject project)
		{
			SqlCommand command = new SqlCommand(procedure);
			command.Parameters.Add("@IdProjectType", SqlDbType.Int).Value = project.IdProjectType;
			command.Parameters.Add("@IdBusinessman", SqlDbType.Int).Value = project.IdBusinessman;
			command.Parameters.Add("@Name", SqlDbType.NVarChar, 200).Value = project.Name;
			command.Parameters.Add("@Description", SqlDbType.NText).Value = Value(project.Description);
			command.Parameters.Add("@Budget", SqlDbType.Money).Value = project.Budget;
			command.Parameters.Add("@IsActive", SqlDbType.Bit).Value = project.IsActive;
			// The cast to object compares the wrapper's reference itself. A null wrapper sends
			// NULL, otherwise its Value is sent.
			command.Parameters.Add("@IdCustomer", SqlDbType.UniqueIdentifier).Value = (object)project.IdCustomer == null ? (object)DBNull.Value : project.IdCustomer.Value;
			command.Parameters.Add("@CustomerName", SqlDbType.NVarChar, 200).Value = Value(project.CustomerName);
			command.Parameters.Add("@IdReference", SqlDbType.Int).Value = (object)project.IdReference == null ? (object)DBNull.Value : project.IdReference.Value;
			command.Parameters.Add("@IdBusinessOpportunity", SqlDbType.Int).Value = (object)project.IdBusinessOpportunity == null ? (object)DBNull.Value : project.IdBusinessOpportunity.Value;
			command.Parameters.Add("@BusinessOpportunityName", SqlDbType.NVarChar, 256).Value = Value(project.BusinessOpportunityName);
			command.Parameters.Add("@IdPrimaryGroup", SqlDbType.Int).Value = (object)project.IdPrimaryGroup == null ? (object)DBNull.Value : project.IdPrimaryGroup.Value;
			command.Parameters.Add("@FinishDate", SqlDbType.DateTime).Value = (object)project.FinishDate == null ? (object)DBNull.Value : project.FinishDate.Value;
			command.Parameters.Add("@ModifiedDate", SqlDbType.DateTime).Value = project.ModifiedDate;
			command.Parameters.Add("@ModifiedBy", SqlDbType.NVarChar, 100).Value = Value(project.ModifiedBy);
			return command;
		}

		/// <summary>
		/// Stores a new project (its creator is the one who modified it) and returns the stored row.
		/// </summary>
		public static DataRow InsertProject(IProject project)
		{
			// Expects the procedure to return the stored row. An empty result makes Rows[0] throw.
			return Fill(ProjectCommand("proc_SEP_InsertProject", project)).Rows[0];
		}

		public static DataRow UpdateProject(IProject project)
		{
			SqlCommand command = ProjectCommand("proc_SEP_UpdateProject", project);
			// An update sends the insert's parameters plus the key.
			command.Parameters.Add("@IdProject", SqlDbType.Int).Value = project.IdProject;
			return Fill(command).Rows[0];
		}

		/// <summary>
		/// The project's row, or null when there is none.
		/// </summary>
		public static DataRow GetProjectById(int idProject)
		{
			SqlCommand command = new SqlCommand("proc_SEP_GetProjectById");
			command.Parameters.Add("@IdProject", SqlDbType.Int).Value = idProject;
			DataTable dt = Fill(command);
			return dt.Rows.Count == 0 ? null : dt.Rows[0];
		}

		public static DataTable GetAllOpenProjectsForFirm(Guid idCustomer)
		{
			SqlCommand command = new SqlCommand("proc_SEP_GetOpenProjectsForFirm");
			command.Parameters.Add("@IdCustomer", SqlDbType.UniqueIdentifier).Value = idCustomer;
			return Fill(command);
		}

		/// <summary>
		/// The projects of the businessman (a portal user), or of all when idBusinessman is -1.
		/// </summary>
		public static DataTable GetProjects(int idBusinessman)
		{
			SqlCommand command = new SqlCommand("proc_SEP_GetProjects");
			command.Parameters.Add("@IdBusinessman", SqlDbType.Int).Value = idBusinessman;
			return Fill(command);
		}

		public static int GetDefaultProjectTypeId()
		{
			// Reads the first column of the first row. No row throws, and a non-int value fails
			// the cast.
			return (int)Fill(new SqlCommand("proc_SEP_GetDefaultProjectTypeId")).Rows[0][0];
		}

		public static DataTable GetAllActiveProjectLeaders()
		{
			return Fill(new SqlCommand("proc_SEP_GetActiveProjectLeaders"));
		}
	}
}
