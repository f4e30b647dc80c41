/*
 * Shows a single brick on a map built by the MapService web service. Page_Load parses IdBrick and
 * reads the brick's name and central coordinates from view_PHARMA_District. It then creates a
 * rendering context, adds the brick polygon as a fixed red region and twenty generated value
 * points around its centre, and renders an HTML fragment centred there. The returned scripts and
 * markup are registered on the page, with a startup script hooking loadMap to window load. The id
 * and coordinate fields carry the database results into the rendering steps.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ASPNetPortal;
using TALTERIA.CRM.Dorledex.MapService;

namespace TALTERIA.CRM.Dorledex.DesktopModules.Campaigns.Reports.Pharma
{
	public class RegionSalesDetail : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Label		lblBrickName;
		protected System.Web.UI.WebControls.Label		lblBrickText;
		protected System.Web.UI.WebControls.Literal mapDiv;
		protected System.Web.UI.HtmlControls.HtmlGenericControl mapDivBorder;

		// ===============================================================================

		int m_BrickId;
		/// <summary>
		/// Stays null when no row matches, and the label then shows empty text.
		/// </summary>
		string m_Name = null;
		/// <summary>
		/// Both coordinates stay 0 when no row matches, so the map centre and generated points then
		/// sit around 0,0.
		/// </summary>
		decimal	m_Latitude;
		decimal	m_Longitude;

		// ===============================================================================

		private void Page_Load(object sender, System.EventArgs e)
		{
			// -----------------------------------------------------
			// Get Params
			// -----------------------------------------------------

			try 
			{
				// A missing, non-numeric or out-of-range IdBrick throws here; the catch sets -1
				// and returns before any database or map work, leaving labels and map untouched.
				m_BrickId = int.Parse(Request.QueryString["IdBrick"]);
			} 
			catch (Exception)
			{
				m_BrickId = -1;
				return;
			}

			// -----------------------------------------------------
			// Nacteni z DB
			// -----------------------------------------------------

			SqlCommand cmd;
			
			using (SqlConnection conn = new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]))
			{
				conn.Open();
				cmd	= new SqlCommand(
					"SELECT \r\n" +
					"  [Name],\r\n" +
					"  CentralLatitude,\r\n" +
					"  CentralLongitude\r\n" +
					"FROM view_PHARMA_District\r\n" +
					"WHERE id_Brick = @id_Brick",
					conn);

				// The query-string value reaches SQL only as a typed int parameter.
				cmd.Parameters.Add("@id_Brick", SqlDbType.Int).Value = m_BrickId;

				using (SqlDataReader reader	= cmd.ExecuteReader())
				{
					// Only the first row is read; with no row, name and coordinates keep their
					// defaults.
					if (reader.Read())
					{
						this.m_Name	= reader.GetString(reader.GetOrdinal("Name"));
						this.m_Latitude	= reader.GetDecimal(reader.GetOrdinal("CentralLatitude"));
						this.m_Longitude = reader.GetDecimal(reader.GetOrdinal("CentralLongitude"));
					}
					reader.Close();
				}

				conn.Close();
			}

			// -----------------------------------------------------
			// Labely
			// -----------------------------------------------------

			lblBrickName.Text = _.__["REPORTS_RegionSales_BrickName"];
			lblBrickText.Text = m_Name;

			// ----------------------------------------------------------
			// Vykresleni
			// ----------------------------------------------------------

			MapService.Service obj = new MapService.Service();
			obj.Url =	ConfigurationSettings.AppSettings["MapReportServiceUrl"];

			// The returned Guid ties the later AddFixColorRegionIds, AddValueIndicators and
			// RenderHtmlFragment calls to one context; each passes it back.
			Guid id	= obj.CreateRenderingContext();

			GeoColorRegion fixColor	= new GeoColorRegion();
			// Fill is red at alpha 128, about half opaque, and stroke is solid red; colors travel
			// as ARGB ints.
			fixColor.SerializedFillColor = Color.FromArgb(128, Color.Red).ToArgb();
			fixColor.SerializedStrokeColor = Color.Red.ToArgb();

			GeoPolygonRefByID poly = new GeoPolygonRefByID();
			// The polygon is referenced only by the brick id; no geometry is sent from here.
			poly.ID = this.m_BrickId;
			fixColor.PolygonIDs = new GeoPolygonRefByID[] { poly };

			obj.AddFixColorRegionIds(
				id,
				MapService.PolygonBubbleType.None,
				MapService.PolygonDynamicBehavior.ShowBubbleOnClick,
				new	TALTERIA.CRM.Dorledex.MapService.GeoColorRegion[] { fixColor });

			// ----------------------------------------------------------

			System.Collections.ArrayList vp	= new System.Collections.ArrayList();

			// The fixed seed 7 makes the twenty points the same on every request for the same
			// centre.
			Random rnd = new Random(7);
			for (int i=0; i<20; i++)
			{
				GeoValuePoint pb = new GeoValuePoint();
				// NextDouble is in [0,1), so each offset is 0.125 - 0.25*r, in (-0.125, 0.125]; r
				// = 0.2 gives +0.075.
				pb.Latitude = this.m_Latitude	+ (decimal)(rnd.NextDouble()*(-0.25)) + (decimal)0.125;
				pb.Longitude = this.m_Longitude	+ (decimal)(rnd.NextDouble()*(-0.25)) + (decimal)0.125;
				// Next(20) returns 0 to 19, so Value1 lies in 30 to 49.
				pb.Value1 = rnd.Next(20)+30;
				pb.Description = string.Format("Pharmacy '{0}'", i+1);
				vp.Add(pb);
			}

			// ToArray with a type yields a GeoValuePoint[] rather than object[], which the service
			// call needs.
			GeoValuePoint[]	pts = (GeoValuePoint[])vp.ToArray(typeof(GeoValuePoint));

			obj.AddValueIndicators(
				id,
				MapService.TitleType.None,
				MapService.DynamicBehavior.ShowBubbleOnClick,
				null, // gradientColor;
				null, // graduatedColor;
				Color.Green.ToArgb(),   // serializedStrokeColor
				pts);

			// ----------------------------------------------------------

			string GoogleAPIKey = ConfigurationSettings.AppSettings["GoogleAPIKey"];

			MapService.HtmlOutputSettings settings = new HtmlOutputSettings();
			settings.MapWidth =	700;
			settings.MapHeight =	400;
			settings.CentralLatitude = m_Latitude;
			settings.CentralLongitude = m_Longitude;
			settings.Zoom = 10;
			settings.GoogleAPIKey = GoogleAPIKey;
			settings.LCID =	Thread.CurrentThread.CurrentCulture.LCID;
            settings.MapProxyUrl = MapProxy.Url;

			MapService.OutputHtmlFragment output = obj.RenderHtmlFragment(id, settings);

			// ----------------------------------------------------------

			Page.RegisterStartupScript(this.GetType().ToString()+"header", output.HeaderScripts );

			mapDiv.Text = output.MapDiv; //Detail
            // Keys built from the control type keep each script from being registered twice on the
            // page.
            Page.RegisterClientScriptBlock(this.GetType().ToString() + "map", output.MapScript);

			// loadMap and GUnload are not defined here; this only attaches them to window load and
			// unload, falling back to attachEvent where addEventListener is missing.
			Page.RegisterStartupScript(this.GetType().ToString(), @"
<script type='text/javascript'>
// <![CDATA[
<!--
  if (window.addEventListener) { window.addEventListener('load', loadMap, false); window.addEventListener('unload', GUnload, false); }
  else { window.attachEvent('onload', loadMap); document.body.attachEvent('onunload', GUnload); }
// -->
// ]]>
</script>");

			// ----------------------------------------------------------
		}
        
		protected override void OnInit(EventArgs e)
		{
      // InitializeComponent runs before base.OnInit, so Page_Load is attached before Load fires.
      InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
	}
}
