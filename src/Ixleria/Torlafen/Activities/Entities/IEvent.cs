/*
 * Adds event data to an activity: workflow and campaign ids, a whole-day flag, display type,
 * location, and optional delivery bill, specialization and result ids. Two methods answer per-date
 * questions: whether the event is whole-day on a given date, and its start and end times for that
 * date.
 */
using System;
using System.Collections;

namespace Ixleria.Torlafen.Activities.Entities
{
	public interface IEvent : IActivity, IEntity, Ixleria.Core.IKeyEntity
	{
		int IdWFProc { get; set; }
		Hashtable DataForGeneratedDocument { get; }
		int IdCampaign { get; set; }
		bool IsWholeDayEvent { get; set; }
		Event.EventDisplayTypes DisplayType { get; set; }
		string Location { get; set; }

		Ixleria.Torlafen.Activities.Shared.NullableInt Id_DeliveryBill { get; set; }
		Ixleria.Torlafen.Activities.Shared.NullableInt IdSpecialization { get; set; }
		Ixleria.Torlafen.Activities.Shared.NullableInt IdEventResult { get; set; }

		bool IsWholeDayEventInDate(DateTime checkedDate);
		void GetEventTimesForDate(DateTime date, out DateTime startTime, out DateTime endTime);
	}
}
