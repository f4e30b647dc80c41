/*
 * Builds a map report for one region, picked by the IdBrick query-string value, showing pharmacy
 * sales from a semicolon-separated file and visit counts per contact person from SQL Server.
 * Page_Load fills the filter drop-downs through OnPreRender. On first load it preselects the
 * representative, year and month from the request and then calls SelectData. On postback the Show
 * button runs the same two steps. SelectData opens a rendering context on the map web service and
 * highlights the region. SelectInfoPharmdata and SelectPharamaData then add their points to that
 * same context before the HTML fragment and its scripts are written into the page.
 */
namespace TALTERIA.CRM.Dorledex.DesktopModules.Campaigns.Reports.Pharma
{
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Configuration;
	using System.Collections;
	using System.Data.SqlClient;
	using System.Data;
	using System.Data.Common;
	using System.IO;
	using System.Text;

	using TALTERIA.CRM.Dorledex.MapService;
	using ASPNetPortal;

	public class RegionVisitsAndSaleDetail : System.Web.UI.UserControl
	{
		/// <summary>
		/// The enum names, not the numbers, become the item values of ddlExclude in BindExclude.
		/// </summary>
		private enum ExcludeType
		{
			None = 0,
			Largest = 1,
			TwoLargest = 2
		}

		protected System.Web.UI.WebControls.Label lblProducts;
		protected System.Web.UI.WebControls.Label lblReprezentants;
		protected System.Web.UI.WebControls.Label lblYear;
		protected System.Web.UI.WebControls.Label lblMonth;
		protected System.Web.UI.WebControls.Label lblNoData;
		protected System.Web.UI.WebControls.Label lblExclude;
		protected System.Web.UI.WebControls.DropDownList ddlYear;
		protected System.Web.UI.WebControls.DropDownList ddlProducts;
		protected System.Web.UI.WebControls.DropDownList ddlReprezentants;
		protected System.Web.UI.WebControls.DropDownList ddlMonth;
		protected System.Web.UI.WebControls.DropDownList ddlExclude;
		protected System.Web.UI.WebControls.Literal mapDiv;
		protected System.Web.UI.WebControls.Label lblLog;

		
		protected System.Web.UI.WebControls.Label lblYearValue;
		protected System.Web.UI.WebControls.Label lblProductsValue;
		protected System.Web.UI.WebControls.Label lblReprezentantsValue;
		protected System.Web.UI.WebControls.Label lblMonthValue;
		protected System.Web.UI.WebControls.Label lblExcludeValue;
		
		
		protected System.Web.UI.WebControls.Label lblL0;
		protected System.Web.UI.WebControls.Label lblL1;
		protected System.Web.UI.WebControls.Label lblL2;
		protected System.Web.UI.WebControls.Label lblL3;
		protected System.Web.UI.WebControls.Label lblL4;
		protected System.Web.UI.WebControls.Button btnShow;
		protected System.Web.UI.WebControls.Button btnSaveImage;
		protected System.Web.UI.WebControls.Button btnPrint;
		protected System.Web.UI.WebControls.Button btnClose;
		protected System.Web.UI.HtmlControls.HtmlTable table;
		protected System.Web.UI.HtmlControls.HtmlGenericControl mapDivBorder;
		protected System.Web.UI.HtmlControls.HtmlTableRow trData;
		protected System.Web.UI.HtmlControls.HtmlTableRow trNoData;

		/// <summary>
		/// Region id from the IdBrick query string, or -1 when it is missing or not an integer. It
		/// is used for the district lookup, the highlighted polygon and the visit query.
		/// </summary>
		private int m_BrickId;

		/// <summary>
		/// Raw coordinate strings of the current visit row, in the fixed-position format that
		/// ParseLatitude and ParseLongitude expect.
		/// </summary>
		private string m_Latitude;
		private string m_Longitude;
		/// <summary>
		/// Region centre read in SelectData and used as the map centre. If the district query
		/// returns no row, both stay at their default of 0.
		/// </summary>
		private decimal b_Latitude;
		private decimal b_Longitude;
		/// <summary>
		/// Per-row values that SelectPharamaData overwrites while it reads; they carry nothing
		/// between requests.
		/// </summary>
		private string m_ReprezentantName;
		private Guid m_ContactPersonId;
		private string m_ContactPersonName;
		private int m_ValueTotal;
		protected System.Web.UI.WebControls.Label lblReprezentantssValue;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.HtmlControls.HtmlTable Table1;

		

		/// <summary>
		/// Rendering-context handle returned by the map service. SelectData must set it before
		/// SelectInfoPharmdata and SelectPharamaData add points to it.
		/// </summary>
		Guid contextId;

		
		/// <summary>
		/// Map web service proxy; its Url is assigned from configuration at the start of each
		/// SelectData call.
		/// </summary>
		Service service = new Service();

		/// <summary>
		/// Reads fixed positions: char 0 is the hemisphere letter, chars 2-3 are degrees, 5-6 are
		/// minutes and 8-10 are thousandths of a minute. For example, "N 50 05.123" gives 50 + 5/60
		/// + 123/60000 = 50.0853833. Only a leading "S" makes the result negative.
		/// </summary>
		private decimal ParseLatitude(string latitude)
		{
			decimal GPSPos = decimal.Parse(latitude.Substring(2, 2));

			GPSPos += decimal.Parse((latitude.Substring(5, 2))) / (decimal)60;
			GPSPos += decimal.Parse((latitude.Substring(8, 3))) / (decimal)60 / (decimal)1000;

			GPSPos *= (latitude.Substring(0, 1) == "S" ? -1 : 1);

			return GPSPos;
		}

		/// <summary>
		/// Same scheme as ParseLatitude, shifted one character for three-digit degrees: chars 2-4
		/// degrees, 6-7 minutes, 9-11 thousandths. For example, "E 014 25.500" gives 14 + 25/60 +
		/// 500/60000 = 14.425. Only a leading "W" negates.
		/// </summary>
		private decimal ParseLongitude(string longitude)
		{
			decimal GPSPos = decimal.Parse(longitude.Substring(2, 3));

			GPSPos += decimal.Parse((longitude.Substring(6, 2))) / (decimal)60;
			GPSPos += decimal.Parse((longitude.Substring(9, 3))) / (decimal)60 / (decimal)1000;

			GPSPos *= (longitude.Substring(0, 1) == "W" ? -1 : 1);

			return GPSPos;
		}

		/// <summary>
		/// Unlike the other binders, this rebinds on every call, so it saves the selected index
		/// first and restores it after DataBind. On first load the index is 0, which is month 1.
		/// </summary>
		private void BindMonths()
		{	
			int oldIndex = 0;

			if (Page.IsPostBack)
				oldIndex = ddlMonth.SelectedIndex;

			DataTable months = new DataTable();

			months.Columns.Add("Month", typeof(int));

			// Text and value are both the plain number 1 to 12 with no leading zero.
			// SelectInfoPharmdata relies on this when it compares months from the file.
			for (int i = 1; i <= 12; i++)
			{
				months.Rows.Add(new object[] { i });
			}

			this.ddlMonth.DataSource = months;
			this.ddlMonth.DataTextField = "Month";
			this.ddlMonth.DataValueField = "Month";

			this.ddlMonth.DataBind();

			this.ddlMonth.SelectedIndex = oldIndex;
		}

		/// <summary>
		/// Binds only on first load; after that the list and its selection come back from view
		/// state.
		/// </summary>
		private void BindYears(DataTable tableYears)
		{
			if (!Page.IsPostBack)
			{
				this.ddlYear.DataSource = tableYears;
				this.ddlYear.DataTextField = "Year";
				this.ddlYear.DataValueField = "Year";

				this.ddlYear.DataBind();
			}
		}

		/// <summary>
		/// Fills the product list from the same CSV file that SelectInfoPharmdata reads, keyed by
		/// column 0 with column 1 as the name. This happens only on first load.
		/// </summary>
		private void BindProducts()
		{
			if (!Page.IsPostBack)
			{	
				StreamReader sr = new StreamReader(ConfigurationSettings.AppSettings["InfoPharmCsvDataFile"], Encoding.UTF8);
                SortedList temp= new SortedList();



				DataTable table = new DataTable();

				table.Columns.Add("SUKL");
				table.Columns.Add("NAME");

				try
				{
					// The first line is read and discarded as a header. At least one further line
					// must follow, because the loop reads vstup.Length before it checks for null.
					string vstup = sr.ReadLine();	vstup = sr.ReadLine();					
					
					do
					{
						if (vstup.Length > 0)
						{
							string[] data = vstup.Split(";".ToCharArray());

							// The SortedList serves only as a seen-set on column 0; the first name
							// met for a code is kept and later rows are skipped.
							if(!temp.ContainsKey (data[0])) //Vyhni se duplicit
							{
								temp.Add(data[0],data[1]);
								table.Rows.Add(new object[] { data[0], data[1] });
							}					
						}
						vstup = sr.ReadLine();
					}
					while(vstup != null);

				}
				finally
				{
					sr.Close();
				}


				// Sorting through a DataView orders the items by product name rather than by file
				// order.
				DataView view=new DataView(table);
				view.Sort="NAME";

				this.ddlProducts.DataSource = view;
				this.ddlProducts.DataTextField = "NAME";
				this.ddlProducts.DataValueField = "SUKL";

				this.ddlProducts.DataBind();

				// "ALL" is inserted after binding so it stays at index 0. SelectInfoPharmdata
				// treats it as "no product filter".
				this.ddlProducts.Items.Insert(0, new ListItem(_.__["REPORTS_RegionSales_ALL"], "ALL"));

				table.Dispose();
			}

		}

		/// <summary>
		/// Loads active users holding role 1010 on first load only. The "ALL" item at index 0 is
		/// turned into a null parameter by SelectPharamaData.
		/// </summary>
		private void BindReprezentants()
		{
			if (!Page.IsPostBack)
			{
				DataTable table = new DataTable();

				using (SqlConnection connection = new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]))
				{				
					connection.Open();

					SqlDataAdapter adapter = new SqlDataAdapter("SELECT U.Name, U.UserID FROM Users U INNER JOIN UserRoles UR ON UR.UserID = U.UserID WHERE UR.RoleID = 1010 AND U.IsActive = 1", connection);

					adapter.Fill(table);

					connection.Close();
				}

				this.ddlReprezentants.DataSource = table;
				this.ddlReprezentants.DataTextField = "Name";
				this.ddlReprezentants.DataValueField = "UserID";

				this.ddlReprezentants.DataBind();

				this.ddlReprezentants.Items.Insert(0, new ListItem(_.__["REPORTS_RegionSales_ALL"], "ALL"));
			}
		}

		/// <summary>
		/// Adds the three exclusion choices on first load only, so view state keeps them from
		/// duplicating on postback.
		/// </summary>
		private void BindExclude()
		{
			if (!Page.IsPostBack)
			{
				ddlExclude.Items.Add(new ListItem(_.__["REPORTS_RegionSales_ExcludeNone"], ExcludeType.None.ToString()));
				ddlExclude.Items.Add(new ListItem(_.__["REPORTS_RegionSales_ExcludeLargest"], ExcludeType.Largest.ToString()));
				ddlExclude.Items.Add(new ListItem(_.__["REPORTS_RegionSales_ExcludeTwoLargest"], ExcludeType.TwoLargest.ToString()));
			}
		}

		/// <summary>
		/// Called from Page_Load and btnShow_Click, so on a Show postback it runs twice. The lists
		/// must be filled before Page_Load sets SelectedValue, because setting a value that is not
		/// in the list throws.
		/// </summary>
		private void OnPreRender()
		{
			BindReprezentants();
			BindProducts();
			BindExclude();

			DataSet years = new DataSet();

			// The years procedure runs on every call, but BindYears only uses its first result
			// table on first load.
			using (SqlConnection sql = new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]))
			{
				sql.Open();
				SqlCommand command = new SqlCommand("EXEC proc_MRPT_GetYears", sql);
				SqlDataAdapter adapter = new SqlDataAdapter(command);

				adapter.Fill(years);

				sql.Close();
			}

			BindYears(years.Tables[0]);
			BindMonths();
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			OnPreRender();

			// set localization strings
			lblProducts.Text = _.__["REPORTS_RegionSales_Products"];
			lblYear.Text = _.__["REPORTS_RegionSales_Year"];
			lblMonth.Text = _.__["REPORTS_RegionSales_Month"];
			lblExclude.Text = _.__["REPORTS_RegionSales_Exclude"];
			lblNoData.Text = _.__["REPORTS_RegionSales_NoData"];
			btnShow.Text = _.__["REPORTS_RegionSales_Show"];
			lblReprezentants.Text =  "Reprezentant";

			// get map data
			try
			{
				// Any parse failure, including a missing parameter, leaves the id at -1 instead of
				// stopping the page.
				m_BrickId = Int32.Parse(Request.QueryString["IdBrick"]);
			}
			catch (Exception)
			{
				m_BrickId = -1;
			}
			

			// Preselection happens only on the first request. If a requested value is not in its
			// list, that list falls back to index 0 and the method returns without rendering the
			// map. The user then has to press Show.
			if (!Page.IsPostBack)
			{
				try
				{
					ddlReprezentants.SelectedValue = Request["IdOwner"];
				}
				catch (Exception)
				{
					ddlReprezentants.SelectedIndex = 0;

					return;
				}
				try
				{
					ddlYear.SelectedValue = Request["Year"];
				}
				catch (Exception)
				{
					ddlYear.SelectedIndex = 0;

					return;
				}
				try
				{
					ddlMonth.SelectedValue = Request["Month"];
				}
				catch (Exception)
				{
					ddlMonth.SelectedIndex = 0;

					return;
				}
				SelectData();
			}
		}

		


		/// <summary>
		/// The order of steps matters: the district centre must be read before the output settings
		/// use it, and the context must exist before the region and the two point sets are added.
		/// </summary>
		private void SelectData()
		{
			SqlCommand command;           

			using (SqlConnection connection = new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]))
			{				
				connection.Open();

				command = new SqlCommand("SELECT [Name], CentralLatitude, CentralLongitude FROM view_PHARMA_District WHERE id_Brick = @id_Brick", connection);
                
				command.Parameters.Add("@id_Brick", SqlDbType.Int).Value = m_BrickId;

				using (SqlDataReader reader = command.ExecuteReader())
				{
					// Only the first matching row is used. Name is selected but not read.
					if (reader.Read())
					{
						b_Latitude = reader.GetDecimal(reader.GetOrdinal("CentralLatitude"));
						b_Longitude = reader.GetDecimal(reader.GetOrdinal("CentralLongitude"));
                        
					}

					reader.Close();
				}

                
				connection.Close();
			}


			service.Url = ConfigurationSettings.AppSettings["MapReportServiceUrl"];
			contextId = service.CreateRenderingContext();

			GeoColorRegion regionColor = new GeoColorRegion();
			// Alpha 128 gives a half-transparent red fill under a solid red outline, so the points
			// stay visible inside the region.
			regionColor.SerializedFillColor = System.Drawing.Color.FromArgb(128, System.Drawing.Color.Red).ToArgb();
			regionColor.SerializedStrokeColor = System.Drawing.Color.Red.ToArgb();

			GeoPolygonRefByID region=new GeoPolygonRefByID();
			region.ID = m_BrickId;

			regionColor.PolygonIDs = new GeoPolygonRefByID[] { region };

			service.AddFixColorRegionIds(
				contextId, PolygonBubbleType.None, 
				PolygonDynamicBehavior.None, new GeoColorRegion[] { regionColor });


			// Pharmacy sales are added as green points, then visits as blue points, both into the
			// same contextId.
			SelectInfoPharmdata();
			SelectPharamaData();

			// Output...
			string googleAPIKey = ConfigurationSettings.AppSettings["GoogleAPIKey"];
			
			// Fixed 600x400 map at zoom 10, centred on the district centre. The current thread
			// culture's LCID is passed through.
			HtmlOutputSettings settings = new HtmlOutputSettings();
			settings.MapWidth = 600;
			settings.MapHeight = 400;
			settings.CentralLatitude = b_Latitude;
			settings.CentralLongitude = b_Longitude;
			settings.Zoom = 10;
			settings.GoogleAPIKey = googleAPIKey;
			settings.LCID = System.Threading.Thread.CurrentThread.CurrentCulture.LCID;
			settings.MapProxyUrl = MapProxy.Url;
			
			OutputHtmlFragment output = service.RenderHtmlFragment(
				contextId, settings);

			// Keys built from the control's type name keep each of the three startup or client
			// blocks from being registered twice on one page.
			Page.RegisterStartupScript(this.GetType().ToString() + "header", output.HeaderScripts);
			mapDiv.Text = output.MapDiv;
			Page.RegisterClientScriptBlock(this.GetType().ToString() + "map", output.MapScript);
			
			// Wires loadMap to window load and GUnload to unload, using addEventListener or, where
			// that is absent, attachEvent.
			Page.RegisterStartupScript(this.GetType().ToString(), @"
					<script type='text/javascript'>
					// <![CDATA[
					<!--
						if (window.addEventListener) { window.addEventListener('load', loadMap, false); window.addEventListener('unload', GUnload, false); }
						else { window.attachEvent('onload', loadMap); document.body.attachEvent('onunload', GUnload); }
					// -->
					// ]]>
					</script>");

		}

		/// <summary>
		/// Turns visit rows into one blue point per contact person. Each point's description table
		/// lists every representative with its value, and its Value1 is the sum of those values.
		/// </summary>
		private void SelectPharamaData()
		{
			ArrayList coordinates = new ArrayList();

			using (SqlConnection connection = new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]))
			{
				connection.Open();
				
				SqlCommand command = new SqlCommand("proc_MRPT_GetPharmaDataForBrick", connection);
				command.CommandType = CommandType.StoredProcedure;
				command.Parameters.Add("@id_Brick", SqlDbType.Int).Value = m_BrickId;
				command.Parameters.Add("@Year", SqlDbType.Int).Value = Convert.ToInt32(ddlYear.SelectedValue);
				command.Parameters.Add("@Month", SqlDbType.Int).Value = Convert.ToInt32(ddlMonth.SelectedValue);
				// "ALL" is sent as DBNull; any other selection must be an integer user id, or
				// Convert.ToInt32 throws.
				SqlParameter spReprezentants = command.Parameters.Add("@id_Reprezentanat", SqlDbType.Int);
				if (ddlReprezentants.SelectedValue == "ALL")
					spReprezentants.Value = DBNull.Value;
				else
					spReprezentants.Value = Convert.ToInt32(ddlReprezentants.SelectedValue);

				using (SqlDataReader reader = command.ExecuteReader())
				{				
					// Grouping only joins consecutive rows. The procedure's rows must therefore
					// come grouped by Id_ContactPerson, or one person yields several points.
					Guid lastContactPersonId = Guid.Empty;
					bool first=true;
					int SumValueTotal=0;
					GeoValuePoint location = new GeoValuePoint();

					while (reader.Read())
					{						
						m_ContactPersonName = reader.GetString(reader.GetOrdinal("ContactPersonName"));
						m_ContactPersonId = reader.GetGuid(reader.GetOrdinal("Id_ContactPerson"));
						m_Latitude = reader.GetString(reader.GetOrdinal("Latitude"));
						m_Longitude = reader.GetString(reader.GetOrdinal("Longitude"));
						m_ReprezentantName = reader.GetString(reader.GetOrdinal("Name"));
						m_ValueTotal = reader.GetInt32(reader.GetOrdinal("ValueTotal"));

						// This append check comes before the first-row block on purpose. Otherwise
						// the first row would be added to its own group twice. Example rows A/3,
						// A/2, B/4 give A a sum of 5, and B a sum of 4 once the loop ends.
						if (!first & lastContactPersonId == m_ContactPersonId)
						{
							location.Description = 
								location.Description + 
								"<tr><td>" + 
								HttpUtility.HtmlEncode(m_ReprezentantName) + 
								"</td><td>" +
								m_ValueTotal.ToString() +
								"</td></tr>";

							SumValueTotal = SumValueTotal + m_ValueTotal;
						}

						if (first)
						{ 
							lastContactPersonId = m_ContactPersonId;
							first = false;
							SumValueTotal = m_ValueTotal;

							location = new GeoValuePoint();
							location.Latitude = ParseLatitude(m_Latitude);
							location.Longitude = ParseLongitude(m_Longitude);
							location.Description = 
								"<table width=200 align=left><tr><td>" + 
								_.__["REPORTS_RegionSales_Doctor"] + 
								"</td><td>" + 
								HttpUtility.HtmlEncode(m_ContactPersonName) +
								"</td></tr><tr><td colsapn=2>&nbsp;</td></tr><tr><td colsapn=2>" +
								_.__["REPORTS_RegionSales_NumerOfVisit"] + 
								"</td></tr><tr><td colsapn=2>&nbsp;</td></tr>" +
								"<tr><td>" + 
								HttpUtility.HtmlEncode(m_ReprezentantName) + 
								"</td><td>" +
								m_ValueTotal.ToString() +
								"</td></tr>";
						}

						// A change of contact person closes the current group with its sum and
						// starts a new one seeded from the current row.
						if (!first & lastContactPersonId != m_ContactPersonId)
						{
							location.Value1 = SumValueTotal;

							location.Description = location.Description + 
								"<tr><td colsapn=2>&nbsp;</td></tr><tr><td>" +
								_.__["REPORTS_RegionSales_Sum"] +
								"</td><td>" + 
								SumValueTotal.ToString() +
								"</td></tr></table>";

							coordinates.Add(location);

							SumValueTotal = m_ValueTotal;
							lastContactPersonId = m_ContactPersonId;
							location = new GeoValuePoint();
							location.Latitude = ParseLatitude(m_Latitude);
							location.Longitude = ParseLongitude(m_Longitude);
							location.Description = 
								"<table width=200 align=left><tr><td>" + 
								_.__["REPORTS_RegionSales_Doctor"] + 
								"</td><td>" + 
								HttpUtility.HtmlEncode(m_ContactPersonName) +
								"</td></tr><tr><td colsapn=2>&nbsp;</td></tr><tr><td colsapn=2>" +
								_.__["REPORTS_RegionSales_NumerOfVisit"] + 
								"</td></tr><tr><td colsapn=2>&nbsp;</td></tr>" +
								"<tr><td>" + 
								HttpUtility.HtmlEncode(m_ReprezentantName) + 
								"</td><td>" +
								m_ValueTotal.ToString() +
								"</td></tr>";
						}
						
					}

					// Closes the last open group. With no rows at all, this still adds a single
					// point with default coordinates, a sum of 0 and only the sum row in its
					// description.
					location.Value1 = SumValueTotal;

					location.Description = location.Description + 
						"<tr><td colsapn=2>&nbsp;</td></tr><tr><td>" +
						_.__["REPORTS_RegionSales_Sum"] +
						"</td><td>" + 
						SumValueTotal.ToString() +
						"</td></tr></table>";

					coordinates.Add(location);

					reader.Close();
				}

				connection.Close();
			}
									
			GeoValuePoint[] locations = (GeoValuePoint[])coordinates.ToArray(typeof(GeoValuePoint));

			service.AddValueIndicators(contextId, TitleType.None, DynamicBehavior.ShowBubbleOnMouseOver, null, null, System.Drawing.Color.Blue.ToArgb(), locations);
		}

		/// <summary>
		/// Turns CSV rows into one green point per pharmacy, with the summed sale as Value1. Every
		/// non-empty line must have at least 18 fields, because column 17 is read before any
		/// filter.
		/// </summary>
		private void SelectInfoPharmdata()
		{
			ArrayList coordinates = new ArrayList();
			string[] values;
			ArrayList pololitka=new ArrayList ();
			int PocetPolozek=0;

			StreamReader sr = null;
			sr = new StreamReader(ConfigurationSettings.AppSettings["InfoPharmCsvDataFile"], Encoding.UTF8);

			try
			{
				string vstup = sr.ReadLine();					vstup = sr.ReadLine();
				
				do
				{
					if (vstup.Length > 0)
					{
						string[] data = vstup.Split(";".ToCharArray());

						if(data[17]!="" ) //Takhle poznam, ze lekarna ma souradnice
						{
							// Column 7 starts with a yyyymm stamp. The month is parsed to an int
							// so that "03" becomes "3" and can match ddlMonth's unpadded values;
							// for example "200503" gives year "2005" and month "3".
							string rok=data[7].Substring (0,4);
							string mesic=int.Parse(data[7].Substring (4,2)).ToString();
							string kodSUKL=data[0];

							if (rok==ddlYear.SelectedValue && mesic==ddlMonth.SelectedValue
								&& (kodSUKL==ddlProducts.SelectedValue||ddlProducts.SelectedValue=="ALL"))
							{ 
								// Keeps only the six columns used below. Index 0 here is the
								// pharmacy id, the grouping key.
								values=new string [6];

								values[0]=data[2];		//ID_LEKARNY
								values[1]=data[3];		//Jmeno lekarny
								values[2]=data[14];		//Obrat
								values[3]=data[15];		//lat
								values[4]=data[16];		//long
								values[5]=data[17];		//Zeat

								// Always equal to pololitka.Count, since the two grow together.
								PocetPolozek++;

								pololitka.Add (values);		
							}
						}
					}
					vstup = sr.ReadLine();
				}
				while(vstup != null);
			}
			finally
			{
				sr.Close();
			}

			string aktualni="";
			bool prvni=true;
			decimal Sum=0;

			GeoValuePoint location=new GeoValuePoint();

															
			// Same consecutive grouping as in SelectPharamaData, keyed on the pharmacy id. Rows of
			// one pharmacy have to be adjacent in the file to merge into one point.
			for (int i=0;i<PocetPolozek;i++)
			{
				string[] data=(string[])pololitka[i];

				//Pokud se jedna jiz o druzi a dalsi radek
				if(!prvni && aktualni==data[0]  )
				{
					// Sales are parsed with decimal.Parse under the current culture, so the file's
					// decimal separator must match it.
					Sum+=decimal.Parse (data[2]);
				}


				//Pokud se jedna o prvni lekarnu
				if(prvni)
				{ 
					aktualni=data[0];
					prvni=false;
					Sum=decimal.Parse (data[2]);

					location = new GeoValuePoint();
					location.Latitude = ParseLatitude(data[3]);
					location.Longitude = ParseLongitude(data[4]);
					location.Description = 
						"<table width=150 align=left><tr><td>" + 
						_.__["REPORTS_RegionSales_Pharmacy"] + 
						"</td><td>" + 
						HttpUtility.HtmlEncode(data[1]) +
						"</td></tr><tr><td colsapn=2>&nbsp;</td></tr>";
				}
				
				//Pokud nasleduje dalsi lekarna
				if (!prvni && aktualni!=data[0])
				{
					location.Value1 = Sum;

					// The custom format puts literal spaces between digit groups and rounds to a
					// whole number; for example 1234567 is shown as "1 234 567".
					location.Description = location.Description + 
						"<tr><td>" +
						_.__["REPORTS_RegionSales_Sale"] +
						"</td><td>" + 
						Sum.ToString("# ### ##0") +
						" Kč</td></tr></table>";

					coordinates.Add(location);
					Sum=decimal.Parse (data[2]);
					aktualni=data[0];
					location = new GeoValuePoint();
					location.Latitude = ParseLatitude(data[3]);
					location.Longitude = ParseLongitude(data[4]);
					location.Description = 
						"<table width=150 align=left><tr><td>" + 
						_.__["REPORTS_RegionSales_Pharmacy"] + 
						"</td><td>" + 
						HttpUtility.HtmlEncode(data[1]) +
						"</td></tr><tr><td colsapn=2>&nbsp;</td></tr>";
				}
			}

			// Closes the last pharmacy. As with the visits, an empty selection still adds one
			// point with a sum of 0.
			location.Value1 = Sum;
					
			location.Description = location.Description + 
				"<tr><td>" +
				_.__["REPORTS_RegionSales_Sale"] +
				"</td><td>" + 
				Sum.ToString("# ### ##0") +
				" Kč</td></tr></table>";

			coordinates.Add(location);		
	
			GeoValuePoint[] locations = (GeoValuePoint[])coordinates.ToArray(typeof(GeoValuePoint));

			service.AddValueIndicators(contextId, TitleType.None, DynamicBehavior.ShowBubbleOnMouseOver, null, null, System.Drawing.Color.Green.ToArgb(), locations);
		}

		/// <summary>
		/// The list binders skip rebinding on postback, so the user's current choices survive the
		/// OnPreRender call. SelectData then renders the map for those choices.
		/// </summary>
		protected void btnShow_Click(object sender, EventArgs e)
		{
			OnPreRender();
			SelectData();
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit, so the Load and Click handlers are
			// attached before the Load event fires.
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
			this.btnShow.Click += new System.EventHandler(this.btnShow_Click);
		}
		#endregion
	}
}
