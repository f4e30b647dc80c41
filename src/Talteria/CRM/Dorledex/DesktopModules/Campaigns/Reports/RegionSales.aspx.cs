/*
 * Shows a sales map by region, filtered by product, distributor and an optional date range. On the
 * first request OnPreRender fills the product and distributor dropdowns from stored procedures and
 * puts an "any" entry with value "null" at the top of each. The submit handler passes only the
 * filters that were chosen to the sales procedure, groups polygon rows by region ID, and renders
 * the regions as value regions with a legend through the map service. Page_Load only links the
 * date labels and shows the map area on postbacks, so nothing is drawn before the first submit.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using ASPNetPortal;
using Ixleria.Torlafen.Activities.Web;
using TALTERIA.CRM.Dorledex.MapService;
using MapService = TALTERIA.CRM.Dorledex.MapService;
using Talteria.CRM.Core.Licensing;

namespace Talteria.CRM.Dorledex.DesktopModules.Campaigns.Reports
{
	public class RegionSales : Talteria.CRM.Dorledex.DesktopModules.Campaigns.Reports.RegionReportControl
	{
		protected System.Web.UI.HtmlControls.HtmlControl mapDivBorder;
		protected Talteria.CRM.Dorledex.DesktopModules.Campaigns.Reports.RegionCapture regionCapture;
		protected System.Web.UI.WebControls.Literal mapDiv;
		protected System.Web.UI.WebControls.Literal litLegend;
		protected System.Web.UI.WebControls.Label lblProduct;
		protected System.Web.UI.WebControls.DropDownList ddlProduct;
		protected System.Web.UI.WebControls.Label lblDistributor;
		protected System.Web.UI.WebControls.DropDownList ddlDistributor;
		protected Ixleria.Torlafen.Activities.Web.DaySelector dtFrom;
		protected Ixleria.Torlafen.Activities.Web.DaySelector dtTo;
		protected System.Web.UI.WebControls.Label lblFrom;
		protected System.Web.UI.WebControls.Label lblTo;
		protected System.Web.UI.WebControls.Button btnSubmit;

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
		/// The map border and region capture are hidden on the first request because no query has
		/// run yet.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			dtFrom.AttachedLabel = lblFrom;
			dtTo.AttachedLabel = lblTo;
			mapDivBorder.Visible = IsPostBack;
			regionCapture.Visible = IsPostBack;
		}

		/// <summary>
		/// Runs the filtered sales query and renders the map; the filter controls must already hold
		/// the items added on the first request.
		/// </summary>
		protected void btnSubmit_Click(object sender, System.EventArgs e)
		{
			// Retrieve the information.
			SortedList regions = new SortedList(100);
			// Initial capacity 100 only sets the starting size; more regions still fit.
			using (SqlConnection con = ASPNetPortal.Connections.Portal)
			{
				con.Open();
				SqlCommand cmd = new SqlCommand("proc_PHARMA_GetSales", con);
				cmd.CommandType = CommandType.StoredProcedure;
				// The value "null" marks the "any" entry, and in that case the parameter is left
				// off the command.
				if (ddlProduct.SelectedItem.Value != "null")
					cmd.Parameters.Add("@ProductName", SqlDbType.NVarChar, 50).Value = ddlProduct.SelectedItem.Value;
				if (ddlDistributor.SelectedItem.Value != "null")
					cmd.Parameters.Add("@DistributorId", SqlDbType.NVarChar, 5).Value = ddlDistributor.SelectedItem.Value;
				// A date parameter is added only when its selector holds a date, so either end of
				// the range can stay open.
				if (!dtFrom.SelectedDate.IsNull)
					cmd.Parameters.Add("@From", SqlDbType.DateTime).Value = dtFrom.SelectedDate.GetDateTime;
				if (!dtTo.SelectedDate.IsNull)
					cmd.Parameters.Add("@To", SqlDbType.DateTime).Value = dtTo.SelectedDate.GetDateTime;

				using (SqlDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						int regionId = reader.GetInt32(reader.GetOrdinal("RegionId"));
						string regionName = reader.IsDBNull(reader.GetOrdinal("RegionName")) ? null : reader.GetString(reader.GetOrdinal("RegionName"));
						int polygonId = reader.GetInt32(reader.GetOrdinal("PolygonId"));
						decimal total = reader.GetDecimal(reader.GetOrdinal("Total"));
						int count = reader.GetInt32(reader.GetOrdinal("Count"));

						// Rows with region ID -1 have no region and are not drawn.
						if (regionId == -1)
							continue;
						// Only the first row of each region supplies the count and total passed to
						// Region; later rows add their polygons.
						Region region = null;
						if (regions.ContainsKey(regionId))
							region = (Region)regions[regionId];
						else
						{
							region = new Region(regionId, count, total);
							regions.Add(regionId, region);
						}
						// The bubble shows the region name with this polygon row's total and
						// count, filled into the format string under this key.
						GeoPolygonRefByID geoPolygonRef = new GeoPolygonRefByID();
						geoPolygonRef.Description = String.Format(_.__["REPORTS_RegionSales_Description"], regionName, FormatCurrency(total), FormatNumber(count));
						geoPolygonRef.ID = polygonId;
						region.Polygons.Add(geoPolygonRef);
					}
					reader.Close();
				}
				con.Close();
			}

			// Create the rendering
			GeoValueRegion[] valueRegions = new GeoValueRegion[regions.Count];
			// Regions go into the array in ascending region ID order.
			int vidx = 0;
			foreach (Region region in regions.Values)
				valueRegions[vidx++] = region.CreateValueRegion();
			MapService.Service svc = CreateService();
			Guid guid = svc.CreateRenderingContext();

			// The legend is red and uses the licensed currency as its unit.
			LegendDescription description = new LegendDescription();
			description.Title = _.__["REPORTS_RegionSales_Total"];
			description.Color = System.Drawing.Color.Red.ToArgb();
			description.UnitName = License.Currency;
			svc.SetRegionFormat(guid, PolygonBubbleType.Description, PolygonDynamicBehavior.ShowBubbleOnClick, 5, 0.5f, description);
			svc.AddRegions(guid, valueRegions);

			// Retrieve and display the map.
			HtmlOutputSettings settings = CreateOutputSettings();
			settings.MapWidth = 670;
			OutputHtmlFragment fragment = svc.RenderHtmlFragment(guid, settings);
			this.Page.RegisterStartupScript(this.GetType().ToString() + "header", fragment.HeaderScripts);
			this.Page.RegisterClientScriptBlock(this.GetType().ToString() + "map", fragment.MapScript);
			mapDiv.Text = fragment.MapDiv;
			// With no matching rows the map is still drawn, but the legend is replaced by the
			// no-data text.
			if (regions.Count == 0)
				litLegend.Text = _.__["REPORTS_Region_NoData"];
			else
				litLegend.Text = fragment.Legend;
		}

		/// <summary>
		/// Label texts are set on every request; the dropdowns are filled only on the first request
		/// and rely on the controls keeping their items across postbacks.
		/// </summary>
		protected override void OnPreRender(EventArgs e)
		{
			lblFrom.Text = _.__["REPORTS_RegionSales_From"];
			lblTo.Text = _.__["REPORTS_RegionSales_To"];
			lblProduct.Text = _.__["REPORTS_RegionSales_Product"];
			lblDistributor.Text = _.__["REPORTS_RegionSales_Distributor"];
			btnSubmit.Text = _.__["REPORTS_RegionSales_Submit"];

			if (!IsPostBack)
			{
				// Fill products
				using (SqlConnection con = ASPNetPortal.Connections.Portal)
				{
					con.Open();
					SqlCommand cmd = new SqlCommand("proc_PHARMA_GetSalesProducts", con);
					cmd.CommandType = CommandType.StoredProcedure;
					SqlDataAdapter da = new SqlDataAdapter(cmd);
					DataTable products = new DataTable();
					da.Fill(products);
					con.Close();

					ddlProduct.DataSource = products;
					ddlProduct.DataTextField = "Name";
					// The product name is used as both the text and the value, and it is sent as
					// @ProductName.
					ddlProduct.DataValueField = "Name";
					ddlProduct.DataBind();
					// The "any" entry is inserted after DataBind so binding does not remove it,
					// and at index 0 it becomes the default selection.
					ddlProduct.Items.Insert(0, new System.Web.UI.WebControls.ListItem(_.__["REPORTS_RegionSales_AnyProduct"], "null"));
				}
				// Fill distributors
				using (SqlConnection con = ASPNetPortal.Connections.Portal)
				{
					con.Open();
					SqlCommand cmd = new SqlCommand("proc_PHARMA_GetSalesDistributors", con);
					cmd.CommandType = CommandType.StoredProcedure;
					SqlDataAdapter da = new SqlDataAdapter(cmd);
					DataTable distributors = new DataTable();
					da.Fill(distributors);
					con.Close();

					ddlDistributor.DataSource = distributors;
					ddlDistributor.DataTextField = "Name";
					// The distributor ID, not the name, becomes the value sent as @DistributorId.
					ddlDistributor.DataValueField = "id_Distributor";
					ddlDistributor.DataBind();
				}
				ddlDistributor.Items.Insert(0, new System.Web.UI.WebControls.ListItem(_.__["REPORTS_RegionSales_AnyDistributor"], "null"));
			}

			base.OnPreRender(e);
		}
	}
}
