using System;
using System.Web.UI.WebControls;

using global::CallCentrum.Entities;
using global::CallCentrum.Services;

namespace ASPNetPortal.DesktopModules.CallCentrum
{
	/// <summary>
	/// Contacts in call-centre campaigns found by a text (SearchKey: name, company, city or number),
	/// each opening the call screen on it.
	/// </summary>
	public class ContactSearch : Dorledex.Portal
	{
		protected TextBox TextBoxSearchKey;
		protected Button ButtonSearch;
		protected DataGrid GridContacts;

		public static string GetRedirectURL(string searchKey)
		{
			// The search key travels in the query string, so a result page can be reloaded or
			// linked.
			return Portal.GetRedirectURL(typeof(ContactSearch), "SearchKey", System.Web.HttpUtility.UrlEncode(searchKey));
		}

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			ButtonSearch.Click += new EventHandler(ButtonSearch_Click);
			// Filled from the query only on a first request; on a postback the posted text is
			// kept.
			if (!IsPostBack)
				TextBoxSearchKey.Text = Request["SearchKey"];
		}

		private void ButtonSearch_Click(object sender, EventArgs e)
		{
			// The click turns the search into a GET with SearchKey, and the grid is built from
			// that on the next request.
			Response.Redirect(GetRedirectURL(TextBoxSearchKey.Text));
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			ButtonSearch.Text = _["CALLCENTRUM_ProcessCampaignControl_ButtonSearch"];
			ContactInCampaignSearchCriteria criteria = new ContactInCampaignSearchCriteria();
			criteria.FullText = TextBoxSearchKey.Text.Trim();
			// An empty or blank key gives an empty grid without querying.
			ContactInCampaign[] found = criteria.FullText.Length == 0 ? new ContactInCampaign[0] : ContactInCampaignServices.GetContactsByCriteria(criteria);
			GridContacts.DataSource = found;
			GridContacts.DataBind();
		}

		protected string ContactName(object item)
		{
			Contact contact = ((ContactInCampaign)item).Contact;
			return System.Web.HttpUtility.HtmlEncode((contact.LastName + " " + contact.FirstName + " " + contact.Company).Trim());
		}

		protected string ProcessUrl(object item)
		{
			return ProcessCampaign.GetRedirectURL(((ContactInCampaign)item).Id, false, true, false);
		}
	}
}
