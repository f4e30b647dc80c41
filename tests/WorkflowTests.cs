using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
	// Workflow: a process started through the workflow web service shows its
	// state, a workflow administrator runs it on, skips users, stops, publishes and cancels it; the templates.
	[Collection("web")]
	public class WorkflowTests
	{
		private readonly WebSites sites;

		public WorkflowTests(WebSites sites)
		{
			this.sites = sites;
		}

		private static object Sql(string sql, params object[] values)
		{
			return CampaignsTests.Sql(sql, values);
		}

		/// <summary>
		/// This posts back as the workflow administrator, with the button's event target and "Yes"
		/// as the argument.
		/// </summary>
		private WebSite.Page Click(WebSite.Page page, string button)
		{
			return sites.Licensed.Post(page, "wfspravce", "__EVENTTARGET", CampaignsTests.Target(page, button), "__EVENTARGUMENT", "Yes");
		}

		/// <summary>
		/// Process states as the tests use them: 1 is running, 2 is asleep after a missed term and
		/// 0 is stopped.
		/// </summary>
		private static int State(int process)
		{
			return Convert.ToInt32(Sql("SELECT State FROM WF_Proc WHERE id_Proc = @p0", process));
		}

		/// <summary>
		/// The name goes into the SOAP body unescaped, so it must not contain XML markup
		/// characters.
		/// </summary>
		private string RunWFProcess(int template, string name)
		{
			return CampaignsTests.Soap(sites.Licensed, "WebService1.asmx", "RunWFProcess", "<iTemplId>" + template + "</iTemplId><strWFProcName>" + name
				+ "</strWFProcName><strURL>http://intranet.example/smlouva.doc</strURL><iIdVarUser>1</iIdVarUser><iIdCreator>1</iIdCreator>", "admin");
		}

		// A template that does not exist starts nothing: the service answers false and the process made last (by a template
		// without users, so that it is the database session's last insert) stays stopped.
		[Fact]
		public void AProcessOfATemplateThatDoesNotExistIsNotStarted()
		{
			string template = "Prázdná " + Guid.NewGuid().ToString("N").Substring(0, 8);
			Sql("INSERT INTO WF_Template (Name, FlowOrdered) VALUES (@p0, 1)", template);
			int idTemplate = Convert.ToInt32(Sql("SELECT id_Template FROM WF_Template WHERE Name = @p0", template));
			Assert.Contains("<RunWFProcessResult>true</RunWFProcessResult>", RunWFProcess(idTemplate, template));
			int process = Convert.ToInt32(Sql("SELECT id_Proc FROM WF_Proc WHERE ProcName = @p0", template));
			// Setting State to 0 by hand means any change seen at the check below comes from the
			// failing call.
			Sql("UPDATE WF_Proc SET State = 0 WHERE id_Proc = @p0", process);

			// A template id 1000 past the new one is taken not to exist.
			Assert.Contains("<RunWFProcessResult>false</RunWFProcessResult>", RunWFProcess(idTemplate + 1000, "Nic " + template));
			Assert.Equal(0, State(process));
			Assert.Equal(0, Convert.ToInt32(Sql("SELECT COUNT(*) FROM WF_Proc WHERE ProcName = @p0", "Nic " + template)));
		}

		[Fact]
		public void AProcessStartedByTheWebServiceIsRunByAWorkflowAdministrator()
		{
			// a workflow administrator, and a template: the administrator, then the variable user
			Sql("INSERT INTO Roles (PortalID, RoleName) SELECT 0, 'WFAdmins' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM Roles WHERE RoleName = 'WFAdmins')");
			Sql("INSERT INTO Users (Name, Email, IsActive, CreatedDate) SELECT 'Správce workflow', 'wfspravce', 1, NOW(3) FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM Users WHERE Email = 'wfspravce')");
			Sql("INSERT IGNORE INTO UserRoles (UserID, RoleID) SELECT u.UserID, r.RoleID FROM Users u, Roles r WHERE u.Email = 'wfspravce' AND r.RoleName IN ('WFAdmins', 'Admins')");
			Sql("INSERT IGNORE INTO UserSubsystems (UserID, SubsystemId) SELECT UserID, 'portal' FROM Users WHERE Email = 'wfspravce'");
			int admin = Convert.ToInt32(Sql("SELECT UserID FROM Users WHERE Email = 'admin'"));
			string template = "Schválení " + Guid.NewGuid().ToString("N").Substring(0, 8);
			Sql("INSERT INTO WF_Template (Name, FlowOrdered) VALUES (@p0, 1)", template);
			int idTemplate = Convert.ToInt32(Sql("SELECT id_Template FROM WF_Template WHERE Name = @p0", template));
			// User order 1 is the admin with 2 days. Order 2 has a NULL IdUser, so it is filled by
			// the variable user and gets 3 days.
			Sql("INSERT INTO WF_TemplateUser (id_Template, UserOrder, IdUser, DaysToFinish) VALUES (@p0, 1, @p1, 2), (@p0, 2, NULL, 3)", idTemplate, admin);

			string name = "Smlouva " + Guid.NewGuid().ToString("N").Substring(0, 8);
			Assert.Contains("<RunWFProcessResult>true</RunWFProcessResult>", CampaignsTests.Soap(sites.Licensed, "WebService1.asmx", "RunWFProcess",
				"<iTemplId>" + idTemplate + "</iTemplId><strWFProcName>" + name + "</strWFProcName><strURL>http://intranet.example/smlouva.doc</strURL><iIdVarUser>"
				+ admin + "</iIdVarUser><iIdCreator>" + admin + "</iIdCreator>", "admin"));
			int process = Convert.ToInt32(Sql("SELECT id_Proc FROM WF_Proc WHERE ProcName = @p0", name));
			Assert.Equal(1, State(process));

			// the first user's term has passed: the engine puts the process to sleep
			Sql("UPDATE WF_ProcUser SET PlannedEndDate = NOW(3) - INTERVAL 1 DAY WHERE id_Proc = @p0 AND UserOrder = 1", process);
			CampaignsTests.Soap(sites.Licensed, "WebService1.asmx", "RunWFEngine", "", "admin");
			Assert.Equal(2, State(process));

			Assert.Contains("href=\"DesktopModules/WorkFlow/WFList.aspx\"", sites.Licensed.Get("ShowTabs.aspx?tabid=530", "wfspravce").Body);
			WebSite.Page list = sites.Licensed.Get("DesktopModules/WorkFlow/WFList.aspx", "wfspravce");
			Assert.Contains("WFState.aspx?Process=" + process, list.Body);
			WebSite.Page page = sites.Licensed.Get("DesktopModules/WorkFlow/WFState.aspx?Process=" + process, "wfspravce");
			Assert.Contains(name, page.Body);
			// The template name's accented letters come as entities, so the body is decoded first.
			Assert.Contains(template, System.Net.WebUtility.HtmlDecode(page.Body));
			page = Click(page, "$ButtonStart");
			Assert.Equal(1, State(process));

			int first = Convert.ToInt32(Sql("SELECT id_ProcUser FROM WF_ProcUser WHERE id_Proc = @p0 AND UserOrder = 1", process));
			// Skipping the selected user sets its row to State 3 and gives the next user a planned
			// end date.
			page = sites.Licensed.Post(page, "wfspravce", CampaignsTests.Field(page, "slcStatesList_SelectedIDs"), first.ToString(),
				"__EVENTTARGET", CampaignsTests.Target(page, "$btnOmit"), "__EVENTARGUMENT", "");
			Assert.Equal(3, Convert.ToInt32(Sql("SELECT State FROM WF_ProcUser WHERE id_ProcUser = @p0", first)));
			Assert.Equal(1, Convert.ToInt32(Sql("SELECT COUNT(*) FROM WF_ProcUser WHERE id_Proc = @p0 AND UserOrder = 2 AND PlannedEndDate IS NOT NULL", process)));

			page = Click(page, "$ButtonStop");
			Assert.Equal(0, State(process));
			page = Click(page, "$ButtonStart");
			Assert.Equal(1, State(process));
			int second = Convert.ToInt32(Sql("SELECT id_ProcUser FROM WF_ProcUser WHERE id_Proc = @p0 AND UserOrder = 2", process));
			page = sites.Licensed.Post(page, "wfspravce", CampaignsTests.Field(page, "slcStatesList_SelectedIDs"), second.ToString(),
				"__EVENTTARGET", CampaignsTests.Target(page, "$btnOmit"), "__EVENTARGUMENT", "");
			// With both users skipped, the Publish button must be enabled.
			Assert.DoesNotContain("disabled", Regex.Match(page.Body, "<button[^>]*ButtonPublish[^>]*>").Value);
			page = Click(page, "$ButtonPublish");
			Assert.Equal(0, State(process));

			// Cancelling deletes the process row and returns to the list.
			page = Click(page, "$ButtonCancel");
			Assert.Contains("WFList.aspx", page.Url.ToString());
			Assert.Equal(0, Convert.ToInt32(Sql("SELECT COUNT(*) FROM WF_Proc WHERE id_Proc = @p0", process)));

			WebSite.Page templates = sites.Licensed.Get("DesktopModules/WorkFlow/WFTemplateList.aspx", "wfspravce");
			Assert.Contains("WFTemplateEdit.aspx?IdTemplate=" + idTemplate, templates.Body);
			WebSite.Page edit = sites.Licensed.Get("DesktopModules/WorkFlow/WFTemplateEdit.aspx?IdTemplate=" + idTemplate, "wfspravce");
			Assert.Contains("/DesktopModules/WorkFlow/WFTemplateList.aspx", edit.Body);
		}
	}
}
