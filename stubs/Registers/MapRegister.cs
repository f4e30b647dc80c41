// Stand-in for the vendor's map register plugin (in Registers.dll): the map register of every
// country. The map page address comes from the portal's appSetting MapRegisterUrl, whose {0} takes
// the address (street, city, country), URL-encoded.
using System.Configuration;
using System.Web;
using Talteria.CRM.Registers.Interfaces;

namespace Registers
{
	[Version(1, "Map", true)]
	public class MapRegister : IMapRegister
	{
		public string GetMapUrl(string street, string city, string countryName, string countryISO3)
		{
			string address = string.Empty;
			foreach (string part in new string[] { street, city, countryName })
				if (part != null && part.Length > 0)
					address += (address.Length > 0 ? ", " : string.Empty) + part;
			return string.Format(ConfigurationSettings.AppSettings["MapRegisterUrl"], HttpUtility.UrlEncode(address));
		}
	}
}
