using System.Data;
using Ixleria.Torlafen.Contacts.DataLayer;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	/// <summary>
	/// The sales territories, read once from the database.
	/// </summary>
	public class Territories
	{
		private static DataTable territories;

		public static bool ItemWithPrimaryKeyExists(int id)
		{
			// -1 is answered without loading the table.
			if (id == -1) return false;
			lock (typeof(Territories))
			{
				// Loaded on first use, and again after Clear.
				if (territories == null)
					territories = TerritoryDataServices.GetAllTerritories();
			}
			foreach (DataRow row in territories.Rows)
				if (System.Convert.ToInt32(row["id_Territory"]) == id)
					return true;
			return false;
		}

		public static void Clear()
		{
			lock (typeof(Territories))
			{
				territories = null;
			}
		}
	}
}
