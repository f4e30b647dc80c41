using System;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
	// Documents: the Documents tab 600 (the folder list of module 600 on folder 600, the
	// folder-tree browser 601, the advanced search 602), the document pages, the documents of an
	// activity, a firm and a person.
	[Collection("web")]
	public class DocumentsTests
	{
		private readonly WebSites sites;
		private const string Firm = "3b0c5e7a-0000-4000-8000-000000000001";
		private const string Person = "3b0c5e7a-0000-4000-8000-000000000002";

		public DocumentsTests(WebSites sites)
		{
			this.sites = sites;
		}

		static string Scalar(string sql, object value)
		{
			using (SqlConnection c = ASPNetPortal.Connections.Portal)
			{
				SqlCommand cmd = new SqlCommand(sql, c);
				cmd.Parameters.AddWithValue("@p", value);
				c.Open();
				return Convert.ToString(cmd.ExecuteScalar());
			}
		}

		static string Text(WebSite.Page page)
		{
			return WebUtility.HtmlDecode(page.Body);
		}

		// The search module's results (the page after its search button).
		static string Results(WebSite.Page page)
		{
			return WebUtility.HtmlDecode(page.Body.Substring(page.Body.IndexOf("$SearchButton")));
		}

		// The name prefix of the n-th document list on the page (the controls before "$NewDoc").
		static string List(WebSite.Page page, int n)
		{
			return Regex.Matches(page.Body, "name=\"([^\"]*)\\$NewDoc\"")[n].Groups[1].Value;
		}

		// Clicks an image button (its name.x and name.y) with the list's row selected.
		WebSite.Page Click(WebSite.Page page, string list, string button, string selected)
		{
			return sites.Licensed.Post(page, "admin", list.Replace('$', '_') + "_myDataGrid_SelectedIDs", selected,
				button + ".x", "1", button + ".y", "1");
		}

		// Files a new document on the document form of the page.
		WebSite.Page File(WebSite.Page page, string prefix, string title, string file)
		{
			return sites.Licensed.Post(page, "admin", prefix + "FileFriendlyName", title, prefix + "Description", "Popis " + title,
				prefix + "DocumentType$DropDownList1", "600", "@" + prefix + "DocumentFile$RealFile", file, prefix + "SaveButton", "Uložit");
		}

		string NewDocument(string title, string file)
		{
			WebSite.Page page = sites.Licensed.Get("/DesktopModules/Documents/EditDocs.aspx?FolderID=600&ModuleIdReq=600&tabid=600", "admin");
			File(page, "DocumentForm$", title, file);
			return Scalar("SELECT ItemID FROM Documents WHERE FileFriendlyName = @p", title);
		}

		// The list's new-document button opens the editor on the list's folder; the saved
		// document with its uploaded file is listed and its file shown.
		[Fact]
		public void TheFolderListFilesANewDocumentWithItsFile()
		{
			string title = "Ceník " + Guid.NewGuid().ToString("N").Substring(0, 8);
			WebSite.Page page = sites.Licensed.Get("/ShowTabs.aspx?tabid=600", "admin");
			string list = List(page, 0);
			page = sites.Licensed.Post(page, "admin", list + "$NewDoc.x", "1", list + "$NewDoc.y", "1");
			Assert.Contains("/DesktopModules/Documents/EditDocs.aspx", page.Url.AbsolutePath);
			page = File(page, "DocumentForm$", title, "cenik.txt:Rohlík 3 Kč");
			Assert.Equal("/ShowTabs.aspx", page.Url.AbsolutePath);
			Assert.Contains(title, Text(page));
			string id = Scalar("SELECT ItemID FROM Documents WHERE FileFriendlyName = @p", title);
			Assert.Equal("600 600 600", Scalar("SELECT CONCAT(ModuleID, ' ', FolderID, ' ', DocumentTypeID) FROM Documents WHERE ItemID = @p", id));
			Assert.Equal("Rohlík 3 Kč", sites.Licensed.Get("/DesktopModules/Documents/ViewDocument.aspx?DocumentID=" + id, "admin").Body);
		}

		// Properties, header, check-in of a new version, copy, e-mail of a link and delete
		// of the selected document.
		[Fact]
		public void TheSelectedDocumentIsShownEditedCheckedInCopiedMailedAndDeleted()
		{
			string title = "Smlouva " + Guid.NewGuid().ToString("N").Substring(0, 8);
			string id = NewDocument(title, "smlouva.txt:verze 1");
			WebSite.Page tab = sites.Licensed.Get("/ShowTabs.aspx?tabid=600", "admin");
			string list = List(tab, 0);

			WebSite.Page page = Click(tab, list, list + "$myDataGrid$Properties", id);
			Assert.Contains("/DesktopModules/Documents/DocDetail.aspx", page.Url.AbsolutePath);
			Assert.Contains("Smlouva</span>", Text(page));
			Assert.DoesNotContain("DocumentForm$SaveButton", page.Body);

			page = Click(tab, list, list + "$myDataGrid$Edit", id);
			Assert.Contains("/DesktopModules/Documents/EditDocHeader.aspx", page.Url.AbsolutePath);
			Assert.DoesNotContain("RealFile", page.Body);
			sites.Licensed.Post(page, "admin", "DocumentForm$FileFriendlyName", title + " B", "DocumentForm$Description", "nový popis",
				"DocumentForm$DocumentType$DropDownList1", "601", "DocumentForm$SaveButton", "Uložit");
			Assert.Equal(title + " B 601", Scalar("SELECT CONCAT(FileFriendlyName, ' ', DocumentTypeID) FROM Documents WHERE ItemID = @p", id));

			page = Click(tab, list, list + "$myDataGrid$Checkin", id);
			Assert.Contains("/DesktopModules/Documents/DocCheckin.aspx", page.Url.AbsolutePath);
			page = sites.Licensed.Post(page, "admin", "@DocumentForm$DocumentFile$RealFile", "smlouva.txt:verze 2", "DocumentForm$SaveButton", "Uložit");
			Assert.Equal("verze 2", sites.Licensed.Get("/DesktopModules/Documents/ViewDocument.aspx?DocumentID=" + id, "admin").Body);
			Assert.Equal("admin", Scalar("SELECT ModifiedByUser FROM Documents WHERE ItemID = @p", id));

			// the copy stays in the folder (and keeps the type) of its source, listed there
			page = Click(tab, list, list + "$myDataGrid$Copy", id);
			string copy = Scalar("SELECT MAX(ItemID) FROM Documents WHERE FileFriendlyName = @p", "Kopie " + title + " B");
			Assert.Equal("600 601", Scalar("SELECT CONCAT(FolderID, ' ', DocumentTypeID) FROM Documents WHERE ItemID = @p", copy));
			Assert.Contains("Kopie " + title + " B", Text(page));
			Assert.Equal("verze 2", sites.Licensed.Get("/DesktopModules/Documents/ViewDocument.aspx?DocumentID=" + copy, "admin").Body);

			page = Click(tab, list, list + "$myDataGrid$Mail", id);
			Assert.Contains("/DesktopModules/Documents/emailList.aspx?documentID=" + id, page.Body);
			page = sites.Licensed.Get("/DesktopModules/Documents/emailList.aspx?documentID=" + id, "admin");
			Assert.Contains("ViewDocument.aspx?DocumentID=" + id, page.Body);
			page = sites.Licensed.Post(page, "admin", "Recipients$0", "on", "Subject", title, "Body", "odkaz", "SendButton", "OK");
			Assert.Contains("1", Regex.Match(Text(page), "id=\"Message\"[^>]*>([^<]*)").Groups[1].Value);

			Click(tab, list, list + "$myDataGrid$Delete", id);
			Assert.Equal("0", Scalar("SELECT COUNT(*) FROM Documents WHERE ItemID = @p", id));
		}

		// Folder rights: in a folder that only the administrators write to, another user
		// gets no edit buttons and the editor saves nothing.
		[Fact]
		public void AUserWithoutTheFoldersWriteRoleGetsNoEditLinks()
		{
			string url = "/ShowTabs.aspx?tabid=600&FolderID=601&ModuleIdReq=600";
			WebSite.Page page = sites.Licensed.Get(url, "admin");
			string list = List(page, 0);
			string newDoc = "name=\"" + Regex.Escape(list) + "\\$NewDoc\" disabled";
			Assert.DoesNotMatch(newDoc, page.Body);

			// A user of the seed with the documents subsystem and no role of the folder's.
			page = sites.Licensed.Get(url, "novak");
			Assert.Equal(200, page.Status);
			Assert.Contains("Příručka", Text(page));
			Assert.Matches(newDoc, page.Body);
			page = sites.Licensed.Get("/DesktopModules/Documents/EditDocs.aspx?FolderID=601&ModuleIdReq=600", "novak");
			Assert.Matches("name=\"DocumentForm\\$SaveButton\"[^>]*disabled", page.Body);
		}

		// A new document from a template gets a copy of the template's file.
		[Fact]
		public void ANewDocumentFromATemplateGetsTheTemplatesFile()
		{
			string title = "Dopis " + Guid.NewGuid().ToString("N").Substring(0, 8);
			WebSite.Page page = sites.Licensed.Get("/DesktopModules/Documents/DocumentFromTemplate.aspx?FolderID=600&ModuleIdReq=600&OldItemID=0", "admin");
			Assert.DoesNotContain("RealFile", page.Body);
			sites.Licensed.Post(page, "admin", "DocumentForm$FileFriendlyName", title, "DocumentForm$Template", "600",
				"DocumentForm$DocumentType$DropDownList1", "602", "DocumentForm$SaveButton", "Uložit");
			string id = Scalar("SELECT ItemID FROM Documents WHERE FileFriendlyName = @p", title);
			Assert.Contains("Vážený zákazníku", sites.Licensed.Get("/DesktopModules/Documents/ViewDocument.aspx?DocumentID=" + id, "admin").Body);
		}

		// A folder with a description shows it instead of its list; an .htm document is
		// shown inline; the folder settings save the description.
		[Fact]
		public void TheFolderTreeShowsADescriptionAndAnHtmlDocumentInline()
		{
			WebSite.Page page = sites.Licensed.Get("/ShowTabs.aspx?tabid=600", "admin");
			string tree = Regex.Match(page.Body, "name=\"([^\"]*\\$folders\\$FolderTree)\"").Groups[1].Value;
			string handbook = Regex.Match(page.Body, "index=\"([0-9.]+)\" NodeData=\"601\"").Groups[1].Value;
			page = sites.Licensed.Post(page, "admin", tree, handbook + "|0", "__EVENTTARGET", tree);
			Assert.Contains("Pokyny pro práci s dokumenty.", Text(page));
			Assert.DoesNotContain("Návod", Text(page).Substring(Text(page).IndexOf("Pokyny")));

			string projects = Regex.Match(page.Body, "index=\"([0-9.]+)\" NodeData=\"600\"").Groups[1].Value;
			page = sites.Licensed.Post(page, "admin", tree, projects + "|0", "__EVENTTARGET", tree);
			string link = Regex.Match(page.Body, "__doPostBack\\(&#39;([^&]*docHTML)&#39;").Groups[1].Value;
			Assert.NotEqual("", link);
			page = sites.Licensed.Post(page, "admin", "__EVENTTARGET", link);
			Assert.Contains("Dokument se zakládá tlačítkem Nový.", Text(page));
			Assert.Contains("DocCheckin.aspx?mid=", page.Body);

			page = sites.Licensed.Get("/DesktopModules/Documents/FolderChooser.aspx?mid=601&tabid=600&FolderID=600", "admin");
			sites.Licensed.Post(page, "admin", "FolderName", "Projekty", "FolderDescription", "", "NewFolderName", "Archiv", "CreateButton", "+");
			Assert.Equal("1", Scalar("SELECT COUNT(*) FROM Folders WHERE ParentFolderId = 600 AND FolderName = @p", "Archiv"));
		}

		// The search finds a document by its content only when the content is searched,
		// by its author and creation date, and by its contact's name.
		[Fact]
		public void TheAdvancedSearchFindsByContentAuthorAndDate()
		{
			string word = "slovo" + Guid.NewGuid().ToString("N").Substring(0, 8);
			string title = "Zápis " + word.Substring(5);
			NewDocument(title, "zapis.txt:obsah " + word + " konec");
			WebSite.Page page = sites.Licensed.Get("/ShowTabs.aspx?tabid=600", "admin");
			string module = Regex.Match(page.Body, "name=\"([^\"]*)\\$SearchButton\"").Groups[1].Value;
			string today = DateTime.Today.ToString("d.M.yyyy");

			WebSite.Page found = sites.Licensed.Post(page, "admin", module + "$SearchedExpressionTextBox", word,
				module + "$SearchedLocationListBox", "TitleAndDescriptionAndContent", module + "$DocumentAuthorListBox", "UNDEFINED",
				module + "$SearchButton", "Hledat");
			Assert.Contains(title, Results(found));
			found = sites.Licensed.Post(page, "admin", module + "$SearchedExpressionTextBox", word,
				module + "$SearchedLocationListBox", "TitleAndDescription", module + "$DocumentAuthorListBox", "UNDEFINED",
				module + "$SearchButton", "Hledat");
			Assert.DoesNotContain(title, Results(found));
			found = sites.Licensed.Post(page, "admin", module + "$SearchedExpressionTextBox", word.Substring(5),
				module + "$SearchedLocationListBox", "OnlyTitle", module + "$DocumentAuthorListBox", "admin",
				module + "$CalendarCreatedDateFrom$txtDate$TextBox1", today, module + "$SearchButton", "Hledat");
			Assert.Contains(title, Results(found));
			found = sites.Licensed.Post(page, "admin", module + "$SearchedExpressionTextBox", word.Substring(5),
				module + "$SearchedLocationListBox", "OnlyTitle", module + "$DocumentAuthorListBox", "UNDEFINED",
				module + "$CalendarCreatedDateTo$txtDate$TextBox1", DateTime.Today.AddDays(-1).ToString("d.M.yyyy"), module + "$SearchButton", "Hledat");
			Assert.DoesNotContain(title, Results(found));

			// A document of the firm, found by the firm's name.
			string firmTitle = "Dodací list " + word.Substring(5);
			File(sites.Licensed.Get("/DesktopModules/Documents/DocCheckinFirm.aspx?ContactId=" + Firm + "&tabid=2", "admin"), "DocCheckinFirmControl$", firmTitle, "dl.txt:dodávka");
			found = sites.Licensed.Post(page, "admin", module + "$SearchedExpressionTextBox", word.Substring(5), module + "$SearchedLocationListBox", "OnlyTitle",
				module + "$ContactNameTextBox", "Pekárna", module + "$DocumentAuthorListBox", "UNDEFINED", module + "$SearchButton", "Hledat");
			Assert.Contains(firmTitle, Results(found));
			Assert.DoesNotContain(title, Results(found));
		}

		// A document filed from a person's and a firm's Documents tab is filed
		// against the contact and listed on the tab; a new version checked in from the tab stays
		// with the contact.
		[Fact]
		public void ADocumentFiledFromAPersonsOrAFirmsTabIsListedThere()
		{
			string[] details = new string[] { "ShowPersonDetail", "ShowFirmDetail" };
			string[] filing = new string[] { "DocCheckinPerson", "DocCheckinFirm" };
			string[] contacts = new string[] { Person, Firm };
			for (int i = 0; i < 2; i++)
			{
				string title = "Objednávka " + Guid.NewGuid().ToString("N").Substring(0, 8);
				WebSite.Page detail = sites.Licensed.Get("/DesktopModules/Contacts/" + details[i] + ".aspx?Id_Contact=" + contacts[i] + "&tabid=2", "admin");
				string list = Regex.Match(detail.Body, "name=\"([^\"]*documents)\\$NewDoc\"").Groups[1].Value;
				WebSite.Page page = sites.Licensed.Post(detail, "admin", list + "$NewDoc.x", "1", list + "$NewDoc.y", "1");
				Assert.Equal("/DesktopModules/Documents/" + filing[i] + ".aspx", page.Url.AbsolutePath);
				page = File(page, filing[i] + "Control$", title, "objednavka.txt:10 rohlíků");
				Assert.Equal("/DesktopModules/Contacts/" + details[i] + ".aspx", page.Url.AbsolutePath);
				Assert.Contains(title, Text(page));
				string id = Scalar("SELECT ItemID FROM Documents WHERE FileFriendlyName = @p", title);
				Assert.Equal(contacts[i], Scalar("SELECT ContactID FROM Documents WHERE ItemID = @p", id));

				page = Click(page, list, list + "$myDataGrid$Checkin", id);
				Assert.Equal("/DesktopModules/Documents/" + filing[i] + ".aspx", page.Url.AbsolutePath);
				page = sites.Licensed.Post(page, "admin", "@" + filing[i] + "Control$DocumentFile$RealFile", "objednavka.txt:12 rohlíků",
					filing[i] + "Control$SaveButton", "Uložit");
				Assert.Equal("/DesktopModules/Contacts/" + details[i] + ".aspx", page.Url.AbsolutePath);
				Assert.Equal("12 rohlíků", sites.Licensed.Get("/DesktopModules/Documents/ViewDocument.aspx?DocumentID=" + id, "admin").Body);
			}
		}

		// The documents of an activity (IdTask) on the task page; for a task of a
		// firm the new-document helper presets the activity and the firm.
		[Fact]
		public void TheDocumentsOfATaskAreFiledWithTheTaskAndItsFirm()
		{
			string task = "Úkol " + Guid.NewGuid().ToString("N");
			WebSite.Page page = sites.Licensed.Get("/DesktopModules/Activities/EditTask.aspx?IdTaskType=3", "admin");
			sites.Licensed.Post(page, "admin", "EditTask1$txtSubject", task, "EditTask1$lbTaskType", "3", "EditTask1$lbPriority", "1", "EditTask1$ButtonSave", "OK");
			string id = Scalar("SELECT id_Activity FROM ACT_Activity WHERE Text = @p", task);
			Scalar("UPDATE ACT_Activity SET CustomerId = '" + Firm + "' WHERE id_Activity = @p", id);

			string title = "Zápis z jednání " + id;
			page = sites.Licensed.Get("/DesktopModules/Activities/EditTask.aspx?IdTask=" + id, "admin");
			page = sites.Licensed.Post(page, "admin", "DocsForActivity$NewDoc.x", "1", "DocsForActivity$NewDoc.y", "1");
			Assert.Contains("ActivityID=" + id, page.Url.Query);
			Assert.Contains("ContactId=" + Firm, page.Url.Query);
			File(page, "DocumentForm$", title, "zapis.txt:zápis");
			Assert.Equal(id + " " + Firm, Scalar("SELECT CONCAT(ActivityID, ' ', ContactID) FROM Documents WHERE FileFriendlyName = @p", title));
			Assert.Contains(title, Text(sites.Licensed.Get("/DesktopModules/Activities/EditTask.aspx?IdTask=" + id, "admin")));
		}

		// The documents tab of a firm's business opportunity files a new document with the
		// opportunity and the firm (EditFirmDocsControl's preset) and lists it.
		[Fact]
		public void TheDocumentsOfAnOpportunityAreFiledWithItAndItsFirm()
		{
			string name = "Dodávky " + Guid.NewGuid().ToString("N").Substring(0, 8);
			WebSite.Page page = sites.Licensed.Get("/DesktopModules/Activities/BusinessOpportunityEdit.aspx?idCustomer=" + Firm, "admin");
			sites.Licensed.Post(page, "admin", "BOEdit$TextBoxName", name, "BOEdit$ButtonSave", "OK");
			string id = Scalar("SELECT id_BusinessOpportunity FROM ACT_BusinessOpportunity WHERE Name = @p", name);

			string title = "Nabídka " + name;
			page = sites.Licensed.Get("/DesktopModules/Activities/BusinessOpportunityDetail.aspx?Id=" + id, "admin");
			string list = Regex.Match(page.Body, "name=\"([^\"]*DocsForBO)\\$NewDoc\"").Groups[1].Value;
			page = sites.Licensed.Post(page, "admin", list + "$NewDoc.x", "1", list + "$NewDoc.y", "1");
			Assert.Contains("BOID=" + id, page.Url.Query);
			Assert.Contains("ContactId=" + Firm, page.Url.Query);
			File(page, "DocumentForm$", title, "nabidka.txt:nabídka");
			Assert.Equal(id + " " + Firm, Scalar("SELECT CONCAT(BOID, ' ', ContactID) FROM Documents WHERE FileFriendlyName = @p", title));
			Assert.Contains(title, Text(sites.Licensed.Get("/DesktopModules/Activities/BusinessOpportunityDetail.aspx?Id=" + id, "admin")));
		}
	}
}
