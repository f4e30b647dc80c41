using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
	// The chat: the frame page, the user list and the message board refreshed by their MagicAjax
	// callbacks (stubs/MagicAjax: a POST with __MAGICAJAXCALL=1 answers JavaScript), and the sender.
	// Users of the seed: admin (Administrator), novak (Jan Novák), svobodova (Eva Svobodová).
	[Collection("web")]
	public class ChatTests
	{
		private readonly WebSites sites;

		public ChatTests(WebSites sites)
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

		WebSite.Page Callback(string path, string user, params string[] nameValues)
		{
			// The form holds __MAGICAJAXCALL=1 first, then the caller's name/value pairs. A GET
			// first gives the page state that the post returns.
			string[] form = new string[nameValues.Length + 2];
			form[0] = "__MAGICAJAXCALL";
			form[1] = "1";
			nameValues.CopyTo(form, 2);
			return sites.Licensed.Post(sites.Licensed.Get(path, user), user, form);
		}

		[Fact]
		public void TheChatPageHoldsTheBoardTheUserListAndTheSender()
		{
			string body = sites.Licensed.Get("/DesktopModules/Chat/Chat.aspx?LinkToCRM=http://127.0.0.1/crm", "admin").Body;
			Assert.Contains("src=\"MessageBoard.aspx\"", body);
			Assert.Contains("src=\"UserBoard.aspx\"", body);
			// LinkToCRM is passed on to the sender frame unchanged.
			Assert.Contains("src=\"MessageSender.aspx?LinkToCRM=http://127.0.0.1/crm\"", body);
		}

		[Fact]
		public void TwoUsersInTheChatSeeEachOtherAndAnIdleOneIsDropped()
		{
			// novak's own visit puts him online. A user sees their own name underlined and the
			// others plain.
			Assert.Contains("<u>Jan Novák</u>", sites.Licensed.Get("/DesktopModules/Chat/UserBoard.aspx", "novak").Body);
			string users = sites.Licensed.Get("/DesktopModules/Chat/UserBoard.aspx", "admin").Body;
			Assert.Contains("<u>Administrator</u>", users);
			Assert.Contains("Jan Novák<br />", users);

			// Moving LastActivity two minutes back is enough for the next refresh to drop novak.
			Sql("UPDATE CHAT_OnlineUser SET LastActivity = NOW(3) - INTERVAL 2 MINUTE WHERE UserID = (SELECT UserID FROM Users WHERE Email = 'novak')");
			string refreshed = Callback("/DesktopModules/Chat/UserBoard.aspx", "admin").Body;
			Assert.Contains("MagicAjax_SetHtml(\"AjaxPanelUsers\"", refreshed);
			// Inside the JavaScript answer, "/" is written as "\/".
			Assert.Contains("<u>Administrator<\\/u>", refreshed);
			Assert.DoesNotContain("Jan Novák", refreshed);
		}

		[Fact]
		public void AMessageToAllAndAPrivateOneReachTheirBoards()
		{
			WebSite.Page sent = Callback("/DesktopModules/Chat/MessageSender.aspx?LinkToCRM=http://127.0.0.1/crm", "novak",
				"DropDownListToUser", "0", "TextBoxMessage", "Hello all <b> {CRM}");
			Assert.Contains("RefreshMessageBoard();", sent.Body);
			string board = sites.Licensed.Get("/DesktopModules/Chat/MessageBoard.aspx", "admin").Body;
			Assert.Contains("<span class=\"CHAT_PublicText\"><b>Jan Novák:</b>&nbsp;&nbsp;&nbsp;Hello all &lt;b&gt; <a href=\"http://127.0.0.1/crm\" target=\"_blank\">CRM</a></span>", board);

			// novak's user id is read from the sender's recipient list.
			string novak = Regex.Match(sites.Licensed.Get("/DesktopModules/Chat/MessageSender.aspx", "admin").Body, "<option value=\"(\\d+)\">Jan Nov").Groups[1].Value;
			Callback("/DesktopModules/Chat/MessageSender.aspx", "admin", "DropDownListToUser", novak, "TextBoxMessage", "Only for Jan");
			Assert.Contains("<span class=\"CHAT_MyPrivateText\"><b>Administrator -&gt; Jan Novák:</b>&nbsp;&nbsp;&nbsp;Only for Jan</span>",
				Callback("/DesktopModules/Chat/MessageBoard.aspx", "admin").Body.Replace("\\/", "/").Replace("\\\"", "\""));
			// The recipient sees CHAT_PrivateText, while the sender sees CHAT_MyPrivateText.
			Assert.Contains("<span class=\"CHAT_PrivateText\"><b>Administrator -&gt; Jan Novák:</b>", sites.Licensed.Get("/DesktopModules/Chat/MessageBoard.aspx", "novak").Body);
			string other = sites.Licensed.Get("/DesktopModules/Chat/MessageBoard.aspx", "svobodova").Body;
			Assert.DoesNotContain("Only for Jan", other);
			Assert.Contains("Hello all", other);
		}

		// Only an http(s) address becomes the CRM link; an empty message is not sent.
		[Fact]
		public void OtherLinksStayTextAndAnEmptyMessageIsNotSent()
		{
			// A javascript: address leaves {CRM} as plain text.
			Callback("/DesktopModules/Chat/MessageSender.aspx?LinkToCRM=javascript:alert(1)", "svobodova", "DropDownListToUser", "0", "TextBoxMessage", "See {CRM}");
			Assert.Contains("See {CRM}</span>", sites.Licensed.Get("/DesktopModules/Chat/MessageBoard.aspx", "svobodova").Body);

			object before = Sql("SELECT COUNT(*) FROM CHAT_Message");
			WebSite.Page sent = Callback("/DesktopModules/Chat/MessageSender.aspx", "svobodova", "DropDownListToUser", "0", "TextBoxMessage", "");
			Assert.DoesNotContain("RefreshMessageBoard();", sent.Body);
			// Both counts come back boxed as the same type, so Equal compares their values.
			Assert.Equal(before, Sql("SELECT COUNT(*) FROM CHAT_Message"));
		}
	}
}
