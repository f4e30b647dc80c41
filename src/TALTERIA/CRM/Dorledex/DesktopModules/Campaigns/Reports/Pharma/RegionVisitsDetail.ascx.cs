/*
 * Renders a filterable region map report of visit totals. On each request OnPreRender fills the
 * filter lists: representatives from the Users table, the exclude options, years from a stored
 * procedure and months 1 to 12. Page_Load sets the localized captions and shows the result areas
 * only on postback. btnShow_Click reads the selections, loads one total per brick and works out a
 * legend step from the largest value. It then asks the map web service for an HTML fragment and
 * registers that fragment's scripts on the page. ASP.NET runs the click handler before
 * OnPreRender, so the selections are read before the lists are bound again.
 */
namespace TALTERIA.CRM.Dorledex.DesktopModules.Campaigns.Reports.Pharma
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using TALTERIA.CRM.Dorledex.MapService;
	using System.Threading;
	using System.Data.SqlClient;
	using System.Configuration;
	using System.Collections;
	
	public class RegionVisitsDetail : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Label lblReprezentants;
		protected System.Web.UI.WebControls.Label lblYear;
		protected System.Web.UI.WebControls.Label lblMonth;
		protected System.Web.UI.WebControls.Label lblNoData;
		protected System.Web.UI.WebControls.Label lblExclude;
		protected System.Web.UI.WebControls.Label lblYearValue;
		protected System.Web.UI.WebControls.Label lblReprezentantsValue;
		protected System.Web.UI.WebControls.Label lblMonthValue;
		protected System.Web.UI.WebControls.Label lblExcludeValue;
		protected System.Web.UI.WebControls.DropDownList ddlYear;
		protected System.Web.UI.WebControls.DropDownList ddlReprezentants;
		protected System.Web.UI.WebControls.DropDownList ddlMonth;
		protected System.Web.UI.WebControls.DropDownList ddlExclude;
		protected System.Web.UI.WebControls.Literal mapDiv;
		protected System.Web.UI.WebControls.Label lblL0;
		protected System.Web.UI.WebControls.Label lblL1;
		protected System.Web.UI.WebControls.Label lblL2;
		protected System.Web.UI.WebControls.Label lblL3;
		protected System.Web.UI.WebControls.Label lblL4;
		protected System.Web.UI.WebControls.Button btnShow;
		protected System.Web.UI.HtmlControls.HtmlTable table;
		protected System.Web.UI.HtmlControls.HtmlGenericControl mapDivBorder;
		protected System.Web.UI.WebControls.Label lblLog;
		protected System.Web.UI.HtmlControls.HtmlTableRow trData;
		protected System.Web.UI.HtmlControls.HtmlTable Table1;
		protected System.Web.UI.HtmlControls.HtmlTableRow trNoData;

        /// <summary>
        /// The month list is rebuilt on every request, so on postback the previous SelectedIndex is
        /// saved first and restored after DataBind. On the first request index 0 is selected, which
        /// is month 1.
        /// </summary>
        private void BindMonths()
        {
            int lastSelectedIndex = 0;
            if (IsPostBack) lastSelectedIndex = ddlMonth.SelectedIndex;
            DataTable tableMonths = new DataTable();
            tableMonths.Columns.Add("Month", typeof(int));
            for (int i = 1; i <= 12; i++) tableMonths.Rows.Add(new object[] { i });
            ddlMonth.DataSource = tableMonths;
            ddlMonth.DataTextField = "Month";
            ddlMonth.DataValueField = "Month";
            ddlMonth.DataBind();
            ddlMonth.SelectedIndex = lastSelectedIndex;

        }

        /// <summary>
        /// Years are bound only on the first request, and later requests keep the list from the
        /// previous request. OnPreRender still runs the years procedure every time, but its result
        /// is used only here.
        /// </summary>
        private void BindYears(DataTable tableYears)
        {
            if (!IsPostBack)
            {
                ddlYear.DataSource = tableYears;
                ddlYear.DataTextField = "Year";
                ddlYear.DataValueField = "Year";
                ddlYear.DataBind();
            }
        }

        /// <summary>
        /// Only active users with RoleID 1010 are listed. The "ALL" item is inserted after DataBind
        /// so it sits first and is the default selection. btnShow_Click turns that value into a
        /// database NULL.
        /// </summary>
        private void BindReprezentants()
        {
            if (!IsPostBack)
            {
                DataTable tableReprezentants = new DataTable();
                using (SqlConnection conn = new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]))
                {
                    conn.Open();
                    SqlDataAdapter adapterReprezentants = new SqlDataAdapter("SELECT U.Name, U.UserID FROM Users U INNER JOIN UserRoles UR ON UR.UserID = U.UserID WHERE UR.RoleID = 1010 AND U.IsActive = 1", conn);
                    adapterReprezentants.Fill(tableReprezentants);
                    conn.Close();
                }

                ddlReprezentants.DataSource = tableReprezentants;
                ddlReprezentants.DataTextField = "Name";
                ddlReprezentants.DataValueField = "UserID";
                ddlReprezentants.DataBind();
                ddlReprezentants.Items.Insert(0, new ListItem(ASPNetPortal._.__["REPORTS_RegionSales_ALL"], "ALL"));
            }
        }
		/// <summary>
		/// The member names double as the item values in ddlExclude and are turned back into enum
		/// values with Enum.Parse in btnShow_Click, so renaming a member changes both sides.
		/// </summary>
		private enum ExcludeType { None, Largest, TwoLargest };

		private void BindExclude()
		{
			if (!IsPostBack)
			{
				ddlExclude.Items.Add(new ListItem(ASPNetPortal._.__["REPORTS_RegionSales_ExcludeNone"], ExcludeType.None.ToString()));
				ddlExclude.Items.Add(new ListItem(ASPNetPortal._.__["REPORTS_RegionSales_ExcludeLargest"], ExcludeType.Largest.ToString()));
				ddlExclude.Items.Add(new ListItem(ASPNetPortal._.__["REPORTS_RegionSales_ExcludeTwoLargest"], ExcludeType.TwoLargest.ToString()));
			}
		}

        /// <summary>
        /// Binding happens here, after any click handler has run, so a postback first reads the old
        /// selections and only then rebinds.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            BindReprezentants();
            BindExclude();

            DataSet ds = new DataSet();
            using (SqlConnection conn = new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]))
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("EXEC proc_MRPT_GetYears", conn);
                SqlDataAdapter adapter = new SqlDataAdapter(cmd);
                adapter.Fill(ds);
                conn.Close();
            }
            BindYears(ds.Tables[0]);
            BindMonths();
        }

		private void Page_Load(object sender, System.EventArgs e)
		{
            lblReprezentants.Text = ASPNetPortal._.__["REPORTS_RegionSales_Reprezentant"];
            lblYear.Text = ASPNetPortal._.__["REPORTS_RegionSales_Year"];
            lblMonth.Text = ASPNetPortal._.__["REPORTS_RegionSales_Month"];
			lblExclude.Text = ASPNetPortal._.__["REPORTS_RegionSales_Exclude"];
            
			lblNoData.Text = ASPNetPortal._.__["REPORTS_RegionSales_NoData"];
			btnShow.Text = ASPNetPortal._.__["REPORTS_RegionSales_Show"];
			
			// The result areas start visible on every postback. btnShow_Click hides them again
			// when the query returns no rows.
			table.Visible = IsPostBack;
			mapDivBorder.Visible = IsPostBack;
			trData.Visible = IsPostBack;
		}

		protected void btnShow_Click(object sender, System.EventArgs e)
		{
			// инициализация
			Service service = new Service();
			service.Url = ConfigurationSettings.AppSettings["MapReportServiceUrl"];
			// A rendering context is created on the service before any data is read, and its id is
			// passed to every later service call.
			Guid id = service.CreateRenderingContext();
			ArrayList regions = new ArrayList();
			decimal maxValue = 0;
			bool empty = true;
			// This parse throws if the posted value is not one of the ExcludeType names.
			ExcludeType exclude = (ExcludeType)Enum.Parse(typeof(ExcludeType), ddlExclude.SelectedValue);
			
			using (SqlConnection conn = new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]))
			{
				conn.Open();
				// дані про округи - команда
				SqlCommand cmd = new SqlCommand("proc_MRPT_GetPharmaData", conn);
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.CommandTimeout = 90;
				cmd.Parameters.Add("@Year", SqlDbType.Int).Value = Convert.ToInt32(ddlYear.SelectedValue);
				cmd.Parameters.Add("@Month", SqlDbType.Int).Value = Convert.ToInt32(ddlMonth.SelectedValue);
				SqlParameter parameter = cmd.Parameters.Add("@id_Reprezentanat", SqlDbType.Int);
				// The "ALL" item passes NULL for the representative. Any other value must parse as
				// an int UserID.
				if (ddlReprezentants.SelectedValue == "ALL") parameter.Value = DBNull.Value; else parameter.Value = Convert.ToInt32(ddlReprezentants.SelectedValue);
				using (SqlDataReader reader = cmd.ExecuteReader())
				{
					while(reader.Read())
					{
						empty = false;
						// получение параметров округа
						int id_Brick = reader.GetInt32(reader.GetOrdinal("id_Brick"));
						// ValueTotal is read as an int and widened to decimal. maxValue keeps the
						// largest total and is the basis of the legend step when nothing is
						// excluded.
						decimal cnt = reader.GetInt32(reader.GetOrdinal("ValueTotal"));
						if (cnt > maxValue) maxValue = cnt;
						// установка параметров округа
						GeoPolygonRefByID poly = new GeoPolygonRefByID();
						poly.ID = id_Brick;
						// Each polygon links back to this same page path with IdBrick, the report
						// id from config, and IdOwner, Year and Month taken from the current
						// selections. IdOwner can be the literal "ALL".
						poly.HyperLink = String.Format("{0}?IdReport={1}&IdBrick={2}&IdOwner={3}&Year={4}&Month={5}", Page.Request.Url.GetLeftPart(UriPartial.Path), ConfigurationSettings.AppSettings["RegionVisitsAndSalesReportID"], id_Brick, ddlReprezentants.SelectedValue, ddlYear.SelectedValue, ddlMonth.SelectedValue);
						GeoValueRegion region = new GeoValueRegion();
						region.Value = cnt;
						region.PolygonIDs = new GeoPolygonRefByID[]{poly};
						regions.Add(region);
					}
					reader.Close();
				}
				conn.Close();
			}

			// вычисление перцентилей
			long l = (long) Math.Floor(maxValue / 4);
			// The legend step is a quarter of the reference value, rounded down. When excluding,
			// the list is sorted in descending order, the largest region's value is set to 0, and
			// the next value becomes the reference. Example: totals 1000, 400 and 200 give a step
			// of 250 with None, 100 with Largest, and 50 with TwoLargest, where 400 is also
			// zeroed. With a single region, Largest zeroes it but keeps the step at floor(max/4).
			if (exclude == ExcludeType.Largest || exclude == ExcludeType.TwoLargest) if (regions.Count > 0)
			{
				// определение исключаемых из статистики регионов
				regions.Sort(RegionComparer.Instance);
				((GeoValueRegion)regions[0]).Value = 0;
				if (regions.Count > 1) l = (long)Math.Floor(((GeoValueRegion)regions[1]).Value / 4);
				if (regions.Count > 1 && exclude == ExcludeType.TwoLargest)
				{
					((GeoValueRegion)regions[1]).Value = 0;
					if (regions.Count > 2) l = (long)Math.Floor(((GeoValueRegion)regions[2]).Value / 4);
				}	
			}

            // The summary labels echo the chosen filters, even when the result turns out empty.
            lblExcludeValue.Text = ddlExclude.SelectedItem.Text;
            lblReprezentantsValue.Text = ddlReprezentants.SelectedItem.Text;
            lblYearValue.Text = ddlYear.SelectedItem.Text;
            lblMonthValue.Text = ddlMonth.SelectedItem.Text;

			// возврат при отсутствии данных
			lblNoData.Visible = trNoData.Visible = empty;
			// With no rows the method returns before anything is rendered, and only the no-data
			// row is shown.
			if (empty)
			{
				table.Visible = false;
				mapDivBorder.Visible = false;
				trData.Visible = false;
				return;
			} else
			{
				// вывод легенды
				lblL0.Text = ((long)0).ToString("### ##0") + " " + ASPNetPortal._.__["REPORTS_RegionSales_Visit"];
				// The format "### ##0" inserts a literal space as the group separator, so 12345
				// prints as "12 345". The labels show the step times 0 to 4.
				lblL1.Text = l.ToString("### ##0") + " " + ASPNetPortal._.__["REPORTS_RegionSales_Visit"];
				lblL2.Text = (l*2).ToString("### ##0") + " " + ASPNetPortal._.__["REPORTS_RegionSales_Visit"];
				lblL3.Text = (l*3).ToString("### ##0") + " " + ASPNetPortal._.__["REPORTS_RegionSales_Visit"];
				lblL4.Text = (l*4).ToString("### ##0") + " " + ASPNetPortal._.__["REPORTS_RegionSales_Visit"];

                LegendDescription legendDescription = new LegendDescription();
                // The legend color is passed as a packed ARGB integer.
                legendDescription.Color = Color.Red.ToArgb();
				// отображение регионов
				service.SetRegionFormat(id, PolygonBubbleType.Description, PolygonDynamicBehavior.RedirectOnClick, 5, 0.5f, legendDescription);
				// The ArrayList is turned into the typed array that AddRegions expects. The values
				// zeroed by the exclude step are sent as 0.
				service.AddRegions(id, ((GeoValueRegion[])regions.ToArray(typeof(GeoValueRegion))));
				string key = ConfigurationSettings.AppSettings["GoogleAPIKey"];
				// установка параметров отрисовки карты
				HtmlOutputSettings htmlOptions = new HtmlOutputSettings();
				// The map has a fixed size of 600 by 400 and a fixed center and zoom, so these
				// values do not change with the data.
				htmlOptions.MapWidth = 600;
				htmlOptions.MapHeight = 400;
				htmlOptions.CentralLatitude = 49.75M;
				htmlOptions.CentralLongitude = 15.5M;
				htmlOptions.Zoom = 7;
				htmlOptions.GoogleAPIKey = key;
                // The current thread culture's LCID is passed so the service can localize the map
                // output.
                htmlOptions.LCID = System.Threading.Thread.CurrentThread.CurrentCulture.LCID;
                htmlOptions.MapProxyUrl = MapProxy.Url;
				// непосредственно отрисовка
				OutputHtmlFragment fragment = service.RenderHtmlFragment(id, htmlOptions);
				// регистрирование скриптов
				Page.RegisterStartupScript(this.GetType().ToString() + "header", fragment.HeaderScripts);
				mapDiv.Text = fragment.MapDiv;
				// The map script goes in as a client script block, so it is emitted earlier in the
				// page than the startup scripts that call loadMap.
				Page.RegisterClientScriptBlock(this.GetType().ToString() + "map", fragment.MapScript);
				// Uses addEventListener where present, else attachEvent; loadMap and GUnload are
				// expected to come from the registered map scripts.
				Page.RegisterStartupScript(this.GetType().ToString(),
                    @"
<script type='text/javascript'>
// <![CDATA[
<!--
  if (window.addEventListener) {
    window.addEventListener('load', loadMap, false);
    window.addEventListener('unload', GUnload, false);
  } else {
    window.attachEvent('onload', loadMap);
    window.attachEvent('onunload', GUnload);
  }
// -->
// ]]>
</script>");
			}
		}
		/// <summary>
		/// Sorts GeoValueRegion items by Value in descending order, so index 0 holds the largest
		/// total.
		/// </summary>
		private class RegionComparer : IComparer
		{
			/// <summary>
			/// Both arguments are cast to GeoValueRegion, so any other item in the list throws
			/// InvalidCastException.
			/// </summary>
			public int Compare(Object x, Object y)
			{
				GeoValueRegion a = (GeoValueRegion) x; GeoValueRegion b = (GeoValueRegion) y; 
				return b.Value.CompareTo(a.Value);
			}

			#region implement Singlton Pattern
			private static readonly object m_SyncRoot = new object();
			private static RegionComparer m_Instance = null;
			public static RegionComparer Instance
			{
				get
				{
					// The lock means concurrent requests share a single lazily created comparer.
					lock(m_SyncRoot)
					{
						if(m_Instance == null)
							m_Instance = new RegionComparer();
					}
					return m_Instance;
				}
			}
			#endregion done Singlton Pattern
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
			this.btnShow.Click += new System.EventHandler(this.btnShow_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

	}
}
