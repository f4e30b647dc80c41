/*
 * Describes one stage of a business opportunity: order, average and maximum duration, state, quota
 * factor, default success probability, highlight color and active flag, with read-only DaysToEnd,
 * TotalQuotaFactor and EndDateFromNow.
 */
using System;

namespace Ixleria.Torlafen.Activities.Entities
{
	public interface IBusinessOpportunityPhase : IEntity
	{
		int PrimaryKey { get; set; }
		string Name { get; set; }
		short AverageDuration { get; set; }
		BusinessOpportunityPhase.States State { get; set; }
		double QuotaFactor { get; set; }
		byte SuccessProbability { get; set; }
		short MaximumDuration { get; set; }
		string HighlightColor { get; set; }
		int DaysToEnd { get; }
		double TotalQuotaFactor { get; }
		System.DateTime EndDateFromNow { get; }
		short PhaseOrder { get; set; }
		bool IsActive { get; set; }
	}
}
