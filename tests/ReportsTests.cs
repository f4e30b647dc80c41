using System;
using System.Configuration;
using System.Text.RegularExpressions;
using TALTERIA.CRM.Dorledex.MapService;
using Xunit;

namespace Tests
{
	// The map reports (areas 05 and 07) and the map proxy (area 02 job 23), drawn by the map-report server
	// stand-in (stubs/MapReport, MapReportServiceUrl).
	[Collection("web")]
	public class ReportsTests
	{
		private readonly WebSites sites;

		public ReportsTests(WebSites sites)
		{
			this.sites = sites;
		}

		// Area 02 job 23: the map picture of a rendering context reaches the browser through MapProxy.aspx.
		[Fact]
		public void TheMapProxyHandsTheServersPictureOn()
		{
			string url = ConfigurationSettings.AppSettings["MapReportServiceUrl"];
			Service service = new Service();
			service.Url = url;
			Guid context = service.CreateRenderingContext();
			GeoPolygonRefByID praha = new GeoPolygonRefByID();
			praha.ID = 1;
			praha.Description = "Praha";
			GeoValueRegion region = new GeoValueRegion();
			region.Value = 10;
			region.PolygonIDs = new GeoPolygonRefByID[] { praha };
			region.Polygons = new GeoPolygon[0];
			service.AddRegions(context, new GeoValueRegion[] { region });
			HtmlOutputSettings settings = new HtmlOutputSettings();
			settings.MapWidth = 650;
			settings.MapHeight = 400;
			settings.CentralLatitude = 49.75m;
			settings.CentralLongitude = 15.5m;
			settings.Zoom = 7;
			settings.MapProxyUrl = sites.Licensed.Root + "/MapProxy.aspx";
			string picture = Regex.Match(service.RenderHtmlFragment(context, settings).MapDiv, "<img src=\"([^\"]+)\"").Groups[1].Value;
			Assert.StartsWith(settings.MapProxyUrl + "?ctx=", picture);

			WebSite.Page tile = sites.Licensed.Get(picture, "admin");
			Assert.Equal("image/png", tile.ContentType);
			Assert.Equal("PNG", tile.Body.Substring(1, 3));
		}
	}
}
