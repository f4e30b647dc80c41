/*
 * Adds task data to an activity: completion percentage, optional planned finish, start and
 * completion dates, priority, slot id, and a hashtable of data for generated documents.
 */
using System.Collections;

namespace Ixleria.Torlafen.Activities.Entities
{
	public interface ITask : IActivity, IEntity, Ixleria.Core.IKeyEntity
	{
		Hashtable DataForGeneratedDocument { get; }
		byte PercentCompleted { get; set; }
		Ixleria.Torlafen.Activities.Shared.NullableDateTime PlanedFinishDate { get; set; }
		Ixleria.Torlafen.Activities.Shared.NullableDateTime TaskStartDate { get; set; }
		Ixleria.Torlafen.Activities.Shared.NullableDateTime CompletedDate { get; set; }
		Task.Priorities Priority { get; set; }
		int SlotId { get; set; }
	}
}
