using System;
using System.Collections;
using System.Web.UI.WebControls;

using global::CallCentrum.Entities;
using global::CallCentrum.Services;

namespace ASPNetPortal.DesktopModules.CallCentrum
{
	/// <summary>
	/// The leads of the call centre: contacts that showed interest in a campaign, each opening its
	/// detail.
	/// </summary>
	public class CallCenterLeadsList : Dorledex.Portal
	{
		protected DataGrid GridLeads;

		public static void Redirect(PortalModuleControl control, Hashtable contextParams)
		{
			control.Redirect(typeof(CallCenterLeadsList), contextParams);
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			// Bound in PreRender, so the grid is read fresh on every request, after any postback
			// events have run.
			GridLeads.DataSource = ContactInCampaignServices.GetLeads();
			GridLeads.DataBind();
		}

		protected string LeadName(object item)
		{
			Contact contact = ((ContactInCampaign)item).Contact;
			// Surname first. Trim removes only the outer spaces left by an empty surname or
			// company; an empty first name still leaves a double space inside. The text is
			// HTML-encoded here because the grid writes it as markup.
			return System.Web.HttpUtility.HtmlEncode((contact.LastName + " " + contact.FirstName + " " + contact.Company).Trim());
		}

		protected string DetailUrl(object item)
		{
			ContactInCampaign lead = (ContactInCampaign)item;
			// Position travels to the detail, which passes it on to processing as OldPosition.
			// CCCampaignID names the lead's campaign.
			return GetRedirectURL(typeof(CallCenterLeadsDetail), "CCIDCampaignContact", lead.Id.ToString(),
				"Position", lead.PositionInGrid.ToString(), "CCCampaignID", lead.IdCampaign.ToString());
		}
	}

	/// <summary>
	/// A lead (CCIDCampaignContact, or IDCampaignContact back from its processing): the contact, the operator's comment and the answers of the
	/// campaign's form, with the way on to turning it into a firm or person.
	/// </summary>
	public class CallCenterLeadsDetail : Dorledex.Portal
	{
		protected Label LabelName;
		protected Label LabelCompany;
		protected Label LabelAddress;
		protected Label LabelPhone;
		protected Label LabelEmail;
		protected Label LabelComment;
		protected Literal LiteralAnswers;
		protected HyperLink LinkProcess;
		protected HyperLink LinkLeads;

		public static void Redirect(PortalModuleControl control, Hashtable contextParams)
		{
			control.Redirect(typeof(CallCenterLeadsDetail), contextParams);
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			// CCIDCampaignContact comes from the list. IDCampaignContact is used when coming back
			// from processing. With neither present, Convert.ToInt32 of a null string gives id 0.
			ContactInCampaign lead = ContactInCampaignServices.GetContactInCampaignById(Convert.ToInt32(Request["CCIDCampaignContact"] != null ? Request["CCIDCampaignContact"] : Request["IDCampaignContact"]));
			Contact contact = lead.Contact;
			LabelName.Text = (contact.DegreeBefore + " " + contact.FirstName + " " + contact.LastName + " " + contact.DegreeAfter).Trim();
			LabelCompany.Text = contact.Company;
			LabelAddress.Text = (contact.Street + " " + contact.NumberDesc + ", " + contact.ZIP + " " + contact.City).Trim();
			// The mobile is shown only when the phone number is empty.
			LabelPhone.Text = contact.PhoneNumber.Length > 0 ? contact.PhoneNumber : contact.Mobile;
			LabelEmail.Text = contact.Email;
			LabelComment.Text = lead.OperatorComment;

			System.Text.StringBuilder answers = new System.Text.StringBuilder();
			FormQuestion[] questions = FormQuestionServices.GetNonEmptyQuestionsForCampaign(lead.IdCampaign);
			Response[] responses = ResponseServices.GetResponses(lead.Id);
			// The questions set the order, so answers come out in question order. A question with
			// no response row gives no line, and several rows for one question give several lines.
			// Each line is "question: yes/no number text", HTML-encoded and ended by <br />. The
			// parts for a null yes/no or a null number are left out.
			foreach (FormQuestion question in questions)
				foreach (Response response in responses)
					if (response.IdQuestion == question.Id)
						answers.Append(System.Web.HttpUtility.HtmlEncode(question.QuestText + ": "
							+ (response.RespBoolean.IsNull ? "" : _[response.RespBoolean.ToBoolean() ? "DEFAULT_Yes" : "DEFAULT_No"] + " ")
							+ (response.RespNumeric.IsNull ? "" : response.RespNumeric.ToInt() + " ") + response.RespText)).Append("<br />");
			LiteralAnswers.Text = answers.ToString();

			LinkProcess.Text = _["CALLCENTRUM_CallCenterLeadsDetail_Process"];
			// GoBackURL is this page's raw URL, URL-encoded so that its own query string survives
			// inside the link. A missing Position becomes "" because "" + null is "".
			LinkProcess.NavigateUrl = GetRedirectURL(typeof(CallCenterContactProcessing), "CCCampaignContactID", lead.Id.ToString(),
				"CCCampaignID", lead.IdCampaign.ToString(), "OldPosition", "" + Request["Position"], "GoBackURL", System.Web.HttpUtility.UrlEncode(Request.RawUrl));
			LinkLeads.Text = _["CALLCENTRUM_CallCenterLeadsList_Title"];
			LinkLeads.NavigateUrl = GetRedirectURL(typeof(CallCenterLeadsList));
		}
	}

	/// <summary>
	/// Page of the lead processing (CallCenterContactProcessingControl).
	/// </summary>
	public class CallCenterContactProcessing : Dorledex.PortalNoCRM
	{
	}
}
