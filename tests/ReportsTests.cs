using System.Configuration;
using System.Net;
using System.Text.RegularExpressions;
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
