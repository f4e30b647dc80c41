/*
 * Contacts are driven through the licensed test host in two ways. As a browser, the tests get
 * pages and post form fields with WebSite.Get and Post. As a web-service caller, they build SOAP
 * 1.1 envelopes by hand in SoapNs and read back the body's first element. Test data is created
 * directly through the contacts facade (NewFirm, NewPerson) under a principal set on the current
 * thread, and Unique names keep it apart from seeded rows and from other tests in the "web"
 * collection. The helpers Name, Module and Click find posted control names in the rendered HTML,
 * so no naming-container prefix is written out by hand. Results are read from page HTML, from the
 * facade and through SQL with BusinessOpportunityTests.Scalar. One test writes a raw HTTP request
 * over TCP, and two run the Utility.exe console program.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Security.Principal;
using System.Xml;
using Ixleria.Torlafen.Contacts.PublicEntities;
using Ixleria.Torlafen.Contacts.Support;
using Xunit;
using ContactServices = Ixleria.Torlafen.Contacts.Services.Contacts;
using CountryServices = Ixleria.Torlafen.Contacts.Services.CountryServices;

namespace Tests
{
	// Contacts through the test host, as a browser and the web services' callers reach them.
	[Collection("web")]
	public class ContactsWebTests
	{
		/// <summary>
		/// The site set shared by the "web" collection; all browser and SOAP calls go to its
		/// Licensed site.
		/// </summary>
		private readonly WebSites sites;

		public ContactsWebTests(WebSites sites)
		{
			this.sites = sites;
		}

		// A new firm of the given name (through the contacts facade, as the firm wizard stores it).
		internal static Guid NewFirm(string name)
		{
			// The principal is set on every call, not once, so the identity holds on whichever
			// thread runs the test when the facade is called.
			Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity("DOMAIN\\admin"), new string[0]);
			INewFirm firm = new NewFirm();
			firm.Name = name;
			// The firm gets an office address and no person. The last two arguments are passed
			// exactly as the other creations here pass them.
			return ContactServices.CreateContact(firm, new NewAddress("602 00", "Brno", "", NullableGuid.Null, "", "Husova 5"), null, Address.Type.Office, -1, false);
		}

		// A new person of the given last name (through the facade).
		internal static Guid NewPerson(string lastName)
		{
			Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity("DOMAIN\\admin"), new string[0]);
			NewPerson person = new NewPerson();
			person.FirstName = "Petr";
			person.LastName = lastName;
			// The person is created with no address.
			return ContactServices.CreateContact(person, null, null, Address.Type.Office, -1, false);
		}

		internal static string Unique(string prefix)
		{
			// Eight hex characters of a fresh GUID follow the prefix, so each call gives a
			// different name of the form "Matka 1a2b3c4d".
			return prefix + " " + Guid.NewGuid().ToString("N").Substring(0, 8);
		}

		// The posted name of the page's control whose name ends with the given id.
		internal static string Name(WebSite.Page page, string id)
		{
			// The id is escaped because ids such as "OfficeAddress$Street" contain the regex
			// character "$". The [^"]* part lets any container prefix come before the id. When
			// several names end with the id, the first one in the HTML wins.
			Match m = Regex.Match(page.Body, "name=\"([^\"]*" + Regex.Escape(id) + ")\"");
			// On failure the message names the missing id and the page's URL.
			Assert.True(m.Success, id + " is not on " + page.Url);
			return m.Groups[1].Value;
		}

		// The page a script of the page opens (window.open('url', ...)), relative to the page.
		private WebSite.Page Opened(WebSite.Page page)
		{
			// Only the first window.open of the body is followed, and its URL is taken from
			// between single quotes.
			Match open = Regex.Match(page.Body, "window.open\\('([^']*)'");
			Assert.True(open.Success, "nothing opened by " + page.Url);
			// The opened URL is resolved against the page's own URL, so relative links work. Only
			// path and query are passed to Get.
			return sites.Licensed.Get(new Uri(page.Url, open.Groups[1].Value).PathAndQuery, "admin");
		}

		// A SOAP 1.1 call of a web method (namespace http://tempuri.org/ unless given), signed in as admin; the
		// answer's body element.
		private XmlElement Soap(string path, string method, params string[] nameValues)
		{
			// Most services use the default namespace; the outside program's service needs SoapNs
			// with its own.
			return SoapNs(path, "http://tempuri.org/", method, nameValues);
		}

		private XmlElement SoapNs(string path, string ns, string method, params string[] nameValues)
		{
			// The envelope is written as text. Values are HTML-encoded, so "&" or "<" in a value
			// stays text inside the XML.
			StringBuilder body = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>");
			body.Append("<").Append(method).Append(" xmlns=\"").Append(ns).Append("\">");
			// Arguments come as name/value pairs, and i + 1 < Length drops a trailing name without
			// a value: three strings give one element.
			for (int i = 0; i + 1 < nameValues.Length; i += 2)
				body.Append("<").Append(nameValues[i]).Append(">").Append(WebUtility.HtmlEncode(nameValues[i + 1])).Append("</").Append(nameValues[i]).Append(">");
			body.Append("</").Append(method).Append("></soap:Body></soap:Envelope>");
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(sites.Licensed.Root + path);
			request.Method = "POST";
			request.ContentType = "text/xml; charset=utf-8";
			// The action is the namespace and the method name joined by a single slash. A slash is
			// added only when the namespace does not already end with one, as the default
			// namespace does.
			request.Headers["SOAPAction"] = "\"" + ns + (ns.EndsWith("/") ? "" : "/") + method + "\"";
			// Basic credentials sign the call in as admin, as the pages are signed in.
			request.Headers["Authorization"] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("admin:x"));
			byte[] data = Encoding.UTF8.GetBytes(body.ToString());
			using (Stream stream = request.GetRequestStream())
				stream.Write(data, 0, data.Length);
			HttpWebResponse response;
			// An error status makes GetResponse throw. Its Response still carries the server's
			// answer, such as a SOAP fault, so it is read like any other. Failures with no
			// response at all propagate.
			try { response = (HttpWebResponse)request.GetResponse(); }
			catch (WebException e) when (e.Response != null) { response = (HttpWebResponse)e.Response; }
			XmlDocument doc = new XmlDocument();
			using (response)
			using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
			{
				string text = reader.ReadToEnd();
				// An answer that is not XML is rethrown together with path, method and raw text,
				// so the failing call shows what came back.
				try { doc.LoadXml(text); }
				catch (XmlException) { throw new Exception(path + " " + method + ": " + text); }
			}
			XmlNamespaceManager names = new XmlNamespaceManager(doc.NameTable);
			names.AddNamespace("soap", "http://schemas.xmlsoap.org/soap/envelope/");
			// The first child of Body is the method's response element or a fault. The cast gives
			// null when Body is empty.
			return (XmlElement)doc.SelectSingleNode("/soap:Envelope/soap:Body/*", names);
		}

		// The town lookup of the address input; a ZIP code typed with a space comes URL-encoded as the
		// browser sends it (encodeURI), as does a city.
		[Fact]
		public void TheCityZipCodeServiceFindsTownsByZipAndByCity()
		{
			// "110%2000" is the ZIP with its space sent as %20, as encodeURI sends it. InnerText
			// joins the texts of all returned elements with no separator, which is why town, ZIP
			// and country id run together in the expected string.
			XmlElement byZip = Soap("/WebService/CityZipCode.asmx", "ListLocationForZIPCode", "zipCodePart", "110%2000");
			Assert.Equal("Praha 1110 006f1c2a10-0000-4000-8000-000000000203", byZip.InnerText);
			// The city's "ň" is sent as its UTF-8 bytes percent-encoded.
			XmlElement byCity = Soap("/WebService/CityZipCode.asmx", "ListLocationForCity", "cityPart", "Plze%C5%88");
			Assert.Equal("Plzeň301 006f1c2a10-0000-4000-8000-000000000203", byCity.InnerText);
			// An unknown city gives an answer with no text at all.
			Assert.Equal("", Soap("/WebService/CityZipCode.asmx", "ListLocationForCity", "cityPart", "Nowhere").InnerText);
		}
	

		// The person wizard from the firm detail: the person (an empty last name is refused), the primary
		// firm (the firm it started from, preselected), phones, e-mail and address, one more firm; the detail shows all.
		[Fact]
		public void ThePersonWizardCreatesAPersonWithItsFirmsAndContacts()
		{
			// Two firms: the wizard starts from the first, and the second is added in the last
			// step.
			string firmName = Unique("Wizard firma"), otherName = Unique("Wizard druha");
			Guid firm = NewFirm(firmName), other = NewFirm(otherName);
			string last = Unique("Wizardová");
			WebSite site = sites.Licensed;
			WebSite.Page page = site.Get("/DesktopModules/Contacts/ShowFirmDetail.aspx?Id_Contact=" + firm + "&tabid=2", "admin");
			// The create button's name is found by suffix, and it is posted with .x/.y like any
			// image button.
			string create = Name(page, "ButtonCreatePersonWithHQ");
			page = site.Post(page, "admin", create + ".x", "1", create + ".y", "1");
			Assert.Contains("EditPersonDetail.aspx", page.Url.AbsolutePath);

			// The refused post's result is kept apart. The valid post below reuses the original
			// editor page, so the refusal leaves no state behind for it.
			WebSite.Page refused = site.Post(page, "admin", Name(page, "TextBoxFirstName"), "Eva", Name(page, "TextBoxLastName"), "", Name(page, "ButtonSave"), "x");
			Assert.Contains("EditPersonDetail.aspx", refused.Url.AbsolutePath);
			// The refused page stays on the editor and shows the last-name validator's red star.
			Assert.Contains("RequiredLastName\" style=\"color:Red;\">*", refused.Body);

			// With a last name the save goes on to step 2 of 4, choosing the primary firm.
			page = site.Post(page, "admin", Name(page, "TextBoxFirstName"), "Eva", Name(page, "TextBoxLastName"), last, Name(page, "ButtonSave"), "x");
			Assert.Contains("ChoosePrimaryHQForContact.aspx", page.Url.AbsolutePath);
			Assert.Contains("krok 2/4", page.Body);
			// The hidden SelectedIDs field of the firm listing carries the chosen firm's id.
			page = site.Post(page, "admin", "FirmsPrimaryHQs_AllFirms_SelectedIDs", firm.ToString(), "ButtonCreatePersonNextStep", "x");

			Assert.Contains("PersonAdvancedInformations.aspx", page.Url.AbsolutePath);
			// Each radio group is posted with the id of its chosen button as the value.
			page = site.Post(page, "admin", "TextBoxOfficePhone", "+420 111 222 333", "PrimaryPhone", "RadioButtonOfficePhonePrimary",
				"TextBoxOfficeEmail", "eva@wizard.example", "PrimaryEmail", "RadioButtonOfficeEmailPrimary",
				"IxleriaTextAreaControlFirmAddressStreet", "Dlouhá 1", "TextBoxFirmAddressZIP", "110 00", "TextBoxFirmAddressCity", "Praha",
				"DropDownFirmAddressCountry", "6f1c2a10-0000-4000-8000-000000000203", "ButtonCreatePersonNextStep", "x");

			Assert.Contains("AssignHQsToPerson.aspx", page.Url.AbsolutePath);
			// The last step is posted as the finish link button's postback, with the other firm
			// selected.
			page = site.Post(page, "admin", "AllHQs_AllFirms_SelectedIDs", other.ToString(), "__EVENTTARGET", "LinkButtonCreatePersonFinish");

			Assert.Contains("ShowPersonDetail.aspx", page.Url.AbsolutePath);
			// The body is decoded so Czech letters and "+" can be compared as plain text.
			string body = WebUtility.HtmlDecode(page.Body);
			Assert.Contains(last, body);
			Assert.Contains(firmName, body);
			Assert.Contains(otherName, body);
			Assert.Contains("+420 111 222 333", body);
			Assert.Contains("eva@wizard.example", body);
			Assert.Contains("Dlouhá 1", body);
		}
	

		// Firm wizard and edit from the contact search: a new firm (step 1), its primary firm (2), a firm put under
		// it (3); then its edit from the detail, a person and a firm added to it from the detail's tabs.
		[Fact]
		public void TheFirmWizardCreatesAFirmThatIsThenEditedAndGetsPersonsAndFirms()
		{
			// Six unique names: the new firm, its primary firm, one firm put under it, one linked
			// firm and two persons.
			string name = Unique("Nova firma"), parentName = Unique("Matka"), subName = Unique("Pobocka"), linkedName = Unique("Dalsi");
			string personName = Unique("Dvořák"), otherPersonName = Unique("Černá");
			// All related contacts exist before the wizard starts, so every step only selects by
			// id.
			Guid parent = NewFirm(parentName), sub = NewFirm(subName), linked = NewFirm(linkedName), person = NewPerson(personName), otherPerson = NewPerson(otherPersonName);
			WebSite site = sites.Licensed;
			WebSite.Page page = site.Get("/DesktopModules/Contacts/AdvancedSearchContactsPage.aspx?tabid=2&highlightTabId=2", "admin");
			page = site.Post(page, "admin", "ButtonNewFirm", "x");
			Assert.Contains("EditFirmDetail.aspx", page.Url.AbsolutePath);
			Assert.Contains("krok 1/3", page.Body);
			// Name finds the step-1 controls whatever container prefix the editor gives them.
			page = site.Post(page, "admin", Name(page, "TextBoxName"), name, Name(page, "TextBoxICO"), "87654321",
				Name(page, "OfficeAddress$Street"), "Husova 5", Name(page, "OfficeAddress$ZipCode"), "602 00", Name(page, "OfficeAddress$City"), "Brno",
				Name(page, "ButtonSave"), "x");
			Assert.Contains("krok 2/3", page.Body);
			// Step 2 makes the parent firm the new firm's primary firm.
			page = site.Post(page, "admin", "FirmsPrimaryHQs_AllFirms_SelectedIDs", parent.ToString(), "ButtonCreateFirmNextStep", "x");
			Assert.Contains("AssignHQsToFirm.aspx", page.Url.AbsolutePath);
			// Step 3 puts the sub firm under the new one and finishes on its detail.
			page = site.Post(page, "admin", "AllHQs_AllFirms_SelectedIDs", sub.ToString(), "ButtonFinish", "x");
			Assert.Contains("ShowFirmDetail.aspx", page.Url.AbsolutePath);
			string body = WebUtility.HtmlDecode(page.Body);
			Assert.Contains(name, body);
			Assert.Contains("Husova 5", body);
			Assert.Contains(parentName, body);
			Assert.Contains(subName, body);

			// The edit is opened from the detail itself, so the test covers the way back from the
			// detail to the editor.
			page = site.Post(page, "admin", Name(page, "ButtonEditFirm"), "x");
			Assert.Contains("EditFirmDetail.aspx", page.Url.AbsolutePath);
			// Only the phone is posted; the other fields keep the values the editor rendered.
			page = site.Post(page, "admin", Name(page, "TextBoxPhone"), "+420 555 666 777", Name(page, "ButtonSave"), "x");
			Assert.Contains("ShowFirmDetail.aspx", page.Url.AbsolutePath);
			Assert.Contains("+420 555 666 777", WebUtility.HtmlDecode(page.Body));

			page = site.Post(page, "admin", Name(page, "ButtonAddPersonsToHQ"), "x");
			Assert.Contains("AssignPersonsToHQ.aspx", page.Url.AbsolutePath);
			// Both person ids go in the one SelectedIDs field, separated by a comma.
			page = site.Post(page, "admin", "SLCPersonsList_AllPersons_SelectedIDs", person + "," + otherPerson, "__EVENTTARGET", "ButtonChoosePerson");
			Assert.Contains("ShowFirmDetail.aspx", page.Url.AbsolutePath);
			Assert.Contains(personName, WebUtility.HtmlDecode(page.Body));
			Assert.Contains(otherPersonName, WebUtility.HtmlDecode(page.Body));

			// A third firm is linked from the detail's firm tab.
			page = site.Post(page, "admin", Name(page, "ButtonAddHQsToFirm"), "x");
			Assert.Contains("AssignFirmsToFirm.aspx", page.Url.AbsolutePath);
			page = site.Post(page, "admin", "AllHQs_AllFirms_SelectedIDs", linked.ToString(), "ButtonAssign", "x");
			Assert.Contains("ShowFirmDetail.aspx", page.Url.AbsolutePath);
			Assert.Contains(linkedName, WebUtility.HtmlDecode(page.Body));
		}

		// A firm deleted from its detail is restored by the detail's refresh button and can be edited again.
		[Fact]
		public void TheFirmDetailsRefreshButtonRestoresADeletedFirm()
		{
			Guid firm = NewFirm(Unique("Obnovena"));
			string url = "/DesktopModules/Contacts/ShowFirmDetail.aspx?Id_Contact=" + firm + "&tabid=2";
			WebSite.Page page = sites.Licensed.Get(url, "admin");
			// The delete postback's answer is ignored; the deletion is checked through the facade
			// instead.
			sites.Licensed.Post(page, "admin", "__EVENTTARGET", "Detail$ButtonControlDelete");
			Assert.True(ContactServices.GetBasicContactByPrimaryKey(firm).IsDeleted);
			page = sites.Licensed.Get(url, "admin");
			// While the firm is deleted, the detail renders its edit button disabled.
			Assert.Contains("disabled=\"disabled\" id=\"Detail_ButtonEditFirm\"", page.Body);
			// The refresh button is posted from the reloaded page, which shows the deleted state.
			page = sites.Licensed.Post(page, "admin", "Detail$ButtonRefresh", "x");
			Assert.False(ContactServices.GetBasicContactByPrimaryKey(firm).IsDeleted);
			Assert.Contains("id=\"Detail_ButtonEditFirm\"", page.Body);
			// After the refresh the edit button is present and no longer disabled.
			Assert.DoesNotContain("disabled=\"disabled\" id=\"Detail_ButtonEditFirm\"", page.Body);
		}

		// The firm detail's map link (its address written with %uXXXX escapes) reaches the map register whole.
		[Fact]
		public void TheFirmDetailsMapLinkTakesTheAddressWithItsCzechLettersToTheMap()
		{
			// The firm is created inline, not through NewFirm, because it needs a country id,
			// whose name must end the address sent to the map.
			Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity("DOMAIN\\admin"), new string[0]);
			INewFirm created = new NewFirm();
			created.Name = Unique("Mapa");
			Guid firm = ContactServices.CreateContact(created, new NewAddress("779 00", "Olomouc", "", new NullableGuid(new Guid("6f1c2a10-0000-4000-8000-000000000203")), "",
				"Horní náměstí 5"), null, Address.Type.Office, -1, false);
			WebSite.Page page = sites.Licensed.Get("/DesktopModules/Contacts/ShowFirmDetail.aspx?Id_Contact=" + firm + "&tabid=2", "admin");
			// The href of the detail's map hyperlink, read as written in the HTML.
			Match link = Regex.Match(page.Body, "<a id=\"Detail_OfficeMap_hlMap\"[^>]*href=\"([^\"]*)\"");
			Assert.True(link.Success);
			// The address's "í" must appear as a %uXXXX escape in the link.
			Assert.Contains("%u00ed", link.Groups[1].Value);
			// sent as a browser sends it (the framework's Uri would escape the escapes' "%")
			string href = WebUtility.HtmlDecode(link.Groups[1].Value), answer;
			Uri root = new Uri(sites.Licensed.Root);
			// HTTP/1.0 without keep-alive lets the server close the connection after its one
			// answer, so ReadToEnd returns the whole response.
			using (TcpClient client = new TcpClient(root.Host, root.Port))
			{
				// The path is cut from "/Registers/" on, so a host or prefix in the href is
				// dropped.
				byte[] request = Encoding.ASCII.GetBytes("GET " + href.Substring(href.IndexOf("/Registers/")) + " HTTP/1.0\r\n"
					+ "Authorization: Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("admin:x")) + "\r\n\r\n");
				client.GetStream().Write(request, 0, request.Length);
				answer = new StreamReader(client.GetStream()).ReadToEnd();
			}
			// The answer must be a redirect. Its Location query is captured up to the first
			// whitespace.
			Match location = Regex.Match(answer, "Location: https://www.openstreetmap.org/search\\?query=(\\S*)");
			Assert.True(location.Success, answer);
			// Decoded, the query must be the whole address: street, town and the country's Czech
			// name.
			Assert.Equal("Horní náměstí 5, Olomouc, Česká republika", WebUtility.UrlDecode(location.Groups[1].Value));
		}

		// A double click on a firm of the firm detail's firm list opens that firm's detail.
		[Fact]
		public void ADoubleClickInTheFirmDetailsFirmListOpensThatFirm()
		{
			string subName = Unique("Dcerina");
			Guid parent = NewFirm(Unique("Materska")), sub = NewFirm(subName);
			// Making the parent the sub firm's primary firm puts the sub firm into the parent's
			// firm list.
			ContactServices.SetPrimaryHQForContact(sub, new NullableGuid(parent), false);
			WebSite.Page page = sites.Licensed.Get("/DesktopModules/Contacts/ShowFirmDetail.aspx?Id_Contact=" + parent, "admin");
			// Each row of the list carries "dbl:" plus its firm id as a postback argument.
			Assert.Contains("dbl:" + sub, page.Body);
			// The postback replays the double click as the list's script sends it.
			page = sites.Licensed.Post(page, "admin", "__EVENTTARGET", "Detail$firms$AllFirms", "__EVENTARGUMENT", "dbl:" + sub);
			// The answer is the sub firm's own detail.
			Assert.Contains("ShowFirmDetail.aspx?Id_Contact=" + sub, page.Url.PathAndQuery);
			Assert.Contains(subName, WebUtility.HtmlDecode(page.Body));
		}

		// Item 2: the contact search (the CRM main window) finds firms and persons, each linked to its detail; the
		// firms only when persons are left out.
		[Fact]
		public void TheContactSearchFindsFirmsAndPersons()
		{
			string name = Unique("Hledana");
			Guid firm = NewFirm(name + " s.r.o."), person = NewPerson(name);
			WebSite.Page page = sites.Licensed.Get("/DesktopModules/Contacts/AdvancedSearchContactsPage.aspx?ClearControlStateBeforLoad=true&tabid=2&highlightTabId=2", "admin");
			// Both boxes are checked, so the search returns firms and persons.
			WebSite.Page found = sites.Licensed.Post(page, "admin", "Search$TextBoxName", name, "Search$CheckBoxFirms", "on", "Search$CheckBoxPersons", "on", "Search$ButtonSearch", "x");
			Assert.Contains("ShowFirmDetail.aspx?Id_Contact=" + firm, found.Body);
			Assert.Contains("ShowPersonDetail.aspx?Id_Contact=" + person, found.Body);
			// The second search posts from the original page again. Leaving out the persons box
			// posts it as unchecked, as a browser omits unchecked boxes.
			found = sites.Licensed.Post(page, "admin", "Search$TextBoxName", name, "Search$CheckBoxFirms", "on", "Search$ButtonSearch", "x");
			Assert.Contains("ShowFirmDetail.aspx?Id_Contact=" + firm, found.Body);
			// Without persons, the person's id must be absent from the whole page, not only from
			// its links.
			Assert.DoesNotContain(person.ToString(), found.Body);
		}
	

		// Merging two firms: the right one is picked in the contact list of the modal dialog frame, and
		// its persons pass to the left one, which the merge then shows.
		[Fact]
		public void MergingTwoFirmsMovesTheRightOnesPersonsToTheLeftOne()
		{
			string leftName = Unique("Leva"), rightName = Unique("Prava"), personName = Unique("Slučovaná");
			Guid left = NewFirm(leftName), right = NewFirm(rightName), person = NewPerson(personName);
			// The person is assigned to the right firm through the facade; the merge should move
			// it.
			ContactServices.AssignPersonsToHQ(new IBasicPerson[] { ContactServices.GetBasicPersonById(person) }, ContactServices.GetHeadquartersById(right));
			WebSite site = sites.Licensed;

			// The dialog page only frames the contact list named in FrameURL.
			WebSite.Page dialog = site.Get("/DesktopModules/Contacts/ModalDialog.aspx?FrameTitle=Select&FrameURL=MergeContactsPageContactList.aspx", "admin");
			Assert.Contains("src=\"MergeContactsPageContactList.aspx\"", dialog.Body);
			// The framed list is fetched directly; its Assign button hands the choice back.
			WebSite.Page list = site.Get("/DesktopModules/Contacts/MergeContactsPageContactList.aspx", "admin");
			Assert.Contains("onclick=\"Assign();\"", list.Body);
			// The list's search is limited to firms with the right firm's name.
			list = site.Post(list, "admin", "AllFirmsList$AdvancedSearchContacts$TextBoxName", rightName, "AllFirmsList$AdvancedSearchContacts$CheckBoxFirms", "on",
				"AllFirmsList$AdvancedSearchContacts$ButtonSearch", "x");
			Assert.Contains(right.ToString(), list.Body);
			// The left firm must not show up in the right firm's search.
			Assert.DoesNotContain(left.ToString(), list.Body);

			WebSite.Page page = site.Get("/DesktopModules/Contacts/MergeContactsPage.aspx?Id_Contact=" + left, "admin");
			Assert.Contains("ModalDialog.aspx?FrameTitle=Select&FrameURL=MergeContactsPageContactList.aspx", page.Body);
			// The choice is posted as the dialog hands it back: the hidden field holding the id,
			// plus the assign postback.
			page = site.Post(page, "admin", "contactRight$hfChoosedContact", right.ToString(), "__EVENTTARGET", "contactRight$btnAssign");
			Assert.Contains(rightName, WebUtility.HtmlDecode(page.Body));
			// The merge ends on the left firm's detail.
			page = site.Post(page, "admin", "MergeContactsButton", "x");
			Assert.Contains("ShowFirmDetail.aspx", page.Url.AbsolutePath);
			string body = WebUtility.HtmlDecode(page.Body);
			Assert.Contains(leftName, body);
			Assert.Contains(personName, body);
			// After the merge the right firm is marked deleted.
			Assert.True(ContactServices.GetBasicContactByPrimaryKey(right).IsDeleted);
		}
	

		// The contacts administration tab (FirmsNavigation's MenuFirmsAdministration).
		private WebSite.Page AdminTab()
		{
			// A fresh copy of the tab, fetched again after every change so each check reads
			// current data.
			return sites.Licensed.Get("/ShowTabs.aspx?tabid=310", "admin");
		}

		// The name of the module that holds the listing of the given id (its posted names begin with it).
		private static string Module(WebSite.Page page, string listing)
		{
			// The listing's hidden field is named prefix + "_" + listing + "_SelectedIDs". Cutting
			// the listing's length plus the 13 characters of "__SelectedIDs" leaves the prefix.
			// For "Mod_SLCCountries_SelectedIDs" (28 characters), 28 - 12 - 13 = 3, which gives
			// "Mod".
			string selected = Name(page, "_" + listing + "_SelectedIDs");
			return selected.Substring(0, selected.Length - listing.Length - "__SelectedIDs".Length);
		}

		// A click on the image button whose name ends with id.
		private WebSite.Page Click(WebSite.Page page, string id, params string[] nameValues)
		{
			// The button's full name is found by suffix.
			string button = Name(page, id);
			// The caller's pairs come first, and the button's .x and .y coordinates (both 1) are
			// appended, so one post both selects rows and clicks.
			string[] all = new string[nameValues.Length + 4];
			nameValues.CopyTo(all, 0);
			all[nameValues.Length] = button + ".x";
			all[nameValues.Length + 1] = "1";
			all[nameValues.Length + 2] = button + ".y";
			all[nameValues.Length + 3] = "1";
			return sites.Licensed.Post(page, "admin", all);
		}

		// Countries admin: list, new (an ISO code that exists is refused), edit, delete.
		[Fact]
		public void TheCountriesAdminCreatesEditsAndDeletesACountry()
		{
			// "Q" plus two upper-case hex characters gives a three-character code that differs
			// between runs.
			string code = "Q" + Guid.NewGuid().ToString("N").Substring(0, 2).ToUpper(), name = Unique("Zeme");
			WebSite.Page tab = AdminTab();
			Assert.Contains("Slovensko", tab.Body);
			// The New button's name is built from the module prefix; edit and delete below are
			// found by suffix alone.
			WebSite.Page edit = Click(tab, Module(tab, "SLCCountries") + "$NewItem");
			Assert.Contains("AdminCountriesEdit.aspx", edit.Url.AbsolutePath);
			// An existing code is refused with the page's message.
			WebSite.Page refused = sites.Licensed.Post(edit, "admin", Name(edit, "LabelEditCode$TextBox1"), "CZE", Name(edit, "TextBoxCountryName"), name, Name(edit, "btnSave"), "x");
			Assert.Contains("Země s tímto kódem už existuje.", refused.Body);
			// The valid save posts again from the same edit page, not from the refused answer.
			sites.Licensed.Post(edit, "admin", Name(edit, "LabelEditCode$TextBox1"), code, Name(edit, "TextBoxCountryName"), name,
				Name(edit, "CheckBoxIsActive"), "on", Name(edit, "btnSave"), "x");
			// The new country's id is read back by its code for the edit and delete below.
			Guid id = CountryServices.GetCountryByISOCODE(code).CountryId;
			tab = AdminTab();
			Assert.Contains(name, tab.Body);

			// The row is selected through the listing's SelectedIDs field, in the same post as the
			// Edit click.
			edit = Click(tab, "SLCCountries$EditItem", Name(tab, "SLCCountries_SelectedIDs"), id.ToString());
			Assert.Contains("value=\"" + name + "\"", edit.Body);
			// Only the name is posted; it must change in the store.
			sites.Licensed.Post(edit, "admin", Name(edit, "TextBoxCountryName"), name + " nová", Name(edit, "btnSave"), "x");
			Assert.Equal(name + " nová", CountryServices.GetCountryById(id).CountryName);

			tab = AdminTab();
			// The delete click selects the row in the same post.
			Click(tab, "SLCCountries$DeleteItem", Name(tab, "SLCCountries_SelectedIDs"), id.ToString());
			// Once deleted, the country is no longer found by id.
			Assert.Null(CountryServices.GetCountryById(id));
			Assert.DoesNotContain(name, AdminTab().Body);
		}

		// Firm categories (list, new, delete) on the tab; person categories (create, edit, delete) through its links.
		[Fact]
		public void TheCategoriesAdminEditsFirmAndPersonCategories()
		{
			WebSite.Page tab = AdminTab();
			// The seeded firm category must already be listed.
			Assert.Contains("Klíčový zákazník", tab.Body);
			WebSite.Page edit = Click(tab, Module(tab, "FirmCategories") + "$NewItem");
			Assert.Contains("EditFirmCategory.aspx", edit.Url.AbsolutePath);
			// The firm category is keyed by its code "T", which the delete below selects.
			sites.Licensed.Post(edit, "admin", Name(edit, "LabelEditCode$TextBox1"), "T", Name(edit, "TextBoxDescription"), "Testovací firmy",
				Name(edit, "CheckBoxIsActive"), "on", Name(edit, "btnSave"), "x");
			tab = AdminTab();
			Assert.Contains("Testovací firmy", tab.Body);
			// Firm categories are selected by code, not by GUID.
			Click(tab, "FirmCategories$DeleteItem", Name(tab, "FirmCategories_SelectedIDs"), "T");
			Assert.Null(global::Contacts.services.FirmCategoryServices.GetFirmCategoryByCode("T"));

			// Person categories have no listing on the tab, only a link to their editor.
			Assert.Contains("href=\"DesktopModules/Contacts/EditPersonCategory.aspx\"", tab.Body);
			edit = sites.Licensed.Get("/DesktopModules/Contacts/EditPersonCategory.aspx", "admin");
			sites.Licensed.Post(edit, "admin", Name(edit, "LabelEditCode$TextBox1"), "P", Name(edit, "TextBoxDescription"), "Partner",
				Name(edit, "ColorHidden"), "Green", Name(edit, "CheckBoxIsActive"), "on", Name(edit, "btnSaveClose"), "x");
			Assert.Equal("Partner", global::Contacts.services.PersonCategoryServices.GetPersonCategoryByCode("P").Description);
			// Opening the editor with Code=P loads the saved category into the form.
			edit = sites.Licensed.Get("/DesktopModules/Contacts/EditPersonCategory.aspx?Code=P", "admin");
			Assert.Contains("value=\"Partner\"", edit.Body);
			sites.Licensed.Post(edit, "admin", Name(edit, "TextBoxDescription"), "Obchodní partner", Name(edit, "btnSaveClose"), "x");
			Assert.Equal("Obchodní partner", global::Contacts.services.PersonCategoryServices.GetPersonCategoryByCode("P").Description);
			edit = sites.Licensed.Get("/DesktopModules/Contacts/EditPersonCategory.aspx?Code=P", "admin");
			// The delete button posts from the loaded category.
			sites.Licensed.Post(edit, "admin", Name(edit, "btnDelete"), "x");
			Assert.Null(global::Contacts.services.PersonCategoryServices.GetPersonCategoryByCode("P"));
		}

		// The lists of contact departments and divisions, linked from the tab, take a new item.
		[Fact]
		public void TheContactDepartmentAndDivisionListsTakeANewItem()
		{
			WebSite.Page tab = AdminTab();
			// The tab links both list pages.
			Assert.Contains("href=\"DesktopModules/Contacts/AdminContactDepartment.aspx\"", tab.Body);
			Assert.Contains("href=\"DesktopModules/Contacts/AdminContactDivision.aspx\"", tab.Body);
			// The seeded division must already be listed.
			Assert.Contains("Morava", sites.Licensed.Get("/DesktopModules/Contacts/AdminContactDivision.aspx", "admin").Body);
			WebSite.Page page = sites.Licensed.Get("/DesktopModules/Contacts/AdminContactDepartment.aspx", "admin");
			Assert.Contains("Nákup", page.Body);
			string department = Unique("Marketing");
			// The item editor saves a new active department, which the answer and a fresh load
			// must list.
			page = sites.Licensed.Post(page, "admin", Name(page, "ItemEditor$TextBoxValue"), department, Name(page, "ItemEditor$CheckBoxIsActive"), "on",
				Name(page, "ItemEditor$ButtonSave"), "x");
			Assert.Contains(department, page.Body);
			Assert.Contains(department, sites.Licensed.Get("/DesktopModules/Contacts/AdminContactDepartment.aspx", "admin").Body);
		}
	

		// The strings of a SOAP answer (its string elements, in order).
		private static string[] Strings(XmlElement answer)
		{
			// All descendant "string" elements are taken in document order, however deeply they
			// are nested.
			XmlNodeList nodes = answer.GetElementsByTagName("string");
			string[] result = new string[nodes.Count];
			for (int i = 0; i < nodes.Count; i++)
				result[i] = nodes[i].InnerText;
			return result;
		}

		// The person web service creates a person in a firm (a last name with a hyphen), finds it and edits it
		// (values come URL-encoded, as the browser's forms send them).
		[Fact]
		public void ThePersonsServiceCreatesFindsAndEditsAPerson()
		{
			Guid firm = NewFirm(Unique("Firma osob"));
			string last = Unique("Služba-Nová");
			// Values are percent-encoded as the forms send them, so "%2B" arrives as "+" once the
			// service decodes them, which the phone checks below confirm. The answer's first
			// string is empty and its second is the new person's id.
			string[] created = Strings(Soap("/WebServices/Contacts/Persons.asmx", "CreatePerson", "idPrimaryHQ", firm.ToString(), "sex", "2",
				"firstName", "Alena", "lastName", last, "officePhone", "%2B420 777 888 999", "officePhoneIsPrimary", "true",
				"officeEmail", "alena@sluzba.example", "officeEmailIsPrimary", "true", "firmAddressStreet", "Nová 3", "firmAddressZIP", "301 00", "firmAddressCity", "Plzeň"));
			Assert.Equal("", created[0]);
			Guid id = new Guid(created[1]);
			// The check answers "false" for a first and last name that exist and "true" once the
			// last name differs.
			Assert.Equal("false", Soap("/WebServices/Contacts/Persons.asmx", "IsPersonNotCreated", "FirstName", "Alena", "LastName", last).InnerText);
			Assert.Equal("true", Soap("/WebServices/Contacts/Persons.asmx", "IsPersonNotCreated", "FirstName", "Alena", "LastName", last + "x").InnerText);
			// Matches come as "personId|firmId" strings, so the person's link to its firm is
			// checked too.
			Assert.Contains(id + "|" + firm, Strings(Soap("/WebServices/Contacts/Persons.asmx", "GetSpecialPersonsByName", "text", last)));

			// The edit renames the person and makes the mobile phone primary.
			Soap("/WebServices/Contacts/Persons.asmx", "EditPerson", "idContact", id.ToString(), "sex", "2", "firstName", "Alena", "lastName", last + " Nová",
				"mobilePhone", "%2B420 600 100 200", "mobilePhoneIsPrimary", "true", "officeEmail", "alena@sluzba.example", "officePhone", "%2B420 777 888 999",
				"firmAddressStreet", "Nová 3", "firmAddressZIP", "301 00", "firmAddressCity", "Plzeň");
			IPerson person = ContactServices.GetPersonById(id);
			Assert.Equal(last + " Nová", person.LastName);
			Assert.Equal("+420 600 100 200", person.MobilePhone.Number);
			// With the mobile marked primary, Phone gives the same number as MobilePhone.
			Assert.Equal("+420 600 100 200", person.Phone.Number);
			Assert.Equal("Plzeň", person.OfficeAddress.City);
			// After the rename, the old name no longer finds an id.
			Assert.Equal("", Soap("/WebServices/Contacts/Persons.asmx", "GetPersonIdByNames", "FirstName", "Alena", "LastName", last).InnerText);
		}

		// The firm web service creates firms (the browser form's, the sync program's, with a forced id), finds and
		// edits them (an empty address clears the firm's own).
		[Fact]
		public void TheFirmsServiceCreatesFindsAndEditsFirms()
		{
			string name = Unique("Sluzba firma");
			// sameAddress is posted as true; the answer has no text on success.
			XmlElement created = Soap("/WebServices/Contacts/Firms.asmx", "CreateFirm", "firmName", name, "firmCategory", "B", "firmPhone", "%2B420 111 000 111",
				"firmICO", "11223344", "firmAddressStreet", "Dlouhá 7", "firmAddressZIP", "110 00", "firmAddressCity", "Praha", "sameAddress", "true");
			Assert.Equal("", created.InnerText);
			// The name lookup's strings put the id first and the name second.
			string[] found = Strings(Soap("/WebServices/Contacts/Firms.asmx", "GetFirmsByName", "text", name));
			Assert.Equal(name, found[1]);
			Guid id = new Guid(found[0]);
			// The edit also answers with no text on success.
			Assert.Equal("", Soap("/WebServices/Contacts/Firms.asmx", "EditFirm", "idContact", id.ToString(), "firmName", name, "firmCategory", "B",
				"firmPhone", "%2B420 222 000 222", "firmAddressStreet", "Dlouhá 7", "firmAddressZIP", "110 00", "firmAddressCity", "Praha", "sameAddress", "true").InnerText);
			Assert.Equal("+420 222 000 222", ContactServices.GetFirmById(id).Phone.Number);
			// an edit with the address left empty clears that firm's address alone
			Guid other = NewFirm(Unique("Jina firma"));
			// No address fields are posted in this edit.
			Soap("/WebServices/Contacts/Firms.asmx", "EditFirm", "idContact", id.ToString(), "firmName", name, "firmCategory", "B", "sameAddress", "true");
			Assert.Null(ContactServices.GetFirmById(id).OfficeAddress);
			Assert.Equal("Husova 5", ContactServices.GetFirmById(other).OfficeAddress.Street);
			// an edit with a primary headquarters puts the firm under it
			Soap("/WebServices/Contacts/Firms.asmx", "EditFirm", "idContact", id.ToString(), "firmName", name, "firmCategory", "B", "sameAddress", "true",
				"idPrimaryHQ", other.ToString());
			Assert.Equal(other, ContactServices.GetFirmById(id).Id_PrimaryHQ.ToGuid());

			string synced = Unique("Sync firma");
			Guid forced = Guid.NewGuid();
			// The create with a forced id answers with that same id.
			Assert.Equal(forced.ToString(), Soap("/WebServices/Contacts/Firms.asmx", "CreateFirmWithID", "firmId", forced.ToString(), "name", synced,
				"city", "Brno", "street", "Husova 1", "ZIPCode", "602 00", "profit", "0", "clientType", "65").InnerText);
			Assert.Equal(synced, ContactServices.GetFirmById(forced).Name);
			// EditFirm2 answers "true" on success.
			Assert.Equal("true", Soap("/WebServices/Contacts/Firms.asmx", "EditFirm2", "firmId", forced.ToString(), "name", synced, "phone", "%2B420 333 000 333",
				"profit", "0", "clientType", "65").InnerText);
			Assert.Equal("+420 333 000 333", ContactServices.GetFirmById(forced).Phone.Number);
			// CreateFirm2 answers with the new firm's id.
			Guid second = new Guid(Soap("/WebServices/Contacts/Firms.asmx", "CreateFirm2", "name", synced + " 2", "profit", "0", "clientType", "65").InnerText);
			Assert.Equal(synced + " 2", ContactServices.GetFirmById(second).Name);
		}

		// The contact lookups (a firm and its persons, any contact, by a name with dots) and a centre created
		// under a firm.
		[Fact]
		public void TheContactLookupsFindContactsAndACentreIsCreated()
		{
			// The name ends in "s.r.o.", so the lookups must handle dots.
			string name = Unique("Vyhledani") + " s.r.o.";
			Guid firm = NewFirm(name), person = NewPerson(name + " osoba");
			ContactServices.AssignPersonsToHQ(new IBasicPerson[] { ContactServices.GetBasicPersonById(person) }, ContactServices.GetHeadquartersById(firm));
			// The contact lookup gives "firmId|personId" strings for a firm and each of its
			// persons.
			Assert.Contains(firm + "|" + person, Strings(Soap("/WebService/Contacts.asmx", "GetSpecialContactsByName", "text", name)));
			Assert.Contains(firm.ToString(), Strings(Soap("/WebService/Contacts.asmx", "GetSpecialContactsByNameV2", "text", name)));
			// The id lookup by the exact name returns the firm.
			Assert.Equal(firm.ToString(), Soap("/WebService/Contacts.asmx", "GetContactIdByName", "Name", name).InnerText);
			Assert.Equal("false", Soap("/WebService/Contacts.asmx", "IsContactNotCreated", "Name", name).InnerText);
			// "true" means no contact of that name exists yet.
			Assert.Equal("true", Soap("/WebService/Contacts.asmx", "IsContactNotCreated", "Name", name + " jiná").InnerText);

			string center = Unique("Stredisko");
			// The centre is created under the firm, with its own phone and address.
			Soap("/WebService/Centers.asmx", "CreateCenter", "firmName", center, "idPrimaryHQ", firm.ToString(), "firmPhone", "%2B420 444 000 444",
				"firmAddressStreet", "Krátká 2", "firmAddressZIP", "602 00", "firmAddressCity", "Brno");
			IBasicCenter[] centers = ContactServices.GetHeadquartersById(firm).Centers;
			// The firm must have exactly one centre, the one just created.
			Assert.Single(centers);
			Assert.Equal(center, centers[0].Name);
		}

		// The firm service of the outside program (its own namespace) and the list filler found by reflection.
		[Fact]
		public void TheMefistoServiceCreatesAndEditsAFirmAndTheListFillerFindsItsSource()
		{
			// This service uses its own namespace, so its calls go through SoapNs.
			const string ns = "http://www.crm-vendor.example/WebServices/Mefisto";
			string name = Unique("Mefisto");
			Guid forced = Guid.NewGuid();
			Assert.Equal(forced.ToString(), SoapNs("/WebService/wsMefisto.asmx", ns, "CreateFirmForMefistoWithID", "firmId", forced.ToString(), "name", name,
				"street", "Husova 9", "ZIPCode", "602 00", "city", "Brno", "profit", "0", "clientType", "65").InnerText);
			// The create without an id answers with the new firm's id.
			Guid other = new Guid(SoapNs("/WebService/wsMefisto.asmx", ns, "CreateFirmForMefisto", "name", name + " 2", "profit", "0", "clientType", "65").InnerText);
			Assert.Equal(name + " 2", ContactServices.GetFirmById(other).Name);
			// The edit answers "true"; the street posted here must land in the residency address.
			Assert.Equal("true", SoapNs("/WebService/wsMefisto.asmx", ns, "EditFirmForMefisto", "firmId", forced.ToString(), "phone", "%2B420 555 000 555",
				"street", "Husova 10", "ZIPCode", "602 00", "city", "Brno", "profit", "0", "clientType", "65").InnerText);
			IFirm firm = ContactServices.GetFirmById(forced);
			Assert.Equal("+420 555 000 555", firm.Phone.Number);
			Assert.Equal("Husova 10", firm.ResidencyAddress.Street);

			// The filler is given a method name and a class name. Its answer holds two
			// "|"-separated lists of equal length, and the second list contains the title.
			string[] titles = Strings(Soap("/WebService/Other.asmx", "FillListBox", "methodName", "GetAllTitlesBefore", "sourceClass", "Ixleria.Torlafen.Contacts.Services.LookUpTable"));
			Assert.Contains("Ing.", titles[1].Split('|'));
			Assert.Equal(titles[0].Split('|').Length, titles[1].Split('|').Length);
			// The validator returned for Email must contain "@".
			Assert.Contains("@", Strings(Soap("/WebService/Other.asmx", "SetValidator", "propName", "Email"))[0]);
		}
	

		// The print settings of a print-out (linked from the administration tab) open the list, the records, the
		// labels (from the position chosen) and the envelopes of its contacts.
		[Fact]
		public void ThePrintSettingsOpenEachPrintPageWithTheContacts()
		{
			WebSite.Page tab = AdminTab();
			// The print settings link is taken from the tab and HTML-decoded, since its query's
			// "&" is written as "&amp;".
			Match link = Regex.Match(tab.Body, "href=\"(DesktopModules/Contacts/PrintSettings.aspx[^\"]*)\"");
			Assert.True(link.Success);
			WebSite.Page settings = sites.Licensed.Get("/" + WebUtility.HtmlDecode(link.Groups[1].Value), "admin");

			// Each preview post answers with a page whose script opens the print page, and Opened
			// follows that script.
			WebSite.Page list = Opened(sites.Licensed.Post(settings, "admin", "Kind", "ListRadio", "PreviewButton", "x"));
			Assert.Contains("PrintList.aspx", list.Url.AbsolutePath);
			Assert.Contains("Pekárna Novák s.r.o.", WebUtility.HtmlDecode(list.Body));
			Assert.Contains("Dlouhá 12, 110 00 Praha", WebUtility.HtmlDecode(list.Body));

			// The records print includes the firm's info and its persons, as the two checked boxes
			// ask.
			WebSite.Page records = Opened(sites.Licensed.Post(settings, "admin", "Kind", "RecordsRadio", "infoFirm", "on", "persons", "on", "PreviewButton", "x"));
			Assert.Contains("PrintRecords.aspx", records.Url.AbsolutePath);
			Assert.Contains("Dodává pečivo do kantýny.", WebUtility.HtmlDecode(records.Body));
			Assert.Contains("Novák Jan", WebUtility.HtmlDecode(records.Body));

			// Printing starts at label position 3. Positions 1 and 2 stay empty, so exactly two
			// empty label divs come before the first filled one.
			WebSite.Page labels = Opened(sites.Licensed.Post(settings, "admin", "Kind", "LabelRadio", "LabelOption", "LabelOptionA", "LabelPositionA", "3", "PreviewButton", "x"));
			Assert.Contains("PrintLabel.aspx", labels.Url.AbsolutePath);
			Assert.Equal(2, Regex.Matches(labels.Body, "<div class=\"Label\"></div>").Count);
			Assert.Contains("Pekárna Novák s.r.o.", WebUtility.HtmlDecode(labels.Body));

			// Envelope type B must reach the print page as variant=b.
			WebSite.Page envelopes = Opened(sites.Licensed.Post(settings, "admin", "Kind", "RadioEnvelope", "EnvelopeType", "EnvelopeTypeB", "PreviewButton", "x"));
			Assert.Contains("PrintEnvelope.aspx", envelopes.Url.AbsolutePath);
			Assert.Contains("variant=b", envelopes.Url.Query);
			Assert.Contains("110 00 Praha", envelopes.Body);
		}
	

		// The address input of the firm editor and the city input of the contact search: the browser's ZIP to town
		// and town to ZIP lookups (the service called as their script calls it, the ZIP without its space), the town
		// picker in the modal dialog frame; the search by the town entered.
		[Fact]
		public void TheAddressAndCityInputsLookTownsUpAndPickThem()
		{
			WebSite.Page editor = sites.Licensed.Get("/DesktopModules/Contacts/EditFirmDetail.aspx?ContactType=0&Wizzard=True", "admin");
			// The editor's script loads the service description from the host's own root.
			Assert.Contains("useService('" + sites.Licensed.Root + "/WebService/CityZipCode.asmx?WSDL'", editor.Body);
			// The ZIP box's handler and the city box's onblur call the same lookup function, each
			// with a different flag.
			Assert.Contains("EditFirmDetailControl_OfficeAddress_GetCityOrZipCode(this,true);OnBlurEvaluationFunction", WebUtility.HtmlDecode(editor.Body));
			Assert.Contains("onblur=\"EditFirmDetailControl_OfficeAddress_GetCityOrZipCode(this,false)\"", editor.Body);
			Assert.Contains("/DesktopModules/Contacts/ModalDialog.aspx?FrameTitle=", editor.Body);
			// The picker URL is passed escaped inside the dialog's query, with the city box's
			// client id.
			Assert.Contains("ZipCodeModalDialog.aspx%3fClientIDCity%3dEditFirmDetailControl_OfficeAddress_City", editor.Body);

			// The ZIP without its space finds the same town as the spaced form.
			Assert.StartsWith("Praha 1110 00", Soap("/WebService/CityZipCode.asmx", "ListLocationForZIPCode", "zipCodePart", "11000").InnerText);
			Assert.StartsWith("Brno602 00", Soap("/WebService/CityZipCode.asmx", "ListLocationForCity", "cityPart", "Brno").InnerText);

			// Opened with filter 11000, the picker lists the town with a Choose call carrying
			// town, ZIP and country id.
			WebSite.Page picker = sites.Licensed.Get("/DesktopModules/Contacts/ZipCodeModalDialog.aspx?ClientIDCity=City&ClientIDZipCode=ZipCode&ClientIDCountry=Country&filter=11000&GetCity=true", "admin");
			Assert.Contains("Choose('Praha 1', '110 00', '6f1c2a10-0000-4000-8000-000000000203')", WebUtility.HtmlDecode(picker.Body));
			// A new filter replaces the first one, so the earlier town disappears.
			picker = sites.Licensed.Post(picker, "admin", "TextBoxFilter", "Plz", "ButtonFind", "x");
			Assert.Contains("Choose('Plzeň', '301 00'", WebUtility.HtmlDecode(picker.Body));
			Assert.DoesNotContain("Praha 1", picker.Body);

			WebSite.Page search = sites.Licensed.Get("/DesktopModules/Contacts/AdvancedSearchContactsPage.aspx", "admin");
			Assert.Contains("onblur=\"Search_CityInput_GetCityOrZipCode(this,false)\"", search.Body);
			// Town and ZIP together must find the seeded firm.
			search = sites.Licensed.Post(search, "admin", "Search$CityInput$ZipCode", "110 00", "Search$CityInput$City", "Praha", "Search$CheckBoxFirms", "on", "Search$ButtonSearch", "x");
			Assert.Contains("ShowFirmDetail.aspx?Id_Contact=3b0c5e7a-0000-4000-8000-000000000001", search.Body);
		}

		// The small firm edit, the firm editor page with the small form in place of the full one.
		[Fact]
		public void TheSmallFirmEditChangesAFirm()
		{
			string name = Unique("Mala firma");
			Guid firm = NewFirm(name);
			// The small editor is addressed by IdContact, not by Id_Contact.
			WebSite.Page page = sites.Licensed.Get("/DesktopModules/Contacts/EditFirmDetailSmall.aspx?IdContact=" + firm, "admin");
			Assert.Contains(name, WebUtility.HtmlDecode(page.Body));
			// Only the IČO is posted; saving returns to the firm detail.
			page = sites.Licensed.Post(page, "admin", Name(page, "TextBoxICO"), "11223344", Name(page, "ButtonSave"), "x");
			Assert.Contains("ShowFirmDetail.aspx", page.Url.AbsolutePath);
			IHeadQuarters stored = ContactServices.GetHeadquartersById(firm);
			Assert.Equal("11223344", stored.ICO);
			// The office address, which the small form does not post, must be kept.
			Assert.Equal("Husova 5", stored.OfficeAddress.Street);
		}

		// The public catalogue order: a firm with its person, the user-field codes of both and the business
		// opportunity "Objednávka katalogu" from a source typed in beside the "another source" choice.
		[Fact]
		public void TheCatalogueOrderStoresAFirmItsPersonAndABusinessOpportunity()
		{
			string firmName = Unique("Katalog"), last = Unique("Objednatel"), source = Unique("Veletrh");
			// The order form takes a firm, a person, a source choice and a typed source in one
			// post.
			WebSite.Page page = sites.Licensed.Get("/DesktopModules/Contacts/NewCustomer.aspx", "admin");
			page = sites.Licensed.Post(page, "admin", "TextBoxFirm", firmName, "TextBoxFirstName", "Jana", "TextBoxLastName", last,
				"TextBoxStreet", "Dlouhá 1", "TextBoxCity", "Brno", "TextBoxZipCode", "602 00", "TextBoxPhone", "+420 600 100 200",
				"TextBoxEmail", "jana@example.cz", "DropDownListSource", "300", "TextBoxNewSource", source, "TextBoxNote", "Prosím katalog",
				"ButtonSend", "x");
			// After sending, the page shows thanks in place of the form.
			Assert.Contains("LabelThanks", page.Body);
			Assert.DoesNotContain("TextBoxFirm", page.Body);
			object firm = BusinessOpportunityTests.Scalar("SELECT id_Contact FROM Contact WHERE Name = @p AND ContactType = 0", firmName);
			Assert.NotNull(firm);
			string id = firm.ToString();
			// The firm's user field code is "CRM-" followed by today in yyyyMMdd and "-".
			Assert.StartsWith("CRM-" + DateTime.Now.ToString("yyyyMMdd") + "-", (string)BusinessOpportunityTests.Scalar(
				"SELECT UserField3 FROM UserField WHERE ExternalType = 3 AND UserField2 = 'True' AND FirmCategory = 'I;' AND ExternalId = @p", id));
			// The person is found as the contact of type 1 whose primary firm is the new firm.
			Assert.StartsWith("CRM-", (string)BusinessOpportunityTests.Scalar("SELECT u.UserField4 FROM UserField u JOIN Contact c ON c.id_Contact = u.ExternalId "
				+ "WHERE u.ExternalType = 1 AND c.ContactType = 1 AND c.id_PrimaryHQ = @p", id));
			// The opportunity's source is the one typed in, stored as a new source value.
			Assert.Equal(source, BusinessOpportunityTests.Scalar("SELECT s.Value FROM ACT_BusinessOpportunity b JOIN ACT_BusinessSource s ON s.id_Item = b.OpportunitySourceId "
				+ "WHERE b.Name = 'Objednávka katalogu' AND b.Description = 'Prosím katalog' AND b.CustomerId = @p", id));
		}

		// The contact utility by its command line, in the given working folder; its exit code and what it printed.
		static int RunUtility(string folder, out string output, params string[] args)
		{
			// The tool is expected next to the test assembly and runs under mono.
			string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Utility.exe");
			ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", args));
			info.WorkingDirectory = folder;
			info.UseShellExecute = false;
			// Output is read to the end before WaitForExit, so a full output pipe cannot block the
			// child while the test waits.
			info.RedirectStandardOutput = true;
			using (Process process = Process.Start(info))
			{
				output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return process.ExitCode;
			}
		}

		// The merge console tool: a SQL file's procedure is created (createproc); then the licence read (no key
		// is stored: the key's decryption fails) stops the run, as it stops the merge of two firms of one IČO before
		// anything is merged.
		[Fact]
		public void TheMergeToolRunsSqlFilesAndStopsAtTheLicenceBeforeMerging()
		{
			// A fresh working folder keeps this run's logs and CSV files apart from others.
			string folder = Path.Combine(Path.GetTempPath(), "utility" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			string procedure = "proc_utl_test" + Guid.NewGuid().ToString("N").Substring(0, 8);
			File.WriteAllText(Path.Combine(folder, "proc.sql"), "CREATE PROCEDURE " + procedure + "() SELECT 1");
			string output;
			// Exit code 1 comes even though the procedure is created, because createproc runs
			// before the licence read stops the program.
			Assert.Equal(1, RunUtility(folder, out output, "createproc", "proc.sql"));
			Assert.Equal(1, Convert.ToInt32(BusinessOpportunityTests.Scalar("SELECT COUNT(*) FROM information_schema.ROUTINES WHERE ROUTINE_NAME = @p", procedure)));
			// The output of this first run is kept as the refusal text that the merge run must
			// repeat.
			string refusal = output;
			Assert.NotEqual("", refusal.Trim());

			string name = Unique("Duplicitni");
			Guid first = NewFirm(name), second = NewFirm(name);
			// Scalar runs this UPDATE; the two firms now share one IČO.
			BusinessOpportunityTests.Scalar("UPDATE Contact SET ICO = '99887766' WHERE Name = @p", name);
			// The merge by IČO stops with the same exit code and the same output.
			Assert.Equal(1, RunUtility(folder, out output, "merge", "/p1:ic"));
			Assert.Equal(refusal, output);
			// Both firms must remain undeleted, so nothing was merged.
			Assert.Equal(2, Convert.ToInt32(BusinessOpportunityTests.Scalar("SELECT COUNT(*) FROM Contact WHERE DeletedDate IS NULL AND Name = @p", name)));
			// the runs' logs stop where the licence's customer would be written
			string[] logs = Directory.GetFiles(folder, "CCRM_*.log");
			Assert.NotEmpty(logs);
			string log = "";
			// The logs are read as UTF-16, the encoding the tool writes them in.
			foreach (string file in logs)
				log += File.ReadAllText(file, Encoding.Unicode);
			Assert.Contains("merge /p1:ic", log);
			Assert.DoesNotContain("Zakazník", log);
			// No merge report was written.
			Assert.Empty(Directory.GetFiles(folder, "FCRM_*.csv"));

			// the search by IČO alone (keeping the newest firm) pairs the two firms whatever their business names
			BusinessOpportunityTests.Scalar("UPDATE Contact SET BusinessName = CONCAT('BN ', id_Contact) WHERE Name = @p", name);
			bool paired = false;
			// The pair may come in either order, so both orders are accepted.
			foreach (System.Data.DataRow row in Utility.DataLayer.MergeContactsDataLayer.GetListDuplicateContactsByIco("b"))
				paired |= row[0].Equals(first) && row[1].Equals(second) || row[0].Equals(second) && row[1].Equals(first);
			Assert.True(paired);
		}

		// Item 2: the jubilee window that the portal opens for an administrator lists a person whose 50th birthday is
		// in two days; shown, it welcomes the session, so the pages no longer open it.
		[Fact]
		public void TheJubileeWindowListsAComingJubileeAndWelcomesTheSession()
		{
			string last = Unique("Jubilant");
			Guid person = NewPerson(last);
			// Born is set to 50 years ago plus two days, so the 50th birthday falls two days from
			// today.
			BusinessOpportunityTests.Scalar("UPDATE Contact SET Born = CURDATE() - INTERVAL 50 YEAR + INTERVAL 2 DAY WHERE id_Contact = @p", person.ToString());
			// Before the window is shown, the search page links to it.
			Assert.Contains("/DesktopModules/Contacts/ShowJubilee.aspx", sites.Licensed.Get("/DesktopModules/Contacts/AdvancedSearchContactsPage.aspx", "admin").Body);
			WebSite.Page jubilees = sites.Licensed.Get("/DesktopModules/Contacts/ShowJubilee.aspx", "admin");
			string body = WebUtility.HtmlDecode(jubilees.Body);
			// The row must link to the person in a new window, start the link text with the last
			// name, and end with an age cell of 50.
			Assert.Matches("ShowPersonDetail.aspx\\?Id_Contact=" + person + "\" target=\"_blank\">" + Regex.Escape(last) + "[^<]*</a></td>\\s*<td>[^<]*</td>\\s*<td>50</td>", body);
			// Once the window has been shown, the search page no longer links to it for this
			// session.
			Assert.DoesNotContain("/DesktopModules/Contacts/ShowJubilee.aspx", sites.Licensed.Get("/DesktopModules/Contacts/AdvancedSearchContactsPage.aspx", "admin").Body);
		}
	}
}
