using Ixleria.Torlafen.Activities.Shared;

namespace Ixleria.Torlafen.Activities.Entities
{
	/// <summary>
	/// A type of activity: its kind, which links it allows and its follow-up.
	/// </summary>
	public interface IActivityType : IEntity
	{
		/// <summary>
		/// Read-only here, unlike PrimaryKey on IActivity.
		/// </summary>
		int PrimaryKey { get; }
		string IconPath { get; set; }
		string Name { get; set; }
		string Description { get; set; }
		Activity.Kinds ActivityKind { get; set; }
		bool CanModifyHistory { get; set; }
		ActivityType.PropertyBehaviour ShowStartDate { get; set; }
		ActivityType.PropertyBehaviour CustomerRelation { get; set; }
		ActivityType.PropertyBehaviour BusinessOpportunityRelation { get; set; }
		ActivityType.PropertyBehaviour ContactsRelation { get; set; }
		bool IsActive { get; set; }
		bool IsStandard { get; set; }
		ActivityType.FollowUpTypes FollowUpType { get; set; }
		string FollowUpText { get; set; }
		int IdFollowUpActivity { get; set; }
		int FollowUpActionReminderTimeInMinutes { get; set; }
		bool IsFollowUpActionRequired { get; set; }
		/// <summary>
		/// These values use nullable wrappers, so each can stay unset, unlike the plain values
		/// above.
		/// </summary>
		NullableInt ExpectedDuration { get; set; }
		NullableInt IdTemplate { get; set; }
		NullableInt Price { get; set; }
		NullableBoolean IsSpecializationRequired { get; set; }
		NullableBoolean IsActivityResultRequired { get; set; }
	}
}
