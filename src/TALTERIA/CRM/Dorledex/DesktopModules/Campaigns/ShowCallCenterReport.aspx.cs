/*
 * Draws a district map of call-centre case counts. District polygons from the map web service give
 * a centre point per ID. Each row of the SQL view then either adds a circle, a count label and a
 * highlighted polygon for a known district, or adds its count to the unspecified total. The three
 * marker lists stay parallel by index, and the service builds a rendering context from these
 * layers and returns the image URL shown on the page.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using TALTERIA.CRM.Dorledex.MapService;

namespace TALTERIA.CRM.Dorledex.DesktopModules.Campaigns
{
	public class ShowCallCenterReport : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Image image;
		protected System.Web.UI.WebControls.Label lblUnspecified;

		private void Page_Load(object sender, System.EventArgs e)
		{
			Service service = new Service();
			service.Url = System.Configuration.ConfigurationSettings.AppSettings["MapReportServiceUrl"];
			
			PolygonInfo[] districts = service.GetPolygonInfosById(null);
			SortedList highlights = new SortedList();
			ArrayList colorPolygons = new ArrayList();
			foreach (PolygonInfo district in districts)
			{
				GeoPoint p = new GeoPoint();
				// The marker position is the midpoint of the bounding box; for example, latitudes
				// 50.0 and 50.2 give 50.1.
				p.Latitude = (district.Bound.NorthEast.Latitude + district.Bound.SouthWest.Latitude)/2.0m;
				p.Longitude = (district.Bound.NorthEast.Longitude + district.Bound.SouthWest.Longitude)/2.0m;
				// SortedList.Add throws if two polygons share an ID.
				highlights.Add(district.ID, p);
			}

			ArrayList pnt = new ArrayList();
			ArrayList labels = new ArrayList();
			ArrayList sizes = new ArrayList();
			decimal unspecified = 0;


			string connStr = System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"];
			using (SqlConnection conn = new SqlConnection(connStr))
			{
				conn.Open();
				SqlCommand cmd = new SqlCommand("SELECT BOCount, MRDistrict, CRMDistrict FROM SPRINXAPP..view_CallCentreCases", conn);
				using (SqlDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						int boCount = reader.GetInt32(reader.GetOrdinal("BOCount"));
						// A NULL district becomes -1, so its count goes to the unspecified total
						// unless a polygon has that ID.
						long district = reader.IsDBNull(reader.GetOrdinal("MRDistrict")) ? -1 : reader.GetInt32(reader.GetOrdinal("MRDistrict"));

						if (!highlights.ContainsKey(district))
						{
							unspecified += boCount;
							continue;
						}

						GeoPoint p = (GeoPoint)highlights[district];
						// Each marker gets its own GeoPoint rather than the one stored in
						// highlights. Rows that repeat a district each add another circle, label
						// and polygon entry.
						GeoPoint copy = new GeoPoint();
						copy.Latitude = p.Latitude;
						copy.Longitude = p.Longitude;
						pnt.Add(copy);
						labels.Add(boCount.ToString());
						sizes.Add(25);

						GeoPolygonRefByID pol = new GeoPolygonRefByID();
						pol.ID = district;
						colorPolygons.Add(pol);
					}
					reader.Close();
				}
				conn.Close();
			}
			lblUnspecified.Text = unspecified.ToString();
			

			GeoBound bound = service.GetRegionsBound(null);


			// The top-left corner pairs the northern latitude with the western longitude of the
			// whole region bound.
			GeoPoint leftTop = new GeoPoint();
			leftTop.Latitude = bound.NorthEast.Latitude;
			leftTop.Longitude = bound.SouthWest.Longitude;

			Guid id = service.CreateInactiveRenderingContext(leftTop, 8, 1250, 1000);
			PolygonInfo[] allpolygons = service.GetPolygonInfosById(null);

			service.AddInactiveRegionIdsOpaque(id, Color.FromArgb(128,0,255,0).ToArgb(), Color.Red.ToArgb(), 2, (GeoPolygonRefByID[])colorPolygons.ToArray(typeof(GeoPolygonRefByID)));
			// The same point array places both the circles and the labels, and labels are centred
			// both ways, so each count sits on its circle.
			service.AddInactiveCircles(id, Color.White.ToArgb(), (int[])sizes.ToArray(typeof(int)), (GeoPoint[])pnt.ToArray(typeof(GeoPoint)));
			service.AddInactiveLabels(id, Color.Black.ToArgb(), 20, InactiveTextVerticalAlign.Center, InactiveTextHorizontalAlign.Center, (string[])labels.ToArray(typeof(string)), (GeoPoint[])pnt.ToArray(typeof(GeoPoint)));
			string hyperlink2 = service.RenderHyperlinkToInactivePicture(id, 0, 20, 0);

			image.ImageUrl = hyperlink2;
		}
		
		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
