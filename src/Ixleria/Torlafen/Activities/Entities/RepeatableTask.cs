/*
 * Models a repeating task by extending Task with a RepeatableActivity that holds the repetition
 * type and the first and last occurrences. It also keeps a flag saying whether completing the task
 * should produce the next one. Constructors let the base or a chained constructor fill the task
 * data, then build the RepeatableActivity from startDate, using the current time when startDate is
 * null, and mark the instance as repeating. NormalizeInstanceData and CheckIntegrity keep that
 * mark in place, and the IRepeatable properties read and write the RepeatableActivity directly.
 */
using System;
using System.Data;
using Ixleria.Torlafen.Activities.Shared;
using System.Collections;

namespace Ixleria.Torlafen.Activities.Entities
{
	/// <summary>
	///		Encapsulates the data for task.	
	///		
	///		Also it provides a way to work with the data in the database 
	///		and in the object.
	/// </summary>
	public class RepeatableTask: Task, IRepeatable
	{
		protected RepeatableActivity repeatableActivity;
		/// <summary>
		/// The field starts as false: the userId constructor leaves it false, the row constructor
		/// reads it from the data, and the constructors taking explicit values or a base task set
		/// it to true.
		/// </summary>
		protected bool generateNextOnComplete;
		
		public RepeatableTask(int userId) : base(userId)
		{
			// A new task defaults to daily repetition with no last occurrence and the current time
			// as the first occurrence.
			this.repeatableActivity = new RepeatableActivity(RepeatableActivity.Types.Daily, 
			                                                 (NullableDateTime)(string)null, 
				DateTime.Now);
			this.isRepeatingActivity = true;
		}
		
		internal RepeatableTask(DataRow data, bool fromCRM4Outlook) : base(data, fromCRM4Outlook)
		{
			this.repeatableActivity = new RepeatableActivity(data, 
				(this.startDate.IsNull? DateTime.Now: this.startDate.GetDateTime));
			this.isRepeatingActivity = true;
			// The column is cast straight to bool, so a DBNull value throws InvalidCastException.
			this.generateNextOnComplete = (bool)data["GenerateNextTaskOnComplete"];
		}
		
		internal RepeatableTask(DataRow data) : this(data, false)
		{}
		 
		public RepeatableTask(string _text, 
			string _publicNote,
		 	string _privateNote, 
		 	int _activityTypeId, 
		 	int _businessOpportunityId, 
		 	NullableGuid _customerId, 
		 	NullableGuid _contactPersonId,
		 	NullableDateTime _startDate, 
		 	NullableDateTime _finishDate,
		 	byte _percentCompleted,
		 	NullableDateTime _planedFinishDate,
		 	NullableDateTime _taskStartDate,
		 	NullableDateTime _taskCompletedDate, 
		 	Task.Priorities _priority,
		 	RepeatableActivity.Types _repetitionType,
		 	NullableDateTime _lastOccurrence):
		 	base(_text, _publicNote, _privateNote, _activityTypeId, 
		 	_businessOpportunityId, 	_customerId, _contactPersonId, 
		 	_startDate, _finishDate, _percentCompleted, 
		 	_planedFinishDate, _taskStartDate, 
		 	_taskCompletedDate, _priority)
		{
			this.repeatableActivity = new RepeatableActivity(_repetitionType, 
				_lastOccurrence, 
				(this.startDate.IsNull? DateTime.Now: this.startDate.GetDateTime));
			this.isRepeatingActivity = true;
			// Tasks built from explicit values default to creating the next task when they are
			// completed.
			this.generateNextOnComplete = true;
		}
		
		public RepeatableTask(int ownerId, string _text, 
			string _publicNote,
		 	string _privateNote, 
		 	int _activityTypeId, 
		 	int _businessOpportunityId, 
		 	NullableGuid _customerId, 
		 	NullableGuid _contactPersonId,
		 	NullableDateTime _startDate, 
		 	NullableDateTime _finishDate,
		 	byte _percentCompleted,
		 	NullableDateTime _planedFinishDate,
		 	NullableDateTime _taskStartDate,
		 	NullableDateTime _taskCompletedDate, 
		 	Task.Priorities _priority,
		 	RepeatableActivity.Types _repetitionType,
		 	NullableDateTime _lastOccurrence): 
		 	this(_text, _publicNote, 
		 	     _privateNote, _activityTypeId, 
		 	     _businessOpportunityId, _customerId,
		 	     _contactPersonId, 
		 	     _startDate, _finishDate, 
		 	     _percentCompleted, _planedFinishDate, 
		 	     _taskStartDate, _taskCompletedDate, 
		 	     _priority, _repetitionType, _lastOccurrence)
		
		{
			// The owner is assigned after the chained constructor has finished, so it replaces any
			// value set during construction.
			this.OwnerId = ownerId;
		}
		
		public RepeatableTask(ITask _taskBase, 
			NullableDateTime _lastOccurrenceDate, 
			RepeatableActivity.Types _repetitionType, bool fromCRM4Outlook):base(_taskBase, fromCRM4Outlook)
		{
			this.repeatableActivity = new RepeatableActivity(_repetitionType, 
				_lastOccurrenceDate, 
				(this.startDate.IsNull? DateTime.Now: this.startDate.GetDateTime));
			this.isRepeatingActivity = true;
			this.generateNextOnComplete = true;
		}
		
		public RepeatableTask(ITask _taskBase, 
			NullableDateTime _lastOccurrenceDate, 
			RepeatableActivity.Types _repetitionType):this(_taskBase, _lastOccurrenceDate, _repetitionType, false)
		{}
		
		protected override void NormalizeInstanceData()
		{
			// Base normalization runs first, and the flag is then forced back to true so it keeps
			// its value whatever the base does.
			base.NormalizeInstanceData();
			this.isRepeatingActivity = true;
		}
		
		protected override bool CheckIntegrity(out ArrayList integrityErrors)
		{
			bool valid = base.CheckIntegrity(out integrityErrors);

			// The message is appended to the errors the base already collected, and valid becomes
			// false even when the base check passed.
			if (!this.isRepeatingActivity)
			{
				valid = false;

				integrityErrors.Add("The 'RepeatableTask' class must have " +
					"been marked as repeating activity.");
			}
			return valid;
		}
		
		#region IRepeatableActivity Members

		public RepeatableActivity.Types RepetitionType 
		{
			get
			{
				return this.repeatableActivity.RepetitionType;
			}
			set
			{
				this.repeatableActivity.RepetitionType = value;
			}
		}

		public NullableDateTime LastOccurrence 
		{
			get
			{
				return this.repeatableActivity.LastOccurrence;
			}
			set
			{
				this.repeatableActivity.LastOccurrence = value;
			}
		}
		
		public DateTime FirstOccurrence
		{
			get
			{
				return this.repeatableActivity.FirstOccurrence;
			}
			set
			{
				this.repeatableActivity.FirstOccurrence = value;
			}
		}
		
		#endregion

		/// <summary>
		/// The setter lets callers change the flag after construction, overriding the value chosen
		/// by the constructor.
		/// </summary>
		public bool GenerateNextOnComplete
		{
			get
			{
				return this.generateNextOnComplete;
			}
			set
			{
				this.generateNextOnComplete = value;
			}
		}
		
	}//end class RepeatableTask	
}//end namespace Ixleria.Torlafen.Activities.Entities
