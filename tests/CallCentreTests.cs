using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
	// Call centre: the operator's call screen and a lead turned into a firm and person,
	// through the test host.
	[Collection("web")]
	public class CallCentreTests
	{
		private readonly WebSites sites;

		public CallCentreTests(WebSites sites)
		{
			this.sites = sites;
		}

		private static object Sql(string sql, params object[] values)
		{
			return CampaignsTests.Sql(sql, values);
		}

		// a campaign with one contact given to the administrator and one yes/no question of its form; the
		// contact in campaign's id
		internal static int NewCampaignContact(string campaign, string lastName, string company)
		{
			// The campaign is read back by name, so the name must be unique; callers add a fresh
			// suffix to it.
			Sql("INSERT INTO CC_Campaign (Name, LookFor, Created) VALUES (@p0, 0, NOW(3))", campaign);
			int idCampaign = Convert.ToInt32(Sql("SELECT Id FROM CC_Campaign WHERE Name = @p0", campaign));
			Sql("INSERT INTO CC_Contact (LastName, FirstName, Company, City, PhoneNumber) VALUES (@p0, 'Petr', @p1, 'Olomouc', '+420 585 111 222')", lastName, company);
			// MAX(k.Id) is the contact inserted just above. The join with Users only brings in the
			// administrator's id, and the grouping makes it a single row. Status 0 leaves the
			// contact open.
			Sql("INSERT INTO CC_ContactInCampaign (IdCampaign, IdContact, IdContactStatus, IdOperator) SELECT @p0, MAX(k.Id), 0, u.UserID FROM CC_Contact k, Users u WHERE u.Email = 'admin' GROUP BY u.UserID",
				idCampaign);
			Sql("INSERT INTO CC_FormQuestion (IdCampaign, QuestNumber, QuestText, IsReport, BooleanVisible, TextVisible) VALUES (@p0, 1, 'Máte zájem o nabídku?', 1, 1, 1)", idCampaign);
			// The campaign holds only this contact, so MAX(Id) is its row.
			return Convert.ToInt32(Sql("SELECT MAX(Id) FROM CC_ContactInCampaign WHERE IdCampaign = @p0", idCampaign));
		}

		[Fact]
		public void AnOperatorCallsAContactAndEndsTheCallWithTheFormAnswered()
		{
			string lastName = "Dvořák" + Guid.NewGuid().ToString("N").Substring(0, 6);
			int id = NewCampaignContact("Telemarketing " + lastName, lastName, "Gama s.r.o.");
			int campaign = Convert.ToInt32(Sql("SELECT IdCampaign FROM CC_ContactInCampaign WHERE Id = @p0", id));
			int question = Convert.ToInt32(Sql("SELECT Id FROM CC_FormQuestion WHERE IdCampaign = @p0", campaign));
			int admin = Convert.ToInt32(Sql("SELECT UserID FROM Users WHERE Email = 'admin'"));

			Assert.Contains("DropDownListCampaign", sites.Licensed.Get("ShowTabs.aspx?tabid=510", "admin").Body);
			WebSite.Page page = sites.Licensed.Get("DesktopModules/CallCentrum/ProcessCampaign.aspx?IdCampaign=" + campaign + "&IdOperator=" + admin, "admin");
			Assert.Contains(lastName, page.Body);
			string phone = CampaignsTests.Field(page, "$ImageButtonPhoneNumber");
			// Clicking the number opens a call in CC_CallHistory that has no end time yet.
			page = sites.Licensed.Post(page, "admin", phone + ".x", "1", phone + ".y", "1");
			Assert.Contains("PhoneNumberForCall = \"+420 585 111 222\"", page.Body);
			Assert.Equal(1, Convert.ToInt32(Sql("SELECT COUNT(*) FROM CC_CallHistory WHERE IdContactInCampaign = @p0 AND CallDtEnd IS NULL", id)));

			// The name of the yes/no answer's field ends in $b followed by the question's id.
			string answer = Regex.Match(page.Body, "name=\"([^\"]*\\$b" + question + ")\"").Groups[1].Value;
			// Closing with interest ends the call as a valid number and makes the contact
			// prospective.
			page = sites.Licensed.Post(page, "admin", answer, "1", CampaignsTests.Field(page, "$TextBoxOperatorComment"), "Chce nabídku",
				CampaignsTests.Field(page, "$ButtonCloseContactInterest"), "x");
			Assert.Equal(200, page.Status);
			Assert.Equal((int)CallCentrum.Entities.EStatusCallHistory.CallEndValidNumber,
				Convert.ToInt32(Sql("SELECT IdStatusCH FROM CC_CallHistory WHERE IdContactInCampaign = @p0 AND CallDtEnd IS NOT NULL", id)));
			Assert.Equal((int)CallCentrum.Entities.EContactStatus.Prospective, Convert.ToInt32(Sql("SELECT IdContactStatus FROM CC_ContactInCampaign WHERE Id = @p0", id)));
			Assert.Equal("Chce nabídku", Sql("SELECT OperatorComment FROM CC_ContactInCampaign WHERE Id = @p0", id));
			Assert.True(Convert.ToBoolean(Sql("SELECT RespBoolean FROM CC_Response WHERE IdContInCamp = @p0 AND IdQuestion = @p1", id, question)));
		}

		[Fact]
		public void AnOperatorStepsThroughOpenCallBackAndValidationContacts()
		{
			string key = Guid.NewGuid().ToString("N").Substring(0, 6);
			string campaignName = "Obvolání " + key;
			Sql("INSERT INTO CC_Campaign (Name, LookFor, Created) VALUES (@p0, 1, NOW(3))", campaignName);
			int campaign = Convert.ToInt32(Sql("SELECT Id FROM CC_Campaign WHERE Name = @p0", campaignName));
			int admin = Convert.ToInt32(Sql("SELECT UserID FROM Users WHERE Email = 'admin'"));
			// open, open, to call back (the day it was asked for is past), to validate
			string[] names = { "Adamec" + key, "Benes" + key, "Cibulka" + key, "Dolezal" + key };
			int[] states = { 0, 0, 2, 3 };
			int[] ids = new int[4];
			for (int i = 0; i < 4; i++)
			{
				Sql("INSERT INTO CC_Contact (LastName, City, PhoneNumber) VALUES (@p0, 'Jihlava', '+420 567 000 111')", names[i]);
				// MAX(Id) is the contact inserted just above. Only the contact to call back gets a
				// BackCall date.
				Sql("INSERT INTO CC_ContactInCampaign (IdCampaign, IdContact, IdContactStatus, IdOperator, BackCall) SELECT @p0, MAX(Id), @p1, @p2, @p3 FROM CC_Contact",
					campaign, states[i], admin, states[i] == 2 ? (object)new DateTime(2020, 1, 1) : DBNull.Value);
				ids[i] = Convert.ToInt32(Sql("SELECT MAX(Id) FROM CC_ContactInCampaign WHERE IdCampaign = @p0", campaign));
			}
			string url = "DesktopModules/CallCentrum/ProcessCampaign.aspx?IdCampaign=" + campaign + "&IdOperator=" + admin;

			// the open contacts, one after the other
			WebSite.Page page = sites.Licensed.Get(url, "admin");
			Assert.Contains(names[0], page.Body);
			Assert.Contains("2/4", page.Body);
			page = sites.Licensed.Post(page, "admin", CampaignsTests.Field(page, "$ButtonNext"), "x");
			Assert.Contains(names[1], page.Body);
			page = sites.Licensed.Post(page, "admin", CampaignsTests.Field(page, "$ButtonPrevious"), "x");
			Assert.Contains(names[0], page.Body);

			// the first one asks to be called back: the call ends so, with the time
			string phone = CampaignsTests.Field(page, "$ImageButtonPhoneNumber");
			page = sites.Licensed.Post(page, "admin", phone + ".x", "1", phone + ".y", "1");
			page = sites.Licensed.Post(page, "admin", CampaignsTests.Field(page, "$TextBoxBackCallDateTime"), "2030-01-15 10:00",
				CampaignsTests.Field(page, "$ButtonBackCall"), "x");
			// After the call-back request the screen moves on to the next open contact.
			Assert.Contains(names[1], page.Body);
			Assert.Equal((int)CallCentrum.Entities.EContactStatus.BackCall, Convert.ToInt32(Sql("SELECT IdContactStatus FROM CC_ContactInCampaign WHERE Id = @p0", ids[0])));
			Assert.Equal(new DateTime(2030, 1, 15, 10, 0, 0), Convert.ToDateTime(Sql("SELECT BackCall FROM CC_ContactInCampaign WHERE Id = @p0", ids[0])));
			Assert.Equal((int)CallCentrum.Entities.EStatusCallHistory.CallEndBackCall,
				Convert.ToInt32(Sql("SELECT IdStatusCH FROM CC_CallHistory WHERE IdContactInCampaign = @p0", ids[0])));

			// the contacts to call back, the earliest first
			page = sites.Licensed.Get(url + "&ShowBackCall=True", "admin");
			Assert.Contains(names[2], page.Body);
			// The box is posted checked so that the postback stays on the contacts to call back.
			page = sites.Licensed.Post(page, "admin", CampaignsTests.Field(page, "$CheckBoxShowBackCall"), "on", CampaignsTests.Field(page, "$ButtonNext"), "x");
			Assert.Contains(names[0], page.Body);

			// the contact to validate gets the number found
			page = sites.Licensed.Get(url + "&Validation=True", "admin");
			Assert.Contains(names[3], page.Body);
			page = sites.Licensed.Post(page, "admin", CampaignsTests.Field(page, "$TextBoxValidNumber"), "+420 604 555 666",
				CampaignsTests.Field(page, "$ButtonValidNumberSave"), "x");
			// The number found is kept on the contact and in CC_ValidNumber, and the contact
			// becomes called.
			Assert.Equal("+420 604 555 666", Sql("SELECT k.ValidNumber FROM CC_Contact k JOIN CC_ContactInCampaign c ON c.IdContact = k.Id WHERE c.Id = @p0", ids[3]));
			Assert.Equal("+420 604 555 666", Sql("SELECT LookForNumber FROM CC_ValidNumber WHERE IdContactInCampaign = @p0", ids[3]));
			Assert.Equal((int)CallCentrum.Entities.EContactStatus.Called, Convert.ToInt32(Sql("SELECT IdContactStatus FROM CC_ContactInCampaign WHERE Id = @p0", ids[3])));
		}

		[Fact]
		public void ALeadBecomesAFirmWithAPersonAndAnOpportunityDescribedByTheAnswers()
		{
			string company = "Omega " + Guid.NewGuid().ToString("N").Substring(0, 8);
			int id = NewCampaignContact("Leady " + company, "Zelený", company);
			int question = Convert.ToInt32(Sql("SELECT q.Id FROM CC_FormQuestion q JOIN CC_ContactInCampaign c ON c.IdCampaign = q.IdCampaign WHERE c.Id = @p0", id));
			Sql("UPDATE CC_ContactInCampaign SET IdContactStatus = 4 WHERE Id = @p0", id);
			// The answer is yes with an evaluation text. The opportunity's description is built
			// from the question, Ano for the yes, and that text.
			Sql("INSERT INTO CC_Response (IdContInCamp, IdQuestion, RespBoolean, RespText, EvalQuestion) VALUES (@p0, @p1, 1, '', 'do konce měsíce')", id, question);

			Assert.Contains("href=\"DesktopModules/CallCentrum/CallCenterLeadsList.aspx\"", sites.Licensed.Get("ShowTabs.aspx?tabid=520", "admin").Body);
			WebSite.Page leads = sites.Licensed.Get("DesktopModules/CallCentrum/CallCenterLeadsList.aspx", "admin");
			Assert.Contains(company, leads.Body);
			// The lead's detail link is picked by its contact-in-campaign id, because other leads
			// share the list.
			string detailUrl = Regex.Match(leads.Body, "href=\"([^\"]*CallCenterLeadsDetail.aspx[^\"]*CCIDCampaignContact=" + id + "[^\"]*)\"").Groups[1].Value;
			WebSite.Page detail = sites.Licensed.Get(System.Net.WebUtility.HtmlDecode(detailUrl), "admin");
			Assert.Contains("Máte zájem o nabídku?", System.Net.WebUtility.HtmlDecode(detail.Body));
			string process = Regex.Match(detail.Body, "href=\"([^\"]*CallCenterContactProcessing.aspx[^\"]*)\"").Groups[1].Value;
			WebSite.Page page = sites.Licensed.Get(System.Net.WebUtility.HtmlDecode(process), "admin");
			page = sites.Licensed.Post(page, "admin", CampaignsTests.Field(page, "$SaveAsType"), "1", CampaignsTests.Field(page, "$CreateSoldActivity"), "on",
				CampaignsTests.Field(page, "$DropDownPhaseBO"), "1", CampaignsTests.Field(page, "$CreateTask"), "on",
				CampaignsTests.Field(page, "$TaskText"), "Připravit nabídku", CampaignsTests.Field(page, "$btnSave"), "x");

			// The firm is found by the unique company name among contacts that are not deleted,
			// and the person hangs under it through id_PrimaryHQ.
			object firm = Sql("SELECT id_Contact FROM Contact WHERE Name = @p0 AND DeletedDate IS NULL", company);
			Assert.NotNull(firm);
			Assert.Equal(1, Convert.ToInt32(Sql("SELECT COUNT(*) FROM Contact WHERE id_PrimaryHQ = @p0 AND LastName = 'Zelený'", firm)));
			string description = (string)Sql("SELECT Description FROM ACT_BusinessOpportunity WHERE CustomerId = @p0", firm);
			Assert.Contains("Máte zájem o nabídku?", description);
			Assert.Contains("Ano", description);
			Assert.Contains("do konce měsíce", description);
			Assert.Equal(1, Convert.ToInt32(Sql("SELECT COUNT(*) FROM ACT_Activity WHERE ActivityKind = 1 AND Text = 'Připravit nabídku' AND CustomerId = @p0", firm)));
			// The sold-activity box gives one activity of kind 0, besides the task of kind 1.
			Assert.Equal(1, Convert.ToInt32(Sql("SELECT COUNT(*) FROM ACT_Activity WHERE ActivityKind = 0 AND CustomerId = @p0", firm)));
		}
	}
}
