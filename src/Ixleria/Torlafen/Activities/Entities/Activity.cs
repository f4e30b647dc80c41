using System;
using System.Collections;
using System.Data;

using ASPNetPortal;
using TALTERIA.CRM.Activities.Entities;
using Ixleria.Torlafen.Activities.Shared;

namespace Ixleria.Torlafen.Activities.Entities
{
	///<summary>
	/// Common part of the events and tasks: one row of ACT_Activity.
	/// </summary>
	[Serializable]
	public abstract class Activity : IActivity, IEntity, Ixleria.Core.IKeyEntity
	{
		/// <summary>
		/// The two kinds of activity (the ActivityKind column); the other names are the spellings
		/// the callers use.
		/// </summary>
		public enum Kinds
		{
			/// <summary>
			/// Event and Task hold the stored values 0 and 1. The other members are aliases of
			/// them, so a value may print under any of its names.
			/// </summary>
			Event = 0,
			Task = 1,
			EVENT = Event,
			TASK = Task,
			activity = Event,
			task = Task,
			NormalTask = Task
		}

		/// <summary>
		/// The state a new task starts in (the percentage completed).
		/// </summary>
		public enum ActivityState
		{
			inprogress = 0
		}

		/// <summary>
		/// The priorities of a task as the activity search offers them (the values of Task.Priorities).
		/// </summary>
		public enum Priority
		{
			ASAP = Task.Priorities.ASAP,
			HIGH = Task.Priorities.High,
			MEDIUM = Task.Priorities.Medium,
			LOW = Task.Priorities.Low
		}

		/// <summary>
		/// The longest Text the database holds.
		/// </summary>
		public const int TextMaximumLength = 256;

		/// <summary>
		/// -1 stands for "none" in the key fields here. The row constructor reads a null column
		/// into the same -1.
		/// </summary>
		protected int primaryKey = -1;
		protected string text;
		protected string publicNote;
		protected string privateNote;
		protected NullableDateTime startDate = NullableDateTime.Null;
		protected NullableDateTime finishDate = NullableDateTime.Null;
		protected int activityTypeId;
		protected int businessOpportunityId = -1;
		protected string businessOpportunityName;
		protected NullableGuid customerId = NullableGuid.Null;
		protected string customerName;
		protected NullableGuid contactPersonId = NullableGuid.Null;
		protected string contactPersonName;
		protected int ownerId;
		protected string ownerName;
		protected int createdBy = -1;
		protected string createdByName;
		/// <summary>
		/// Set to the time the object is built. A row without CreatedDate gets DateTime.MinValue
		/// instead.
		/// </summary>
		protected DateTime createdDate = DateTime.Now;
		protected int modifiedById = -1;
		protected bool isActive = true;
		protected bool isPrivate;
		protected bool isRepeatingActivity;
		protected string externalId;
		protected string reminderTime;
		protected int regarding;
		protected NullableInt resourceId = NullableInt.Null;
		protected RecurrencePattern recurrencePattern;
		protected bool fromCRM4Outlook;
		protected int idDocumentEmail = -1;

		protected Activity()
		{
		}

		/// <summary>
		/// A new activity owned and created by the user.
		/// </summary>
		protected Activity(int userId)
		{
			this.ownerId = userId;
			this.createdBy = userId;
		}

		/// <summary>
		/// Reads the activity columns of a row returned by the activity procedures.
		/// </summary>
		protected Activity(DataRow data, bool fromCRM4Outlook)
		{
			this.fromCRM4Outlook = fromCRM4Outlook;
			// id_Activity, ActivityTypeId and OwnerId are unboxed directly, so a null or
			// differently typed value throws. Every other column falls back to a default.
			this.primaryKey = (int)data["id_Activity"];
			this.text = DbToBusinessTypesConverter.GetNullableString(data, "Text");
			this.publicNote = DbToBusinessTypesConverter.GetNullableString(data, "PublicNote");
			this.privateNote = DbToBusinessTypesConverter.GetNullableString(data, "PrivateNote");
			this.startDate = DbToBusinessTypesConverter.GetNullableDateTime(data, "StartDate");
			this.finishDate = DbToBusinessTypesConverter.GetNullableDateTime(data, "FinishDate");
			this.activityTypeId = (int)data["ActivityTypeId"];
			this.businessOpportunityId = (int)DbToBusinessTypesConverter.NormalizeDataColumnValue(data, "BusinessOpportunityId", -1);
			this.businessOpportunityName = DbToBusinessTypesConverter.GetNullableString(data, "BusinessOpportunityName");
			this.customerId = DbToBusinessTypesConverter.GetNullableGuid(data, "CustomerId");
			this.customerName = DbToBusinessTypesConverter.GetNullableString(data, "CustomerName");
			this.contactPersonId = DbToBusinessTypesConverter.GetNullableGuid(data, "ContactPersonId");
			this.contactPersonName = DbToBusinessTypesConverter.GetNullableString(data, "ContactPersonName");
			this.ownerId = (int)data["OwnerId"];
			this.ownerName = DbToBusinessTypesConverter.GetNullableString(data, "OwnerName");
			this.createdBy = (int)DbToBusinessTypesConverter.NormalizeDataColumnValue(data, "CreatedBy", -1);
			this.createdByName = DbToBusinessTypesConverter.GetNullableString(data, "CreatedByName");
			this.createdDate = (DateTime)DbToBusinessTypesConverter.NormalizeDataColumnValue(data, "CreatedDate", DateTime.MinValue);
			this.modifiedById = (int)DbToBusinessTypesConverter.NormalizeDataColumnValue(data, "IdModifiedBy", -1);
			this.isActive = (bool)DbToBusinessTypesConverter.NormalizeDataColumnValue(data, "IsActive", true);
			this.isPrivate = (bool)DbToBusinessTypesConverter.NormalizeDataColumnValue(data, "IsPrivate", false);
			this.isRepeatingActivity = (bool)DbToBusinessTypesConverter.NormalizeDataColumnValue(data, "IsRepeatingActivity", false);
			this.externalId = DbToBusinessTypesConverter.GetNullableString(data, "ExternalId");
			this.reminderTime = DbToBusinessTypesConverter.GetNullableString(data, "ReminderTime");
			this.regarding = (int)DbToBusinessTypesConverter.NormalizeDataColumnValue(data, "Regarding", 0);
			this.resourceId = DbToBusinessTypesConverter.GetNullableInt(data, "id_Resource");
			this.idDocumentEmail = (int)DbToBusinessTypesConverter.NormalizeDataColumnValue(data, "IdDocumentEmail", -1);
			// The pattern is read only when the row has a recurrence type. Otherwise it stays null
			// and the RecurrencePattern getter builds one on first read.
			if (DbToBusinessTypesConverter.NormalizeDataColumnValue(data, "REC_RecurrenceType", null) != null)
				this.recurrencePattern = RecurrencePattern.FromDataRow(data);
		}

		/// <summary>
		/// A copy of the given activity.
		/// </summary>
		protected Activity(IActivity activity, bool fromCRM4Outlook)
		{
			// The values are read through the interface. From an Activity source,
			// RecurrencePattern fills in a pattern first, so the copy never gets null from such a
			// source.
			this.primaryKey = activity.PrimaryKey;
			this.text = activity.Text;
			this.publicNote = activity.PublicNote;
			this.privateNote = activity.PrivateNote;
			this.startDate = activity.StartDate;
			this.finishDate = activity.FinishDate;
			this.activityTypeId = activity.ActivityTypeId;
			this.businessOpportunityId = activity.BusinessOpportunityId;
			this.businessOpportunityName = activity.BusinessOpportunityName;
			this.customerId = activity.CustomerId;
			this.customerName = activity.CustomerName;
			this.contactPersonId = activity.ContactPersonId;
			this.contactPersonName = activity.ContactPersonName;
			this.ownerId = activity.OwnerId;
			this.ownerName = activity.OwnerName;
			this.createdBy = activity.CreatedBy;
			this.createdByName = activity.CreatedByName;
			this.createdDate = activity.CreatedDate;
			this.modifiedById = activity.ModifiedById;
			this.isActive = activity.IsActive;
			this.isPrivate = activity.IsPrivate;
			// Copied as it stands. NormalizeInstanceData later resets it from this object's class.
			this.isRepeatingActivity = activity.IsRepeating;
			this.externalId = activity.ExternalId;
			this.reminderTime = activity.ReminderTime;
			this.regarding = activity.Regarding;
			this.resourceId = activity.ResourceId;
			this.recurrencePattern = activity.RecurrencePattern;
			this.idDocumentEmail = activity.IdDocumentEmail;
			this.fromCRM4Outlook = fromCRM4Outlook;
		}

		/// <summary>
		/// A new activity of the given values, owned and created by the user.
		/// </summary>
		protected Activity(string text, string publicNote, string privateNote, int activityTypeId, int businessOpportunityId,
			NullableGuid customerId, NullableGuid contactPersonId, NullableDateTime startDate, NullableDateTime finishDate,
			string reminderTime, bool fromCRM4Outlook, int userId, string userName) : this(userId)
		{
			// Assigned through the setters, so a null NullableGuid or NullableDateTime is stored
			// as its Null value.
			this.Text = text;
			this.PublicNote = publicNote;
			this.PrivateNote = privateNote;
			this.activityTypeId = activityTypeId;
			this.businessOpportunityId = businessOpportunityId;
			this.CustomerId = customerId;
			this.ContactPersonId = contactPersonId;
			this.StartDate = startDate;
			this.FinishDate = finishDate;
			this.reminderTime = reminderTime;
			this.fromCRM4Outlook = fromCRM4Outlook;
			this.ownerName = userName;
			this.createdByName = userName;
		}

		/// <summary>
		/// The event of the row: repeatable when the row is marked repeating.
		/// </summary>
		public static IEvent GetEventInstance(DataRow data)
		{
			// Only the repeating flag picks the class. A missing or null column gives the plain
			// event.
			if ((bool)DbToBusinessTypesConverter.NormalizeDataColumnValue(data, "IsRepeatingActivity", false))
				return new RepeatableEvent(data);
			return new Event(data);
		}

		/// <summary>
		/// The task of the row: repeatable when the row is marked repeating.
		/// </summary>
		public static ITask GetTaskInstance(DataRow data)
		{
			if ((bool)DbToBusinessTypesConverter.NormalizeDataColumnValue(data, "IsRepeatingActivity", false))
				return new RepeatableTask(data);
			return new Task(data);
		}

		/// <summary>
		/// Normalises the values, then checks them.
		/// </summary>
		public bool NormalizeAndCheckIntegrity(out ArrayList integrityErrors)
		{
			// Normalising first means the checks see the normalised texts. A text that normalises
			// to null is reported as missing rather than accepted.
			NormalizeInstanceData();
			return CheckIntegrity(out integrityErrors);
		}

		/// <summary>
		/// Trims the texts (empty texts become null); the repeating flag follows the class.
		/// </summary>
		protected virtual void NormalizeInstanceData()
		{
			this.text = StringNormalizer.NormalizeEmptyString(this.text);
			this.publicNote = StringNormalizer.NormalizeEmptyString(this.publicNote);
			this.privateNote = StringNormalizer.NormalizeEmptyString(this.privateNote);
			this.reminderTime = StringNormalizer.NormalizeEmptyString(this.reminderTime);
			// Overrides whatever the row or the copy said.
			this.isRepeatingActivity = this is IRepeatable;
		}

		/// <summary>
		/// An activity needs a text, an owner and an existing activity type; a finish may not come
		/// before the start.
		/// </summary>
		protected virtual bool CheckIntegrity(out ArrayList integrityErrors)
		{
			integrityErrors = new ArrayList();
			if (this.text == null)
				integrityErrors.Add("The 'Text' property must be filled.");
			else if (this.text.Length > TextMaximumLength)
				integrityErrors.Add("The 'Text' property may be at most " + TextMaximumLength + " characters long.");
			// 0 (left by the parameterless constructor) and -1 both count as no owner.
			if (this.ownerId <= 0)
				integrityErrors.Add("The activity must have an owner.");
			// Checked against the activity types in memory, not the database.
			if (!ActivityTypes.ItemWithPrimaryKeyExists(this.activityTypeId))
				integrityErrors.Add("The activity type " + this.activityTypeId + " does not exist.");
			// Either date may be missing, and the order is checked only when both are set. Equal
			// start and finish pass.
			if (!this.startDate.IsNull && !this.finishDate.IsNull && this.finishDate.GetDateTime < this.startDate.GetDateTime)
				integrityErrors.Add("The 'FinishDate' must not be before the 'StartDate'.");
			return integrityErrors.Count == 0;
		}

		/// <summary>
		/// The owner, the creator and the administrators may change an activity.
		/// </summary>
		public virtual bool CanUpDate()
		{
			int userId = Context.LoggedUserId;
			return userId == this.ownerId || userId == this.createdBy || PortalSecurity.IsInRole(PortalSecurity.EnumRoles.Admins);
		}

		public virtual bool CanDelete()
		{
			return CanUpDate();
		}

		/// <summary>
		/// A deactivated activity is no longer editable.
		/// </summary>
		public virtual bool IsEditable()
		{
			// Only the active flag decides this. Who may change the activity is a separate
			// question for CanUpDate.
			return this.isActive;
		}

		/// <summary>
		/// Whether the activity falls on the date.
		/// </summary>
		public abstract bool OccurresInDate(DateTime checkedDate);

		#region Property accessors

		public int PrimaryKey
		{
			get { return this.primaryKey; }
			set { this.primaryKey = value; }
		}

		public string PrimaryId
		{
			// An unsaved activity gives "-1".
			get { return this.primaryKey.ToString(); }
		}

		public int ExternalType
		{
			get { return (int)Ixleria.Core.ExternalTypes.Activity; }
		}

		public string Text
		{
			get { return this.text; }
			set { this.text = value; }
		}

		public string PublicNote
		{
			get { return this.publicNote; }
			set { this.publicNote = value; }
		}

		public string PrivateNote
		{
			get { return this.privateNote; }
			set { this.privateNote = value; }
		}

		public NullableDateTime StartDate
		{
			get { return this.startDate; }
			// Cast to object so the test is a reference test, not an overloaded ==. A null is
			// stored as NullableDateTime.Null, so the field is never null.
			set { this.startDate = (object)value == null ? NullableDateTime.Null : value; }
		}

		public NullableDateTime FinishDate
		{
			get { return this.finishDate; }
			set { this.finishDate = (object)value == null ? NullableDateTime.Null : value; }
		}

		public int ActivityTypeId
		{
			get { return this.activityTypeId; }
			set { this.activityTypeId = value; }
		}

		public IActivityType ActivityType
		{
			// Looked up on every read, so it follows later changes of ActivityTypeId.
			get { return ActivityTypes.GetItemByPrimaryKey(this.activityTypeId); }
		}

		public int BusinessOpportunityId
		{
			get { return this.businessOpportunityId; }
			set { this.businessOpportunityId = value; }
		}

		public string BusinessOpportunityName
		{
			get { return this.businessOpportunityName; }
		}

		public NullableGuid CustomerId
		{
			get { return this.customerId; }
			set { this.customerId = (object)value == null ? NullableGuid.Null : value; }
		}

		public string CustomerName
		{
			get { return this.customerName; }
		}

		public NullableGuid ContactPersonId
		{
			get { return this.contactPersonId; }
			set { this.contactPersonId = (object)value == null ? NullableGuid.Null : value; }
		}

		public string ContactPersonName
		{
			get { return this.contactPersonName; }
		}

		public int OwnerId
		{
			get { return this.ownerId; }
			set { this.ownerId = value; }
		}

		public string OwnerName
		{
			get { return this.ownerName; }
		}

		public int CreatedBy
		{
			get { return this.createdBy; }
		}

		public string CreatedByName
		{
			get { return this.createdByName; }
		}

		public DateTime CreatedDate
		{
			get { return this.createdDate; }
		}

		public int ModifiedById
		{
			get { return this.modifiedById; }
			set { this.modifiedById = value; }
		}

		public bool IsActive
		{
			get { return this.isActive; }
			set { this.isActive = value; }
		}

		public bool IsPrivate
		{
			get { return this.isPrivate; }
			set { this.isPrivate = value; }
		}

		public bool IsRepeating
		{
			get { return this.isRepeatingActivity; }
		}

		public string ExternalId
		{
			get { return this.externalId; }
			set { this.externalId = value; }
		}

		public string ReminderTime
		{
			get { return this.reminderTime; }
			set { this.reminderTime = value; }
		}

		public int Regarding
		{
			get { return this.regarding; }
			set { this.regarding = value; }
		}

		public NullableInt ResourceId
		{
			get { return this.resourceId; }
			set { this.resourceId = (object)value == null ? NullableInt.Null : value; }
		}

		/// <summary>
		/// The recurrence of the activity; a repeatable activity without a stored pattern gets one
		/// from its repetition type, any other an empty one (no recurrence, as the Outlook add-in
		/// stores it for each event it creates).
		/// </summary>
		public RecurrencePattern RecurrencePattern
		{
			get
			{
				// The first read stores the pattern, and later reads return that same object. A
				// later change of repetition type does not replace it unless the pattern is set to
				// null.
				if (this.recurrencePattern == null)
					this.recurrencePattern = this is IRepeatable ? RecurrencePattern.FromRepeatable((IRepeatable)this) : new RecurrencePattern();
				return this.recurrencePattern;
			}
			set { this.recurrencePattern = value; }
		}

		public bool FromCRM4Outlook
		{
			get { return this.fromCRM4Outlook; }
			set { this.fromCRM4Outlook = value; }
		}

		public int IdDocumentEmail
		{
			get { return this.idDocumentEmail; }
		}

		#endregion
	}
}
