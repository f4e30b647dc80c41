/*
 * Reads of business opportunity phases go through the BusinessOpportunityPhases collection, while
 * saves and deletes go to BusinessOpportunityPhaseDataServices and are followed by a ReLoad of
 * that collection. Keeping that order lets later list and lookup calls see the change. The order,
 * lost and successful queries bypass the collection and ask the data layer directly.
 */
using ASPNetPortal;
using TALTERIA.CRM.Core.Exceptions.Activities;
using Ixleria.Torlafen.Activities.Entities;
using Ixleria.Torlafen.Activities.DataLayer;

namespace Ixleria.Torlafen.Activities.Services
{
	/// <summary>
	/// Provides services for the Business Opportunity phase entities.
	/// </summary>
	public class BusinessOpportunityPhaseServices
	{
		/// <summary>
		/// Contains the name of the class.
		/// </summary>
		private const string className = "Ixleria.Torlafen.Activities.Services.BusinessOpportunityPhaseServices";


		/// <summary>
		/// Gets all the available Business Opportunity phases.
		/// </summary>
		/// <returns>An array with all the available Business Opportunity phases.</returns>
		public static IBusinessOpportunityPhase[] ListAllBusinessOpportunityPhases()
		{
			try
			{
				System.Diagnostics.Trace.Write("Processing the ListAllBusinessOpportunityPhases() service.", className);
				return BusinessOpportunityPhases.ListAllItems();
			}
			catch (System.SystemException e)
			{
				// Only SystemException-derived failures are wrapped here; any other exception type
				// passes out unchanged.
				throw new UnableToListBusinessOpportunityPhasesException(e);
			}
		}


		public static IBusinessOpportunityPhase GetBusinessOpportunityPhaseById(int businessOpportunityPhaseId)
		{
			// Served from the BusinessOpportunityPhases collection, so the result matches the
			// state as of its last ReLoad.
			return BusinessOpportunityPhases.GetItemByPrimaryKey(businessOpportunityPhaseId);
		}


		public static void SaveBusinessOpportunityPhase(int idBusinessOpportunityPhase, string name,
			short phaseOrder, short averageDuration, BusinessOpportunityPhase.States state,
			double quotaFactor, byte successProbability, short maximumDuration, bool isActive,
			string highlightColor)
		{
			BusinessOpportunityPhaseDataServices.SaveBusinessOpportunityPhase(idBusinessOpportunityPhase,
				name, phaseOrder, averageDuration, state, quotaFactor, successProbability, maximumDuration,
				isActive, highlightColor);
			// Without this ReLoad, ListAllBusinessOpportunityPhases and
			// GetBusinessOpportunityPhaseById would keep returning the data from before the save.
			BusinessOpportunityPhases.ReLoad();
		}


		public static void DeleteBusinessOpportunityPhase(int idBusinessOpportunityPhase)
		{
			BusinessOpportunityPhaseDataServices.DeleteBusinessOpportunityPhase(idBusinessOpportunityPhase);
			// ReLoad is needed so the deleted phase stops appearing in collection reads.
			BusinessOpportunityPhases.ReLoad();
		}


		public static int GetMaxBusinessOpportunityPhaseOrder()
		{
			return BusinessOpportunityPhaseDataServices.GetMaxBusinessOpportunityPhaseOrder();
		}


		public static int GetLostBusinessOpportunityPhase()
		{
			return BusinessOpportunityPhaseDataServices.GetLostBusinessOpportunityPhase();
		}


		public static int GetSuccessfulBusinessOpportunityPhase()
		{
			return BusinessOpportunityPhaseDataServices.GetSuccessfulBusinessOpportunityPhase();
		}


		public static bool IsBusinessOpportunityCancelationReasonVisible()
		{
			// The value comes from the "BO_IsCancelationReasonVisible" application setting.
			return Functions.GetBooleanFromAppSettings("BO_IsCancelationReasonVisible");
		}
	}
}
