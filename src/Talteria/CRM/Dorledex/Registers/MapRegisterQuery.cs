namespace Talteria.CRM.Dorledex.Registers
{
	/// <summary>
	/// An address to show on a map (sent as XML in the Value of the map register page's URL).
	/// </summary>
	public class MapRegisterQuery
	{
		public string Street;
		public string City;
		public string CountryName;
		public string CountryISO3;

		public MapRegisterQuery()
		{
		}

		public MapRegisterQuery(string street, string city, string countryName, string countryISO3)
		{
			Street = street;
			City = city;
			CountryName = countryName;
			CountryISO3 = countryISO3;
		}
	}
}
