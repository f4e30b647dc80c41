/*
 * Shows the current campaign contact's full name, phone, e-mail and state, and links the contact's
 * name to its detail page. All the work happens in OnPreRender, which reads the contact from the
 * shared CampContact accessor and fills the controls only when one exists.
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
	///		Summary description for CampaignContactHeader.
	/// </summary>
	public abstract class CampaignContactHeader : System.Web.UI.UserControl
	{
		#region Controls declaration

		protected System.Web.UI.WebControls.Label Name;
		protected System.Web.UI.WebControls.Label Phone;
		protected System.Web.UI.WebControls.Label Email;
		protected System.Web.UI.WebControls.Label State;
		protected System.Web.UI.WebControls.HyperLink HyperlinkContactCampaign;
		#endregion

		#region Implemented Properties

		/// <summary>
		/// Kept in ViewState across postbacks; before it is set, Convert.ToInt32 of the missing
		/// null entry returns 0.
		/// </summary>
		protected int CampaignContactID
		{
			get { return Convert.ToInt32(ViewState["CampaignContactID"]); }
			set { ViewState["CampaignContactID"] = value; }
		}

		#endregion

		#region Page Event Handlers

		private void Page_Load(object sender, System.EventArgs e)
		{
			
		}

		/// <summary>
		/// With no current contact the labels and link keep their markup values.
		/// </summary>
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender (e);

			ASPNetPortal.Components.Campaigns.Entities.CampaignContact contact;
			contact = Dorledex.Components.Functions.CampContact;
			if (contact != null)
			{
				// Title before, first name, last name and title after are joined with single
				// spaces, so empty titles leave a space at the start or end; the result is
				// HTML-encoded.
				Name.Text = HttpUtility.HtmlEncode(contact.TitleBefore + " " + contact.FirstName + " " + contact.LastName + " " + contact.TitleAfter);
				HyperlinkContactCampaign.Text = HttpUtility.HtmlEncode(contact.Name);
				// The link carries TabId and highlightTabId from the current request plus the
				// campaign and contact keys; the HyperLink resolves "~" against the application
				// root.
				HyperlinkContactCampaign.NavigateUrl = "~/DesktopModules/Campaigns/CampaignContactDetail.aspx?tabid=" + 
					Request["TabId"] + "&CampaignID=" + contact.CampaignId + "&IDCampaignContact=" + contact.PrimaryKey +
					"&highlightTabId=" + Request["highlightTabId"];
				Phone.Text = HttpUtility.HtmlEncode(contact.Phone);
				Email.Text = HttpUtility.HtmlEncode(contact.Email);
				State.Text = HttpUtility.HtmlEncode(contact.StateName);
			}
		}

		#endregion
		
		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent attaches the empty Page_Load before base.OnInit raises Init.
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
