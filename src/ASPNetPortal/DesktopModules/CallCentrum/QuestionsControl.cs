using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Ixleria.Torlafen.Activities.Shared;
using global::CallCentrum.Entities;
using global::CallCentrum.Services;

namespace ASPNetPortal.DesktopModules.CallCentrum
{
	/// <summary>
	/// The form of a call-centre campaign for one contact in campaign: each question with the answer
	/// kinds it takes (yes/no, number, text), the operator's evaluation and the options of a
	/// multiple choice, filled with the contact's answers. A postback of the form saves the answers
	/// of the contact the form was shown for (the one set before Load).
	/// </summary>
	public class QuestionsControl : WebControl
	{
		/// <summary>
		/// Must be set before Load for posted answers to be saved. While it is null, nothing is
		/// rendered and nothing is saved.
		/// </summary>
		private ContactInCampaign _ContactInCampaign = null;

		public QuestionsControl() : base(HtmlTextWriterTag.Table)
		{
		}

		public ContactInCampaign ContactInCampaign
		{
			get { return _ContactInCampaign; }
			set { _ContactInCampaign = value; }
		}

		private string Field(string kind, int id)
		{
			// Posted field name, e.g. UniqueID "f" with kind "b" and id 12 gives "f$b12". The
			// kinds are b yes/no, n number, t text and e evaluation, each keyed by question id,
			// and m for an option, keyed by option id.
			return UniqueID + "$" + kind + id;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			HttpRequest request = Context.Request;
			// Saves only when the hidden "shown" field equals this contact's id, so a form
			// rendered for one contact is never saved onto another.
			if (!Page.IsPostBack || _ContactInCampaign == null || request.Form[UniqueID + "$shown"] != _ContactInCampaign.Id.ToString())
				return;
			foreach (FormQuestion question in FormQuestionServices.GetNonEmptyQuestionsForCampaign(_ContactInCampaign.IdCampaign))
			{
				Response response = new Response();
				response.IdContInCamp = _ContactInCampaign.Id;
				response.IdQuestion = question.Id;
				// An unchecked radio pair posts nothing, so RespBoolean keeps the value a new
				// Response has.
				string yesNo = request.Form[Field("b", question.Id)];
				if (question.BooleanVisible && yesNo != null)
					response.RespBoolean = new NullableBoolean(yesNo == "1");
				string number = request.Form[Field("n", question.Id)];
				int value;
				// An empty or non-numeric entry ("abc") leaves RespNumeric unset instead of
				// failing.
				if (question.NumberVisible && number != null && int.TryParse(number.Trim(), out value))
					response.RespNumeric = new NullableInt(value);
				// A missing text field is stored as "", because "" + null is "".
				if (question.TextVisible)
					response.RespText = "" + request.Form[Field("t", question.Id)];
				response.EvalQuestion = "" + request.Form[Field("e", question.Id)];
				// One response is saved per question on every save, even when all of its inputs
				// are empty.
				ResponseServices.SaveResponse(response);

				foreach (MultiSelectResponse option in MultiSelectResponseServices.GetNonEmptyResponsesForQuestionAndContact(question.Id, _ContactInCampaign.Id))
				{
					MultiSelectContactResponse choice = new MultiSelectContactResponse();
					choice.IdMultiSelectResponse = option.Id;
					choice.IdContactInCampaign = _ContactInCampaign.Id;
					// An unchecked checkbox is not posted at all, so presence alone means chosen.
					// Every option is saved, which also records the unchecked ones as not chosen.
					choice.Response = request.Form[Field("m", option.Id)] != null;
					MultiSelectResponseServices.SaveMultiSelectContactResponse(choice);
				}
			}
		}

		protected override void Render(HtmlTextWriter writer)
		{
			// Without a contact, not even the table tag is written.
			if (_ContactInCampaign == null)
				return;
			base.Render(writer);
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			Response[] responses = ResponseServices.GetResponses(_ContactInCampaign.Id);
			// Ties the coming postback to this contact; OnLoad compares it.
			writer.Write("<input type=\"hidden\" name=\"" + UniqueID + "$shown\" value=\"" + _ContactInCampaign.Id + "\" />");
			foreach (FormQuestion question in FormQuestionServices.GetNonEmptyQuestionsForCampaign(_ContactInCampaign.IdCampaign))
			{
				Response answer = null;
				// If several responses match a question, the last one is shown.
				foreach (Response response in responses)
					if (response.IdQuestion == question.Id)
						answer = response;
				writer.Write("<tr><td class=\"Normal\">" + HttpUtility.HtmlEncode(question.QuestText) + "</td><td class=\"Normal\">");
				// Both radios share one name, so at most one value posts. Neither is checked when
				// there is no answer or its yes/no is null.
				if (question.BooleanVisible)
				{
					bool yes = answer != null && !answer.RespBoolean.IsNull && answer.RespBoolean.ToBoolean();
					bool no = answer != null && !answer.RespBoolean.IsNull && !answer.RespBoolean.ToBoolean();
					writer.Write("<label><input type=\"radio\" name=\"" + Field("b", question.Id) + "\" value=\"1\"" + (yes ? " checked=\"checked\"" : "") + " />"
						+ ASPNetPortal._.__["DEFAULT_Yes"] + "</label> <label><input type=\"radio\" name=\"" + Field("b", question.Id) + "\" value=\"0\""
						+ (no ? " checked=\"checked\"" : "") + " />" + ASPNetPortal._.__["DEFAULT_No"] + "</label> ");
				}
				if (question.NumberVisible)
					writer.Write("<input type=\"text\" class=\"NormalTextBox\" size=\"6\" name=\"" + Field("n", question.Id) + "\" value=\""
						+ (answer == null || answer.RespNumeric.IsNull ? "" : answer.RespNumeric.ToInt().ToString()) + "\" /> ");
				// Stored text goes through attribute encoding so quotes cannot end the value
				// attribute.
				if (question.TextVisible)
					writer.Write("<input type=\"text\" class=\"NormalTextBox\" name=\"" + Field("t", question.Id) + "\" value=\""
						+ HttpUtility.HtmlAttributeEncode(answer == null ? "" : answer.RespText) + "\" /> ");
				// Checked state comes from the option's ContactResponse for this contact.
				foreach (MultiSelectResponse option in MultiSelectResponseServices.GetNonEmptyResponsesForQuestionAndContact(question.Id, _ContactInCampaign.Id))
					writer.Write("<label><input type=\"checkbox\" name=\"" + Field("m", option.Id) + "\" value=\"1\"" + (option.ContactResponse ? " checked=\"checked\"" : "")
						+ " />" + HttpUtility.HtmlEncode(option.Response) + "</label> ");
				writer.Write("</td><td class=\"Normal\"><input type=\"text\" class=\"NormalTextBox\" name=\"" + Field("e", question.Id) + "\" value=\""
					+ HttpUtility.HtmlAttributeEncode(answer == null ? "" : answer.EvalQuestion) + "\" /></td></tr>");
			}
		}
	}
}
