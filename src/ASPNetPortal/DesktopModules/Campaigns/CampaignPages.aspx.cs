using System;
using System.Collections;
using System.Data;
using System.Web.UI.WebControls;

using ASPNetPortal.Components.Campaigns.Entities;
using ASPNetPortal.Components.Campaigns.Services;

namespace ASPNetPortal.DesktopModules.Campaigns
{
	/// <summary>
	/// Page of the campaign list (CampaignList).
	/// </summary>
	public class ShowCampaignList : Dorledex.Portal
	{
	}

	/// <summary>
	/// Page of a campaign's contacts (CampaignContactsListControl, CampaignID in the query).
	/// </summary>
	public class CampaignContactsList : Dorledex.Portal
	{
	}

	/// <summary>
	/// Export of the contacts that a list chose (the SQL kept in the session under SQLGuid): a view of
	/// them and an Office data connection (.odc) to it, which the browser opens (Excel).
	/// </summary>
	public class ViewOCD : Dorledex.Portal
	{
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			string sql = (string)Session[Request["SQLGuid"]];
			string name = Request["Name"];
			string folder = ASPNetPortal.Components.Campaigns.ODCSupport.CreateODCFromSQL(ref name, sql);
			Response.Redirect(ASPNetPortal.Components.Campaigns.ODCSupport.ComposeVirtualPath(folder, name));
		}
	}

	/// <summary>
	/// A contact of a campaign (IDCampaignContact) in the list it was opened from (CampaignID,
	/// ContactStates, IsIncluded, Position): its data and state, the previous and next contact of the
	/// list, and the way on to processing it into a firm or person.
	/// </summary>
	public class CampaignContactDetail : Dorledex.Portal
	{
		protected Label LabelName;
		protected Label LabelPerson;
		protected Label LabelAddress;
		protected Label LabelPhone;
		protected Label LabelEmail;
		protected Label LabelNote;
		protected DropDownList DropDownListState;
		protected Button ButtonSaveState;
		protected Button ButtonPrevious;
		protected Button ButtonNext;
		protected HyperLink LinkProcess;
		protected HyperLink LinkList;

		public static void Redirect(PortalModuleControl control, Hashtable contextParams)
		{
			control.Redirect(typeof(CampaignContactDetail), contextParams);
		}

		private CampaignContact contact;

		private int CampaignID
		{
			get { return Convert.ToInt32(Request["CampaignID"]); }
		}

		// the one state of the list (ContactStates holds the list's states, ContactState one)
		private int ContactState
		{
			get
			{
				string states = Request["ContactStates"] != null ? Request["ContactStates"] : Request["ContactState"];
				return states == null || states.Length == 0 ? 0 : Convert.ToInt32(states.Split(',')[0]);
			}
		}

		private int IsIncluded
		{
			get { return Request["IsIncluded"] == null ? -1 : Convert.ToInt32(Request["IsIncluded"]); }
		}

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			contact = CampaignContactServices.GetCampaignContactByPrimaryKey(Convert.ToInt32(Request["IDCampaignContact"]));
			ButtonSaveState.Click += new EventHandler(ButtonSaveState_Click);
			ButtonPrevious.Click += new EventHandler(ButtonPrevious_Click);
			ButtonNext.Click += new EventHandler(ButtonNext_Click);
			if (!IsPostBack)
			{
				DropDownListState.DataSource = CampaignContactServices.GetStateTypeListForDetail();
				DropDownListState.DataTextField = "Value";
				DropDownListState.DataValueField = "id_Item";
				DropDownListState.DataBind();
				ListItem state = DropDownListState.Items.FindByValue(contact.StateId.ToString());
				if (state != null)
					state.Selected = true;
			}
		}

		private void ButtonSaveState_Click(object sender, EventArgs e)
		{
			CampaignContactServices.ChangeCampaignContactState(contact.PrimaryKey, int.Parse(DropDownListState.SelectedValue));
			contact = CampaignContactServices.GetCampaignContactByPrimaryKey(contact.PrimaryKey);
		}

		private void ButtonPrevious_Click(object sender, EventArgs e)
		{
			Open(CampaignContactServices.GetPreviousCampaignContactInList(CampaignID, ContactState, IsIncluded, contact.Position));
		}

		private void ButtonNext_Click(object sender, EventArgs e)
		{
			Open(CampaignContactServices.GetNextCampaignContactInList(CampaignID, ContactState, IsIncluded, contact.Position));
		}

		// the same list's other contact; none at the end of the list: the contact stays
		private void Open(CampaignContact other)
		{
			if (other != null)
				Response.Redirect(GetRedirectURL(typeof(CampaignContactDetail), "IDCampaignContact", other.PrimaryKey.ToString(),
					"CampaignID", CampaignID.ToString(), "ContactStates", ContactState.ToString(), "IsIncluded", IsIncluded.ToString(),
					"Position", other.Position.ToString()));
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			LabelName.Text = contact.Name;
			LabelPerson.Text = (contact.TitleBefore + " " + contact.FirstName + " " + contact.LastName + " " + contact.TitleAfter).Trim();
			LabelAddress.Text = (contact.Street + ", " + contact.ZIPCode + " " + contact.City + ", " + contact.Country).Trim(' ', ',');
			LabelPhone.Text = contact.Phone;
			LabelEmail.Text = contact.Email;
			LabelNote.Text = contact.CampaignNote;
			ButtonSaveState.Text = _["DEFAULT_Save"];
			ButtonPrevious.Text = _["CAMPAIGNS_CampaignContactDetail_Previous"];
			ButtonNext.Text = _["CAMPAIGNS_CampaignContactDetail_Next"];
			LinkProcess.Text = _["CAMPAIGNS_CampaignContactDetail_Process"];
			LinkProcess.NavigateUrl = GetRedirectURL(typeof(ContactProcessing), "CampaignContactID", contact.PrimaryKey.ToString(),
				"CampaignID", CampaignID.ToString(), "ContactState", ContactState.ToString(), "IsIncludedParam", IsIncluded.ToString(),
				"OldPosition", contact.Position.ToString(), "GoBackURL", System.Web.HttpUtility.UrlEncode(Request.RawUrl));
			LinkList.Text = _["CAMPAIGNS_CampaignContactDetail_List"];
			LinkList.NavigateUrl = GetRedirectURL(typeof(CampaignContactsList), "CampaignID", CampaignID.ToString(),
				"IsIncluded", IsIncluded.ToString(), "IDCampaignContact", contact.PrimaryKey.ToString());
		}
	}
}
