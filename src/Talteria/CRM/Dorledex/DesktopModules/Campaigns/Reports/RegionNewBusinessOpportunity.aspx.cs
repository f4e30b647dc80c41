/*
 * Builds a clickable region map of business opportunities created in either the previous week or
 * the previous month. Page_Load works out the date range from the period dropdown, reads one row
 * per region polygon from a stored procedure, and groups the polygons by region ID in a SortedList
 * of Region objects. It turns each Region into a value region, sends them to the map service under
 * one rendering context, and writes the returned scripts, map markup and legend into the page.
 * OnPreRender fills the period dropdown on the first request, and later postbacks read the chosen
 * period back from it.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Threading;

using ASPNetPortal;
using Ixleria.Torlafen.Activities.Web;
using TALTERIA.CRM.Dorledex.MapService;
using MapService = TALTERIA.CRM.Dorledex.MapService;

namespace Talteria.CRM.Dorledex.DesktopModules.Campaigns.Reports
{
	public class RegionNewBusinessOpportunity : Talteria.CRM.Dorledex.DesktopModules.Campaigns.Reports.RegionReportControl
	{
		protected System.Web.UI.HtmlControls.HtmlControl mapDivBorder;
		protected System.Web.UI.WebControls.Label lblPeriod;
		protected System.Web.UI.WebControls.Literal mapDiv;
		protected System.Web.UI.WebControls.Literal litLegend;
		protected System.Web.UI.WebControls.DropDownList ddlPeriod;

		/// <summary>
		/// The names of these values are also the dropdown item values, so Enum.Parse in Page_Load
		/// turns the posted value back into a Period.
		/// </summary>
		private enum Period
		{
			LastWeek,
			LastMonth
		}

		/// <summary>
		/// On the first request the dropdown has no items yet when Page_Load runs, so this default
		/// is used; it matches the first item added in OnPreRender.
		/// </summary>
		private Period m_Period = Period.LastWeek;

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
		/// Every request queries and renders the map again, including postbacks that only change
		/// the period.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Do some preparation work and retrieve the date from the database.
			if (IsPostBack)
				m_Period = (Period)Enum.Parse(typeof(Period), ddlPeriod.SelectedItem.Value);
			DateTime startDate, endDate;
			switch (m_Period)
			{
				case Period.LastWeek :
					DateTime cur = DateTime.Today;
					// The shift steps back to the first day of the current week in the current
					// culture; for example, if today is Wednesday and the week starts on Monday,
					// (3 - 1 + 7) % 7 = 2, so cur becomes Monday.
					if (cur.DayOfWeek != Thread.CurrentThread.CurrentCulture.DateTimeFormat.FirstDayOfWeek)
						cur = cur.AddDays(-(((int)cur.DayOfWeek - (int)Thread.CurrentThread.CurrentCulture.DateTimeFormat.FirstDayOfWeek + 7) % 7));
					// From that week start, the range runs from the Monday seven days earlier to
					// the Sunday just before it, both at midnight.
					startDate = cur.AddDays(-7.0);
					endDate = cur.AddDays(-1.0);
					break;
				case Period.LastMonth :
					DateTime today = DateTime.Now;
					// If the current month is March, startDate is the first of February and
					// endDate is the first of March.
					startDate = new DateTime(today.Year, today.Month, 1).AddMonths(-1);
					endDate = new DateTime(today.Year, today.Month, 1);
					break;
				default :
					throw new NotImplementedException();
			}

			SortedList regions = new SortedList();
			using (SqlConnection con = ASPNetPortal.Connections.Portal)
			{
				con.Open();
				SqlCommand cmd = new SqlCommand("proc_ACT_GetBusinessOpportunitiesByRegion", con);
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.Parameters.Add("@CreatedDateFrom", SqlDbType.DateTime).Value = startDate;
				cmd.Parameters.Add("@CreatedDateTo", SqlDbType.DateTime).Value = endDate;

				using (SqlDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						int polygonId = reader.GetInt32(reader.GetOrdinal("PolygonId"));
						int regionId = reader.GetInt32(reader.GetOrdinal("RegionId"));
						string regionName = reader.IsDBNull(reader.GetOrdinal("RegionName")) ? null : reader.GetString(reader.GetOrdinal("RegionName"));
						int count = reader.GetInt32(reader.GetOrdinal("Count"));
						decimal total = reader.GetDecimal(reader.GetOrdinal("Total"));

						// Rows with region ID -1 have no region and are left off the map.
						if (regionId == -1)
							continue;
						// The count and total given to Region come from the first row seen for
						// that region, and later rows for the same region only add polygons.
						Region region = null;
						if (regions.ContainsKey(regionId))
							region = (Region)regions[regionId];
						else
						{
							region = new Region(regionId, count, total);
							regions.Add(regionId, region);
						}
						GeoPolygonRefByID geoPolygonRef = new GeoPolygonRefByID();
						// Each polygon's bubble text is the format string under this key from
						// _.__, filled with the region name and the formatted count.
						geoPolygonRef.Description = String.Format(_.__["REPORTS_RegionNewBusinessOpportunity_Description"], regionName, FormatNumber(count));
						geoPolygonRef.ID = polygonId;
						region.Polygons.Add(geoPolygonRef);
					}
					reader.Close();
				}
				con.Close();
			}

			// Create the actual service.
			GeoValueRegion[] valueRegions = new GeoValueRegion[regions.Count];
			// SortedList.Values yields the regions in ascending region ID order.
			int vidx = 0;
			foreach (Region region in regions.Values)
				valueRegions[vidx++] = region.CreateValueRegion();
			MapService.Service svc = CreateService();
			// The returned GUID identifies this map in every later service call, so it must be
			// created before the format, regions and render calls.
			Guid guid = svc.CreateRenderingContext();

			LegendDescription description = new LegendDescription();
			description.Title = _.__["REPORTS_RegionNewBusinessOpportunity_Legend"];
			description.UnitName = Talteria.CRM.Core.Licensing.License.Currency;
			description.Color = System.Drawing.Color.Blue.ToArgb();
			svc.SetRegionFormat(guid, PolygonBubbleType.Description, PolygonDynamicBehavior.ShowBubbleOnClick, 5, 0.5f, description);
			svc.AddRegions(guid, valueRegions);

			// Retrieve and display the map.
			HtmlOutputSettings settings = CreateOutputSettings();
			settings.MapWidth = 670;
			OutputHtmlFragment fragment = svc.RenderHtmlFragment(guid, settings);
			// Keys built from the type name let the page register each script block only once.
			this.Page.RegisterStartupScript(this.GetType().ToString() + "header", fragment.HeaderScripts);
			this.Page.RegisterClientScriptBlock(this.GetType().ToString() + "map", fragment.MapScript);
			mapDiv.Text = fragment.MapDiv;
			// The map is still rendered with no regions, but the legend is replaced by the no-data
			// text.
			if (regions.Count == 0)
				litLegend.Text = _.__["REPORTS_Region_NoData"];
			else
				litLegend.Text = fragment.Legend;
		}

		protected override void OnPreRender(EventArgs e)
		{
			// Make the period dropdown
			lblPeriod.Text = _.__["REPORTS_RegionNewBusinessOpportunity_Period"];
			// Items are added only on the first request, and postbacks rely on the dropdown
			// keeping them so the posted value can be read in Page_Load.
			if (!IsPostBack)
			{
				ddlPeriod.Items.Add(new System.Web.UI.WebControls.ListItem(_.__["REPORTS_RegionNewBusinessOpportunity_LastWeek"], Period.LastWeek.ToString()));
				ddlPeriod.Items.Add(new System.Web.UI.WebControls.ListItem(_.__["REPORTS_RegionNewBusinessOpportunity_LastMonth"], Period.LastMonth.ToString()));
			}
		}
	}
}
