/*
 * Drives the licensed web site as the administrator through the announcement, event and discussion
 * modules of tab 11 and the HTML text editor of tab 1, and checks both the rendered pages and the
 * database rows behind them. Each test posts forms with the site's Get/Post helpers, passing flat
 * name/value lists built by Dates and Join. Text decodes a page before text checks, and Scalar
 * reads a row back after each change. The tests that switch UserAgent to the IE string reset it in
 * finally, so every later request goes out with the default agent.
 */
using System;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
	// The content modules of tab 11 "Aktuality" and their edit pages as the
	// administrator uses them; the seed is db/02-portal.sql.
	[Collection("web")]
	public class ContentModulesTests
	{
		/// <summary>
		/// With requests carrying this agent string, the editor page and the tab are expected to
		/// contain the dialog links and the iframe tag that the checks look for.
		/// </summary>
		private const string IE = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1)";
		private readonly WebSite site;

		public ContentModulesTests(WebSites sites)
		{
			// Every test uses the Licensed site of the shared fixture, so data written here is
			// seen by the other tests of the "web" collection.
			site = sites.Licensed;
		}

		static object Scalar(string sql, object value)
		{
			System.Xml.XmlDocument config = new System.Xml.XmlDocument();
			config.Load(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Tests.dll.config"));
			// If the config has no ConnectionString key, SelectSingleNode returns null and reading
			// .Value throws.
			using (SqlConnection c = new SqlConnection(config.SelectSingleNode("//add[@key='ConnectionString']/@value").Value))
			{
				SqlCommand cmd = new SqlCommand(sql, c);
				cmd.Parameters.AddWithValue("@p", value);
				c.Open();
				object o = cmd.ExecuteScalar();
				// ExecuteScalar gives null when no row matches and DBNull for a NULL column, so
				// callers see null either way. Assert.Null therefore confirms that a deleted row
				// is gone.
				return o is DBNull ? null : o;
			}
		}

		// The page as the user reads it (the portal writes accented letters as character references).
		static string Text(WebSite.Page page)
		{
			return System.Net.WebUtility.HtmlDecode(page.Body);
		}

		/// <summary>
		/// Fills the From and To text boxes of the day selector named by prefix with a wide range
		/// that contains today, so the item shows on the tab. For example,
		/// Dates("DaySelectorVisible") yields the field "DaySelectorVisibleFrom$txtDate$TextBox1"
		/// and its value.
		/// </summary>
		static string[] Dates(string prefix)
		{
			return new string[] { prefix + "From$txtDate$TextBox1", "01.01.2020", prefix + "To$txtDate$TextBox1", "31.12.2099" };
		}

		/// <summary>
		/// Appends b after a. The four date entries plus six form entries give ten alternating
		/// names and values.
		/// </summary>
		static string[] Join(string[] a, params string[] b)
		{
			string[] all = new string[a.Length + b.Length];
			a.CopyTo(all, 0);
			b.CopyTo(all, a.Length);
			return all;
		}

		[Fact]
		public void AnnouncementsAreListedAddedEditedAndDeleted()
		{
			Assert.Contains("Nový portál", Text(site.Get("/ShowTabs.aspx?tabid=11", "admin")));
			WebSite.Page form = site.Get("/DesktopModules/EditAnnouncements.aspx?mid=11&tabid=11", "admin");
			// An empty title is refused: the response stays on EditAnnouncements.aspx instead of
			// moving on, and no row with that description is stored.
			WebSite.Page refused = site.Post(form, "admin", Join(Dates("DaySelectorVisible"), "TitleField$TextBox1", "", "DescriptionField", "Bez názvu", "updateButton", "Uložit"));
			Assert.EndsWith("/EditAnnouncements.aspx", refused.Url.AbsolutePath);
			// COUNT(*) comes back as an int, so it is converted before being compared with 0L.
			Assert.Equal(0L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM Announcements WHERE Description = @p", "Bez názvu")));

			// The blank form fetched earlier is posted again, now with a title, and this time
			// creates the item.
			site.Post(form, "admin", Join(Dates("DaySelectorVisible"), "TitleField$TextBox1", "Porada", "DescriptionField", "Zítra v deset.", "updateButton", "Uložit"));
			WebSite.Page tab = site.Get("/ShowTabs.aspx?tabid=11", "admin");
			Assert.Contains("Porada", Text(tab));
			// ExecuteScalar takes the first match, so the title must be unique for the edit and
			// delete below to reach this row.
			int id = Convert.ToInt32(Scalar("SELECT ItemID FROM Announcements WHERE Title = @p", "Porada"));

			form = site.Get("/DesktopModules/EditAnnouncements.aspx?ItemId=" + id + "&mid=11&tabid=11", "admin");
			Assert.Contains("Zítra v deset.", Text(form));
			site.Post(form, "admin", Join(Dates("DaySelectorVisible"), "TitleField$TextBox1", "Porada vedení", "DescriptionField", "Zítra v deset.", "updateButton", "Uložit"));
			Assert.Contains("Porada vedení", Text(site.Get("/ShowTabs.aspx?tabid=11", "admin")));

			form = site.Get("/DesktopModules/EditAnnouncements.aspx?ItemId=" + id + "&mid=11&tabid=11", "admin");
			// Fires the delete button as a postback by naming it in __EVENTTARGET, with no other
			// fields.
			site.Post(form, "admin", "__EVENTTARGET", "deleteButton");
			// The raw body is enough here because "Porada" has no accented letters. It also covers
			// the renamed "Porada vedení", which contains it.
			Assert.DoesNotContain("Porada", site.Get("/ShowTabs.aspx?tabid=11", "admin").Body);
		}

		[Fact]
		public void AnEventIsAddedWithItsDocumentEditedAndDeleted()
		{
			// Takes the event editor's link from the tab's HTML; the &amp; inside the attribute is
			// turned back into & before the request.
			string link = Regex.Match(site.Get("/ShowTabs.aspx?tabid=11", "admin").Body, "href=\"([^\"]*EditEvents.aspx[^\"]*)\"").Groups[1].Value;
			WebSite.Page form = site.Get("/" + link.Replace("&amp;", "&"), "admin");
			// A field name starting with @ carries a file upload given as filename:content; the
			// download further down reads that content back.
			site.Post(form, "admin", Join(Dates("DaySelectorVisible"), "TitleField$TextBox1", "Školení", "WhereWhenField$TextBox1", "Praha, 1. 6.",
				"DescriptionField", "Nové verze", "EventLink", "RadioEventDoc", "EventIcon", "RadioIconNone", "OrderDropDown", "1",
				"@EventFile", "program.txt:Program školení", "__EVENTTARGET", "updateButton"));
			int id = Convert.ToInt32(Scalar("SELECT ItemID FROM Events WHERE Title = @p", "Školení"));
			// The upload is kept under ~/data/documents/events, and linkString stores that
			// app-relative path.
			Assert.Equal("~/data/documents/events/program.txt", Scalar("SELECT linkString FROM Events WHERE ItemID = @p", id));
			Assert.Equal("Program školení", site.Get("/data/documents/events/program.txt", "admin").Body);

			form = site.Get("/DesktopModules/EditEvents.aspx?mid=14&tabid=11&ItemId=" + id, "admin");
			Assert.Contains("Praha, 1. 6.", Text(form));
			Assert.Contains("program.txt", Text(form));
			// "@EventFile" with ":" sends an empty file name and content; the stored link must
			// stay the earlier program.txt.
			site.Post(form, "admin", Join(Dates("DaySelectorVisible"), "TitleField$TextBox1", "Školení prodejců", "WhereWhenField$TextBox1", "Brno",
				"DescriptionField", "Nové verze", "EventLink", "RadioEventDoc", "EventIcon", "RadioIconNone", "OrderDropDown", "1", "@EventFile", ":", "__EVENTTARGET", "updateButton"));
			Assert.Equal("Brno", Scalar("SELECT WhereWhen FROM Events WHERE ItemID = @p", id));
			Assert.Equal("~/data/documents/events/program.txt", Scalar("SELECT linkString FROM Events WHERE ItemID = @p", id));

			form = site.Get("/DesktopModules/EditEvents.aspx?mid=14&tabid=11&ItemId=" + id, "admin");
			site.Post(form, "admin", "__EVENTTARGET", "deleteButton");
			Assert.Null(Scalar("SELECT Title FROM Events WHERE ItemID = @p", id));
		}

		[Fact]
		public void TheHtmlTextIsEditedInTheTextAreaAndTheEditorWithItsDialogs()
		{
			// Without the IE agent the editor is the plain DesktopText text area.
			WebSite.Page form = site.Get("/DesktopModules/EditHtml.aspx?mid=1&tabid=1", "admin");
			Assert.Contains("Vítejte ve firemním portálu.", Text(form));
			site.Post(form, "admin", "DesktopText", "<p>Kalendář akcí</p>", "updateButton", "Uložit");
			Assert.Contains("Kalendář akcí", Text(site.Get("/ShowTabs.aspx?tabid=1", "admin")));
			// the stored HTML comes back into the text area as it is, so an entity stays one on the next save
			site.Post(site.Get("/DesktopModules/EditHtml.aspx?mid=1&tabid=1", "admin"), "admin", "DesktopText", "<p>Ceny &amp; slevy</p>", "updateButton", "Uložit");
			Assert.Contains("<p>Ceny &amp; slevy</p>", Text(site.Get("/DesktopModules/EditHtml.aspx?mid=1&tabid=1", "admin")));

			// With the IE agent the content travels in the editor control's hidden field
			// HtmlEditorWebControl1$oHiddenHtml instead of DesktopText.
			site.UserAgent = IE;
			try
			{
				form = site.Get("/DesktopModules/EditHtml.aspx?mid=1&tabid=1", "admin");
				Assert.Contains("/DHTMLeditor/ModalDialog.aspx?FrameTitle=", Text(form));
				site.Post(form, "admin", "HtmlEditorWebControl1$oHiddenHtml", "<p>Z editoru</p>", "updateButton", "Uložit");
				Assert.Contains("<p>Z editoru</p>", Text(site.Get("/ShowTabs.aspx?tabid=1", "admin")));

				// The modal dialog page frames the page named by FrameURL.
				WebSite.Page dialog = site.Get("/DHTMLeditor/ModalDialog.aspx?FrameTitle=Odkaz&FrameURL=InsertAnchor.aspx", "admin");
				Assert.Contains("src=\"InsertAnchor.aspx\"", Text(dialog));
				Assert.Contains("onload=\"InitPage();\"", Text(site.Get("/DHTMLeditor/InsertAnchor.aspx", "admin")));

				// The upload folder is given app-relative with ~, and the image list link carries
				// it URL-encoded without the ~.
				WebSite.Page image = site.Get("/DHTMLeditor/InsertImage.aspx?PathToUploadFolder=~/data/uploadedImages/html", "admin");
				Assert.Contains("ListOfImages.aspx?PathToUploadFolder=%2fdata%2fuploadedImages%2fhtml", Text(image));
				// Uploads a small file named dot.gif given inline. The response hands an IMG tag
				// for the stored file back to the editor through window.returnValue.
				WebSite.Page uploaded = site.Post(image, "admin", "@InputFilePicture", "dot.gif:GIF89a\u0001\0\u0001\0\0\0\0,\0\0\0\0\u0001\0\u0001\0\0\u0002\u0002D\u0001\0;", "ButtonUploadFile", "Nahrát a vložit");
				Assert.Contains("window.returnValue = '<IMG src=\"/data/uploadedImages/html/dot.gif\"", Text(uploaded));
				Assert.Contains(">dot.gif<", Text(site.Get("/DHTMLeditor/ListOfImages.aspx?PathToUploadFolder=/data/uploadedImages/html", "admin")));
				// no upload outside the folder of uploaded images
				Assert.Contains("ErrorCaption", Text(site.Get("/DHTMLeditor/InsertImage.aspx?PathToUploadFolder=~/data/documents", "admin")));

				WebSite.Page content = site.Get("/DHTMLeditor/InsertDocumentContent.aspx", "admin");
				// The uploaded text file's content is put into a text area, and the page's script
				// returns it to the editor.
				content = site.Post(content, "admin", "@HTMLInputFileDocumentContent", "text.txt:Obsah souboru", "ButtonGetContent", "Vložit");
				Assert.Contains("Obsah souboru</textarea>", Text(content));
				Assert.Contains("ReturnDocumentContent();", Text(content));
			}
			finally
			{
				// Cleared before the restoring post so that the page has the plain DesktopText
				// field which that post fills.
				site.UserAgent = null;
				// the home text back, for the other tests of the seed
				site.Post(site.Get("/DesktopModules/EditHtml.aspx?mid=1&tabid=1", "admin"), "admin", "DesktopText", "<p>Vítejte ve firemním portálu.</p>", "updateButton", "Uložit");
			}
		}

		[Fact]
		public void DiscussionThreadsArePostedRepliedOpenedAndDeleted()
		{
			WebSite.Page form = site.Get("/DesktopModules/DiscussDetails.aspx?mid=12&tabId=11", "admin");
			// Saving a new thread returns the tab page, which already lists the title.
			WebSite.Page tab = site.Post(form, "admin", "TitleField$TextBox1", "Nový ceník", "TextAreaControlBodyField", "Kdy platí nový ceník?", "__EVENTTARGET", "updateButton");
			Assert.Contains("Nový ceník", Text(tab));
			int id = Convert.ToInt32(Scalar("SELECT ItemID FROM Discussion WHERE Title = @p", "Nový ceník"));

			// With ItemId and parentId=0 the page opens the thread, and a posted body becomes a
			// reply whose title is "RE : " plus the parent's title.
			form = site.Get("/DesktopModules/DiscussDetails.aspx?ItemId=" + id + "&mid=12&tabId=11&parentId=0", "admin");
			Assert.Contains("Kdy platí nový ceník?", Text(form));
			site.Post(form, "admin", "TextAreaControlBodyField", "Od července.", "__EVENTTARGET", "updateButton");
			int reply = Convert.ToInt32(Scalar("SELECT ItemID FROM Discussion WHERE Body = @p", "Od července."));
			Assert.Equal("RE : Nový ceník", Scalar("SELECT Title FROM Discussion WHERE ItemID = @p", reply));

			tab = site.Get("/ShowTabs.aspx?tabid=11", "admin");
			// Image buttons post the click coordinates as name.x and name.y, so the button's full
			// name is read from the page first.
			string select = Regex.Match(tab.Body, "name=\"([^\"]*btnSelect)\"").Groups[1].Value;
			WebSite.Page thread = site.Post(tab, "admin", select + ".x", "1", select + ".y", "1");
			Assert.Contains("Od července.", Text(thread));

			// only the discussion's managers delete
			site.Get("/DesktopModules/DiscussionDeleteMessage.aspx?itemID=" + reply + "&tabID=11", "novak");
			// The request made as novak left the reply in place.
			Assert.NotNull(Scalar("SELECT Title FROM Discussion WHERE ItemID = @p", reply));
			site.Get("/DesktopModules/DiscussionDeleteMessage.aspx?itemID=" + reply + "&tabID=11", "admin");
			Assert.Null(Scalar("SELECT Title FROM Discussion WHERE ItemID = @p", reply));
			// Deleting the reply leaves its parent thread.
			Assert.NotNull(Scalar("SELECT Title FROM Discussion WHERE ItemID = @p", id));
		}

		[Fact]
		public void TheIFrameShowsThePageOfItsSettings()
		{
			site.UserAgent = IE;
			try
			{
				Assert.Contains("<iframe src=\"Style/PortalCss.css\"", Text(site.Get("/ShowTabs.aspx?tabid=11", "admin")));
			}
			finally
			{
				// Reset so that the other tests get the default agent.
				site.UserAgent = null;
			}
		}
	}
}
