using Contacts.DataLayer;
using Contacts.PublicEntities;

namespace Contacts.Services
{
	/// <summary>
	/// Towns with their ZIP codes over LocationDB: the towns whose name or ZIP code starts with the text typed.
	/// </summary>
	public class LocationServices
	{
		public static Location[] ListLocationForCity(string cityPart)
		{
			return Location.DataToInstances(LocationDB.ListLocationForCity(cityPart));
		}

		public static Location[] ListLocationForZIPCode(string zipCodePart)
		{
			return Location.DataToInstances(LocationDB.ListLocationForZIPCode(zipCodePart));
		}
	}
}
