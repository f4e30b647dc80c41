/*
 * Shows sales per brick on a map for a chosen product, year and month, optionally leaving the one
 * or two largest values off the scale. On first load OnPreRender fills the product and exclude
 * lists. On every request it rebuilds the year and month lists from the stored YearMonth values
 * and emits a script that refills months in the browser when the year changes. btnShow_Click loads
 * brick names and runs proc_PHARMA_GetIMSRegional. It builds one region per returned brick, sends
 * them to MapService, writes legend labels and registers the rendered map. Page_Load keeps the
 * results hidden until a postback.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ASPNetPortal;
using TALTERIA.CRM.Dorledex.MapService;

namespace TALTERIA.CRM.Dorledex.DesktopModules.Campaigns.Reports.Pharma
{
	public class RegionSalesList : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Label		lblProducts;
		protected System.Web.UI.WebControls.Label		lblYear;
		protected System.Web.UI.WebControls.Label		lblMonth;
		protected System.Web.UI.WebControls.Label		lblNoData;
		protected System.Web.UI.WebControls.Label		lblExclude;
		protected System.Web.UI.WebControls.Label		lblYearValue;
		protected System.Web.UI.WebControls.Label		lblProductsValue;
		protected System.Web.UI.WebControls.Label		lblMonthValue;
		protected System.Web.UI.WebControls.Label		lblExcludeValue;
		protected System.Web.UI.WebControls.DropDownList ddlYear;
		protected System.Web.UI.WebControls.DropDownList ddlProducts;
		protected System.Web.UI.WebControls.DropDownList ddlMonth;
		protected System.Web.UI.WebControls.DropDownList ddlExclude;
		protected System.Web.UI.WebControls.Literal mapDiv;
		protected System.Web.UI.WebControls.Label		lblL0;
		protected System.Web.UI.WebControls.Label		lblL1;
		protected System.Web.UI.WebControls.Label		lblL2;
		protected System.Web.UI.WebControls.Label		lblL3;
		protected System.Web.UI.WebControls.Label		lblL4;
		protected System.Web.UI.WebControls.Button	btnShow;
		protected System.Web.UI.HtmlControls.HtmlTable table;
		protected System.Web.UI.HtmlControls.HtmlGenericControl mapDivBorder;
		protected System.Web.UI.WebControls.Label lblLog;
		protected System.Web.UI.HtmlControls.HtmlTableRow trData;
		protected System.Web.UI.HtmlControls.HtmlTableRow trNoData;

		// ===============================================================================

		Hashtable bricks = new Hashtable();

		// ===============================================================================

		private void BindMonths(System.Collections.SortedList years)
		{
			// Rebinding resets the selection, so the month index is carried across postbacks; on
			// first load index 0, the lowest month, is chosen.
			int sel = 0;
			if (IsPostBack)
				sel = ddlMonth.SelectedIndex;

			DataTable table = new DataTable();
			table.Columns.Add("Month", typeof(int));

			// ddlYear must already be bound, because its selected value is the key into the
			// SortedList of years.
			ArrayList months = ((YearMonths)years[int.Parse(ddlYear.SelectedItem.Value)]).Months;
			// Months were collected newest first, so reading them backwards fills the table in
			// ascending order: stored [3,2,1] become rows 1, 2, 3.
			for(int i = 1; i <= months.Count; i++)
			{
				table.Rows.Add(new object[] { months[months.Count - i] });
			}

			ddlMonth.DataSource = table;
		    ddlMonth.DataTextField = "Month";
		    ddlMonth.DataValueField = "Month";
			ddlMonth.DataBind();

			ddlMonth.SelectedIndex = sel;
		}

		void BindYears(DataTable tableYears)
		{
			// Bound only on first load; on postback the items and selection come back from view
			// state, and tableYears is ignored.
			if (!IsPostBack)
			{
				ddlYear.DataSource = tableYears;
				ddlYear.DataTextField = "Year";
				ddlYear.DataValueField = "Year";
				ddlYear.DataBind();
			}
		}

		void BindProducts()
		{
			// Runs only on first load; ALL is inserted at index 0 after binding, so it is the
			// default and maps to a null product id in btnShow_Click.
			if (!IsPostBack)
			{
				DataTable table = new DataTable();
				using (SqlConnection conn = new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]))
				{
					conn.Open();
					SqlDataAdapter adapter = new SqlDataAdapter("SELECT id_Product, Product FROM view_PHARMA_IMSRegional_Product ORDER BY Product", conn);
					adapter.Fill(table);
					conn.Close();
				}

				ddlProducts.DataSource = table;
				ddlProducts.DataTextField = "Product";
				ddlProducts.DataValueField = "id_Product";
				ddlProducts.DataBind();
				ddlProducts.Items.Insert(0, new ListItem(_.__["REPORTS_RegionSales_ALL"], "ALL"));
			}
		}

		void BindExclude()
		{
			if (!IsPostBack)
			{
				// Item values are the enum names, so btnShow_Click can turn the selection back
				// with Enum.Parse.
				ddlExclude.Items.Add(new ListItem(_.__["REPORTS_RegionSales_ExcludeNone"], ExcludeType.None.ToString()));
				ddlExclude.Items.Add(new ListItem(_.__["REPORTS_RegionSales_ExcludeLargest"], ExcludeType.Largest.ToString()));
				ddlExclude.Items.Add(new ListItem(_.__["REPORTS_RegionSales_ExcludeTwoLargest"], ExcludeType.TwoLargest.ToString()));
			}
		}

		// ==========================================================================

		private class YearMonths
		{
			public YearMonths(int year)
			{
				this.Year = year;
				this.Months = new ArrayList();
			}

			public int Year;

			/// <summary>
			/// Holds months in the order read, which is newest first.
			/// </summary>
			public ArrayList Months;

			/// <summary>
			/// Writes Months backwards as a JavaScript array literal in ascending order: [3,2,1]
			/// becomes "[1,2,3]", and an empty list gives "[]".
			/// </summary>
			public string GetJSArray()
			{
				StringBuilder sb = new StringBuilder();

				sb.Append("[");
				for(int i = Months.Count-1; i > -1; i--)
				{
					sb.Append(Months[i]);
					if (i != 0)
						sb.Append(",");
				}
				sb.Append("]");
					
				return sb.ToString();
			}
		}

		//===============================================================================

		private enum ExcludeType
		{
			/// <summary>
			/// None keeps every region on the scale; Largest and TwoLargest zero the top one or two
			/// values in btnShow_Click and rebase the legend on the next value.
			/// </summary>
			None,
			Largest,
			TwoLargest
		}

		// ==========================================================================

		protected override void OnPreRender(EventArgs e)
		{
			// ----------------------------------

			BindProducts();
			// OnPreRender runs after btnShow_Click, so list binding and the month script happen
			// after any click handling on each request.
			BindExclude();

			// ----------------------------------

			System.Collections.SortedList years = new System.Collections.SortedList();

			// ----------------------------------

			DataTable tableYears = new DataTable();
			// Gets one row per distinct year in first-seen order, which is newest first given the
			// query's DESC order.
			tableYears.Columns.Add("Year", typeof(int));

			// ----------------------------------

			using (SqlConnection conn = new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]))
			{
				conn.Open();
				
				SqlCommand cmd = new SqlCommand("SELECT DISTINCT YearMonth FROM view_PHARMA_IMSRegional_YearMonth ORDER BY YearMonth DESC", conn);
				using (SqlDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						// The last two digits are the month and the rest the year: 123405 gives
						// year 1234, month 5.
						int y = reader.GetInt32(reader.GetOrdinal("YearMonth"));
						
						int year = y/100;
						int	month = y%100;
												
						YearMonths yms = null;
						
						// The SortedList is keyed by year, so years.Values later iterates in
						// ascending year order whatever the read order.
						if (years.Contains(year))
							yms = (YearMonths)years[year];
						else 
						{
							yms = new YearMonths(year);
							years.Add(year, yms);
							tableYears.Rows.Add(new object[] { year });
						}

						yms.Months.Add(month);
					}
					
					reader.Close();
				}

				conn.Close();
			}

			// ----------------------------------

			BindYears(tableYears);
			// Must follow BindYears, because BindMonths reads ddlYear.SelectedItem.
			BindMonths(years);

			// ----------------------------------

			ddlYear.Attributes["onchange"] = "reloadMonths()";

			// ---------------------------------

			StringBuilder sb = new StringBuilder();
			
			sb.Append("<script type='text/javascript'>\n");
			sb.Append("// <![CDATA[\n");
			sb.Append("<!--\n");
			// aYearMonth is indexed by the year number itself, e.g. aYearMonth[1234]=[1,2,3];
			sb.Append("var aYearMonth=new Array();");
			
			foreach (YearMonths yms in years.Values)
				sb.Append(string.Format("aYearMonth[{0}]={1};\n", yms.Year, yms.GetJSArray()));

			sb.Append("function reloadMonths() {\n");
			sb.Append(string.Format("  var eYearCombo = document.getElementById('{0}');\n", ddlYear.ClientID));
			sb.Append(string.Format("  var eMonthCombo = document.getElementById('{0}');\n", ddlMonth.ClientID));
			sb.Append("  var iSelectedIndex = eYearCombo.selectedIndex;\n");
			// The selected option's innerText is the year text, used as the array key; the month
			// list is then cleared and rebuilt from that array.
			sb.Append("  var aMonths = aYearMonth[eYearCombo.options[iSelectedIndex].innerText];\n");
			sb.Append("  eMonthCombo.options.length = 0;\n");
			// Filling from the end backwards still puts aMonths[i] at option i, so options keep
			// ascending order.
			sb.Append("  for(var i = aMonths.length-1; i > -1; i--) {\n");
			sb.Append("    eMonthCombo.options[i] = new Option(aMonths[i], aMonths[i]);");
			sb.Append("  }\n");
			sb.Append("}\n");
			sb.Append("// -->\n");
			sb.Append("// ]]>");
			sb.Append("</script>");

			// With a fixed key, the script is registered once per page.
			Page.RegisterStartupScript(this.GetType().ToString()+"months", sb.ToString());			
		}

		// ===============================================================================

		private	void Page_Load(object sender, EventArgs e)
		{
			// labels

			lblProducts.Text = _.__["REPORTS_RegionSales_Products"];
			lblYear.Text = _.__["REPORTS_RegionSales_Year"];
			lblMonth.Text = _.__["REPORTS_RegionSales_Month"];
			lblExclude.Text = _.__["REPORTS_RegionSales_Exclude"];
			lblNoData.Text = _.__["REPORTS_RegionSales_NoData"];
			btnShow.Text = _.__["REPORTS_RegionSales_Show"];

			// default view state

			table.Visible = IsPostBack;
			// On first load the results area stays hidden; on a postback it is shown here, and
			// btnShow_Click hides it again when no rows come back.
			mapDivBorder.Visible = IsPostBack;
			trData.Visible = IsPostBack;
		}

		// ===============================================================================

		private class RegionComparer : IComparer
		{
			public RegionComparer()
			{
			}
			
			/// <summary>
			/// Compares ry to rx, so sorting is descending by Value: values 5, 9, 2 sort to 9, 5,
			/// 2.
			/// </summary>
			public int Compare(object x, object y)
			{
				GeoValueRegion rx = (GeoValueRegion)x;
				GeoValueRegion ry = (GeoValueRegion)y;
				return ry.Value.CompareTo(rx.Value);
			}

			private static object m_SyncRoot = new Object();
			private static RegionComparer m_Instance = null;
			/// <summary>
			/// Lazily creates one shared, stateless comparer; the lock makes concurrent first
			/// callers see a single instance.
			/// </summary>
			public static RegionComparer Instance
			{
				get
				{
					lock (m_SyncRoot)
					{
						if (m_Instance == null)
							m_Instance = new RegionComparer();
					}
					return m_Instance;
				}
			}
		}

		/// <summary>
		/// Runs on postback after Page_Load and before OnPreRender rebinds the lists, so it reads
		/// the selections posted with the click.
		/// </summary>
		protected void btnShow_Click(object sender, System.EventArgs e)
		{
			// --------------------------------------------------
			// Vykresleni
			// --------------------------------------------------

			MapService.Service obj = new MapService.Service();
			obj.Url =	ConfigurationSettings.AppSettings["MapReportServiceUrl"];

			// The Guid links SetRegionFormat, AddRegions and RenderHtmlFragment to one rendering
			// context.
			Guid id	= obj.CreateRenderingContext();

			System.Collections.ArrayList regions = new System.Collections.ArrayList();
			// maxValue starts at 0, so with no rows, or only non-positive totals, the legend step
			// is 0.
			decimal maxValue = 0;
			bool	noData = true;

			// Enum.Parse works because the dropdown values are the enum names set in BindExclude.
			ExcludeType exclude = (ExcludeType)Enum.Parse(typeof(ExcludeType), ddlExclude.SelectedValue);

			lblExcludeValue.Text = ddlExclude.SelectedItem.Text;
			lblProductsValue.Text =	ddlProducts.SelectedItem.Text;
			lblYearValue.Text = ddlYear.SelectedItem.Text;
			lblMonthValue.Text = ddlMonth.SelectedItem.Text;
	
			using (SqlConnection conn = new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]))
			{
				conn.Open();

				// ----------------------------------------------------------------
				// BRICKS
				// ----------------------------------------------------------------
				SqlCommand cmd = new SqlCommand("SELECT Id_Brick, [Name], CentralLatitude, CentralLongitude FROM view_PHARMA_District", conn);

				using (SqlDataReader reader	= cmd.ExecuteReader())
				{
					// Hashtable.Add throws on a duplicate Id_Brick; the field starts empty each
					// request because the control is created anew per request.
					while (reader.Read())
						bricks.Add(reader.GetInt32(reader.GetOrdinal("Id_Brick")), reader.GetString(reader.GetOrdinal("Name")));

					reader.Close();
				}

				// ----------------------------------------------------------------
				// NACTENI DAT
				// ----------------------------------------------------------------

				cmd = new SqlCommand("proc_PHARMA_GetIMSRegional", conn);
				cmd.CommandType	= System.Data.CommandType.StoredProcedure;
				cmd.CommandTimeout = 90;

				// parameters

				cmd.Parameters.Add("@YearMonth", SqlDbType.Int).Value =	Convert.ToInt32(ddlYear.SelectedValue) * 100 + Convert.ToInt32(ddlMonth.SelectedValue);

				// @YearMonth is rebuilt as year*100+month, the reverse of the split in
				// OnPreRender: 1234 and 5 give 123405. The ALL entry becomes DBNull for
				// @id_Product.
				SqlParameter paramIdProduct = cmd.Parameters.Add("@id_Product", SqlDbType.Int);
				if (ddlProducts.SelectedValue == "ALL")
					paramIdProduct.Value = DBNull.Value;
				else
					paramIdProduct.Value = Convert.ToInt32(ddlProducts.SelectedValue);

				using (SqlDataReader reader	= cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						noData = false;

						int id_Brick = reader.GetInt32(reader.GetOrdinal("id_Brick"));
						decimal valueTotal = reader.GetDecimal(reader.GetOrdinal("ValueTotal"));

						// Tracks the largest total over all rows, before any exclusion.
						if (valueTotal > maxValue)
							maxValue = valueTotal;

						// Bubble HTML for the brick; the custom format "# ### ##0" uses literal
						// spaces, so 1234567.8 renders as "1 234 568".
						string description =
							"<table border=0 align=left width=150>"+
							"<tr>"+
							"<td>" + _.__["REPORTS_RegionSales_BrickName"] + "</td>"+
							"<td>" + bricks[id_Brick].ToString() + "</td>"+
							"</tr>"+
							"<tr>"+
							"<td>" + _.__["REPORTS_RegionSales_Sale"] + "</td>"+
							"<td>" + valueTotal.ToString("# ### ##0") + " Kč</td>"+
							"</tr>"+
							"</table>";

						// Each row becomes one region holding a single polygon referenced by brick
						// id, with the total as Value.
						GeoPolygonRefByID poly = new GeoPolygonRefByID();
						poly.Description = description;
						poly.ID = id_Brick;
						GeoValueRegion pbEntry = new GeoValueRegion();
						pbEntry.Value =	valueTotal;
						pbEntry.PolygonIDs = new GeoPolygonRefByID[]{poly};
						regions.Add(pbEntry);
					}

					reader.Close();
				}

				conn.Close();
			}

			// -------------------------------------------------

			long avg = (long)Math.Floor(maxValue/4);

			// avg is a quarter of the legend top; max 800 gives 200. With exclusion, regions are
			// sorted descending, the top one or two are zeroed and avg is rebased on the next
			// value. The (long) cast applies before /4, so it is integer division: 1000, 800, 400
			// with TwoLargest give 0, 0, 400 and avg 100. With only two regions and TwoLargest,
			// avg stays at the second value / 4.
			if (exclude == ExcludeType.Largest || exclude == ExcludeType.TwoLargest)
			{
				if (regions.Count > 0)
				{
					regions.Sort(RegionComparer.Instance);
					((GeoValueRegion)regions[0]).Value = 0;
					if (regions.Count > 1)
						avg = (long)((GeoValueRegion)regions[1]).Value/4;
					if (regions.Count > 1 && exclude == ExcludeType.TwoLargest)
					{
						((GeoValueRegion)regions[1]).Value = 0;
						if (regions.Count > 2)
							avg = (long)((GeoValueRegion)regions[2]).Value/4;
					}
				}
			}

			// -------------------------------------------------

			lblNoData.Visible = trNoData.Visible = noData;

			// With no rows, the results table, map border and data row are hidden and nothing is
			// sent for rendering.
			if (noData)
			{
				table.Visible = false;
				mapDivBorder.Visible = false;
				trData.Visible = false;
			}
			else
			{
				// The labels read 0, avg, 2avg, 3avg and 4avg; avg 200 gives 0 to 800 in steps of
				// 200.
				lblL0.Text = ((long)0).ToString("# ### ##0") + " Kč";
				lblL1.Text = avg.ToString("# ### ##0") + " Kč";
				lblL2.Text = (avg*2).ToString("# ### ##0") + " Kč";
				lblL3.Text = (avg*3).ToString("# ### ##0") + " Kč";
				lblL4.Text = (avg*4).ToString("# ### ##0") + " Kč";

				LegendDescription legend = new LegendDescription();
				legend.Color = Color.Red.ToArgb();

				obj.SetRegionFormat(
					id,
					MapService.PolygonBubbleType.Description,
					MapService.PolygonDynamicBehavior.ShowBubbleOnClick,
					5, 	//	maxSteps;
					0.5f,	//	alpha;
					legend );

				obj.AddRegions(id, (GeoValueRegion[])regions.ToArray(typeof(GeoValueRegion)));

				// ------------------------------------------------

				string GoogleAPIKey = ConfigurationSettings.AppSettings["GoogleAPIKey"];

				MapService.HtmlOutputSettings settings = new HtmlOutputSettings();
				settings.MapWidth = 650;
				settings.MapHeight = 400;
				// The centre and zoom are fixed here, whereas the detail view centres on its
				// brick.
				settings.CentralLatitude = (decimal)49.75;
				settings.CentralLongitude = (decimal)15.5;
				settings.Zoom = 7;
				settings.GoogleAPIKey = GoogleAPIKey;
				settings.LCID = Thread.CurrentThread.CurrentCulture.LCID;
                settings.MapProxyUrl = MapProxy.Url;

				MapService.OutputHtmlFragment output = obj.RenderHtmlFragment(id, settings);

				// ------------------------------------------------

				Page.RegisterStartupScript(this.GetType().ToString()+"header", output.HeaderScripts );

				mapDiv.Text = output.MapDiv;
                // Header scripts go out as a startup script and the map script as a client script
                // block, under type-derived keys so each is registered once.
                Page.RegisterClientScriptBlock(this.GetType().ToString() + "map", output.MapScript);

				Page.RegisterStartupScript(this.GetType().ToString(), @"
<script type='text/javascript'>
// <![CDATA[
<!--
  if (window.addEventListener) { window.addEventListener('load', loadMap, false); window.addEventListener('unload', GUnload, false); }
  else { window.attachEvent('onload', loadMap); window.attachEvent('onunload', GUnload); }
// -->
// ]]>
</script>");

				// ------------------------------------------------
			}
		}

		// ===============================================================================

		protected override void OnInit(EventArgs e)
		{
			// Wires btnShow.Click and Load before base.OnInit, so both handlers are in place
			// before their events fire.
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{    
			this.btnShow.Click += new System.EventHandler(this.btnShow_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		// ===============================================================================
	} //RegionSalesList
}
