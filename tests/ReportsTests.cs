using System.Configuration;
using System.Data.SqlClient;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
	// The map reports and the map proxy, drawn by the map-report server
	// stand-in (stubs/MapReport, MapReportServiceUrl).
	[Collection("web")]
	public class ReportsTests
	{
		private readonly WebSites sites;

		public ReportsTests(WebSites sites)
		{
			this.sites = sites;
		}

		static object Sql(string sql)
		{
			using (SqlConnection c = ASPNetPortal.Connections.Portal)
			{
				c.Open();
				return new SqlCommand(sql, c).ExecuteScalar();
			}
		}

		// Opens a report of the report list and posts its form with the given values (names end the fields' names).
		WebSite.Page Run(int report, params string[] nameValues)
		{
			WebSite.Page page = sites.Licensed.Get("/DesktopModules/Campaigns/Reports/ShowReport.aspx?IdReport=" + report, "admin");
			for (int i = 0; i < nameValues.Length; i += 2)
				nameValues[i] = Regex.Match(page.Body, "name=\"([^\"]*\\$" + Regex.Escape(nameValues[i]) + ")\"").Groups[1].Value;
			return sites.Licensed.Post(page, "admin", nameValues);
		}

		// The picture of a rendered map, through the proxy.
		WebSite.Page Picture(WebSite.Page report)
		{
			return sites.Licensed.Get(WebUtility.HtmlDecode(Regex.Match(report.Body, "<img src=\"([^\"]*MapProxy.aspx[^\"]*)\"").Groups[1].Value), "admin");
		}

		// On the reports tab the pipeline counts the opportunities of each phase and the line graph sums
		// their expected receipts by the month of the expected contract.
		[Fact]
		public void ThePipelineAndTheLineGraphShowTheOpportunities()
		{
			Sql("INSERT INTO ACT_BusinessOpportunity (Name, CustomerId, BusinessOpportunityPhaseId, ExpectedReceipts, ExpectedContractDate, CreatedDate) "
				+ "VALUES ('Pec', '3b0c5e7a-0000-4000-8000-000000000001', 2, 987654, NOW(3), NOW(3))");
			string tab = WebUtility.HtmlDecode(sites.Licensed.Get("/ShowTabs.aspx?tabid=1700", "admin").Body);
			Assert.Matches("<td>Vyhraná</td><td><div [^>]*width:[1-9][0-9]*px\"></div></td><td>[1-9][0-9]*</td>", tab);
			Assert.Matches("<td>" + System.DateTime.Now.Year + "/" + System.DateTime.Now.Month + "</td><td><div [^>]*></div></td><td>[1-9]", tab);
			Assert.Matches("href=\"DesktopModules/Campaigns/Reports/ShowReport.aspx\"", tab);
		}

		// The opportunities on the map, summed per region (the seeded firm lies in Praha, region Čechy),
		// per place and, of the last week, counted per region; the map picture can be saved.
		[Fact]
		public void TheOpportunitiesAreSummedPerRegionAndPlaceOnTheMap()
		{
			Sql("INSERT INTO ACT_BusinessOpportunity (Name, CustomerId, ExpectedReceipts, CreatedDate) VALUES ('Dodávka chleba', '3b0c5e7a-0000-4000-8000-000000000001', 120000, "
				+ "CURDATE() - INTERVAL WEEKDAY(CURDATE()) DAY - INTERVAL 3 DAY)");
			WebSite.Page report = Run(1701, "btnSubmit", "Zobrazit");
			Assert.Matches("Čechy<br/>Očekávané tržby: [1-9][0-9 ]* Kč", report.Body);
			Assert.Contains("<b>Očekávané tržby</b>", WebUtility.HtmlDecode(report.Body));
			Assert.Contains("ScreenCapture(", report.Body);
			Assert.Equal("image/png", Picture(report).ContentType);

			report = Run(1702, "btnSubmit", "Zobrazit");
			Assert.Contains("Počet příležitostí", WebUtility.HtmlDecode(report.Body));
			Assert.Equal("image/png", Picture(report).ContentType);

			Assert.Matches("Čechy<br/>Nových příležitostí: [1-9]", sites.Licensed.Get("/DesktopModules/Campaigns/Reports/ShowReport.aspx?IdReport=1703", "admin").Body);
		}

		// The regions in their colours with their users, and the sales to the regions' contacts.
		[Fact]
		public void TheRegionsShowTheirUsersAndTheirSales()
		{
			Assert.Contains("Čechy<br/><br/>Administrator<br/>", sites.Licensed.Get("/DesktopModules/Campaigns/Reports/ShowReport.aspx?IdReport=1704", "admin").Body);

			Sql("INSERT INTO PHARMA_Sale (ContactId, ProductName, DistributorId, SaleDate, Count, Total) VALUES ('3b0c5e7a-0000-4000-8000-000000000001', 'Rohlík', 'PHO', NOW(3), 40, 2000)");
			WebSite.Page report = Run(1705, "btnSubmit", "Zobrazit");
			Assert.Matches("Čechy<br/>Tržby: [1-9][0-9 ]* Kč<br/>Počet prodejů: [1-9]", report.Body);
			Assert.Equal("image/png", Picture(report).ContentType);
		}

		// The call centre's cases counted on the map of the districts, a picture of the map server.
		[Fact]
		public void TheCallCentreCasesAreCountedOnTheMap()
		{
			Sql("INSERT INTO ACT_BusinessOpportunity (Name, CustomerId, ExpectedReceipts, CreatedDate) VALUES ('Reklamace', '3b0c5e7a-0000-4000-8000-000000000001', 0, NOW(3))");
			WebSite.Page page = sites.Licensed.Get("/DesktopModules/Campaigns/Reports/ShowReport.aspx?IdReport=1706", "admin");
			Assert.EndsWith("/DesktopModules/Campaigns/ShowCallCenterReport.aspx", page.Url.AbsolutePath);
			string picture = Regex.Match(page.Body, "<img id=\"image\" src=\"([^\"]+)\"").Groups[1].Value;
			using (WebClient map = new WebClient())
			{
				map.DownloadData(picture);
				Assert.Equal("image/png", map.ResponseHeaders["Content-Type"]);
			}
		}

		// novak, a representative of the seed
		static string RepresentantId
		{
			get { return System.Convert.ToString(Sql("SELECT UserID FROM Users WHERE Email = 'novak'")); }
		}

		// A visit of the representative today at the seeded firm (Praha).
		static void Visit()
		{
			Sql("INSERT INTO ACT_Activity (ActivityKind, Text, StartDate, ActivityTypeId, OwnerId, CustomerId, CreatedDate) "
				+ "VALUES (0, 'Návštěva', NOW(3), 1, " + RepresentantId + ", '3b0c5e7a-0000-4000-8000-000000000001', NOW(3))");
		}

		// The IMS sales of this month per brick (db/17-reports.sql seeds them).
		[Fact]
		public void TheMarketShareShowsTheBricksSales()
		{
			WebSite.Page report = Run(1707, "btnSubmit", "Zobrazit");
			Assert.Contains("<td>Brick</td><td>Praha</td>", report.Body.Replace("\\/", "/"));
			Assert.Equal("image/png", Picture(report).ContentType);

			// the last twelve months are this month and the eleven before it: Praha's sales of this month and the last
			// (1100 + 1200 each), not those of the same month a year ago
			Sql("INSERT INTO PHARMA_IMSRegional (id_Brick, YearMonth, id_Product, ValueTotal) VALUES (1701, YEAR(NOW() - INTERVAL 12 MONTH) * 100 + MONTH(NOW() - INTERVAL 12 MONTH), 1, 50000)");
			try
			{
				report = Run(1707, "ddlPeriod", "Last12Month", "btnSubmit", "Zobrazit");
				Assert.Contains("<td>Prodej</td><td>4 600 ", report.Body.Replace("\\/", "/"));
			}
			finally
			{
				Sql("DELETE FROM PHARMA_IMSRegional WHERE id_Brick = 1701 AND ValueTotal = 50000");
			}
		}

		// The bricks' sales of a month, and a brick's detail.
		[Fact]
		public void TheRegionalSalesShowTheBricksAndABrick()
		{
			WebSite.Page report = Run(1708, "ddlMonth", System.DateTime.Now.Month.ToString(), "btnShow", "Zobrazit");
			Assert.Contains("<td>Prodej</td><td>", report.Body.Replace("\\/", "/"));
			Assert.Equal("image/png", Picture(report).ContentType);

			WebSite.Page brick = sites.Licensed.Get("/DesktopModules/Campaigns/Reports/ShowReport.aspx?IdReport=1708&IdBrick=1701", "admin");
			Assert.Contains("<b><span id=\"Report_ctl00_lblBrickText\">Praha</span></b>", brick.Body);
			Assert.Equal("image/png", Picture(brick).ContentType);
		}

		// The visits of a month per brick; a brick opens its visits and the pharmacies' sales
		// (the InfoPharm file of the site: as shipped without sales, then with one).
		[Fact]
		public void TheVisitsPerBrickOpenTheBricksVisitsAndPharmacySales()
		{
			Visit();
			System.DateTime now = System.DateTime.Now;
			WebSite.Page report = Run(1709, "ddlMonth", now.Month.ToString(), "btnShow", "Zobrazit");
			string link = Regex.Match(report.Body.Replace("&amp;", "&"), "href=\"([^\"]*ShowReport.aspx\\?IdReport=1710&IdBrick=1701[^\"]*)\"").Groups[1].Value;
			Assert.NotEqual("", link);
			// the file shipped with the site holds no sales: the brick's visits alone
			string brick = WebUtility.HtmlDecode(sites.Licensed.Get(link, "admin").Body);
			Assert.Contains("Pekárna Novák s.r.o.", brick);

			System.IO.File.WriteAllText(System.IO.Path.Combine(sites.Licensed.Folder, "InfoPharm.csv"),
				"SUKL;Produkt;Lekarna;Nazev;;;;Obdobi;;;;;;;Obrat;Lat;Long;Souradnice\n"
				+ "0012345;Keppra 500;L001;Lékárna U Anděla;;;;" + now.ToString("yyyyMM") + ";;;;;;;2500;N 50°05.100;E 014°25.200;1\n");
			brick = WebUtility.HtmlDecode(sites.Licensed.Get(link, "admin").Body);
			Assert.Contains("Pekárna Novák s.r.o.", brick);
			Assert.Contains("Lékárna U Anděla", brick);
			Assert.Equal("image/png", Picture(sites.Licensed.Get(link, "admin")).ContentType);
		}

		// A representative's route of the day, and the visits against the sales per place.
		[Fact]
		public void TheRouteOfADayAndTheVisitsAgainstTheSalesShowOnTheMap()
		{
			Visit();
			Sql("INSERT INTO PHARMA_Sale (ContactId, ProductName, SaleDate, Count, Total) VALUES ('3b0c5e7a-0000-4000-8000-000000000001', 'Keppra', NOW(3), 2, 700)");
			WebSite.Page route = Run(1711, "ddlRepresentative", RepresentantId, "btnSubmit", "Zobrazit");
			Assert.DoesNotContain("Pro zadaný výběr nejsou žádná data.", route.Body);
			Assert.Equal("image/png", Picture(route).ContentType);

			WebSite.Page compare = Run(1712, "btnSubmit", "Zobrazit");
			Assert.Contains("Počet návštěv", WebUtility.HtmlDecode(compare.Body));
			Assert.Equal("image/png", Picture(compare).ContentType);
		}

		// The map picture of a rendering context reaches the browser through MapProxy.aspx.
		[Fact]
		public void TheMapProxyHandsTheServersPictureOn()
		{
			WebClient soap = new WebClient();
			soap.Headers["Content-Type"] = "text/xml; charset=utf-8";
			soap.Headers["SOAPAction"] = "\"http://talteria.com/MapReport/Service.asmx/CreateRenderingContext\"";
			string answer = soap.UploadString(ConfigurationSettings.AppSettings["MapReportServiceUrl"],
				"<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
				+ "<CreateRenderingContext xmlns=\"http://talteria.com/MapReport/Service.asmx\" /></soap:Body></soap:Envelope>");
			string context = Regex.Match(answer, "<CreateRenderingContextResult>([^<]+)<").Groups[1].Value;

			WebSite.Page tile = sites.Licensed.Get("/MapProxy.aspx?ctx=" + context, "admin");
			Assert.Equal("image/png", tile.ContentType);
			Assert.Equal("PNG", tile.Body.Substring(1, 3));
		}
	}
}
