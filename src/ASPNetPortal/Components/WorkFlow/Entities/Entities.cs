using System;
using System.Data;

namespace ASPNetPortal.Components.WorkFlow.Entities
{
	/// <summary>
	/// State of a workflow process: not running (not started yet, stopped or finished), running, or
	/// stopped by the engine because a user's term has passed.
	/// </summary>
	public enum WFProcState
	{
		Inactive = 0,
		InProgress = 1,
		SleepingAfterDeadline = 2
	}

	/// <summary>
	/// State of a user's step in a process.
	/// </summary>
	public enum WFProcUserState
	{
		Waiting = 0,
		DoneInTerm = 1,
		DoneAfterTerm = 2,
		SkippedByAdmin = 3
	}

	/// <summary>
	/// A workflow process (a row of WF_Proc): a document passed through the users of a template.
	/// Dates that are not set read as DateTime.MinValue.
	/// </summary>
	public class WFProc
	{
		public int IdPrimKey;
		public string ProcName;
		public WFProcState State;
		public DateTime Started;
		public DateTime DeadLine;
		public int IdTemplate;
		public int IdDocument;
		public int IdCreator;
		public int IdPublisher;
		public bool FlowOrdered;

		public WFProc(DataRow row)
		{
			IdPrimKey = Convert.ToInt32(row["id_Proc"]);
			ProcName = row["ProcName"].ToString();
			State = (WFProcState)Convert.ToInt32(row["State"]);
			Started = row["Started"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(row["Started"]);
			DeadLine = row["DeadLine"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(row["DeadLine"]);
			IdTemplate = row["id_Template"] == DBNull.Value ? -1 : Convert.ToInt32(row["id_Template"]);
			IdDocument = row["id_Document"] == DBNull.Value ? -1 : Convert.ToInt32(row["id_Document"]);
			IdCreator = row["IdCreator"] == DBNull.Value ? -1 : Convert.ToInt32(row["IdCreator"]);
			IdPublisher = row["IdPublisher"] == DBNull.Value ? -1 : Convert.ToInt32(row["IdPublisher"]);
			FlowOrdered = Convert.ToBoolean(row["FlowOrdered"]);
		}

		public string GetStateName()
		{
			return ASPNetPortal._.__["WF_ProcState_" + State.ToString()];
		}
	}

	/// <summary>
	/// A user's step in a process (a row of WF_ProcUser): its order, term and what it asks of the
	/// user (acknowledge a task, modify the document). Dates that are not set read as
	/// DateTime.MaxValue.
	/// </summary>
	public class WFProcUser
	{
		private int idPrimaryKey, idProc, userOrder, idUser, daysToFinish;
		private string userName;
		private WFProcUserState state;
		private DateTime plannedEndDate, actualEndDate;
		private bool ackTaskReq, ackTaskDone, modDocReq, modDocDone;

		public int IdPrimaryKey { get { return idPrimaryKey; } }
		public int IdProc { get { return idProc; } }
		public int UserOrder { get { return userOrder; } }
		public int IdUser { get { return idUser; } }
		public string UserName { get { return userName; } }
		public int DaysToFinish { get { return daysToFinish; } }
		public bool AckTaskReq { get { return ackTaskReq; } }
		public bool AckTaskDone { get { return ackTaskDone; } }
		public bool ModDocReq { get { return modDocReq; } }
		public bool ModDocDone { get { return modDocDone; } }

		public WFProcUserState State
		{
			get { return state; }
			set { state = value; }
		}

		public DateTime PlannedEndDate
		{
			get { return plannedEndDate; }
			set { plannedEndDate = value; }
		}

		public DateTime ActualEndDate
		{
			get { return actualEndDate; }
			set { actualEndDate = value; }
		}

		public WFProcUser(DataRow row)
		{
			idPrimaryKey = Convert.ToInt32(row["id_ProcUser"]);
			idProc = Convert.ToInt32(row["id_Proc"]);
			userOrder = Convert.ToInt32(row["UserOrder"]);
			idUser = Convert.ToInt32(row["IdUser"]);
			userName = row["UserName"].ToString();
			state = (WFProcUserState)Convert.ToInt32(row["State"]);
			daysToFinish = Convert.ToInt32(row["DaysToFinish"]);
			plannedEndDate = row["PlannedEndDate"] == DBNull.Value ? DateTime.MaxValue : Convert.ToDateTime(row["PlannedEndDate"]);
			actualEndDate = row["ActualEndDate"] == DBNull.Value ? DateTime.MaxValue : Convert.ToDateTime(row["ActualEndDate"]);
			ackTaskReq = Convert.ToBoolean(row["AckTaskReq"]);
			ackTaskDone = Convert.ToBoolean(row["AckTaskDone"]);
			modDocReq = Convert.ToBoolean(row["ModDocReq"]);
			modDocDone = Convert.ToBoolean(row["ModDocDone"]);
		}

		public static WFProcUser[] InstancesFromTable(DataTable table)
		{
			WFProcUser[] result = new WFProcUser[table.Rows.Count];
			for (int i = 0; i < table.Rows.Count; i++)
				result[i] = new WFProcUser(table.Rows[i]);
			return result;
		}

		/// <summary>
		/// "Yes" or "No" in the user's language.
		/// </summary>
		public static string GetCSBoolTag(bool value)
		{
			return ASPNetPortal._.__[value ? "DEFAULT_Yes" : "DEFAULT_No"];
		}
	}

	/// <summary>
	/// A workflow template (a row of WF_Template): the users a process goes through (WF_TemplUser).
	/// </summary>
	public class WFTempl
	{
		public int IdPrimKey;
		public string Name;
		public bool FlowOrdered;

		public WFTempl(DataRow row)
		{
			IdPrimKey = Convert.ToInt32(row["id_Template"]);
			Name = row["Name"].ToString();
			FlowOrdered = Convert.ToBoolean(row["FlowOrdered"]);
		}
	}
}
