/*
 * Draws a map of regions. One query lists each region's districts and a second lists the users per
 * region; both fill RegionColor objects kept in a SortedList by region id. Each region then gets
 * its own semi-transparent fill colour and an HTML bubble text with its name and users, set on all
 * of its district polygons. The coloured regions go to the map service under one rendering
 * context, and the rendered scripts and map markup are put into the page.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixleria.Torlafen.Activities.Shared;
using TALTERIA.CRM.Dorledex.MapService;
using Talteria.CRM.Dorledex.DesktopModules.Campaigns.Reports;

namespace TALTERIA.CRM.Dorledex.DesktopModules.Campaigns.Reports
{
	public class RegionOverview : RegionReportControl
	{
		protected System.Web.UI.WebControls.Literal mapDiv;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Keyed by region id, so the regions come out sorted by id, and that order fixes which
			// colour each region draws.
			SortedList regions = new SortedList();

			using (SqlConnection conn = ASPNetPortal.Connections.Portal)
			{
				conn.Open();

				SqlCommand cmd = new SqlCommand("proc_GetRegionOverview", conn);
				using (SqlDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						// Each row is one district of a region; the region name is taken from that
						// region's first row only.
						int idRegion = reader.GetInt32(reader.GetOrdinal("id_Region"));
						string regionName = reader.GetString(reader.GetOrdinal("RegionName"));
						int idDistrict = reader.GetInt32(reader.GetOrdinal("id_District"));

						RegionColor colorRegion;
						if (regions.ContainsKey(idRegion))
							colorRegion = (RegionColor)regions[idRegion];
						else
						{
							colorRegion = new RegionColor(idRegion, regionName);
							regions.Add(idRegion, colorRegion);
						}

						GeoPolygonRefByID polygon = new GeoPolygonRefByID();
						polygon.ID = idDistrict;
						colorRegion.Polygons.Add(polygon);
					}
				}
				conn.Close();
			}

			using (SqlConnection conn = ASPNetPortal.Connections.Portal)
			{
				conn.Open();

				SqlCommand cmd = new SqlCommand("proc_GetRegionUsers", conn);
				using (SqlDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						int idRegion = reader.GetInt32(reader.GetOrdinal("id_Region"));
						int id = reader.GetInt32(reader.GetOrdinal("UserID"));
						string name = reader.GetString(reader.GetOrdinal("UserName"));
						
						// Users of a region that the first query did not return are skipped.
						if (regions.ContainsKey(idRegion))
						{
							RegionColor colorRegion = (RegionColor)regions[idRegion];

							colorRegion.Users.Add(new User(id, name));
						}
					}
				}
				conn.Close();
			}

			GeoColorRegion[] coloredRegions = new GeoColorRegion[regions.Count];

			SortedList colors = new SortedList();
			// The fixed seed and the id-sorted order give each region the same colour on every
			// load, as long as the regions stay the same.
			Random rnd = new Random(7);

			int i=0;
			foreach (RegionColor region in regions.Values)
			{
				int c;
				int r, g, b;
				do
				{
					r = rnd.Next(16);
					g = rnd.Next(16);
					b = rnd.Next(16);

					// Each channel is 0 to 15, packed into a code from 0 to 4095, e.g. r=3, g=10,
					// b=1 gives 768+160+1=929; a code already used is drawn again, so no two
					// regions share a colour.
					c = r*16*16 + g*16 + b;
				} while (colors.ContainsKey(c));
				colors.Add(c, null);

				// Channels are scaled to 0–240 (3 becomes 48), with alpha 178 of 255 so the fill
				// is semi-transparent.
				Color color = Color.FromArgb(178, r*16, g*16, b*16);

				StringBuilder desc = new StringBuilder(region.Name + "<br/><br/>", 400);
				foreach (User usr in region.Users)
				{
					desc.Append(usr.Name);
					desc.Append("<br/>");
				}
				// Every district polygon of the region gets the same bubble text, set on the same
				// objects that CreateColorRegion then puts into its array.
				foreach (GeoPolygonRefByID polygon in region.Polygons)
					polygon.Description = desc.ToString();

				coloredRegions[i] = region.CreateColorRegion();				
				// These replace the colours CreateColorRegion copied from FillColor and
				// StrokeColor, which this page never sets.
				coloredRegions[i].SerializedFillColor = color.ToArgb();
				coloredRegions[i].SerializedStrokeColor = Color.Red.ToArgb();

				i++;
			}

			Service service = CreateService();
			// The regions are added to this context and rendered from it, with the description
			// bubble shown when a polygon is clicked.
			Guid context = service.CreateRenderingContext();
			service.AddFixColorRegionIds(context, PolygonBubbleType.Description, PolygonDynamicBehavior.ShowBubbleOnClick, coloredRegions);
			
			HtmlOutputSettings hos = CreateOutputSettings();
			OutputHtmlFragment ohf = service.RenderHtmlFragment(context, hos);

			// Keys built from the type name keep each script registered once per page.
			this.Page.RegisterStartupScript(this.GetType().ToString() + "header", ohf.HeaderScripts);
			mapDiv.Text = ohf.MapDiv;
			this.Page.RegisterClientScriptBlock(this.GetType().ToString() + "map", ohf.MapScript);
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

		#region Helper classes
		private class User
		{
			private int m_ID;
			private string m_Name;

			public int ID
			{
				get { return m_ID; }
				set { m_ID = value; }
			}

			public string Name
			{
				get { return m_Name; }
				set { m_Name = value; }
			}

			public User(int id, string name)
			{
				m_ID = id;
				m_Name = name;
			}
		}
		
		private class RegionColor
		{
			private int m_ID;
			private string m_Name;
			private ArrayList m_DistrictIDs;
			private ArrayList m_Users;
			private Color m_FillColor;
			private Color m_StrokeColor;

			public int ID
			{
				get { return m_ID; }
			}

			public string Name
			{
				get { return m_Name; }
			}
			
			public Color FillColor
			{
				get { return m_FillColor; }
				set { m_FillColor = value; }
			}
			
			public Color StrokeColor
			{
				get { return m_StrokeColor; }
				set { m_StrokeColor = value; }
			}

			public ArrayList Polygons
			{
				get { return m_DistrictIDs; }
			}

			public ArrayList Users
			{
				get { return m_Users; }
			}

			public RegionColor(int id, string name)
			{
				m_ID = id;
				m_Name = name;
				m_DistrictIDs = new ArrayList();
				m_Users = new ArrayList();
			}

			public GeoColorRegion CreateColorRegion()
			{
				GeoColorRegion result = new TALTERIA.CRM.Dorledex.MapService.GeoColorRegion();
				// ToArray with the element type yields a typed array, which the cast needs.
				result.PolygonIDs = (GeoPolygonRefByID[])Polygons.ToArray(typeof(GeoPolygonRefByID));			

				result.SerializedFillColor = FillColor.ToArgb();
				result.SerializedStrokeColor = StrokeColor.ToArgb();

				return result;
			}
		}
		#endregion
	}
}
