using System;
using System.Collections;
using System.Data;
using System.Diagnostics;

using ASPNetPortal;

using Ixleria.Torlafen.Activities.Entities;
using Ixleria.Torlafen.Activities.Shared;

namespace Ixleria.Torlafen.Activities.Entities
{
	///<summary>
	/// Represents the Task activity type.
	/// Corresponds to an instance of the Task activity type - Task - in the database.
	/// </summary>
	///<remarks>
	/// Inherits from the Activity.<br/>
	/// You can't instantiate this class. Use the TaskList.NewEntityInstance method instead.
	/// </remarks>
	public class Task : Activity, ITask
	{
		protected byte percentCompleted;
		protected NullableDateTime planedFinishDate;
		protected NullableDateTime taskStartDate;
		protected NullableDateTime taskCompletedDate;
		protected Priorities priority;
		private bool isPercentChangedTo100;

        /// <summary>
        /// Data for generationg document in OnTop portal
        /// </summary>
        public Hashtable DataForGeneratedDocument
        {
            get
            {
                // A new table is built on each read. Hashtable.Add throws on a duplicate key, so
                // every key here must stay unique.
                Hashtable fields = new Hashtable();
                fields.Add("text", ToJavascriptString(this.Text));
                // An unset finish date becomes an empty string. Dates use the current culture's
                // short format.
                fields.Add("finishDate", !this.FinishDate.IsNull ? this.FinishDate.GetDateTime.ToShortDateString() : string.Empty);
                fields.Add("customerName", ToJavascriptString(this.CustomerName));
                fields.Add("personName", ToJavascriptString(this.ContactPersonName));
                fields.Add("boName", ToJavascriptString(this.BusinessOpportunityName));
                fields.Add("activityName", ToJavascriptString(this.ActivityType.Name));
                fields.Add("createdBy", ToJavascriptString(this.CreatedByName));
                fields.Add("createdDate", this.CreatedDate.ToShortDateString());
                // Flags are written as fixed literal words, not bool.ToString().
                fields.Add("isActive", this.IsActive ? "ano" : "ne");
                fields.Add("isPrivate", this.IsPrivate ? "ano" : "ne");
                fields.Add("isRepeating", this.IsRepeating ? "ano" : "ne");
                fields.Add("ownerName", ToJavascriptString(this.OwnerName));
                fields.Add("percentCompleted", this.PercentCompleted.ToString());
                // Priorities outside 0..3 come out as an empty string.
                fields.Add("priority", ToJavascriptString(this.GetPriority(this.Priority)));
                fields.Add("privateNote", ToJavascriptString(this.PrivateNote));
                fields.Add("publicNote", ToJavascriptString(this.PublicNote));

                return fields;
            }
        }

        /// <summary>
        /// Escapes a value for use inside a quoted script string literal; null gives an empty
        /// string.
        /// </summary>
        private string ToJavascriptString(string js)
        {
            if (js == null)
                return string.Empty;

            // Here you should add characters that you need to escape for your parsing purpose.
            return js.Replace("\\", "\\\\")
                        .Replace("'", "\\'").Replace("\"", "\\\"").Replace("\r\n", "\\n").Replace("\n", "\\n");
        }

        private string GetPriority(Priorities priority)
        {
            string priorityStr = string.Empty;
            // There is no default branch, so unknown values leave the empty string.
            switch (priority)
            {
                case Priorities.ASAP:
                    priorityStr = "ASAP";
                    break;
                case Priorities.High:
                    priorityStr = "Vysoká";
                    break;
                case Priorities.Medium:
                    priorityStr = "Střední";
                    break;
                case Priorities.Low:
                    priorityStr = "Nízká";
                    break;
            }
            return priorityStr;
        }

		///<summary>
		/// Default constructor.
		/// </summary>
		///<remarks>This constructor is used automaticaly, whenever an instance of this class is generated.<br/>
		/// You can't use this constructor, use the 'TaskList.NewEntityInstance()' method instead.
		/// </remarks>
		public Task()
		{
			// Null here means "not set"; CheckIntegrity compares taskCompletedDate against this
			// same expression to test whether a date is filled.
			this.PlanedFinishDate = (NullableDateTime) (string) null;
			this.TaskStartDate = (NullableDateTime) (string) null;
		}

		///<summary>
		/// Designated constructor.<br/>
		/// Creates an instance of default values.
		/// </summary>
		///<remarks>This constructor is used automaticaly, whenever an instance of this class is generated.<br/>
		/// You can't use this constructor, use the 'TaskList.NewEntityInstance()' method instead.
		/// </remarks>
		public Task(int userId) : base(userId)
		{
            // Same "not set" start as the parameterless constructor, so both dates stay unset
            // until assigned.
            this.PlanedFinishDate = (NullableDateTime)(string)null;
            this.TaskStartDate = (NullableDateTime)(string)null;
		}

        /// <summary>
        /// Convertor constructor.
        /// </summary>
		protected internal Task(DataRow data, bool fromCRM4Outlook) : base(data, fromCRM4Outlook)
		{
			// The default 0 is boxed as a byte because unboxing needs the exact type; a column
			// holding an int would throw InvalidCastException. Values from the row are not clamped
			// to 100.
			this.percentCompleted = (byte) DbToBusinessTypesConverter.NormalizeDataColumnValue(data,"TaskPercentCompleted",(object)(byte)0);
            this.planedFinishDate = DbToBusinessTypesConverter.GetNullableDateTime(data, "TaskPlanedFinishDate");
            this.taskStartDate = DbToBusinessTypesConverter.GetNullableDateTime(data, "TaskStartDate");
            this.taskCompletedDate = DbToBusinessTypesConverter.GetNullableDateTime(data, "TaskCompletionDate");
			// The default byte 2 is Priorities.Medium. Values outside 0..3 still convert to the
			// enum and are only reported by CheckIntegrity.
			this.priority = (Priorities) ((byte) DbToBusinessTypesConverter.NormalizeDataColumnValue(data,"TaskPriority",(object)(byte)2));
            this.m_id_Slot = (int)DbToBusinessTypesConverter.NormalizeDataColumnValue(data, "id_Slot", 0);
		}

        /// <summary>
        /// Convertor constructor.
        /// </summary>
        protected internal Task(DataRow data) : this(data, false)
        {
        }

		///<summary>
		/// Constructor.<br/>
		/// Creates an instance of custom values except 'owner' in context user.
		/// </summary>
		public Task(string _text, string _publicNote, string _privateNote, int _activityTypeId, int _businessOpportunityId, NullableGuid _customerId, NullableGuid _contactPersonId, NullableDateTime _startDate, NullableDateTime _finishDate, byte _percentCompleted, NullableDateTime _planedFinishDate, NullableDateTime _taskStartDate, NullableDateTime _taskCompletedDate, Priorities _priority) : base(_text, _publicNote, _privateNote, _activityTypeId, _businessOpportunityId, _customerId, _contactPersonId, _startDate, _finishDate, (string) null, false, Ixleria.Torlafen.Activities.Shared.Context.LoggedUserId, PortalSecurity.UserEmail)
		{
			// Assigning through the property records a rise to 100 in isPercentChangedTo100, since
			// the field starts at 0.
			PercentCompleted = _percentCompleted;
			// Caps out-of-range input, e.g. 150 becomes 100. The second assignment leaves the flag
			// unchanged because the value is already at or above 100.
			if (PercentCompleted > 100) PercentCompleted = 100;

			PlanedFinishDate = _planedFinishDate;
			TaskStartDate = _taskStartDate;
			CompletedDate = _taskCompletedDate;
			Priority = _priority;

			// A task built from values is never marked repeating.
			this.isRepeatingActivity = false;

		}

		///<summary>
		/// Constructor.<br/>
		/// Creates an instance of custom values with a reminder time, except 'owner' in context user.
		/// </summary>
        public Task(string _text, string _publicNote, string _privateNote, int _activityTypeId, int _businessOpportunityId, NullableGuid _customerId, NullableGuid _contactPersonId, NullableDateTime _startDate, NullableDateTime _finishDate, byte _percentCompleted, NullableDateTime _planedFinishDate, NullableDateTime _taskStartDate, NullableDateTime _taskCompletedDate, Priorities _priority, string reminderTime)
            : this(_text, _publicNote, _privateNote, _activityTypeId, _businessOpportunityId, _customerId, _contactPersonId, _startDate, _finishDate, _percentCompleted, _planedFinishDate, _taskStartDate, _taskCompletedDate, _priority)
		{
            this.reminderTime = reminderTime;
        }

		///<summary>
		/// Constructor.<br/>
		/// Creates an instance of custom values with the given owner and a reminder time.
		/// </summary>
        public Task(int ownerId, string _text, string _publicNote, string _privateNote, int _activityTypeId, int _businessOpportunityId, NullableGuid _customerId, NullableGuid _contactPersonId, NullableDateTime _startDate, NullableDateTime _finishDate, byte _percentCompleted, NullableDateTime _planedFinishDate, NullableDateTime _taskStartDate, NullableDateTime _taskCompletedDate, Priorities _priority, string reminderTime)
			: this(_text, _publicNote, _privateNote, _activityTypeId, _businessOpportunityId, _customerId, _contactPersonId, _startDate, _finishDate, _percentCompleted, _planedFinishDate, _taskStartDate, _taskCompletedDate, _priority, reminderTime)
		{
            // Runs after the chained constructors, so the given owner replaces the logged-in user
            // set there.
            this.OwnerId = ownerId;
        }

		///<summary>
		/// Constructor.<br/>
		/// Creates an instance of custom values with the given owner.
		/// </summary>
        public Task(int ownerId, string _text, string _publicNote, string _privateNote, int _activityTypeId, int _businessOpportunityId, NullableGuid _customerId, NullableGuid _contactPersonId, NullableDateTime _startDate, NullableDateTime _finishDate, byte _percentCompleted, NullableDateTime _planedFinishDate, NullableDateTime _taskStartDate, NullableDateTime _taskCompletedDate, Priorities _priority)
			: this(_text, _publicNote, _privateNote, _activityTypeId, _businessOpportunityId, _customerId, _contactPersonId, _startDate, _finishDate, _percentCompleted, _planedFinishDate, _taskStartDate, _taskCompletedDate, _priority)
		{
            this.OwnerId = ownerId;
        }


		///<summary>
		/// Constructor.<br/>
		/// Creates an instance with the values of the given task.
		/// </summary>
		public Task(ITask _task, bool fromCRM4Outlook) : base((IActivity)_task, fromCRM4Outlook)
		{
			// Copies fields directly, bypassing the PercentCompleted setter, so no clamping
			// happens and isPercentChangedTo100 stays false.
			this.percentCompleted = _task.PercentCompleted;
			this.planedFinishDate = _task.PlanedFinishDate;
			this.taskStartDate = _task.TaskStartDate;
			this.taskCompletedDate = _task.CompletedDate;
			this.priority = _task.Priority;

			// Copies of a task are never marked repeating.
			this.isRepeatingActivity = false;
			
		}

		///<summary>
		/// Checks the integrity of all the property values for the instance.
		/// Override this method in an inheriting class.
		/// </summary> 
		/// <param name="integrityErrors">A collection of texts that describe reasons of the invalid integrity, if the method returns 'false'.</param>
		/// <returns>True, if all the values of the entity are
		/// cosistent with the business rules, otherwise returns false.
		/// </returns>
		/// <remarks>An object created by invoking the 'new' operator usually does not have consistent values.</remarks>
		protected override bool CheckIntegrity(out ArrayList integrityErrors)
		{
			bool ok;

			ok = base.CheckIntegrity(out integrityErrors);

			// A completion date is allowed only at 100%. At 100% the date may still be empty.
			// Every check runs, so all errors are collected, not just the first.
			if ((this.percentCompleted < 100) && (taskCompletedDate != (NullableDateTime)(string) null))
			{
				ok = false;
				integrityErrors.Add("The 'TaskCompletedDate' must not be filled when the 'PercentCompleted' is less than 100%");
			}

			// The activity type id must resolve to an existing type because the result is
			// dereferenced without a check.
			IActivityType activityType = ActivityTypes.GetItemByPrimaryKey(this.activityTypeId);
			
			if (activityType.ActivityKind != Kinds.Task)
			{
				ok = false;
				integrityErrors.Add("The activity type assigned to this event does not represents 'Task' activity.");
			}

			// The bounds are the first and last Priorities (ASAP 0 to Low 3).
			if (((int) priority < (int) Priorities.ASAP) || ((int) priority > (int) Priorities.Low))
			{
				ok = false;
				integrityErrors.Add("The unknown value of 'Priority' property.");
			}

			return ok;
		}

		/// <summary>
		/// The array keeps row order; an empty table yields an empty array.
		/// </summary>
		protected internal static ITask[] TaskInstancesFromTable (DataTable data)
		{
			int j = 0;
			ITask[] result = new ITask[data.Rows.Count];
			foreach (DataRow row in data.Rows) result[j++] = GetTaskInstance(row);
			return result;
		}

	    public override bool CanUpDate()
	    {
	        return base.CanUpDate();
	    }

	    public override bool IsEditable()
	    {
	        return base.IsEditable();
	    }
        #region Property accessors

	    /// <summary>
	    /// Gets or sets a percent value that describes the task's progress status.
	    /// Valid values are between 0 and 100.
	    /// </summary>
	    public byte PercentCompleted
	    {
	        get { return percentCompleted; }
	        set
	        {
	            // Sets the flag only when the value crosses from below 100 to 100 or above.
	            // Reassigning 100 when already at 100 leaves it as it is. The setter itself does
	            // not cap values.
	            if (value >= 100 && percentCompleted < 100)
	                isPercentChangedTo100 = true;

	            percentCompleted = value;
	        }
	    }

	    /// <summary>
	    /// Gets or sets a value indicating the end of the task.
	    /// </summary>
	    /// <remarks>It's a nullable DateTime.</remarks>
	    public NullableDateTime PlanedFinishDate
	    {
	        get { return planedFinishDate; }
	        set { planedFinishDate = value; }
	    }

	    /// <summary>
	    /// Gets or sets a value indicating the date of the start of the task.
	    /// </summary>
	    /// <remarks>It's a nullable DateTime.</remarks>
	    public NullableDateTime TaskStartDate
	    {
	        get { return taskStartDate; }
	        set { taskStartDate = value; }
	    }

	    /// <summary>
	    /// Gets or sets a value indicating the time of the accomplishment of the task.
	    /// </summary>
	    /// <remarks>It's a nullable DateTime.</remarks>
	    public NullableDateTime CompletedDate
	    {
	        get { return taskCompletedDate; }
	        set { taskCompletedDate = value; }
	    }

	    /// <summary>
	    /// Gets or sets the priority of the task.
	    /// </summary>
	    /// <remarks>
	    /// Valid values are defined in the 'Priorities' enumeration.
	    /// </remarks>
	    public Priorities Priority
	    {
	        get { return priority; }
	        set { priority = value; }
	    }


	    #endregion

		///<summary>
		/// Checks whether this activity is expected to occur at the specified date.
		/// </summary>
		public override bool OccurresInDate(DateTime checkedDate)
		{
			// Only the calendar date of the finish date counts; the time of day is ignored.
			return (finishDate.GetDateTime.Date == checkedDate.Date);
		}

	    protected int m_id_Slot;

	    public int SlotId
	    {
            get { return m_id_Slot; }
            set { m_id_Slot = value; }
	    }

        /// <summary>
        /// Describes the priority of the task.
        /// </summary>
        public enum Priorities
        {
            /// <summary>
            /// As Soon As Possible
            /// </summary>
            ASAP = 0,
            /// <summary>
            /// High Priority
            /// </summary>
            High = 1,
            /// <summary>
            /// Medium Priority
            /// </summary>
            Medium = 2,
            /// <summary>
            /// Low Priority
            /// </summary>
            Low = 3,
            Normal = Medium, normal = Medium
        }

	}
}
