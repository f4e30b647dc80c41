using System;
using System.Data;
using System.Data.SqlClient;

using ASPNetPortal.Components.WorkFlow.Entities;

namespace ASPNetPortal.Components.WorkFlow.DataLayer
{
	/// <summary>
	/// The proc_WF_ procedures of the workflow processes and templates.
	/// </summary>
	public class WFDataServices
	{
		private static SqlCommand Procedure(string name, SqlConnection connection)
		{
			// The connection is not opened here; callers either open it or let Fill do it.
			SqlCommand command = new SqlCommand(name, connection);
			command.CommandType = CommandType.StoredProcedure;
			return command;
		}

		private static DataTable Fill(SqlCommand command)
		{
			DataTable table = new DataTable();
			// Fill opens a closed connection and closes it again, so the read methods do not open
			// it themselves.
			new SqlDataAdapter(command).Fill(table);
			return table;
		}

		private static DataRow FirstRow(SqlCommand command)
		{
			DataTable table = Fill(command);
			// Null when the procedure returns no row.
			return table.Rows.Count == 0 ? null : table.Rows[0];
		}

		public static DataRow GetWFProc(int idProc)
		{
			SqlCommand command = Procedure("proc_WF_GetProc", Connections.Portal);
			command.Parameters.Add("@IdProc", SqlDbType.Int).Value = idProc;
			return FirstRow(command);
		}

		public static DataTable GetWFProcs()
		{
			return Fill(Procedure("proc_WF_GetProcs", Connections.Portal));
		}

		/// <summary>
		/// The users' steps of the process, in their order.
		/// </summary>
		public static DataTable GetWFProcUsers(int idProc)
		{
			SqlCommand command = Procedure("proc_WF_GetProcUsers", Connections.Portal);
			command.Parameters.Add("@IdProc", SqlDbType.Int).Value = idProc;
			return Fill(command);
		}

		public static DataRow GetWFTempl(int idTemplate)
		{
			SqlCommand command = Procedure("proc_WF_GetTemplate", Connections.Portal);
			command.Parameters.Add("@IdTemplate", SqlDbType.Int).Value = idTemplate;
			return FirstRow(command);
		}

		public static DataTable GetWFTempls()
		{
			return Fill(Procedure("proc_WF_GetTemplates", Connections.Portal));
		}

		/// <summary>
		/// A new inactive process of the template with the template's users (a user slot of the
		/// template without a user takes idVarUser); returns its id.
		/// </summary>
		public static int CreateWFProcFromTemplate(int idTemplate, string name, string url, int idVarUser, int idCreator)
		{
			// The connection is disposed when the call ends, even if the procedure throws.
			using (SqlConnection connection = Connections.Portal)
			{
				SqlCommand command = Procedure("proc_WF_CreateProcFromTemplate", connection);
				command.Parameters.Add("@IdTemplate", SqlDbType.Int).Value = idTemplate;
				// SqlClient cuts longer strings to the parameter size (200 for the name, 500 for
				// the URL).
				command.Parameters.Add("@ProcName", SqlDbType.NVarChar, 200).Value = name;
				command.Parameters.Add("@Url", SqlDbType.NVarChar, 500).Value = url;
				command.Parameters.Add("@IdVarUser", SqlDbType.Int).Value = idVarUser;
				command.Parameters.Add("@IdCreator", SqlDbType.Int).Value = idCreator;
				SqlParameter id = command.Parameters.Add("@IdProc", SqlDbType.Int);
				id.Direction = ParameterDirection.Output;
				connection.Open();
				command.ExecuteNonQuery();
				// Read after ExecuteNonQuery. A null output makes Convert.ToInt32 throw
				// InvalidCastException.
				return Convert.ToInt32(id.Value);
			}
		}

		public static void UpdateWFProc(WFProc proc)
		{
			using (SqlConnection connection = Connections.Portal)
			{
				SqlCommand command = Procedure("proc_WF_UpdateProc", connection);
				command.Parameters.Add("@IdProc", SqlDbType.Int).Value = proc.IdPrimKey;
				command.Parameters.Add("@State", SqlDbType.Int).Value = (int)proc.State;
				// For a process, DateTime.MinValue means "not set" and is stored as NULL.
				command.Parameters.Add("@Started", SqlDbType.DateTime).Value = proc.Started == DateTime.MinValue ? (object)DBNull.Value : proc.Started;
				command.Parameters.Add("@DeadLine", SqlDbType.DateTime).Value = proc.DeadLine == DateTime.MinValue ? (object)DBNull.Value : proc.DeadLine;
				connection.Open();
				command.ExecuteNonQuery();
			}
		}

		public static void UpdateWFProcUser(WFProcUser user)
		{
			using (SqlConnection connection = Connections.Portal)
			{
				SqlCommand command = Procedure("proc_WF_UpdateProcUser", connection);
				command.Parameters.Add("@IdProcUser", SqlDbType.Int).Value = user.IdPrimaryKey;
				command.Parameters.Add("@State", SqlDbType.Int).Value = (int)user.State;
				// For a user's step, "not set" is DateTime.MaxValue, not MinValue as for the
				// process. Either is stored as NULL.
				command.Parameters.Add("@PlannedEndDate", SqlDbType.DateTime).Value = user.PlannedEndDate == DateTime.MaxValue ? (object)DBNull.Value : user.PlannedEndDate;
				command.Parameters.Add("@ActualEndDate", SqlDbType.DateTime).Value = user.ActualEndDate == DateTime.MaxValue ? (object)DBNull.Value : user.ActualEndDate;
				connection.Open();
				command.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Removes the process and its users' steps.
		/// </summary>
		public static void DeleteWFProc(int idProc)
		{
			using (SqlConnection connection = Connections.Portal)
			{
				SqlCommand command = Procedure("proc_WF_DeleteProc", connection);
				command.Parameters.Add("@IdProc", SqlDbType.Int).Value = idProc;
				connection.Open();
				command.ExecuteNonQuery();
			}
		}
	}
}
