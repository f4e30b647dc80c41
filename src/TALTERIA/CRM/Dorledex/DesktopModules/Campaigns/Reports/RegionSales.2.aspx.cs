/*
 * Shows sales totals per region on a map, with optional product, distributor and date filters. On
 * the first request, OnPreRender fills the product and distributor lists from stored procedures,
 * each headed by a "null" item meaning any. The map panels stay hidden until a postback. On
 * submit, btnSubmit_Click runs the sales procedure with only the filters that are set and groups
 * the returned polygon rows by region. It then hands the regions and a legend to the map service
 * and places the returned scripts, map div and legend on the page.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixleria.Torlafen.Activities.Shared;
using ASPNetPortal;
using TALTERIA.CRM.Dorledex.MapService;
using Talteria.CRM.Core.Licensing;
using Talteria.CRM.Dorledex.DesktopModules.Campaigns.Reports;

namespace TALTERIA.CRM.Dorledex.DesktopModules.Campaigns.Reports
{
	public class RegionSales : RegionReportControl
	{
		protected System.Web.UI.HtmlControls.HtmlControl mapDivBorder;
		protected RegionCapture regionCapture;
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

		private void Page_Load(object sender, System.EventArgs e)
		{			
			dtFrom.AttachedLabel = lblFrom;
			dtTo.AttachedLabel = lblTo;

			// The map is filled only by the submit handler, so its border and the region capture
			// are shown only on postbacks.
			mapDivBorder.Visible = IsPostBack;
			regionCapture.Visible = IsPostBack;
		}
		
		protected void btnSubmit_Click(object sender, System.EventArgs e)
		{
			// Keyed by RegionId, so rows of the same region share one Region, and the regions come
			// out in ascending id order.
			SortedList regions = new SortedList();

			using (SqlConnection conn = ASPNetPortal.Connections.Portal)
			{
				conn.Open();

				SqlCommand cmd = new SqlCommand("proc_PHARMA_GetSales", conn);
				cmd.CommandType = CommandType.StoredProcedure;
				
				// "null" is the value of the inserted any-item; when it is selected, the parameter
				// is left out of the call.
				if (ddlProduct.SelectedItem.Value != "null")
					cmd.Parameters.Add("@ProductName", SqlDbType.NVarChar, 50).Value = ddlProduct.SelectedItem.Value;
				if (ddlDistributor.SelectedItem.Value != "null")
					cmd.Parameters.Add("@DistributorId", SqlDbType.NVarChar, 5).Value = ddlDistributor.SelectedItem.Value;
				// An empty day selector leaves that date bound out of the call.
				if (!dtFrom.SelectedDate.IsNull)
					cmd.Parameters.Add("@From", SqlDbType.DateTime).Value = dtFrom.SelectedDate.GetDateTime;
				if (!dtTo.SelectedDate.IsNull)
					cmd.Parameters.Add("@To", SqlDbType.DateTime).Value = dtTo.SelectedDate.GetDateTime;
				
				using (SqlDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						int idRegion = reader.GetInt32(reader.GetOrdinal("RegionId"));
						string regionName = (reader.IsDBNull(reader.GetOrdinal("RegionName")) ? null : reader.GetString(reader.GetOrdinal("RegionName")));
						int idDistrict = reader.GetInt32(reader.GetOrdinal("PolygonId"));
						decimal total = reader.GetDecimal(reader.GetOrdinal("Total"));
						int count = reader.GetInt32(reader.GetOrdinal("Count"));

						// Rows with RegionId -1 are skipped and add no polygon.
						if (idRegion == -1)
						{
							continue;
						}

						RegionReportControl.Region region = null;
						// A region's count and total come from its first row only; later rows add
						// just their polygon. For example, rows (region 3, total 100, count 2)
						// then (region 3, total 40, count 1) build a Region from 100 and 2 holding
						// two polygons, described with 100/2 and 40/1.
						if (regions.ContainsKey(idRegion))
							region = (RegionReportControl.Region)regions[idRegion];
						else
						{
							region = new RegionReportControl.Region(idRegion, count, total);
							regions.Add(idRegion, region);
						}

						GeoPolygonRefByID polygon = new GeoPolygonRefByID();
						polygon.Description = String.Format(_.__["REPORTS_RegionSales_Description"], regionName, FormatCurrency(total), FormatNumber(count));
						polygon.ID = idDistrict;
						region.Polygons.Add(polygon);
					}
					reader.Close();
				}
				conn.Close();
			}

			// The array follows the SortedList order of region ids.
			GeoValueRegion[] valuedRegions = new GeoValueRegion[regions.Count];
			int i=0;
			foreach (RegionReportControl.Region region in regions.Values)
				valuedRegions[i++] = region.CreateValueRegion();			

			// The map calls below all use this one context; its format and regions are set before
			// it is rendered.
			Service service = CreateService();
			Guid context = service.CreateRenderingContext();
			LegendDescription legend = new LegendDescription();
			legend.Title = _.__["REPORTS_RegionSales_Total"];
			legend.Color = Color.Red.ToArgb();
			legend.UnitName = License.Currency;

			service.SetRegionFormat(context, PolygonBubbleType.Description, PolygonDynamicBehavior.ShowBubbleOnClick, 5, 0.5f, legend);
			service.AddRegions(context, valuedRegions);

			HtmlOutputSettings hos = CreateOutputSettings();
			hos.MapWidth = 670; //650+20
			OutputHtmlFragment ohf = service.RenderHtmlFragment(context, hos);

			// Keys built from the type name register each script once per control type on the
			// page.
			this.Page.RegisterClientScriptBlock(this.GetType().ToString() + "header", ohf.HeaderScripts);
			this.Page.RegisterStartupScript(this.GetType().ToString() + "map", ohf.MapScript);

			mapDiv.Text = ohf.MapDiv;
			
			// When no region was read, the no-data text replaces the legend from the service.
			if (regions.Count == 0)
				litLegend.Text = _.__["REPORTS_Region_NoData"];
			else
				litLegend.Text = ohf.Legend;
		}
		
		protected override void OnPreRender(EventArgs e)
		{			
			lblFrom.Text = _.__["REPORTS_RegionSales_From"];
			lblTo.Text = _.__["REPORTS_RegionSales_To"];
			lblProduct.Text = _.__["REPORTS_RegionSales_Product"];
			lblDistributor.Text = _.__["REPORTS_RegionSales_Distributor"];
			btnSubmit.Text = _.__["REPORTS_RegionSales_Submit"];

			// The lists are loaded only on the first request; postbacks do not rebind them, so the
			// user's selection is kept.
			if (!IsPostBack)
			{
				using (SqlConnection conn = ASPNetPortal.Connections.Portal)
				{
					conn.Open();

					SqlCommand cmd = new SqlCommand("proc_PHARMA_GetSalesProducts", conn);
					cmd.CommandType = CommandType.StoredProcedure;
					SqlDataAdapter adapter = new SqlDataAdapter(cmd);
					DataTable dt = new DataTable();
					adapter.Fill(dt);
					conn.Close();

					ddlProduct.DataSource = dt;
					ddlProduct.DataTextField = "Name";
					// The name is both text and value, so @ProductName receives the product name.
					ddlProduct.DataValueField = "Name";
					ddlProduct.DataBind();

					// Inserted after DataBind, which would otherwise clear it, and at index 0 so
					// it is selected by default.
					ddlProduct.Items.Insert(0, new ListItem(_.__["REPORTS_RegionSales_AnyProduct"], "null"));
				}

				using (SqlConnection conn = ASPNetPortal.Connections.Portal)
				{
					conn.Open();

					SqlCommand cmd = new SqlCommand("proc_PHARMA_GetSalesDistributors", conn);
					cmd.CommandType = CommandType.StoredProcedure;
					SqlDataAdapter adapter = new SqlDataAdapter(cmd);
					DataTable dt = new DataTable();
					adapter.Fill(dt);
					conn.Close();

					ddlDistributor.DataSource = dt;
					ddlDistributor.DataTextField = "Name";
					ddlDistributor.DataValueField = "id_Distributor";
					ddlDistributor.DataBind();
				}
				ddlDistributor.Items.Insert(0, new ListItem(_.__["REPORTS_RegionSales_AnyDistributor"], "null"));
			}

			base.OnPreRender (e);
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
