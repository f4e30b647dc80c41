using Ixleria.Torlafen.Contacts.DataLayer;

namespace Ixleria.Torlafen.Contacts.Services
{
	/// <summary>
	/// Sales territories.
	/// </summary>
	public class TerritoryServices
	{
		/// <summary>
		/// Id of the territory of that name, -1 for none.
		/// </summary>
		public static int GetTerritoryIdByName(string name)
		{
			return TerritoryDataServices.GetTerritoryIdByName(name);
		}
	}
}
