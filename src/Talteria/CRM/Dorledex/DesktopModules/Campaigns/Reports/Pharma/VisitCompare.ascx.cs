/*
 * Pharma report that lets the user pick a period and a sales representative, then plots summed
 * sales and visit counts as value indicators on a map. OnPreRender localizes the labels and fills
 * both lists on the first request. It keeps the custom date span shown or hidden to match the
 * period, both on the server and through a client onchange script. btnSubmit_Click turns the
 * period into a From/To range, reads per-location rows from a stored procedure and hands them to
 * the map service. It then writes the rendered map, scripts and legend into the page.
 */
namespace Talteria.CRM.Dorledex.DesktopModules.Campaigns.Reports.Pharma
{
	using MapService = TALTERIA.CRM.Dorledex.MapService;
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	
	using Ixleria.Torlafen.Activities.Web;
	using Ixleria.Torlafen.Activities.Entities;
	using Ixleria.Torlafen.Activities.Services;
	using ASPNetPortal;

	using Talteria.CRM.Core;

	
	public class VisitCompare: Talteria.CRM.Dorledex.DesktopModules.Campaigns.Reports.RegionReportControl
	{    
        protected HtmlControl mapDivBorder;
        protected RegionCapture regionCapture;
        protected Literal mapDiv;
        protected Literal litLegend;
        protected Label lblRepresentative;
        protected DropDownList ddlRepresentative;
        protected Button btnSubmit;
        protected Label lblPeriod;
        protected DropDownList ddlPeriod;
        protected HtmlControl period;
        protected Label lblFrom;
        protected DaySelector dtFrom;
        protected Label lblTo;
        protected DaySelector dtTo;

        /// <summary>
        /// The names of these values are the posted item values of ddlPeriod and the text the
        /// client script compares against, so renaming one changes what is posted and matched.
        /// </summary>
        protected enum Period
        {
            ActualMonth,
            YearToDate,
            Last12Month,
            Other
        }

        /// <summary>
        /// Enum.Parse throws if the posted value is not one of the Period names.
        /// </summary>
        protected Period CurrentPeriod
        {
            get
            {
                return (Period)Enum.Parse(typeof(Period), ddlPeriod.SelectedValue);
            }
        }

		private void Page_Load(object sender, System.EventArgs e)
		{   
            // The map border and picture capture are hidden on the first request because only a
            // submit, which is always a postback, produces the map.
            mapDivBorder.Visible = IsPostBack;
            regionCapture.Visible = IsPostBack;
            dtFrom.AttachedLabel = lblFrom;
            dtTo.AttachedLabel = lblTo;
		}

        protected override void OnPreRender(EventArgs e)
        {
            lblFrom.Text = _.__["REPORTS_PHARMA_VisitCompare_From"];
            lblTo.Text = _.__["REPORTS_PHARMA_VisitCompare_To"];
            lblPeriod.Text = _.__["REPORTS_PHARMA_VisitCompare_Period"];
            lblRepresentative.Text = _.__["REPORTS_PHARMA_VisitCompare_Representative"];

            btnSubmit.Text = _.__["REPORTS_PHARMA_VisitCompare_Show"];
            // The client ID of the period span is passed in so the script can toggle that element
            // when the selection changes.
            ddlPeriod.Attributes["onchange"] = String.Format("Period_Change(this,'{0}')", period.ClientID);
            Page.RegisterClientScriptBlock(typeof(VisitCompare).FullName, String.Format(@"
<script type=""text/javascript"">
// <![CDATA[
function Period_Change(oPeriod, sSpan) {{
  var oSpan = document.getElementById(sSpan);
  if (oPeriod.options[oPeriod.selectedIndex].value == '{0}')
    oSpan.style.display='block';
  else
    oSpan.style.display='none';
}}
// ]]>
</script>", Period.Other.ToString()));


            // The lists are filled only on the first request; on postbacks their items return
            // through view state, so adding them again would duplicate entries.
            if (!IsPostBack)
            {
                ddlPeriod.Items.Add(new ListItem(_.__["REPORTS_PHARMA_VisitCompare_ActualMonth"], Period.ActualMonth.ToString()));
                ddlPeriod.Items.Add(new ListItem(_.__["REPORTS_PHARMA_VisitCompare_YearToDate"], Period.YearToDate.ToString()));
                ddlPeriod.Items.Add(new ListItem(_.__["REPORTS_PHARMA_VisitCompare_Last12Month"], Period.Last12Month.ToString()));
                ddlPeriod.Items.Add(new ListItem(_.__["REPORTS_PHARMA_VisitCompare_Other"], Period.Other.ToString()));
                
                ddlRepresentative.DataSource = Core.Services.UserServices.GetUserByRole(PortalSecurity.EnumRoles.SalesRepresentative);
                ddlRepresentative.DataTextField = "Name";
                ddlRepresentative.DataValueField = "UserID";
                ddlRepresentative.DataBind();
                // ALL is inserted at index 0 after binding, so binding does not remove it and it
                // is the default choice; btnSubmit_Click turns it into a database null.
                ddlRepresentative.Items.Insert(0, new ListItem(_.__["REPORTS_PHARMA_VisitCompare_ALL"], "ALL"));
            }
            
            // Runs after the list is filled, so on the first request the selection is ActualMonth;
            // setting the style here keeps the span visible for Other after a postback re-renders
            // the page.
            if ((VisitCompare.Period)Enum.Parse(typeof(VisitCompare.Period), ddlPeriod.SelectedValue) == VisitCompare.Period.Other)
                period.Attributes["style"] = "display: block";
            else
                period.Attributes["style"] = "display: none";
        }

        protected void btnSubmit_Click(object sender, System.EventArgs e)
        {
            var today = DateTime.Today;
            object from;
            object to;

            switch (CurrentPeriod)
            {
                // The month range ends at the first of the next month: for any day in March, from
                // is March 1 and to is April 1.
                case Period.ActualMonth:
                    from = new DateTime(today.Year, today.Month, 1);
                    to = new DateTime(today.Year, today.Month, 1).AddMonths(1);
                    break;
                // Last12Month and YearToDate end at midnight of today, since DateTime.Today
                // carries no time of day.
                case Period.Last12Month:
                    from = today.AddMonths(-12);
                    to = today;
                    break;
                case Period.YearToDate:
                    from = new DateTime(today.Year, 1, 1);
                    to = today;
                    break;
                // An empty selector leaves its bound as DBNull, which is sent as a null parameter.
                case Period.Other:
                    from = dtFrom.SelectedDate.IsNull ? DBNull.Value : (object)dtFrom.SelectedDate.GetDateTime;
                    to = dtTo.SelectedDate.IsNull ? DBNull.Value : (object)dtTo.SelectedDate.GetDateTime;
                    break;
                default:
                    throw new NotImplementedException();
            }

            var data = new System.Collections.ArrayList(1000);

            using (var connection = ASPNetPortal.Connections.Portal)
            {
                connection.Open();

                var command = new SqlCommand("proc_PHARMA_GetSalesAndVisits", connection);
                command.CommandType = CommandType.StoredProcedure;
                command.CommandTimeout = 90;
                command.Parameters.Add("@From", SqlDbType.DateTime).Value = from;
                command.Parameters.Add("@To", SqlDbType.DateTime).Value = to;
                
                var parameter = command.Parameters.Add("@UserID", SqlDbType.Int);
                
                if (ddlRepresentative.SelectedValue == "ALL")
                    parameter.Value = DBNull.Value;
                else
                    parameter.Value = Convert.ToInt32(ddlRepresentative.SelectedValue );
                
                using (var reader = command.ExecuteReader())
                {
                    // The first point is created before the loop and a new one after each Add, so
                    // each row is written into a new point rather than the one just stored.
                    var value = new MapService.GeoValuePoint();

                    while (reader.Read())
                    {
                        value.Latitude = reader.GetDecimal(reader.GetOrdinal("Latitude"));
                        value.Longitude = reader.GetDecimal(reader.GetOrdinal("Longitude"));
                        // Value1 carries summed sales as a decimal and Value2 the visit count as
                        // an int; a null in any of these columns makes the reader throw.
                        value.Value1 = reader.GetDecimal(reader.GetOrdinal("SumSales"));
                        value.Value2 = reader.GetInt32(reader.GetOrdinal("SumVisits"));
                        
                        data.Add(value);

                        value = new MapService.GeoValuePoint();
                    }

                    reader.Close();
                }
                connection.Close();
            }

            var service = CreateService();
            var renderingContext = service.CreateRenderingContext();

            var legendSale = new MapService.LegendDescription();
            legendSale.Color = System.Drawing.Color.Red.ToArgb();
            legendSale.Title = _.__["REPORTS_PHARMA_VisitCompare_Sale"];
            // Sales are labelled with the license currency as their unit; the visits legend has no
            // unit.
            legendSale.UnitName = Talteria.CRM.Core.Licensing.License.Currency;
            
            var legendVisits = new MapService.LegendDescription();
            legendVisits.Color = System.Drawing.Color.Blue.ToArgb();
            legendVisits.Title = _.__["REPORTS_PHARMA_VisitCompare_VisitsCount"];
            
            service.SetDynamicValueIndicators(renderingContext, 20, 5, new MapService.LegendDescription[] { legendSale, legendVisits }, (MapService.GeoValuePoint[])data.ToArray(typeof(MapService.GeoValuePoint)));

            var settings = CreateOutputSettings();
            settings.MapWidth = 670;
            
            var fragment = service.RenderHtmlFragment(renderingContext, settings);

            // The keys are built from the control's type, so a second instance of this control on
            // the same page would not register its scripts again.
            Page.RegisterStartupScript(GetType().ToString() + "header", fragment.HeaderScripts);
            Page.RegisterClientScriptBlock(GetType().ToString() + "map", fragment.MapScript);

            mapDiv.Text = fragment.MapDiv;

            // With no rows the map is still placed, but the legend is replaced by the no-data
            // message.
            if (data.Count == 0)
                litLegend.Text = _.__["REPORTS_Region_NoData"];
            else
                litLegend.Text = fragment.Legend;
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
		
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler( this.Page_Load );
		}
		#endregion
	}
}
