/*
 * Holds one location as freely settable properties: city, ZIP code, country name and id, district
 * name and id, and an integer primary key. It also turns a DataTable into an array of such
 * objects.
 */
using System.Data;
using Ixleria.Torlafen.Contacts.Support;

/**
* Region
*/
namespace Contacts.PublicEntities {
	public partial class Location {
		protected string city = null;
		protected string zipCode = null;
		protected string country = null;
		protected NullableGuid countryId;
		protected string district;
		protected int districtId;
		protected int	primaryKey = 0;//PK

		public Location()
		{
		}

		/// <summary>
		/// Allocates one slot per row and fills them in row order through the DataRow constructor,
		/// so a table with no rows gives an empty array.
		/// </summary>
		public static Location[] DataToInstances(DataTable data)
		{
			Location[] instances = new Location[data.Rows.Count];
			
			int i=0;
			foreach (System.Data.DataRow row in data.Rows)
				instances[i++] = new Location(row);
		
			return instances;
		}

		public string City
		{
			get{return city;}
			set{city = value;}
		}
		public string ZIPCode
		{
			get{return zipCode;}
			set{zipCode = value;}
		}
		public int PrimaryKey
		{
			get{return primaryKey;}
			set{primaryKey = value;}
		}
		public NullableGuid CountryId
		{
			get{return countryId;}
			set{countryId = value;}
		}
		public string Country
		{
			get{return country;}
			set{country = value;}
		}

		public string District
		{
			get{return district;}
			set{district = value;}
		}

		public int DistrictId
		{
			get{return districtId;}
			set{districtId = value;}
		}
	

	}//end class Location
}//end namespace
