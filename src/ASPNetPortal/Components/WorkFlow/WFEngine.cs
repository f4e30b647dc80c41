using System;
using System.Data;

using ASPNetPortal.Components.WorkFlow.DataLayer;
using ASPNetPortal.Components.WorkFlow.Entities;

namespace ASPNetPortal.Components.WorkFlow
{
	/// <summary>
	/// The workflow engine: starts, stops, resumes, cancels and publishes processes, and passes a
	/// process from user to user. In an ordered flow the users take their turns one after another
	/// (the first waiting user has a term); otherwise all of them have a term from the start. Run is
	/// called when the application object is made; the deadlines are checked by RunWFEngine, which
	/// the workflow web service offers to a scheduler.
	/// </summary>
	public partial class WFEngine
	{
		public static void Run()
		{
		}

		/// <summary>
		/// Puts every running process whose waiting user's term has passed to sleep.
		/// </summary>
		public static void RunWFEngine()
		{
			foreach (DataRow row in WFDataServices.GetWFProcs().Rows)
			{
				WFProc proc = new WFProc(row);
				if (proc.State != WFProcState.InProgress)
					continue;
				foreach (WFProcUser user in WFProcUser.InstancesFromTable(WFDataServices.GetWFProcUsers(proc.IdPrimKey)))
					if (user.State == WFProcUserState.Waiting && user.PlannedEndDate < DateTime.Now)
					{
						proc.State = WFProcState.SleepingAfterDeadline;
						WFDataServices.UpdateWFProc(proc);
						break;
					}
			}
		}

		/// <summary>
		/// Makes a process of the template for the document at url and starts it; false when it
		/// could not be made or started.
		/// </summary>
		public static bool RunWFProcessExternaly(int idTemplate, string name, string url, int idVarUser, int idCreator)
		{
			try
			{
				int id = WFDataServices.CreateWFProcFromTemplate(idTemplate, name, url, idVarUser, idCreator);
				WFProc proc = new WFProc(WFDataServices.GetWFProc(id));
				RunWFProcess(proc, WFProcUser.InstancesFromTable(WFDataServices.GetWFProcUsers(id)));
				return true;
			}
			catch (Exception ex)
			{
				Dorledex.Core.TraceFunctions.AddExceptionToTrace(ex);
				return false;
			}
		}

		/// <summary>
		/// Starts the process: it runs from now, the waiting users get their terms.
		/// </summary>
		public static void RunWFProcess(WFProc proc, WFProcUser[] users)
		{
			proc.State = WFProcState.InProgress;
			if (proc.Started == DateTime.MinValue)
				proc.Started = DateTime.Now;
			proc.DeadLine = PlanTerms(proc, users);
			WFDataServices.UpdateWFProc(proc);
		}

		/// <summary>
		/// Wakes a process that slept after a deadline: the waiting users get new terms from now.
		/// </summary>
		public static void CarryOnWFProcess(WFProc proc)
		{
			WFProcUser[] users = WFProcUser.InstancesFromTable(WFDataServices.GetWFProcUsers(proc.IdPrimKey));
			foreach (WFProcUser user in users)
				if (user.State == WFProcUserState.Waiting)
					user.PlannedEndDate = DateTime.MaxValue;
			RunWFProcess(proc, users);
		}

		public static void StopWFProcess(WFProc proc)
		{
			proc.State = WFProcState.Inactive;
			WFDataServices.UpdateWFProc(proc);
		}

		/// <summary>
		/// Removes the process with its users' steps.
		/// </summary>
		public static void CancelWFProcess(WFProc proc)
		{
			WFDataServices.DeleteWFProc(proc.IdPrimKey);
		}

		/// <summary>
		/// The last version of the document is published: the process is over.
		/// </summary>
		public static void DoPublish(WFProc proc)
		{
			proc.State = WFProcState.Inactive;
			WFDataServices.UpdateWFProc(proc);
		}

		/// <summary>
		/// True when a running process has no waiting user left, so that its document is to be
		/// published.
		/// </summary>
		public static bool PublishingRequired(WFProc proc, WFProcUser[] users)
		{
			if (proc.State != WFProcState.InProgress || users.Length == 0)
				return false;
			foreach (WFProcUser user in users)
				if (user.State == WFProcUserState.Waiting)
					return false;
			return true;
		}

		/// <summary>
		/// The administrator skips the user's step (id of the step); in a running ordered flow the
		/// next user's turn begins.
		/// </summary>
		public static void OmitCurrentUser(WFProc proc, int idProcUser)
		{
			WFProcUser[] users = WFProcUser.InstancesFromTable(WFDataServices.GetWFProcUsers(proc.IdPrimKey));
			foreach (WFProcUser user in users)
				if (user.IdPrimaryKey == idProcUser && OmitWFUserEnabled(user))
				{
					user.State = WFProcUserState.SkippedByAdmin;
					user.ActualEndDate = DateTime.Now;
					WFDataServices.UpdateWFProcUser(user);
					if (proc.State == WFProcState.InProgress)
					{
						proc.DeadLine = PlanTerms(proc, users);
						WFDataServices.UpdateWFProc(proc);
					}
				}
		}

		/// <summary>
		/// A step can be skipped while its user has not done it.
		/// </summary>
		public static bool OmitWFUserEnabled(WFProcUser user)
		{
			return user.State == WFProcUserState.Waiting;
		}

		/// <summary>
		/// The step of the given order (1 = the first), or null.
		/// </summary>
		public static WFProcUser GetWFProcUserByOrder(WFProcUser[] users, int order)
		{
			foreach (WFProcUser user in users)
				if (user.UserOrder == order)
					return user;
			return null;
		}

		// Gives the waiting users without a term their terms (in an ordered flow only the first
		// waiting one, the others follow one after another) and returns the process deadline.
		private static DateTime PlanTerms(WFProc proc, WFProcUser[] users)
		{
			DateTime from = DateTime.Now;
			DateTime deadLine = from;
			bool first = true;
			foreach (WFProcUser user in users)
			{
				if (user.State != WFProcUserState.Waiting)
					continue;
				if (user.PlannedEndDate == DateTime.MaxValue && (!proc.FlowOrdered || first))
				{
					user.PlannedEndDate = from.AddDays(user.DaysToFinish);
					WFDataServices.UpdateWFProcUser(user);
				}
				DateTime end = proc.FlowOrdered && !first ? deadLine.AddDays(user.DaysToFinish) : from.AddDays(user.DaysToFinish);
				if (user.PlannedEndDate != DateTime.MaxValue && user.PlannedEndDate > end)
					end = user.PlannedEndDate;
				if (end > deadLine)
					deadLine = end;
				first = false;
			}
			return deadLine;
		}
	}
}
