/*
 * Declares the contract for a business opportunity: customer and contact, goal, phase, product,
 * area and source, expected receipts and costs, dates, success probability, quality, audit fields
 * and cancellation reasons. Linked records appear twice, as a settable int id and a read-only
 * object, so callers change a link through its id. Getter-only members such as BackPay, Store and
 * the names can't be set through this interface.
 */
using System;

namespace Ixleria.Torlafen.Activities.Entities
{
	public interface IBusinessOpportunity : IEntity, Ixleria.Core.IKeyEntity
	{
		int PrimaryKey { get; }
		/// <summary>
		/// A whole-number percentage, kept apart from the read-only decimal BackPay amount.
		/// </summary>
		int BackPayInPercent { get; set; }
		decimal BackPay { get; }
		decimal Store { get; }

		System.Guid ExternalId { get; }

		string Name { get; set; }
		string Description { get; set; }
		System.Guid CustomerId { get; set; }
		string CustomerName { get; }
		int    CustomerType { get; }
		Ixleria.Torlafen.Activities.Shared.NullableGuid ContactPersonId { get; set; }
		string ContactPersonName { get; }
		
		int GoalId { get; set; }
        IBusinessGoal Goal { get; }
		int PhaseId { get; set; }
        IBusinessOpportunityPhase Phase { get; }

		decimal ExpectedReceipts { get; set; }
		decimal ExpectedCosts { get; set; }

		System.DateTime ExpectedContractDate { get; set; }
		System.DateTime ExpectedStoreDateInStatistic { get; }
		System.DateTime ExpectedBackPayDateInStatistic { get; }
		Ixleria.Torlafen.Activities.Shared.NullableDateTime ExpectedLaunchDate { get; set; }

		/// <summary>
		/// A byte, so it holds 0 to 255 unless an implementation narrows it.
		/// </summary>
		byte SuccessProbability { get; set; }

		int Quality { get; set; }
		string QualityName { get; }

		System.DateTime CreatedDate { get; }
		int CreatorId { get; }
		string	CreatorName { get; }
		Ixleria.Torlafen.Activities.Shared.NullableDateTime LastModificationDate { get; }
		int ModifiedById { get; set; }
		string ModifiedByName { get; }

		int AccountManagerId { get; set; }
		string AccountManagerName { get; }

		int ProductId { get; set; }
        IProduct Product { get; }
		int AreaId { get; set; }
		IBusinessArea Area { get; }
		int SourceId { get; set; }
		IBusinessSource Source { get; }

		int		CancelationReasonId { get; set; }
		string  CancelationMainReasonText { get; set; }
		string  CancelationReasonText { get; set; }

		Ixleria.Torlafen.Activities.Shared.NullableDateTime LastBOActivityDate { get; }
	}
}
