/*
 * Shows the current campaign's name, author, creation date, contact count and four outcome shares,
 * and links the name to the campaign's contact list. OnPreRender reads the campaign from the
 * shared Camp accessor and fills the controls only when one exists, so a page without a current
 * campaign shows the markup defaults.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ASPNetPortal.Components.Campaigns.Services;
using Dorledex.Components;

namespace ASPNetPortal.DesktopModules.Campaigns
{
	/// <summary>
	///		Summary description for CampaignHeader.
	/// </summary>
	public abstract class CampaignHeader : System.Web.UI.UserControl
	{
		#region Controls declaration

		protected System.Web.UI.WebControls.Label LabelNumberOfJizNekontaktovat;
		protected System.Web.UI.WebControls.Label LabelNumberOfKontaktovatPozdeji;
		protected System.Web.UI.WebControls.Label LabelNumberOfNeosloveno;
		protected System.Web.UI.WebControls.Label LabelNumberOfZpracovano;
		protected System.Web.UI.WebControls.Label LabelNumberOfContacts;
		protected System.Web.UI.WebControls.Label CreatedBy;
		protected System.Web.UI.WebControls.Label CreatedDate;
		protected System.Web.UI.WebControls.HyperLink HyperlinkCampaign;
		#endregion

		#region Implemented Properties

		/// <summary>
		/// Stored in ViewState; while unset, Convert.ToInt32 turns the null entry into 0.
		/// </summary>
		protected int CampaignID
		{
			get { return Convert.ToInt32(ViewState["CampaignID"]); }
			set { ViewState["CampaignID"] = value; }
		}

		#endregion

		#region Page Event Handlers

		private void Page_Load(object sender, System.EventArgs e)
		{
			
		}

		/// <summary>
		/// Filling happens in pre-render, after postback events have run during the request.
		/// </summary>
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender (e);

			ASPNetPortal.Components.Campaigns.Entities.Campaign campaign;
			campaign = Dorledex.Components.Functions.Camp;
			if (campaign != null)
			{
				HyperlinkCampaign.Text = HttpUtility.HtmlEncode(campaign.Name);
				// The link passes TabId and highlightTabId from the current request along with the
				// campaign key to CampaignContactsList.aspx.
				HyperlinkCampaign.NavigateUrl = "~/DesktopModules/Campaigns/CampaignContactsList.aspx?tabid=" + Request["TabId"] + 
					"&CampaignID=" + campaign.PrimaryKey + "&highlightTabId=" + Request["highlightTabId"];
				CreatedBy.Text = HttpUtility.HtmlEncode(campaign.CreatedBy);
				// Uses the fixed dd.MM.yyyy pattern, so the date looks the same in every culture.
				CreatedDate.Text = campaign.Created.ToString("dd.MM.yyyy");
				LabelNumberOfContacts.Text = campaign.NumberOfContacts.ToString();
				// The four shares come from the campaign as ready-made strings and are shown
				// without any further formatting.
				LabelNumberOfJizNekontaktovat.Text = campaign.NumberOfJizNekontaktovatInPercent;
				LabelNumberOfKontaktovatPozdeji.Text = campaign.NumberOfKontaktovatPozdejiInPercent;
				LabelNumberOfNeosloveno.Text = campaign.NumberOfNeoslovenoInPercent;
				LabelNumberOfZpracovano.Text = campaign.NumberOfZpracovanoInPercent;
			}
		}

		#endregion
		
		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent wires the empty Page_Load before base.OnInit runs.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
