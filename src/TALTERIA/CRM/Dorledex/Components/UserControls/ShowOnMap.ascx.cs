/*
 * Builds a map link for an address. On pre-render it strips trailing digits from the city and box
 * suffixes from the street. It then serializes the cleaned address, country name and ISO code to
 * XML and URL-encodes it into a map register page's query string. Setting CountryId looks up the
 * country that CountryISOCODE reads.
 */
#region

using System;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using System.Text.RegularExpressions;
using System.Web;

using ASPNetPortal;
using Ixleria.Torlafen.Contacts.Services;
using Talteria.CRM.Dorledex.Registers;

using Contacts.PublicEntities;

#endregion

namespace TALTERIA.CRM.Dorledex.Components.UserControls
{
	public class ShowOnMap : System.Web.UI.UserControl
	{
		private string m_Street;
		private string m_City;
		private string m_CountryName;
		private Guid m_CountryId;
		private Country m_Country;
		protected System.Web.UI.WebControls.HyperLink hlMap;

		public string Street
		{
			get { return m_Street; }
			set { m_Street = value; }
		}

		public string City
		{
			get { return m_City; }
			set { m_City = value; }
		}

		public string CountryName
		{
			get { return m_CountryName; }
			set { m_CountryName = value; }
		}

		public Guid CountryId
		{
			get { return m_CountryId; }
			set
			{
				m_CountryId = value;
				// The lookup runs on every set. If it returns null, CountryISOCODE is empty.
				m_Country = CountryServices.GetCountryById( CountryId );
			}
		}

		public string CountryISOCODE
		{
			get
			{
				if ( m_Country != null )
					return m_Country.ISOCODE3;
				else return string.Empty;
			}
		}

		public bool IsActive
		{
			// Checks the raw values, not the stripped ones, so a city made only of digits still
			// counts as active.
			get { return ( !String.IsNullOrEmpty( Street ) || ( !String.IsNullOrEmpty( City ) ) ); }
		}

		protected override void OnPreRender( EventArgs e )
		{
			string street = Street;
			string city = City;

			if ( city != null )
			{
				// Drops everything from the first digit on, so "Springfield 12345" becomes
				// "Springfield".
				city = Regex.Replace( City, @"[\d].*", string.Empty );
				city = city.Trim();
			}

			if ( street != null )
			{
				// Cuts from a box marker, with any commas and spaces before it, ignoring case. For
				// example, "Main St 5, P.O. Box 9" becomes "Main St 5".
				street = Regex.Replace(
					Street,
					@"((,*\s*p.\s*o.\s*box)|(,*\s*box)).*",
					string.Empty,
					RegexOptions.IgnoreCase );
				street = street.Trim();
			}

			MapRegisterQuery mrq = new MapRegisterQuery( street, city, CountryName, CountryISOCODE );
			XmlSerializer ser = new XmlSerializer( typeof( MapRegisterQuery ) );
			StringBuilder sb = new StringBuilder( 1000 );
			XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
			// An empty prefix mapped to an empty namespace keeps the serializer from adding the
			// default xsi and xsd declarations.
			ns.Add( string.Empty, string.Empty );
			using ( StringWriter writer = new StringWriter( sb ) )
			{
				ser.Serialize( writer, mrq, ns );
				writer.Close();
			}
			hlMap.NavigateUrl = string.Format( "{0}/Registers/MapRegisterService.aspx?Value={1}",
				global::Dorledex.Functions.GetCurrentFullURL, HttpUtility.UrlEncodeUnicode( sb.ToString() ) );
			hlMap.ToolTip = _.__["COMPONENTS_ShowOnMap"];
			// With neither street nor city, the link uses the alternate image and is disabled.
			hlMap.ImageUrl = global::Dorledex.Functions.GetCurrentImagesFolder + "/" + ( ( IsActive ) ? "map.gif" : "map_no.gif" );
			hlMap.Enabled = IsActive;
		}

		private void Page_Load( object sender, System.EventArgs e )
		{
		}

		protected override void OnInit( EventArgs e )
		{
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			InitializeComponent();
			base.OnInit( e );
		}

		/// <summary>
		///		Designer support - please do not modify while using the code editor!
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler( this.Page_Load );
		}
	}
}
