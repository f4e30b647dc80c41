using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using Xunit;

namespace Tests
{
	// Area 03 (contacts) through the test host, as a browser and the web services' callers reach them.
	[Collection("web")]
	public class ContactsWebTests
	{
		private readonly WebSites sites;

		public ContactsWebTests(WebSites sites)
		{
			this.sites = sites;
		}

		// A SOAP 1.1 call of a web method (namespace http://tempuri.org/ unless given), signed in as admin; the
		// answer's body element.
		private XmlElement Soap(string path, string method, params string[] nameValues)
		{
			return SoapNs(path, "http://tempuri.org/", method, nameValues);
		}

		private XmlElement SoapNs(string path, string ns, string method, params string[] nameValues)
		{
			StringBuilder body = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>");
			body.Append("<").Append(method).Append(" xmlns=\"").Append(ns).Append("\">");
			for (int i = 0; i + 1 < nameValues.Length; i += 2)
				body.Append("<").Append(nameValues[i]).Append(">").Append(WebUtility.HtmlEncode(nameValues[i + 1])).Append("</").Append(nameValues[i]).Append(">");
			body.Append("</").Append(method).Append("></soap:Body></soap:Envelope>");
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(sites.Licensed.Root + path);
			request.Method = "POST";
			request.ContentType = "text/xml; charset=utf-8";
			request.Headers["SOAPAction"] = "\"" + ns + (ns.EndsWith("/") ? "" : "/") + method + "\"";
			request.Headers["Authorization"] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("admin:x"));
			byte[] data = Encoding.UTF8.GetBytes(body.ToString());
			using (Stream stream = request.GetRequestStream())
				stream.Write(data, 0, data.Length);
			HttpWebResponse response;
			try { response = (HttpWebResponse)request.GetResponse(); }
			catch (WebException e) when (e.Response != null) { response = (HttpWebResponse)e.Response; }
			XmlDocument doc = new XmlDocument();
			using (response)
			using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
			{
				string text = reader.ReadToEnd();
				try { doc.LoadXml(text); }
				catch (XmlException) { throw new Exception(path + " " + method + ": " + text); }
			}
			XmlNamespaceManager names = new XmlNamespaceManager(doc.NameTable);
			names.AddNamespace("soap", "http://schemas.xmlsoap.org/soap/envelope/");
			return (XmlElement)doc.SelectSingleNode("/soap:Envelope/soap:Body/*", names);
		}

		// job 22: the town lookup of the address input; a ZIP code typed with a space comes URL-encoded as the
		// browser sends it (encodeURI), as does a city.
		[Fact]
		public void TheCityZipCodeServiceFindsTownsByZipAndByCity()
		{
			XmlElement byZip = Soap("/WebService/CityZipCode.asmx", "ListLocationForZIPCode", "zipCodePart", "110%2000");
			Assert.Equal("Praha 1110 006f1c2a10-0000-4000-8000-000000000203", byZip.InnerText);
			XmlElement byCity = Soap("/WebService/CityZipCode.asmx", "ListLocationForCity", "cityPart", "Plze%C5%88");
			Assert.Equal("Plzeň301 006f1c2a10-0000-4000-8000-000000000203", byCity.InnerText);
			Assert.Equal("", Soap("/WebService/CityZipCode.asmx", "ListLocationForCity", "cityPart", "Nowhere").InnerText);
		}
	}
}
