using TALTERIA.CRM.Core.Exceptions.Activities;
using TALTERIA.CRM.Core.Exceptions.Activities.BusinessGoals;

using Ixleria.Torlafen.Activities.Entities;


namespace Ixleria.Torlafen.Activities.Services
{
	/// <summary>
	/// Provides services for the Business Goal entities.
	/// </summary>
	public class BusinessGoalServices
	{
		/// <summary>
		/// Contains the name of the class.
		/// </summary>
		private const string className = "Ixleria.Torlafen.Activities.Services.BusinessGoalServices";


		/// <summary>
		/// Gets all the available Business Goals.
		/// </summary>
		/// <returns>An array with all the available Business Goals.</returns>
		public static IBusinessGoal[] ListAllBusinessGoals()
		{
			try
			{
				System.Diagnostics.Trace.Write("Processing the ListAllBusinessGoals() service.", className);
				// A SystemException is reported as UnableToListBusinessGoalsException; other
				// exceptions pass through unwrapped.
				return BusinessGoals.ListAllItems();
			}
			catch (System.SystemException e)
			{
				throw new UnableToListBusinessGoalsException(e);
			}
		}
	}
}
