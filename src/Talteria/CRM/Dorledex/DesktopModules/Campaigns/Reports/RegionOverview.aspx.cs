/*
 * Draws a map that colours every region differently and shows the region name and its users in a
 * bubble on each of its districts. Page_Load reads region and district rows into RegionColor
 * objects keyed by region ID, then attaches users from a second query to the regions already
 * found. Each region then gets a distinct colour from a fixed-seed random sequence, and an HTML
 * description is shared by all its polygons. The colour regions are sent to the map service and
 * the rendered fragment is written into the page.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using ASPNetPortal;
using Ixleria.Torlafen.Activities.Web;
using TALTERIA.CRM.Dorledex.MapService;

namespace Talteria.CRM.Dorledex.DesktopModules.Campaigns.Reports
{
	public class RegionOverview : Talteria.CRM.Dorledex.DesktopModules.Campaigns.Reports.RegionReportControl
	{
		protected System.Web.UI.WebControls.Literal mapDiv;

		#region Web Form Designer generated code

		protected override void OnInit(EventArgs e)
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

		/// <summary>
		/// Holds a user's ID and display name for the region description.
		/// </summary>
		private class User
		{
			private int m_ID;
			private string m_Name;

			public int ID { get { return m_ID; } set { m_ID = value; } }
			public string Name { get { return m_Name; } set { m_Name = value; } }

			public User(int id, string name)
			{
				m_ID = id;
				m_Name = name;
			}
		}

		/// <summary>
		/// Collects the district polygons and users of one region; the Polygons list holds
		/// GeoPolygonRefByID objects.
		/// </summary>
		private class RegionColor
		{
			private int m_ID;
			private string m_Name;
			private ArrayList m_DistrictIDs;
			private ArrayList m_Users;
			private System.Drawing.Color m_FillColor;
			private System.Drawing.Color m_StrokeColor;

			public int ID { get { return m_ID; } }
			public string Name { get { return m_Name; } }
			public System.Drawing.Color FillColor { get { return m_FillColor; } set { m_FillColor = value; } }
			public System.Drawing.Color StrokeColor { get { return m_StrokeColor; } set { m_StrokeColor = value; } }
			public ArrayList Polygons { get { return m_DistrictIDs; } }
			public ArrayList Users { get { return m_Users; } }

			public RegionColor(int id, string name)
			{
				m_ID = id;
				m_Name = name;
				m_DistrictIDs = new ArrayList();
				m_Users = new ArrayList();
			}

			/// <summary>
			/// Copies the polygon list into a typed array; ToArray would throw if the list held any
			/// other type.
			/// </summary>
			public GeoColorRegion CreateColorRegion()
			{
				GeoColorRegion gcr = new GeoColorRegion();
				gcr.PolygonIDs = (GeoPolygonRefByID[])Polygons.ToArray(typeof(GeoPolygonRefByID));
				gcr.SerializedFillColor = FillColor.ToArgb();
				gcr.SerializedStrokeColor = StrokeColor.ToArgb();
				return gcr;
			}
		}

		/// <summary>
		/// Runs on every request and builds the whole map from the database each time.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Retrieve the information.
			SortedList regions = new SortedList();
			using (SqlConnection con = ASPNetPortal.Connections.Portal)
			{
				con.Open();
				// One row per district, so a region appears once for each district it contains.
				SqlCommand cmd = new SqlCommand("proc_GetRegionOverview", con);
				using (SqlDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						int regionID = reader.GetInt32(reader.GetOrdinal("id_Region"));
						string regionName = reader.GetString(reader.GetOrdinal("RegionName"));
						int districtID = reader.GetInt32(reader.GetOrdinal("id_District"));

						RegionColor color = null;
						if (regions.ContainsKey(regionID))
							color = (RegionColor)regions[regionID];
						else
						{
							color = new RegionColor(regionID, regionName);
							regions.Add(regionID, color);
						}
						GeoPolygonRefByID geoPolygonRef = new GeoPolygonRefByID();
						geoPolygonRef.ID = districtID;
						color.Polygons.Add(geoPolygonRef);
					}
				}
				con.Close();
			}
			using (SqlConnection con = ASPNetPortal.Connections.Portal)
			{
				con.Open();
				SqlCommand cmd = new SqlCommand("proc_GetRegionUsers", con);
				using (SqlDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						// Users whose region did not come back from the first query are ignored.
						int regionID = reader.GetInt32(reader.GetOrdinal("id_Region"));
						int userId = reader.GetInt32(reader.GetOrdinal("UserID"));
						string username = reader.GetString(reader.GetOrdinal("UserName"));

						if (regions.ContainsKey(regionID))
							((RegionColor)regions[regionID]).Users.Add(new User(userId, username));
					}
				}
				con.Close();
			}
			
			GeoColorRegion[] colorRegions = new GeoColorRegion[regions.Count];
			SortedList colors = new SortedList();
			// The fixed seed gives the same colour sequence on each request, so the same set of
			// regions keeps the same colours.
			Random random = new Random(7);
			int idx = 0;
			foreach (RegionColor region in regions.Values)
			{
				// Set the color of the region..
				int ihex;
				int r, g, b;
				// Each channel is 0 to 15, and ihex packs them into one key from 0 to 4095; for
				// example, r=3, g=10, b=1 gives 768 + 160 + 1 = 929. The loop draws again until
				// the key has not been used by an earlier region.
				do
				{
					r = random.Next(16);
					g = random.Next(16);
					b = random.Next(16);
					ihex = r * 256 + g * 16 + b;
				}
				while (colors.ContainsKey(ihex));
				colors.Add(ihex, null);

				// Channels are scaled to 0 to 240, so key 929 becomes (48, 160, 16) with alpha
				// 178.
				System.Drawing.Color color = System.Drawing.Color.FromArgb(178, r * 16, g * 16, b * 16);

				// Set the descriptions..
				StringBuilder description = new StringBuilder(System.Web.HttpUtility.HtmlEncode(region.Name) + "<br/><br/>", 400);
				// The name and each user name are HTML-encoded before being joined with line
				// breaks.
				foreach (User user in region.Users)
				{
					description.Append(System.Web.HttpUtility.HtmlEncode(user.Name));
					description.Append("<br/>");
				}
				foreach (GeoPolygonRefByID polygon in region.Polygons)
					polygon.Description = description.ToString();

				// Create the new color region object.
				colorRegions[idx] = region.CreateColorRegion();
				// The colours set here replace those copied from the RegionColor properties: the
				// random fill, plus a red border on every region.
				colorRegions[idx].SerializedFillColor = color.ToArgb();
				colorRegions[idx].SerializedStrokeColor = System.Drawing.Color.Red.ToArgb();
				idx++;
			}

			// Retrieve and render the map.
			Service svc = CreateService();
			Guid guid = svc.CreateRenderingContext();
			// Regions with no polygons still produce an empty entry.
			svc.AddFixColorRegionIds(guid, PolygonBubbleType.Description, PolygonDynamicBehavior.ShowBubbleOnClick, colorRegions);
			HtmlOutputSettings settings = CreateOutputSettings();
			OutputHtmlFragment fragment = svc.RenderHtmlFragment(guid, settings);
			this.Page.RegisterStartupScript(this.GetType().ToString() + "header", fragment.HeaderScripts);
			mapDiv.Text = fragment.MapDiv;
			this.Page.RegisterClientScriptBlock(this.GetType().ToString() + "map", fragment.MapScript);
		}
	}
}
