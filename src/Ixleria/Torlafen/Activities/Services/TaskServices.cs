using System;
using System.Collections;
using System.Diagnostics;

using TALTERIA.CRM.Core.Exceptions.Activities;
using Ixleria.Torlafen.Activities.DataLayer;
using Ixleria.Torlafen.Activities.Entities;
using Ixleria.Torlafen.Activities.Shared;

namespace Ixleria.Torlafen.Activities.Services
{
	/// <summary>
	/// Services for the tasks.
	/// </summary>
	public class TaskServices
	{
		private const string className = "Ixleria.Torlafen.Activities.Services.TaskServices";

		/// <summary>
		/// Stores a new task; returns it as stored.
		/// </summary>
		public static ITask CreateTask(ITask taskData)
		{
			try
			{
				Trace.Write("Processing the CreateTask() service.", className);
				ArrayList integrityCheckMessages;
				// The check always runs first, even for a task from CRM4Outlook. Such a task is
				// stored even when the check fails.
				if (!taskData.NormalizeAndCheckIntegrity(out integrityCheckMessages) && !taskData.FromCRM4Outlook)
					throw new ItemIntegrityErrorException(integrityCheckMessages);
				// The returned wrapper follows the input: a repeatable task comes back as
				// RepeatableTask, any other as Task.
				if (taskData is IRepeatable)
					return new RepeatableTask(TaskDataServices.CreateTask(taskData));
				return new Task(TaskDataServices.CreateTask(taskData));
			}
			catch (SystemException exception)
			{
				throw new UnableToCreateTaskException(exception);
			}
		}

		/// <summary>
		/// Stores the changed task if the user may change it; returns it as stored.
		/// </summary>
		public static ITask UpDateTask(ITask taskData)
		{
			try
			{
				Trace.Write("Processing the UpDateTask() service.", className);
				ArrayList integrityCheckMessages;
				if (!taskData.NormalizeAndCheckIntegrity(out integrityCheckMessages) && !taskData.FromCRM4Outlook)
					throw new ItemIntegrityErrorException(integrityCheckMessages);
				// The stored task, not the submitted data, decides the rights and editability
				// checks.
				ITask currentTask = Activity.GetTaskInstance(TaskDataServices.GetTaskByPrimaryKey(taskData.PrimaryKey));
				if (!taskData.FromCRM4Outlook && !currentTask.CanUpDate())
					throw new InvalidAccessRightsException();
				if (!taskData.FromCRM4Outlook && !currentTask.IsEditable())
					throw new ActivityNotEditableException();
				// Set after the checks, also for a task from CRM4Outlook.
				taskData.ModifiedById = Context.LoggedUserId;
				if (taskData is IRepeatable)
					return new RepeatableTask(TaskDataServices.UpDateTask(taskData));
				return new Task(TaskDataServices.UpDateTask(taskData));
			}
			catch (SystemException exception)
			{
				throw new UnableToUpDateTaskException(exception);
			}
		}
	}
}
