using System;
using System.Configuration;
using System.Data;
using System.Web.UI.WebControls;
using Contacts.PublicEntities;
using Ixleria.Torlafen.Contacts.DataLayer;
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.Services
{
	/// <summary>
	/// Countries of the addresses.
	/// </summary>
	public class CountryServices
	{
		/// <summary>
		/// The countries (id_Country, Name, IsActive, id, ISOCODE3); NullableBool.Null for all.
		/// </summary>
		public static DataTable GetCountries(NullableBool isActive)
		{
			return CountryDataServices.GetCountries(isActive);
		}

		public static Country GetCountryById(Guid countryId)
		{
			DataRow row = CountryDataServices.GetCountryById(countryId);
			return row == null ? null : new Country(row);
		}

		public static Country GetCountryByISOCODE(string isocode3)
		{
			DataRow row = CountryDataServices.GetCountryByISOCODE(isocode3);
			return row == null ? null : new Country(row);
		}

		/// <summary>
		/// The country named in the DefaultCountry setting (its ISO code).
		/// </summary>
		public static Country GetDefaultCountry()
		{
			return GetCountryByISOCODE(ConfigurationSettings.AppSettings["DefaultCountry"]);
		}

		public static NullableGuid GetCountryIdByName(string name)
		{
			return CountryDataServices.GetCountryIdByName(name);
		}

		public static void SaveCountry(Country country)
		{
			CountryDataServices.SaveCountry(country);
		}

		public static bool DeleteCountry(Guid idCountry)
		{
			return CountryDataServices.DeleteCountry(idCountry);
		}

		public static bool ExistsCountryISOCODE(string isocode3)
		{
			return CountryDataServices.ExistsCountryCode(isocode3);
		}

		/// <summary>
		/// Selects the default country in a list of countries (values id_Country), if the list holds it.
		/// </summary>
		public static void ChooseCR(DropDownList countries)
		{
			Country country = GetDefaultCountry();
			if (country == null)
				return;
			ListItem item = countries.Items.FindByValue(country.CountryId.ToString());
			if (item != null)
			{
				countries.ClearSelection();
				item.Selected = true;
			}
		}
	}
}
