/*
 * Returns a contact's vehicles by calling straight through to the vehicle data layer.
 */
using System;
using System.Data;

namespace Automotive.Services
{
	public class VehicleServices
	{
		public static DataTable GetVehiclesForCustomer(Guid idContact)
		{
			return Automotive.DataLayer.VehicleDataLayer.GetVehiclesForCustomer(idContact);
		}
	}
}
