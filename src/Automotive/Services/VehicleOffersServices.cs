/*
 * Passes the opportunity and product ids unchanged to the offers data layer and returns its
 * results, adding no logic of its own.
 */
using System.Data;

namespace Automotive.Services
{
	public class VehicleOffersServices
	{
		public static DataTable GetVehicleOffers(int idBusinessOpportunity)
		{
			return Automotive.DataLayer.VehicleOffersDataLayer.GetVehicleOffers(idBusinessOpportunity);
		}

		public static int GetIdDevelopmentLine(int idProduct)
		{
			return Automotive.DataLayer.VehicleOffersDataLayer.GetIdDevelopmentLine(idProduct);
		}
	}
}
