using TALTERIA.CRM.Core.Exceptions.Activities;
using TALTERIA.CRM.Core.Exceptions.Activities.BusinessGoals;

using Ixleria.Torlafen.Activities.Entities;


namespace Ixleria.Torlafen.Activities.Services
{
	/// <summary>
	/// Provides services for the Business Area entities.
	/// </summary>
	public class BusinessAreaServices
	{
		/// <summary>
		/// Contains the name of the class.
		/// </summary>
		private const string className = "Ixleria.Torlafen.Activities.Services.BusinessAreaServices";

		/// <summary>
		/// Gets all the available Business Areas.
		/// </summary>
		/// <returns>An array with all the available Business Areas.</returns>
		public static IBusinessArea[] ListAllBusinessAreas()
		{
			try
			{
				System.Diagnostics.Trace.Write("Processing the ListAllBusinessAreas() service.", className);
				// A SystemException from the cached list is reported as
				// UnableToListBusinessAreasException; other exceptions pass through.
				return BusinessAreas.ListAllItems();
			}
			catch (System.SystemException e)
			{
				throw new UnableToListBusinessAreasException(e);
			}
		}


		/// <summary>
		/// Gets all the active Business Areas.
		/// </summary>
		/// <returns>An array with all the active Business Areas.</returns>
		public static IBusinessArea[] ListAllActiveBusinessAreas()
		{
			try
			{
				System.Diagnostics.Trace.Write("Processing the ListAllActiveBusinessAreas() service.", className);
				// Uses the cache's active-only listing, so inactive areas are left out.
				return BusinessAreas.ListAllActiveItems();
			}
			catch (System.SystemException e)
			{
				throw new UnableToListBusinessAreasException(e);
			}
		}
	}
}
