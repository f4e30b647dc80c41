using Ixleria.Torlafen.Activities.DataLayer;
using Ixleria.Torlafen.Activities.Entities;

namespace Ixleria.Torlafen.Activities.Services
{
	/// <summary>
	/// Services of the sources of business opportunities.
	/// </summary>
	public class BusinessSourceServices
	{
		/// <summary>
		/// Stores a new source; returns its id (the cached list is not reloaded).
		/// </summary>
		public static int CreateSource(string name)
		{
			return BusinessSourceDataServices.CreateSource(name);
		}

		public static IBusinessSource[] ListAllBusinessSources()
		{
			return BusinessSources.ListAllItems();
		}

		public static IBusinessSource[] ListAllActiveBusinessSources()
		{
			return BusinessSources.ListAllActiveItems();
		}
	}

	/// <summary>
	/// Services of the products offered on business opportunities.
	/// </summary>
	public class ProductServices
	{
		public static IProduct[] ListActiveProducts()
		{
			return Products.ListAllActiveItems();
		}
	}
}
