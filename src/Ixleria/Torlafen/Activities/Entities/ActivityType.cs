using System;
using System.Collections;
using System.Data;

using ASPNetPortal;
using Ixleria.Torlafen.Activities.Shared;

namespace Ixleria.Torlafen.Activities.Entities
{
	/// <summary>
	/// A type of activity (one row of proc_ACT_GetAllActivityTypes).
	/// </summary>
	[Serializable]
	public class ActivityType : IActivityType
	{
		/// <summary>
		/// Whether an activity of the type may, may not or must have the property.
		/// </summary>
		public enum PropertyBehaviour
		{
			/// <summary>
			/// The values stored in the relation and ShowStartDate columns. A null column reads as
			/// Optional, not as Forbidden (0).
			/// </summary>
			Forbidden = 0,
			Optional = 1,
			Required = 2
		}

		/// <summary>
		/// What follows an activity of the type.
		/// </summary>
		public enum FollowUpTypes
		{
			Event = 0,
			Task = 1,
			None = 2
		}

		private int primaryKey = -1;
		private string iconPath, name, description, followUpText;
		private Activity.Kinds activityKind;
		private bool canModifyHistory, isActive, isStandard, isFollowUpActionRequired;
		private PropertyBehaviour showStartDate, customerRelation, businessOpportunityRelation, contactsRelation;
		private FollowUpTypes followUpType;
		/// <summary>
		/// -1 means no follow-up activity type.
		/// </summary>
		private int idFollowUpActivity = -1, followUpActionReminderTimeInMinutes;
		private NullableInt expectedDuration = NullableInt.Null, idTemplate = NullableInt.Null, price = NullableInt.Null;
		private NullableBoolean isSpecializationRequired = NullableBoolean.Null, isActivityResultRequired = NullableBoolean.Null;

		/// <summary>
		/// The key stays -1; a type built here has none until it is stored.
		/// </summary>
		public ActivityType(string iconPath, string name, string description, Activity.Kinds activityKind, bool canModifyHistory,
			PropertyBehaviour showStartDate, PropertyBehaviour customerRelation, PropertyBehaviour businessOpportunityRelation,
			PropertyBehaviour contactsRelation, bool isActive, bool isStandard, FollowUpTypes followUpType, string followUpText,
			int idFollowUpActivity, int followUpActionReminderTimeInMinutes, bool isFollowUpActionRequired, NullableInt expectedDuration,
			NullableInt idTemplate, NullableInt price, NullableBoolean isSpecializationRequired, NullableBoolean isActivityResultRequired)
		{
			this.iconPath = iconPath;
			this.name = name;
			this.description = description;
			this.activityKind = activityKind;
			this.canModifyHistory = canModifyHistory;
			this.showStartDate = showStartDate;
			this.customerRelation = customerRelation;
			this.businessOpportunityRelation = businessOpportunityRelation;
			this.contactsRelation = contactsRelation;
			this.isActive = isActive;
			this.isStandard = isStandard;
			this.followUpType = followUpType;
			this.followUpText = followUpText;
			this.idFollowUpActivity = idFollowUpActivity;
			this.followUpActionReminderTimeInMinutes = followUpActionReminderTimeInMinutes;
			this.isFollowUpActionRequired = isFollowUpActionRequired;
			// Assigned through the setters, so a null NullableInt or NullableBoolean becomes its
			// Null value.
			ExpectedDuration = expectedDuration;
			IdTemplate = idTemplate;
			Price = price;
			IsSpecializationRequired = isSpecializationRequired;
			IsActivityResultRequired = isActivityResultRequired;
		}

		public ActivityType(DataRow data)
		{
			// Convert.ToInt32 accepts any numeric column type, where unboxing with (int) would
			// throw on anything but an int.
			this.primaryKey = Convert.ToInt32(data["id_ActivityType"]);
			this.iconPath = DbToBusinessTypesConverter.GetNullableString(data, "IconPath");
			this.name = DbToBusinessTypesConverter.GetNullableString(data, "Name");
			this.description = DbToBusinessTypesConverter.GetNullableString(data, "Description");
			// Cast without a range check, so an unknown kind gets through here. It is reported
			// only by NormalizeAndCheckIntegrity.
			this.activityKind = (Activity.Kinds)Convert.ToInt32(data["ActivityKind"]);
			this.canModifyHistory = Convert.ToBoolean(DbToBusinessTypesConverter.NormalizeDataColumnValue(data, "CanModifyHistory", false));
			this.showStartDate = (PropertyBehaviour)Convert.ToInt32(DbToBusinessTypesConverter.NormalizeDataColumnValue(data, "ShowStartDate", (int)PropertyBehaviour.Optional));
			this.customerRelation = (PropertyBehaviour)Convert.ToInt32(DbToBusinessTypesConverter.NormalizeDataColumnValue(data, "CustomerRelation", (int)PropertyBehaviour.Optional));
			this.businessOpportunityRelation = (PropertyBehaviour)Convert.ToInt32(DbToBusinessTypesConverter.NormalizeDataColumnValue(data, "BusinessOpportunityRelation", (int)PropertyBehaviour.Optional));
			this.contactsRelation = (PropertyBehaviour)Convert.ToInt32(DbToBusinessTypesConverter.NormalizeDataColumnValue(data, "ContactsRelation", (int)PropertyBehaviour.Optional));
			this.isActive = Convert.ToBoolean(DbToBusinessTypesConverter.NormalizeDataColumnValue(data, "IsActive", true));
			this.isStandard = Convert.ToBoolean(DbToBusinessTypesConverter.NormalizeDataColumnValue(data, "IsStandard", false));
			// A null column reads as None, not as Event (0).
			this.followUpType = (FollowUpTypes)Convert.ToInt32(DbToBusinessTypesConverter.NormalizeDataColumnValue(data, "FollowUpType", (int)FollowUpTypes.None));
			this.idFollowUpActivity = Convert.ToInt32(DbToBusinessTypesConverter.NormalizeDataColumnValue(data, "IdFollowUpActivityType", -1));
			this.followUpText = DbToBusinessTypesConverter.GetNullableString(data, "FollowUpText");
			this.isFollowUpActionRequired = Convert.ToBoolean(DbToBusinessTypesConverter.NormalizeDataColumnValue(data, "IsFollowUpActionRequired", false));
			this.followUpActionReminderTimeInMinutes = Convert.ToInt32(DbToBusinessTypesConverter.NormalizeDataColumnValue(data, "FollowUpActionReminderTimeInMinutes", 0));
			this.expectedDuration = DbToBusinessTypesConverter.GetNullableInt(data, "ExpectedDuration");
			this.idTemplate = DbToBusinessTypesConverter.GetNullableInt(data, "id_Template");
			this.price = DbToBusinessTypesConverter.GetNullableInt(data, "Price");
			// The two flags keep their Null when the column is null, so "not set" stays distinct
			// from false.
			object value = DbToBusinessTypesConverter.NormalizeDataColumnValue(data, "IsSpecializationRequired", null);
			if (value != null) this.isSpecializationRequired = new NullableBoolean(Convert.ToBoolean(value));
			value = DbToBusinessTypesConverter.NormalizeDataColumnValue(data, "IsActivityResultRequired", null);
			if (value != null) this.isActivityResultRequired = new NullableBoolean(Convert.ToBoolean(value));
		}

		/// <summary>
		/// Trims the texts, then checks that a type has a name and a known kind.
		/// </summary>
		public bool NormalizeAndCheckIntegrity(out ArrayList integrityErrors)
		{
			integrityErrors = new ArrayList();
			// The description is normalised but has no limit. Only the name is checked.
			this.name = StringNormalizer.NormalizeEmptyString(this.name);
			this.description = StringNormalizer.NormalizeEmptyString(this.description);
			if (this.name == null)
				integrityErrors.Add("The 'Name' property must be filled.");
			else if (this.name.Length > 256)
				integrityErrors.Add("The 'Name' property may be at most 256 characters long.");
			// Aliases of Event and Task pass, and any other number fails. For example, (Kinds)2 is
			// reported.
			if (this.activityKind != Activity.Kinds.Event && this.activityKind != Activity.Kinds.Task)
				integrityErrors.Add("The unknown value of 'ActivityKind' property.");
			return integrityErrors.Count == 0;
		}

		/// <summary>
		/// Activity types are administered by the administrators.
		/// </summary>
		public bool CanUpDate()
		{
			return PortalSecurity.IsInRole(PortalSecurity.EnumRoles.Admins);
		}

		public bool CanDelete()
		{
			return CanUpDate();
		}

		/// <summary>
		/// Read-only: only a row read from the database carries a key.
		/// </summary>
		public int PrimaryKey { get { return primaryKey; } }
		public string IconPath { get { return iconPath; } set { iconPath = value; } }
		public string Name { get { return name; } set { name = value; } }
		public string Description { get { return description; } set { description = value; } }
		public Activity.Kinds ActivityKind { get { return activityKind; } set { activityKind = value; } }
		public bool CanModifyHistory { get { return canModifyHistory; } set { canModifyHistory = value; } }
		public PropertyBehaviour ShowStartDate { get { return showStartDate; } set { showStartDate = value; } }
		public PropertyBehaviour CustomerRelation { get { return customerRelation; } set { customerRelation = value; } }
		public PropertyBehaviour BusinessOpportunityRelation { get { return businessOpportunityRelation; } set { businessOpportunityRelation = value; } }
		public PropertyBehaviour ContactsRelation { get { return contactsRelation; } set { contactsRelation = value; } }
		public bool IsActive { get { return isActive; } set { isActive = value; } }
		public bool IsStandard { get { return isStandard; } set { isStandard = value; } }
		public FollowUpTypes FollowUpType { get { return followUpType; } set { followUpType = value; } }
		public string FollowUpText { get { return followUpText; } set { followUpText = value; } }
		public int IdFollowUpActivity { get { return idFollowUpActivity; } set { idFollowUpActivity = value; } }
		public int FollowUpActionReminderTimeInMinutes { get { return followUpActionReminderTimeInMinutes; } set { followUpActionReminderTimeInMinutes = value; } }
		public bool IsFollowUpActionRequired { get { return isFollowUpActionRequired; } set { isFollowUpActionRequired = value; } }
		public NullableInt ExpectedDuration { get { return expectedDuration; } set { expectedDuration = (object)value == null ? NullableInt.Null : value; } }
		public NullableInt IdTemplate { get { return idTemplate; } set { idTemplate = (object)value == null ? NullableInt.Null : value; } }
		public NullableInt Price { get { return price; } set { price = (object)value == null ? NullableInt.Null : value; } }
		public NullableBoolean IsSpecializationRequired { get { return isSpecializationRequired; } set { isSpecializationRequired = (object)value == null ? NullableBoolean.Null : value; } }
		public NullableBoolean IsActivityResultRequired { get { return isActivityResultRequired; } set { isActivityResultRequired = (object)value == null ? NullableBoolean.Null : value; } }
	}
}
