/*
 * Repetition settings for an activity: recurrence type, first occurrence and an optional last
 * occurrence.
 */
using System;

namespace Ixleria.Torlafen.Activities.Entities
{
	public interface IRepeatable
	{
		RepeatableActivity.Types RepetitionType { get; set; }
		Ixleria.Torlafen.Activities.Shared.NullableDateTime LastOccurrence { get; set; }
		System.DateTime FirstOccurrence { get; set; }
	}
}
