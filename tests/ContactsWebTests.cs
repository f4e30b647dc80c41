using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Security.Principal;
using System.Xml;
using Ixleria.Torlafen.Contacts.PublicEntities;
using Ixleria.Torlafen.Contacts.Support;
using Xunit;
using ContactServices = Ixleria.Torlafen.Contacts.Services.Contacts;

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

		// A new firm of the given name (through the contacts facade, as the firm wizard stores it).
		internal static Guid NewFirm(string name)
		{
			Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity("DOMAIN\\admin"), new string[0]);
			INewFirm firm = new NewFirm();
			firm.Name = name;
			return ContactServices.CreateContact(firm, new NewAddress("602 00", "Brno", "", NullableGuid.Null, "", "Husova 5"), null, Address.Type.Office, -1, false);
		}

		internal static string Unique(string prefix)
		{
			return prefix + " " + Guid.NewGuid().ToString("N").Substring(0, 8);
		}

		// The posted name of the page's control whose name ends with the given id.
		internal static string Name(WebSite.Page page, string id)
		{
			Match m = Regex.Match(page.Body, "name=\"([^\"]*" + Regex.Escape(id) + ")\"");
			Assert.True(m.Success, id + " is not on " + page.Url);
			return m.Groups[1].Value;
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
	

		// jobs 4-7: the person wizard from the firm detail: the person (an empty last name is refused), the primary
		// firm (the firm it started from, preselected), phones, e-mail and address, one more firm; the detail shows all.
		[Fact]
		public void ThePersonWizardCreatesAPersonWithItsFirmsAndContacts()
		{
			string firmName = Unique("Wizard firma"), otherName = Unique("Wizard druha");
			Guid firm = NewFirm(firmName), other = NewFirm(otherName);
			string last = Unique("Wizardová");
			WebSite site = sites.Licensed;
			WebSite.Page page = site.Get("/DesktopModules/Contacts/ShowFirmDetail.aspx?Id_Contact=" + firm + "&tabid=2", "admin");
			string create = Name(page, "ButtonCreatePersonWithHQ");
			page = site.Post(page, "admin", create + ".x", "1", create + ".y", "1");
			Assert.Contains("EditPersonDetail.aspx", page.Url.AbsolutePath);

			WebSite.Page refused = site.Post(page, "admin", Name(page, "TextBoxFirstName"), "Eva", Name(page, "TextBoxLastName"), "", Name(page, "ButtonSave"), "x");
			Assert.Contains("EditPersonDetail.aspx", refused.Url.AbsolutePath);
			Assert.Contains("RequiredLastName\" style=\"color:Red;\">*", refused.Body);

			page = site.Post(page, "admin", Name(page, "TextBoxFirstName"), "Eva", Name(page, "TextBoxLastName"), last, Name(page, "ButtonSave"), "x");
			Assert.Contains("ChoosePrimaryHQForContact.aspx", page.Url.AbsolutePath);
			Assert.Contains("krok 2/4", page.Body);
			page = site.Post(page, "admin", "FirmsPrimaryHQs_AllFirms_SelectedIDs", firm.ToString(), "ButtonCreatePersonNextStep", "x");

			Assert.Contains("PersonAdvancedInformations.aspx", page.Url.AbsolutePath);
			page = site.Post(page, "admin", "TextBoxOfficePhone", "+420 111 222 333", "PrimaryPhone", "RadioButtonOfficePhonePrimary",
				"TextBoxOfficeEmail", "eva@wizard.example", "PrimaryEmail", "RadioButtonOfficeEmailPrimary",
				"IxleriaTextAreaControlFirmAddressStreet", "Dlouhá 1", "TextBoxFirmAddressZIP", "110 00", "TextBoxFirmAddressCity", "Praha",
				"DropDownFirmAddressCountry", "6f1c2a10-0000-4000-8000-000000000203", "ButtonCreatePersonNextStep", "x");

			Assert.Contains("AssignHQsToPerson.aspx", page.Url.AbsolutePath);
			page = site.Post(page, "admin", "AllHQs_AllFirms_SelectedIDs", other.ToString(), "__EVENTTARGET", "LinkButtonCreatePersonFinish");

			Assert.Contains("ShowPersonDetail.aspx", page.Url.AbsolutePath);
			string body = WebUtility.HtmlDecode(page.Body);
			Assert.Contains(last, body);
			Assert.Contains(firmName, body);
			Assert.Contains(otherName, body);
			Assert.Contains("+420 111 222 333", body);
			Assert.Contains("eva@wizard.example", body);
			Assert.Contains("Dlouhá 1", body);
		}
	}
}
