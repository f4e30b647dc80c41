using System.Data;
using Ixleria.Torlafen.Contacts.Support;

namespace Contacts.PublicEntities {
	public partial class Location {
		/// <summary>
		/// A town from a row of the location procedures (City, ZIPCode, CountryId).
		/// </summary>
		public Location(DataRow row)
		{
			city = row["City"].ToString();
			zipCode = row["ZIPCode"].ToString();
			countryId = row["CountryId"] is System.DBNull ? NullableGuid.Null : new NullableGuid((System.Guid)row["CountryId"]);
		}
	}
}
