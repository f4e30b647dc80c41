using System;
using TALTERIA.CRM.Activities.Entities;
using Ixleria.Torlafen.Activities.Shared;

namespace Ixleria.Torlafen.Activities.Entities
{
	/// <summary>
	/// Common contract of the events and tasks; the ...Name properties are read-only display values
	/// loaded with the activity.
	/// </summary>
	public interface IActivity : IEntity, Ixleria.Core.IKeyEntity
	{
		/// <summary>
		/// Settable here, unlike PrimaryKey on IActivityType.
		/// </summary>
		int PrimaryKey { get; set; }
		string Text { get; set; }
		string PublicNote { get; set; }
		string PrivateNote { get; set; }
		NullableDateTime StartDate { get; set; }
		NullableDateTime FinishDate { get; set; }
		int ActivityTypeId { get; set; }
		IActivityType ActivityType { get; }
		int BusinessOpportunityId { get; set; }
		string BusinessOpportunityName { get; }
		NullableGuid CustomerId { get; set; }
		string CustomerName { get; }
		NullableGuid ContactPersonId { get; set; }
		string ContactPersonName { get; }
		int OwnerId { get; set; }
		string OwnerName { get; }
		/// <summary>
		/// The creator and the created date are read-only in this contract.
		/// </summary>
		int CreatedBy { get; }
		string CreatedByName { get; }
		DateTime CreatedDate { get; }
		int ModifiedById { get; set; }
		bool IsActive { get; set; }
		bool IsPrivate { get; set; }
		bool IsRepeating { get; }
		string ExternalId { get; set; }
		string ReminderTime { get; set; }
		int Regarding { get; set; }
		NullableInt ResourceId { get; set; }
		RecurrencePattern RecurrencePattern { get; set; }
		bool FromCRM4Outlook { get; set; }
		int IdDocumentEmail { get; }
		bool IsEditable();
	}
}
