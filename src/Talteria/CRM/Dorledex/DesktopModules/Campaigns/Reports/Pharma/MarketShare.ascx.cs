/*
 * Draws a map of sales values per brick for one product, or all products, over a chosen month
 * range. Page_Load refills both year-month combos from the database on every request and shows the
 * map area only on postback. OnPreRender localizes the labels and registers the script that shows
 * the custom-range panel. On the first request it also fills the period and product lists.
 * btnSubmit_Click turns the period into a pair of yyyymm integers, reads brick names and runs the
 * sales procedure, then gives each brick a rendered HTML description and sends all regions to the
 * map service, whose HTML fragment is written into the page.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Drawing;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using ASPNetPortal;
using ASPNetPortal.Components;
using ASPNetPortal.Components.WebControls;
using _ = ASPNetPortal._; // both namespaces above hold a class _; the static _.__ is ASPNetPortal._
using TALTERIA.CRM.Dorledex.MapService;
using MapService = TALTERIA.CRM.Dorledex.MapService;
using Talteria.CRM.Core.Licensing;

namespace Talteria.CRM.Dorledex.DesktopModules.Campaigns.Reports.Pharma
{
	/// <summary>
	///		Summary description for MarketShare.
	/// </summary>
	public class MarketShare : RegionReportControl
	{
		/// <summary>
		/// The member names double as the period dropdown values, and CurrentPeriod parses them
		/// back by name. A value that is not one of these names makes Enum.Parse throw
		/// ArgumentException.
		/// </summary>
		protected enum Period
		{
			ActualMonth,
			YearToDate,
			Last12Month,
			Other,
		}

		/// <summary>
		/// The parse is case-sensitive because ignoreCase is false.
		/// </summary>
		protected Period CurrentPeriod
		{
			get { return (Period)Enum.Parse(typeof(Period), ddlPeriod.SelectedValue, false); }
		}
		protected HtmlControl mapDivBorder;
		protected RegionCapture regionCapture;
		protected Literal mapDiv;
		protected Literal litLegend;
		protected System.Web.UI.WebControls.DropDownList ddlFromYear;
		protected System.Web.UI.WebControls.DropDownList ddlFromMonth;
		protected System.Web.UI.WebControls.DropDownList ddlToYear;
		protected System.Web.UI.WebControls.DropDownList ddlToMonth;
		protected System.Web.UI.WebControls.Label lblFrom;
		protected System.Web.UI.WebControls.Label lblTo;
		protected System.Web.UI.WebControls.Label lblProduct;
		protected System.Web.UI.WebControls.Label lblPeriod;
		protected System.Web.UI.WebControls.DropDownList ddlProduct;
		protected System.Web.UI.WebControls.DropDownList ddlPeriod;
		protected System.Web.UI.WebControls.Button btnSubmit;
		protected HtmlControl period;
		protected YearMonthCombo ymcFrom;
		protected YearMonthCombo ymcTo;

		private void Page_Load(object sender, System.EventArgs e)
		{
			ArrayList YearMonths = new ArrayList(100);
			int YearMonth;
			SqlCommand cmd;

			using (SqlConnection conn = new SqlConnection(Connections.ConnectionString))
			{
				conn.Open();
				// The DESC order puts the newest month first in both combos.
				cmd = new SqlCommand("SELECT DISTINCT YearMonth FROM view_PHARMA_IMSRegional_YearMonth ORDER BY YearMonth DESC", conn);
				using (SqlDataReader dr = cmd.ExecuteReader())
				{
					while (dr.Read())
						YearMonths.Add(YearMonth = dr.GetInt32(dr.GetOrdinal("YearMonth")));
					dr.Close();
				}
				conn.Close();
			}

			// The ArrayList holds boxed ints, so ToArray(typeof(int)) yields an int array that the
			// cast accepts.
			int[] IntYearMonths = (int[])YearMonths.ToArray(typeof(int));
			ymcFrom.YearMonth = IntYearMonths;
			ymcTo.YearMonth = IntYearMonths;

			// On the first request nothing has been submitted, so the map and region capture stay
			// hidden.
			mapDivBorder.Visible = IsPostBack;
			regionCapture.Visible = IsPostBack;
		}

		protected override void OnPreRender(EventArgs e)
		{
			lblFrom.Text = _.__["REPORTS_PHARMA_MarketShare_From"];
			lblTo.Text = _.__["REPORTS_PHARMA_MarketShare_To"];
			lblProduct.Text = _.__["REPORTS_PHARMA_MarketShare_Product"];
			lblPeriod.Text = _.__["REPORTS_PHARMA_MarketShare_Period"];

			btnSubmit.Text = _.__["REPORTS_PHARMA_MarketShare_Show"];

			// The panel's ClientID is passed so the script can find the panel by its rendered id.
			ddlPeriod.Attributes["onchange"] = string.Format("Period_Change(this,'{0}')", period.ClientID);
			// The block is keyed by the type's full name, so it is registered once per page.
			// Braces are doubled for string.Format, and {0} becomes "Other".
			Page.RegisterClientScriptBlock(typeof(MarketShare).FullName, string.Format(@"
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
</script>",
				Period.Other.ToString()));

			// The lists are filled only on the first request, so later requests depend on the
			// lists keeping their items across postbacks.
			if (!IsPostBack)
			{
				ddlPeriod.Items.Add(new ListItem(_.__["REPORTS_PHARMA_MarketShare_ActualMonth"], Period.ActualMonth.ToString()));
				ddlPeriod.Items.Add(new ListItem(_.__["REPORTS_PHARMA_MarketShare_YearToDate"], Period.YearToDate.ToString()));
				ddlPeriod.Items.Add(new ListItem(_.__["REPORTS_PHARMA_MarketShare_Last12Month"], Period.Last12Month.ToString()));
				ddlPeriod.Items.Add(new ListItem(_.__["REPORTS_PHARMA_MarketShare_Other"], Period.Other.ToString()));

				DataTable dt = new DataTable();
				using (SqlConnection conn = Connections.Portal)
				{
					conn.Open();
					SqlDataAdapter da = new SqlDataAdapter("SELECT id_Product, Product FROM view_PHARMA_IMSRegional_Product ORDER BY Product", conn);
					da.Fill(dt);
					conn.Close();
				}
				ddlProduct.DataSource = dt;
				ddlProduct.DataTextField = "Product";
				ddlProduct.DataValueField = "id_Product";
				ddlProduct.DataBind();
				// "ALL" is inserted at index 0 after binding, which makes it the default. On
				// submit it is sent as a NULL product id.
				ddlProduct.Items.Insert(0, new ListItem(_.__["REPORTS_PHARMA_MarketShare_ALL"], "ALL"));
			}

			// This is the server-side copy of the client script, so the panel's visibility is
			// still correct after a postback. On the first request the first item, ActualMonth, is
			// the selected value.
			if ((Period)Enum.Parse(typeof(Period), ddlPeriod.SelectedValue, false) == Period.Other)
				period.Attributes["style"] = "display: block";
			else
				period.Attributes["style"] = "display: none";
		}

		protected void btnSubmit_Click(object sender, System.EventArgs e)
		{
			// Every period becomes year*100+month; for example, March 2024 gives 2024*100+3 =
			// 202403.
			DateTime today = DateTime.Today;
			int from;
			int to;
			switch (CurrentPeriod)
			{
				case Period.ActualMonth:
					from = today.Year * 100 + today.Month;
					to = from;
					break;
				case Period.Last12Month:
					// For example, in March 2024 this gives 202304 to 202403, a span of 12
					// calendar months.
					from = today.AddMonths(-11).Year * 100 + today.AddMonths(-11).Month;
					to = today.Year * 100 + today.Month;
					break;
				case Period.YearToDate:
					// For example, in May 2024 this gives 202401 to 202405.
					from = today.Year * 100 + 1;
					to = today.Year * 100 + today.Month;
					break;
				case Period.Other:
					// int.Parse throws when one of these lists has no numeric selected value.
					from = int.Parse(ddlFromYear.SelectedValue) * 100 + int.Parse(ddlFromMonth.SelectedValue);
					to = int.Parse(ddlToYear.SelectedValue) * 100 + int.Parse(ddlToMonth.SelectedValue);
					break;
				default:
					throw new InvalidOperationException();
			}

			// The SortedList maps a brick id to its name. A duplicate Id_Brick in the view makes
			// Add throw ArgumentException.
			SortedList Regions = new SortedList(100);
			SqlConnection conn = Connections.Portal;
			try
			{
				conn.Open();
				SqlCommand cmd = new SqlCommand("SELECT Id_Brick, [Name] FROM view_PHARMA_District", conn);
				SqlDataReader dr = cmd.ExecuteReader();
				try
				{
					while (dr.Read())
						Regions.Add(dr.GetInt32(dr.GetOrdinal("Id_Brick")), dr.GetString(dr.GetOrdinal("Name")));
					dr.Close();
				}
				finally
				{
					dr.Dispose();
				}
				conn.Close();
			}
			finally
			{
				conn.Dispose();
			}

			// The same two-row table is reused for every brick. Its value and name cells are
			// overwritten and the table is rendered again for each row, so every description is a
			// separate snapshot.
			HtmlTable HTMLTable = new HtmlTable();
			HTMLTable.Border = 0;
			HTMLTable.Align = "left";
			HTMLTable.Width = "150";

			HtmlTableRow HTMLTableRow = new HtmlTableRow();

			HtmlTableCell HTMLTableCell = new HtmlTableCell();
			HTMLTableCell.InnerText = _.__["REPORTS_PHARMA_MarketShare_BrickName"];
			HtmlTableCell CellBricktName = new HtmlTableCell();
			HTMLTableRow.Cells.Add(HTMLTableCell);
			HTMLTableRow.Cells.Add(CellBricktName);
			HTMLTable.Rows.Add(HTMLTableRow);

			HTMLTableRow = new HtmlTableRow();

			HTMLTableCell = new HtmlTableCell();
			HTMLTableCell.InnerText = _.__["REPORTS_PHARMA_MarketShare_Sale"];
			HtmlTableCell CellValue = new HtmlTableCell();
			HTMLTableRow.Cells.Add(HTMLTableCell);
			HTMLTableRow.Cells.Add(CellValue);
			HTMLTable.Rows.Add(HTMLTableRow);

			ArrayList Polygons = new ArrayList(75);
			conn = Connections.Portal;
			try
			{
				conn.Open();
				SqlCommand cmd = new SqlCommand("proc_PHARMA_GetIMSRegional", conn);
				cmd.CommandType = CommandType.StoredProcedure;
				// The procedure gets 90 seconds before the command times out.
				cmd.CommandTimeout = 90;
				cmd.Parameters.Add("@YearMonthFrom", SqlDbType.Int).Value = from;
				cmd.Parameters.Add("@YearMonthTo", SqlDbType.Int).Value = to;
				SqlParameter parId_Product = cmd.Parameters.Add("@id_Product", SqlDbType.Int);
				// "ALL" is sent as DBNull, and any other value is converted to an int product id.
				if (ddlProduct.SelectedValue == "ALL")
					parId_Product.Value = DBNull.Value;
				else
					parId_Product.Value = Convert.ToInt32(ddlProduct.SelectedValue);
				SqlDataReader dr = cmd.ExecuteReader();
				try
				{
					while (dr.Read())
					{
						int id_Brick = dr.GetInt32(dr.GetOrdinal("id_Brick"));

						StringBuilder Description = new StringBuilder(400);

						decimal ValueTotal = dr.GetDecimal(dr.GetOrdinal("ValueTotal"));
						CellValue.InnerText = FormatCurrency(ValueTotal);
						// A brick that is not in the district list gives a null name here.
						CellBricktName.InnerText = (string)Regions[id_Brick];

						// The table is rendered into the StringBuilder as HTML, and the polygon
						// below uses it as its description.
						using (StringWriter swDescription = new StringWriter(Description))
						using (HtmlTextWriter writerDescription = new HtmlTextWriter(swDescription))
							HTMLTable.RenderControl(writerDescription);

						// Each region refers to exactly one polygon by brick id, and its value is
						// the brick's ValueTotal.
						GeoPolygonRefByID Polygon = new GeoPolygonRefByID();
						Polygon.ID = id_Brick;
						Polygon.Description = Description.ToString();

						GeoValueRegion Region = new GeoValueRegion();
						Region.PolygonIDs = new GeoPolygonRefByID[] { Polygon };
						Region.Value = ValueTotal;

						Polygons.Add(Region);
					}
					dr.Close();
				}
				finally
				{
					dr.Dispose();
				}
				conn.Close();
			}
			finally
			{
				conn.Dispose();
			}

			// The Guid from CreateRenderingContext identifies this render, and every later call
			// passes it, so it must be created before the format, region and render calls.
			MapService.Service serv = CreateService();
			Guid g = serv.CreateRenderingContext();
			LegendDescription legendDescription = new LegendDescription();
			legendDescription.Color = Color.Red.ToArgb();
			legendDescription.Title = _.__["REPORTS_PHARMA_MarketShare_Legend"];
			legendDescription.UnitName = License.Currency;
			serv.SetRegionFormat(g, PolygonBubbleType.Description, PolygonDynamicBehavior.ShowBubbleOnClick, 5, 0.5f, legendDescription);
			serv.AddRegions(g, (GeoValueRegion[])Polygons.ToArray(typeof(GeoValueRegion)));

			HtmlOutputSettings settings = CreateOutputSettings();
			// This replaces the 650 width set in CreateOutputSettings.
			settings.MapWidth = 670;
			OutputHtmlFragment HTMLFragmentResult = serv.RenderHtmlFragment(g, settings);
			// The keys come from the runtime type name, so each script is registered once per
			// page.
			Page.RegisterStartupScript(GetType().ToString() + "header", HTMLFragmentResult.HeaderScripts);
			Page.RegisterClientScriptBlock(GetType().ToString() + "map", HTMLFragmentResult.MapScript);

			mapDiv.Text = HTMLFragmentResult.MapDiv;
			// When the procedure returns no rows, a no-data message is shown instead of the
			// legend.
			if (Polygons.Count == 0)
				litLegend.Text = _.__["REPORTS_Region_NoData"];
			else
				litLegend.Text = HTMLFragmentResult.Legend;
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
