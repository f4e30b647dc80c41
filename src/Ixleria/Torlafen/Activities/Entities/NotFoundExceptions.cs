using System;

namespace Ixleria.Torlafen.Activities.Entities
{
	/// <summary>
	/// The activity was not found; thrown by the data layer.
	/// </summary>
	public class ActivityNotFoundException : System.ApplicationException
	{
		public ActivityNotFoundException(int primaryKey) : base("Activity not found: " + primaryKey) { }
	}

	/// <summary>
	/// The task was not found; thrown by the data layer.
	/// </summary>
	public class TaskNotFoundException : System.ApplicationException
	{
		public TaskNotFoundException(int primaryKey) : base("Task not found: " + primaryKey) { }
	}

	/// <summary>
	/// The activity type was not found; thrown by the data layer.
	/// </summary>
	public class ActivityTypeNotFoundException : System.ApplicationException
	{
		public ActivityTypeNotFoundException(int primaryKey) : base("Activity type not found: " + primaryKey) { }
	}
}

namespace Ixleria.Torlafen.Activities.Services
{
	/// <summary>
	/// A standard activity type cannot be deleted.
	/// </summary>
	public class UnableToDeleteStandardActivityType : System.ApplicationException
	{
		public UnableToDeleteStandardActivityType(string name) : base("The standard activity type cannot be deleted: " + name) { }
	}
}
