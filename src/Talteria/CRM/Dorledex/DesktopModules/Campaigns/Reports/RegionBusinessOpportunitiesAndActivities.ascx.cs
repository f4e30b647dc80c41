/*
 * Map report of business opportunities at their locations, filtered by phase, activity type and
 * creation date range. OnPreRender localizes the labels. On the first request it also binds the
 * phase and activity-type lists, each with an "any" entry whose value is the string null.
 * btnSubmit_Click adds a stored-procedure parameter only for each filter that is set and turns
 * each located row into a point carrying a total and a count. It passes the points to the map
 * service, then writes the rendered map, scripts and legend into the page.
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
	
	public class RegionBusinessOpportunitiesAndActivities : Talteria.CRM.Dorledex.DesktopModules.Campaigns.Reports.RegionReportControl
	{    		
		protected HtmlControl mapDivBorder;
		protected RegionCapture regionCapture;
		protected Literal mapDiv;
		protected Literal litLegend;
		protected DropDownList ddlStage;
		protected DropDownList ddlActivityType;
		protected DaySelector dtFrom;
		protected DaySelector dtTo;
		protected Label lblFrom;
		protected Label lblTo;
		protected Label lblStage;
		protected Label lblActivityType;
		protected Button btnSubmit;

		private void Page_Load(object sender, System.EventArgs e)
		{   
			dtFrom.AttachedLabel = lblFrom;
			dtTo.AttachedLabel = lblTo;

			// The map area and capture button appear only on postback, since only a submit renders
			// the map.
			mapDivBorder.Visible = IsPostBack;
			regionCapture.Visible = IsPostBack;
		}
		
        protected void btnSubmit_Click(object sender, System.EventArgs e)
        {   
            System.Collections.ArrayList listRegions = 
                new System.Collections.ArrayList();

            using (SqlConnection connection = Connections.Portal)
            {
                connection.Open();
    
                SqlCommand cmd = new SqlCommand("proc_ACT_GetBusinessOpportunitiesByGPS", connection);
                cmd.CommandType = CommandType.StoredProcedure;
            
                // The string null is the value of the "any" entry inserted in OnPreRender; when
                // that entry is selected, the procedure is called without this parameter.
                if (ddlStage.SelectedItem.Value != "null")
                    cmd.Parameters.Add("@IdPhase", SqlDbType.Int).Value = ddlStage.SelectedItem.Value;
                if (ddlActivityType.SelectedItem.Value != "null")
                    cmd.Parameters.Add("@IdActivity", SqlDbType.Int).Value = ddlActivityType.SelectedItem.Value;
                // Each date bound is sent only when its selector holds a date, so either end of
                // the range may be left open.
                if (!dtFrom.SelectedDate.IsNull)
                    cmd.Parameters.Add("@CreatedDateFrom", SqlDbType.DateTime).Value = dtFrom.SelectedDate.GetDateTime;
                if (!dtTo.SelectedDate.IsNull)
                    cmd.Parameters.Add("@CreatedDateTo", SqlDbType.DateTime).Value = dtTo.SelectedDate.GetDateTime;

                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Rows without a latitude or longitude cannot be placed and are skipped;
                        // they also do not count toward the no-data check.
                        if (reader.IsDBNull(reader.GetOrdinal("Latitude"))
                            || reader.IsDBNull(reader.GetOrdinal("Longitude"))
                            )
                        {
                            continue;
                        }

                        MapService.GeoValuePoint newpoint = new MapService.GeoValuePoint();
    
                        newpoint.Latitude = reader.GetDecimal(reader.GetOrdinal("Latitude"));
                        newpoint.Longitude = reader.GetDecimal(reader.GetOrdinal("Longitude"));

                        // Value1 takes the Total column and Value2 the Count column; a null in
                        // either makes the reader throw.
                        newpoint.Value1 = reader.GetDecimal(reader.GetOrdinal("Total"));
                        newpoint.Value2 = reader.GetInt32(reader.GetOrdinal("Count"));

                        listRegions.Add(newpoint);
                    }

                    reader.Close();
                }
                connection.Close();
            }

            MapService.Service service = CreateService();
            Guid renderingId = service.CreateRenderingContext();

            // Index 0 describes the Total, with the license currency as its unit; index 1
            // describes the Count, with no unit.
            MapService.LegendDescription[] legends = new MapService.LegendDescription[2];

            legends[0] = new MapService.LegendDescription();
            legends[0].Title = _.__["REPORTS_RegionBusinessOpportunitiesAndActivities_Total"];
            legends[0].UnitName = Core.Licensing.License.Currency;
            legends[0].Color = System.Drawing.Color.Red.ToArgb();

            legends[1] = new MapService.LegendDescription();
            legends[1].Title = _.__["REPORTS_RegionBusinessOpportunitiesAndActivities_Count"];
            legends[1].Color = System.Drawing.Color.Blue.ToArgb();

            // The ArrayList is copied into a typed array for the service call.
            service.SetDynamicValueIndicators(renderingId, 20, 5, legends, (MapService.GeoValuePoint[])listRegions.ToArray(typeof(MapService.GeoValuePoint)));

            MapService.HtmlOutputSettings settings = CreateOutputSettings();
            settings.MapWidth = 670;

            MapService.OutputHtmlFragment dynamicFragment
                = service.RenderHtmlFragment(renderingId, settings);

            // Registration keys derive from the control type, so these scripts are registered once
            // per page for this report type.
            Page.RegisterStartupScript(GetType().ToString() + "header", dynamicFragment.HeaderScripts);
            Page.RegisterClientScriptBlock(GetType().ToString() + "map", dynamicFragment.MapScript);

            mapDiv.Text = dynamicFragment.MapDiv;

            // An empty result still places the map, but the legend area shows the no-data message
            // instead.
            if (listRegions.Count == 0)
                litLegend.Text = _.__["REPORTS_Region_NoData"];
            else
                litLegend.Text = dynamicFragment.Legend;
        }
		
		protected override void OnPreRender(EventArgs e)
		{
			btnSubmit.Text = _.__["REPORTS_RegionBusinessOpportunitiesAndActivities_Submit"];
			lblFrom.Text = _.__["REPORTS_RegionBusinessOpportunitiesAndActivities_From"];
			lblTo.Text = _.__["REPORTS_RegionBusinessOpportunitiesAndActivities_To"];
			lblStage.Text = _.__["REPORTS_RegionBusinessOpportunitiesAndActivities_Stage"];
			lblActivityType.Text = _.__["REPORTS_RegionBusinessOpportunitiesAndActivities_ActivityType"];
			
			// The lists are bound only on the first request and restored from view state
			// afterwards; rebinding would add the "any" entry twice and reset the selection.
			if (!IsPostBack)
			{
				IActivityType[] activityTypes = ActivityTypeServices.ListAllActivityTypes();
				ddlActivityType.DataSource = activityTypes;
				ddlActivityType.DataTextField = "Name";
				ddlActivityType.DataValueField = "PrimaryKey";
				ddlActivityType.DataBind();
				
				// Inserted after DataBind, because binding clears the items, and at index 0 so it
				// is the default selection.
				ddlActivityType.Items.Insert(0, new ListItem(_.__["REPORTS_RegionBusinessOpportunitiesAndActivities_AnyActivity"], "null"));
			
				IBusinessOpportunityPhase[] opPhases = BusinessOpportunityPhaseServices.ListAllBusinessOpportunityPhases();
				ddlStage.DataSource = opPhases;
				ddlStage.DataTextField = "Name";
				ddlStage.DataValueField = "PrimaryKey";
				ddlStage.DataBind();
				
				ddlStage.Items.Insert(0, new ListItem(_.__["REPORTS_RegionBusinessOpportunitiesAndActivities_AnyPhase"], "null"));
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
