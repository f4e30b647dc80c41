using Talteria.CRM.Core.Entities;

namespace Ixleria.Torlafen.Activities.Services
{
	public partial class BusinessOpportunityServices
	{
		/// <summary>
		/// Whether persons (not only firms) have business opportunities: the installation's
		/// feature BusinessOpportunities is on.
		/// </summary>
		public static bool IsBusinessOpportunityForPersonsAllowed()
		{
			return FeatureCollection.Instance[FeatureType.BusinessOpportunities].IsEnabled;
		}
	}
}
