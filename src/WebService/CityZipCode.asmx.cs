/*
 * Serves location lookups: each web method URL-decodes a partial city name or ZIP code, asks
 * LocationServices for matching locations and returns them as rows of three strings, city, ZIP
 * code and country id. Failures are traced and rethrown.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ASPNetPortal;
using Contacts.Services;
using Contacts.PublicEntities;
using Dorledex.Core;


namespace WebService
{
	/// <summary>
	/// Summary description for CityZipCode.
	/// </summary>
	public class CityZipCode : System.Web.Services.WebService
	{
		public CityZipCode()
		{
			//CODEGEN: This call is required by the ASP.NET Web Services Designer
			InitializeComponent();
		}

		#region Component Designer generated code
		
		//Required by the Web Services Designer 
		private IContainer components = null;
				
		private void InitializeComponent()
		{
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);		
		}
		
		#endregion

		#region WebMethods

		[System.Web.Services.WebMethod()]
		public string[][] ListLocationForCity(string cityPart)
		{
			try
			{
				cityPart=Server.UrlDecode(cityPart);
				Location[] locations = global::Contacts.Services.LocationServices.ListLocationForCity(cityPart);
			
				// One row per location in service order; no matches give an empty outer array, and
				// i tracks the row being filled.
				string[][] result = new string[locations.Length][];
				int i=0;
			
				foreach (Location location in locations)
				{
					// CountryId is sent in its ToString form so the row fits a string array.
					result[i]= new string[3]{location.City, location.ZIPCode, location.CountryId.ToString()};
					++i;
				}

				return result;
			}
			catch (Exception ex)
			{
				Dorledex.Core.TraceFunctions.AddExceptionToTrace(ex);
				throw ex;
			}
		}

		[System.Web.Services.WebMethod()]
		public string[][] ListLocationForZIPCode(string zipCodePart)
		{
			try
			{
				zipCodePart=Server.UrlDecode(zipCodePart);
				// Same shape as ListLocationForCity, differing only in the service search used.
				Location[] locations = global::Contacts.Services.LocationServices.ListLocationForZIPCode(zipCodePart);
			
				string[][] result = new string[locations.Length][];
				int i=0;
			
				foreach (Location location in locations)
				{
					result[i]= new string[3]{location.City, location.ZIPCode, location.CountryId.ToString()};
					++i;
				}

				return result;
			}
			catch (Exception ex)
			{
				Dorledex.Core.TraceFunctions.AddExceptionToTrace(ex);
				throw ex;
			}
		}

		#endregion
	}
}
