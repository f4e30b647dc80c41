/*
 * Plots one representative's visits for a single day on a map. The visits are drawn as points in
 * the order the procedure returns them, joined by a closed loop of lines. Page_Load shows the map
 * area only on postback and sets the date to today on the first request, and OnPreRender binds the
 * active users to the list. On submit, rows without usable coordinates are kept as null
 * placeholders, so the route breaks around them. The lines and points then go to the map service,
 * and its HTML fragment is written into the page.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using ASPNetPortal;
using TALTERIA.CRM.Dorledex.MapService;
using MapService = TALTERIA.CRM.Dorledex.MapService;
using Talteria.CRM.Core.Services;

namespace Talteria.CRM.Dorledex.DesktopModules.Campaigns.Reports.Pharma
{
	/// <summary>
	///		Summary description for TravelingSalesman.
	/// </summary>
	public class TravelingSalesman : RegionReportControl
	{
		protected System.Web.UI.HtmlControls.HtmlControl mapDivBorder;
		protected Talteria.CRM.Dorledex.DesktopModules.Campaigns.Reports.RegionCapture regionCapture;
		protected System.Web.UI.WebControls.Literal mapDiv;
		protected System.Web.UI.WebControls.Literal litLegend;
		protected System.Web.UI.WebControls.Label lblRepresentative;
		protected System.Web.UI.WebControls.DropDownList ddlRepresentative;
		protected System.Web.UI.WebControls.Label lblDate;
		protected Ixleria.Torlafen.Activities.Web.DaySelector dtDate;
		protected System.Web.UI.WebControls.Button btnSubmit;


		private void Page_Load(object sender, System.EventArgs e)
		{
			mapDivBorder.Visible = IsPostBack;
			regionCapture.Visible = IsPostBack;

			// The date picker is linked to lblDate, and OnPreRender sets that label's text.
			dtDate.AttachedLabel = lblDate;

			if (!IsPostBack)
				dtDate.SelectedDate = new Ixleria.Torlafen.Contacts.Support.NullableDateTime(DateTime.Today);
		}

		protected override void OnPreRender(EventArgs e)
		{
			lblDate.Text = _.__["REPORTS_PHARMA_TravelingSalesman_Date"];
			lblRepresentative.Text = _.__["REPORTS_PHARMA_TravelingSalesman_Representative"];

			btnSubmit.Text = _.__["REPORTS_PHARMA_TravelingSalesman_Show"];

			// Active users are bound only on the first request, so on postbacks the list depends
			// on keeping its items.
			if (!IsPostBack)
			{
				ddlRepresentative.DataSource = UserServices.GetUserByRole(PortalSecurity.EnumRoles.ActiveUser);
				ddlRepresentative.DataTextField = "Name";
				ddlRepresentative.DataValueField = "UserID";
				ddlRepresentative.DataBind();
			}
		}

		protected void btnSubmit_Click(object sender, System.EventArgs e)
		{
			// Nothing is drawn if validation fails or if there are no representatives to choose
			// from.
			if (Page.IsValid && ddlRepresentative.Items.Count > 0)
			{
				ArrayList Visits = new ArrayList(10);
				ArrayList Points = new ArrayList(10);
				using (SqlConnection conn = Connections.Portal)
				{
					conn.Open();
					SqlCommand cmd = new SqlCommand("proc_PHARMA_GetSalesAndVisits", conn);
					cmd.CommandType = CommandType.StoredProcedure;
					// @From and @To are midnight of the chosen day and midnight of the next day;
					// for 5 March that means 5 March 00:00 and 6 March 00:00.
					cmd.Parameters.Add("@From", SqlDbType.DateTime).Value = dtDate.SelectedDate.GetDateTime.Date;
					cmd.Parameters.Add("@To", SqlDbType.DateTime).Value = dtDate.SelectedDate.GetDateTime.Date.AddDays(1);
					cmd.Parameters.Add("@UserID", SqlDbType.Int).Value = Convert.ToInt32(ddlRepresentative.SelectedValue);
					SqlDataReader dr = cmd.ExecuteReader();
					try
					{
						// A null keeps the visit's position in the sequence, so a visit without
						// coordinates breaks the line that would pass through it.
						while (dr.Read())
							if (dr.IsDBNull(dr.GetOrdinal("Latitude")) || dr.IsDBNull(dr.GetOrdinal("Longitude")))
								Visits.Add(null);
							else
							{
								GeoPoint Visit = new GeoPoint();
								// InvalidCastException from GetDecimal is handled the same way as
								// a NULL coordinate.
								try
								{
									Visit.Latitude = dr.GetDecimal(dr.GetOrdinal("Latitude"));
									Visit.Longitude = dr.GetDecimal(dr.GetOrdinal("Longitude"));
								}
								catch (InvalidCastException)
								{
									Visits.Add(null);
									continue;
								}
								Visits.Add(Visit);

								GeoValuePoint Value = new GeoValuePoint();
								Value.Latitude = Visit.Latitude;
								Value.Longitude = Visit.Longitude;
								// Every point gets the same Value1, so all indicators have the
								// same value.
								Value.Value1 = 20;
								Points.Add(Value);
							}
						dr.Close();
					}
					finally
					{
						dr.Dispose();
					}
					conn.Close();
				}

				ArrayList Lines = new ArrayList(10);
				// One visit or none gives no lines at all.
				if (Visits.Count > 1)
				{
					// Adding the first visit again closes the loop; for example A, B, C becomes A,
					// B, C, A, which gives the lines A-B, B-C and C-A.
					Visits.Add(Visits[0]);
					for (int Index = 0; Index < Visits.Count - 1; Index++)
					{
						GeoPoint First = (GeoPoint)Visits[Index];
						GeoPoint Second = (GeoPoint)Visits[Index + 1];
						// Pairs with a missing end are skipped. If the first visit is null, the
						// loop is not closed.
						if (First != null && Second != null)
						{
							GeoLine Line = new GeoLine();
							Line.Width = 3;
							Line.StartPoint = First;
							Line.EndPoint = Second;
							Line.Offset = 15;
							Line.ColorArgb = Color.Blue.ToArgb();
							Lines.Add(Line);
						}
					}
				}

				GeoLine[] GeoLines = (GeoLine[])Lines.ToArray(typeof(GeoLine));
				GeoValuePoint[] GeoPoints = (GeoValuePoint[])Points.ToArray(typeof(GeoValuePoint));
				MapService.Service Serv = CreateService();
				// Each of the calls below passes this Guid, so it must be created before them.
				Guid g = Serv.CreateRenderingContext();
				Serv.AddLines(g, GeoLines, 0);
				Serv.AddValueIndicators(g, TitleType.None, DynamicBehavior.None, null, null, Color.Green.ToArgb(), GeoPoints);

				HtmlOutputSettings settings = CreateOutputSettings();
				// This replaces the 650 width set in CreateOutputSettings.
				settings.MapWidth = 670;
				OutputHtmlFragment HTMLFragmentResult = Serv.RenderHtmlFragment(g, settings);
				Page.RegisterStartupScript(GetType().ToString() + "header", HTMLFragmentResult.HeaderScripts);
				Page.RegisterClientScriptBlock(GetType().ToString() + "map", HTMLFragmentResult.MapScript);

				mapDiv.Text = HTMLFragmentResult.MapDiv;
				// If there are no plotted points, the no-data message is shown; otherwise the
				// legend is left empty.
				if (Points.Count == 0)
					litLegend.Text = _.__["REPORTS_Region_NoData"];
				else
					litLegend.Text = string.Empty;
			}
		}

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
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
