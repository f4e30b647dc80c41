/*
 * Map report that shades regions by business-opportunity totals, filtered by phase and creation
 * date range. btnSubmit_Click reads one row per polygon from a stored procedure and groups the
 * polygons by region id into Region objects held in a SortedList. It converts each Region to a
 * value region and hands them to the map service with a single total legend. OnPreRender localizes
 * the labels and binds the phase list, with its "any" entry, on the first request. Page_Load shows
 * the map area only on postback.
 */
namespace Talteria.CRM.Dorledex.DesktopModules.Campaigns.Reports
{
	using MapService = TALTERIA.CRM.Dorledex.MapService;
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Collections;
	using System.Data.SqlClient;
	
	using Ixleria.Torlafen.Activities.Web;
	using Ixleria.Torlafen.Activities.Entities;
	using Ixleria.Torlafen.Activities.Services;
	using ASPNetPortal;
	
	public class RegionBusinessOpportunity : Talteria.CRM.Dorledex.DesktopModules.Campaigns.Reports.RegionReportControl
	{    
		protected HtmlControl mapDivBorder;
		protected RegionCapture regionCapture;
		protected Literal mapDiv;
		protected Literal litLegend;
		protected DropDownList ddlStage;
		protected DaySelector dtFrom;
		protected DaySelector dtTo;
		protected Label lblFrom;
		protected Label lblTo;
		protected Label lblStage;
		protected Button btnSubmit;

		protected void Page_Load(object sender, System.EventArgs e)
		{   
			dtFrom.AttachedLabel = lblFrom;
			dtTo.AttachedLabel = lblTo;

			mapDivBorder.Visible = IsPostBack;
			regionCapture.Visible = IsPostBack;
		}
		
        protected void btnSubmit_Click(object sender, System.EventArgs e)
        {   
            // Keyed by region id, so regions reach the map in ascending id order and rows sharing
            // an id merge into one Region.
            System.Collections.SortedList listRegions = 
                new System.Collections.SortedList();

            using (SqlConnection connection = Connections.Portal)
            {
                connection.Open();
    
                SqlCommand cmd = new SqlCommand("proc_ACT_GetBusinessOpportunitiesByRegion", connection);
                cmd.CommandType = CommandType.StoredProcedure;
            
                // Unset filters, meaning the "any" phase whose value is the string null or an
                // empty date, leave their parameter out of the call.
                if (ddlStage.SelectedItem.Value != "null")
                    cmd.Parameters.Add("@IdPhase", SqlDbType.Int).Value = ddlStage.SelectedItem.Value;
                if (!dtFrom.SelectedDate.IsNull)
                    cmd.Parameters.Add("@CreatedDateFrom", SqlDbType.DateTime).Value = dtFrom.SelectedDate.GetDateTime;

                if (!dtTo.SelectedDate.IsNull)
                    cmd.Parameters.Add("@CreatedDateTo", SqlDbType.DateTime).Value = dtTo.SelectedDate.GetDateTime;

                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        int polygonId = reader.GetInt32(reader.GetOrdinal("PolygonId"));
                        int regionId = reader.GetInt32(reader.GetOrdinal("RegionId"));
                        // A null region name stays null, which String.Format renders as empty text
                        // in the polygon description.
                        string regionName = reader.IsDBNull(reader.GetOrdinal("RegionName"))
                            ? null
                            : reader.GetString(reader.GetOrdinal("RegionName"));
                        int count = reader.GetInt32(reader.GetOrdinal("Count"));
                        decimal total = reader.GetDecimal(reader.GetOrdinal("Total"));

                        // Rows with region id -1 are skipped: their polygon is not drawn and does
                        // not count as data.
                        if (regionId == -1)
                            continue;

                        Region region = null;
                        // Count and total come from the first row seen for a region. If region 7
                        // arrives with total 100 and then with total 250, the Region keeps 100
                        // while the second polygon's description shows 250.
                        if (listRegions.ContainsKey(regionId))
                            region = (Region)listRegions[regionId];
                        else
                        {
                            region = new Region(regionId, count, total);
                            listRegions.Add(regionId, region);
                        }


                        MapService.GeoPolygonRefByID polygonToAdd = new MapService.GeoPolygonRefByID();

                        // Each polygon's description pairs the region name with its own row's
                        // total, formatted through FormatCurrency.
                        polygonToAdd.Description = String.Format(
                            _.__["REPORTS_RegionBusinessOpportunity_Description"],
                            regionName,
                            FormatCurrency(total)
                            );
                        polygonToAdd.ID = polygonId;

                        region.Polygons.Add(polygonToAdd);
                    }

                    reader.Close();
                }
                connection.Close();
            }

            // The array is sized from the SortedList count and filled in key order through
            // CreateValueRegion.
            MapService.GeoValueRegion[] listValidRegions = new MapService.GeoValueRegion[listRegions.Count];

            int i = 0;
            foreach (Region region in listRegions.Values)
                listValidRegions[i++] = region.CreateValueRegion();


            MapService.Service service = CreateService();
            Guid renderingId = service.CreateRenderingContext();

            // Only one legend is used: the region total, in the license currency.
            MapService.LegendDescription legend = new MapService.LegendDescription();
            legend.Title = _.__["REPORTS_RegionBusinessOpportunity_Total"];
            legend.UnitName = Core.Licensing.License.Currency;
            legend.Color = System.Drawing.Color.Red.ToArgb();

            service.SetRegionFormat(
                renderingId,
                MapService.PolygonBubbleType.Description,
                MapService.PolygonDynamicBehavior.ShowBubbleOnClick,
                5,
                0.5f,
                legend
                );
            service.AddRegions(renderingId, listValidRegions);


            MapService.HtmlOutputSettings settings = CreateOutputSettings();
            settings.MapWidth = 670;

            MapService.OutputHtmlFragment regionFragment
                = service.RenderHtmlFragment(renderingId, settings);

            // Script keys derive from the control type, so another instance of this report on the
            // page would not register its scripts again.
            Page.RegisterStartupScript(GetType().ToString() + "header", regionFragment.HeaderScripts);
            Page.RegisterClientScriptBlock(GetType().ToString() + "map", regionFragment.MapScript);

            mapDiv.Text = regionFragment.MapDiv;

            // The no-data message appears when no rows came back or every row was skipped; the map
            // itself is still placed.
            if (listRegions.Count == 0)
                litLegend.Text = _.__["REPORTS_Region_NoData"];
            else
                litLegend.Text = regionFragment.Legend;
        }
		
		protected override void OnPreRender(EventArgs e)
		{
			btnSubmit.Text = _.__["REPORTS_RegionBusinessOpportunity_Submit"];
			lblFrom.Text = _.__["REPORTS_RegionBusinessOpportunity_From"];
			lblTo.Text = _.__["REPORTS_RegionBusinessOpportunity_To"];
			lblStage.Text = _.__["REPORTS_RegionBusinessOpportunity_Stage"];
			
			// Phases are bound only on the first request; on postback the list and its selection
			// come back from view state.
			if (!IsPostBack)
			{	
				IBusinessOpportunityPhase[] opPhases = BusinessOpportunityPhaseServices.ListAllBusinessOpportunityPhases();
				ddlStage.DataSource = opPhases;
				ddlStage.DataTextField = "Name";
				ddlStage.DataValueField = "PrimaryKey";
				ddlStage.DataBind();
				
				// The "any" entry goes in after DataBind, which clears the items, and at index 0
				// so it is selected by default.
				ddlStage.Items.Insert(0, new ListItem(_.__["REPORTS_RegionBusinessOpportunity_AnyPhase"], "null"));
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
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler( this.Page_Load );
		}
		#endregion
	}
}
