/*
 * Fills the header of the current business opportunity with its receipts, costs, success
 * probability, payment share, dates, internal phase and name link, and registers a client script
 * that opens the phase-change page in a new window. Page_Load only pairs the day selectors with
 * their labels. OnPreRender does the rest once the current opportunity is known: it sets values
 * and keys on the web-service controls, refills the phase list and wires the date inputs to hidden
 * boxes. It then enables or disables the edit controls from CanUpDate and the customer's state.
 * Last, it picks which payment field to show from configuration and data-binds the label texts.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using ASPNetPortal;
using ASPNetPortal.Components.JSObjects;

using Dorledex.Components;
using Dorledex;
using Ixleria.Torlafen.Contacts.PublicEntities;
using Ixleria.Torlafen.Contacts.Services;
using Ixleria.Torlafen.Contacts.Entities;
using Ixleria.Torlafen.Contacts.Views;
using Ixleria.Torlafen.Contacts.Support;
using Ixleria.Torlafen.Activities.Entities;
using Ixleria.Torlafen.Activities.Services;
using Ixleria.Torlafen.Activities.Shared;
using Ixleria.Torlafen.Activities.Web;

namespace ASPNetPortal.DesktopModules.Activities
{
	/// <summary>
	/// Summary description for BOHeader.
	/// </summary>
	public abstract class BOHeader : System.Web.UI.UserControl
	{
		#region Controls declaration

		/// <summary>
		/// Protected fields are matched by ID to the server controls declared in this control's
		/// markup; the web-service boxes and drop-down each get the opportunity key as
		/// WebServiceParamUniqueId in OnPreRender.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList DropDownListBOPhase;
		protected System.Web.UI.WebControls.Label lbltxtExpectedReceipts;
		protected System.Web.UI.WebControls.Label lblExpectedContractDate;
		protected System.Web.UI.WebControls.Label lblExpectedLaunchDate;
		protected System.Web.UI.WebControls.TextBox txtExpectedContractDate;
		protected Ixleria.Torlafen.Activities.Web.DaySelector DaySelExpectedContractDate;
        protected Ixleria.Torlafen.Activities.Web.DaySelector DaySelectorExpectedLaunchDate;
		protected System.Web.UI.WebControls.Label percentageLabel;
		protected System.Web.UI.WebControls.Label LabelIncomeRelation;
		protected System.Web.UI.WebControls.Label lblExpectedContractCosts;
		protected System.Web.UI.WebControls.RangeValidator RangeValidatorAdvancePayInPercent;
        protected System.Web.UI.WebControls.TextBox txtAdvancePayInPercent;
        protected System.Web.UI.WebControls.Label lblBackPayInPercent;
        protected System.Web.UI.HtmlControls.HtmlTableCell tdAdvancePayInPercent;
        protected System.Web.UI.HtmlControls.HtmlTableCell tdWebServiceTextBoxBackPayInPercent;
        protected ASPNetPortal.Components.UserControls.WebServiceTextBox WebServiceTextBoxExpectedReceipts;
		protected ASPNetPortal.Components.UserControls.WebServiceTextBox WebServiceTextBoxExpectedCosts;
		protected ASPNetPortal.Components.UserControls.WebServiceTextBox WebServiceTextBoxSuccessProbability;
		protected ASPNetPortal.Components.UserControls.WebServiceTextBox WebServiceTextBoxBackPayInPercent;
		protected ASPNetPortal.Components.UserControls.WebServiceTextBox WebServiceTextBoxExpectedContractDate;
		protected ASPNetPortal.Components.UserControls.WebServiceTextBox WebServiceTextBoxExpectedLaunchDate;
		protected ASPNetPortal.Components.UserControls.WebServiceDropDown DropDownListBOInternalPhase;
		protected System.Web.UI.WebControls.HyperLink HyperLinkBOName;
		protected System.Web.UI.WebControls.Panel PanelBOHeader;
		#endregion

        #region private members

        /// <summary>
        /// Holds the call text returned by RegisterOpenNewWindowScript, such as
        /// "&lt;ClientID&gt;_OpenNewWindow();"; it stays null on any request with no current
        /// business opportunity.
        /// </summary>
        private string wofunkce;

		#endregion

		#region Implemented Properties

        /// <summary>
        /// Reads the BO_ChangePhaseAlert application setting on every access, with nothing cached.
        /// </summary>
        public bool ChangePhaseAlert
        {
            get
            {
                return ASPNetPortal.Functions.GetBooleanFromAppSettings("BO_ChangePhaseAlert");
            }
        }

		/// <summary>
		/// Gives the markup the client call for the phase-change window; it is only filled in
		/// OnPreRender, so reading it before then yields null.
		/// </summary>
		protected string ShowModalDlgJs
		{
			get
			{
				return wofunkce;
			}
		}
		
		#endregion
		
		#region methods

		/// <summary>
		/// Property vracející úplnou URL na Activities webservice
		/// </summary>
		public string ServiceFullUrl
		{
			get{return Dorledex.Functions.GetWebServiceURLRoot;}
		}

		#endregion
		
		/// <summary>
		/// Runs on Load, before OnPreRender sets any values, so each date selector already knows
		/// its label.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
            DaySelExpectedContractDate.AttachedLabel = lblExpectedContractDate;
            DaySelectorExpectedLaunchDate.AttachedLabel = lblExpectedLaunchDate;			
		}
		

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			
			// Everything inside this check needs a current opportunity; without one the controls
			// keep their markup state and only the payment label choice and LanguageText below
			// run.
			IBusinessOpportunity boEntity = Dorledex.Components.Functions.BO;
			if (boEntity != null)
			{
				// The opportunity key goes into the query string of the phase-change page; the
				// script block is keyed by this control's ClientID, so two header instances
				// register separate functions.
				WindowOpen wndOpen = new WindowOpen( MSIEControls.Functions.GetCurrentFullURL + "/DesktopModules/Activities/BusinessOpportunityPhaseChanged.aspx?id_BusinessOpportunity=" + boEntity.PrimaryKey);
				wndOpen.MenuBar = false;
				wndOpen.Location = false;
				wndOpen.Resizable = false;
				wndOpen.ScrollBars = false;
				wndOpen.ToolBar = false;
				// The size depends on the license check: 650 by 550 pixels when CyklyModelu is
				// among the licensed levels, otherwise 450 by 550.
				if(Talteria.CRM.Core.Licensing.License.CustomizationLevel2.Contains(Talteria.CRM.Core.Licensing.License.EnumCustomizationLevel2.CyklyModelu))
				{
					wndOpen.Height = 650;
					wndOpen.Width = 550;
				}
				else
				{
					wndOpen.Height = 450;
					wndOpen.Width = 550;
				}
				wndOpen.Target = WindowOpenEnumerationTypes.Target.Blank;
				// With attachToOnLoad false, the window opens only when the returned call text is
				// run, never on page load.
				wofunkce = wndOpen.RegisterOpenNewWindowScript(this.Page, ClientID, false);

				int expectedReceipts = System.Convert.ToInt32(boEntity.ExpectedReceipts);
				WebServiceTextBoxExpectedReceipts.Text = expectedReceipts.ToString();
				WebServiceTextBoxExpectedReceipts.WebServiceParamUniqueId = boEntity.PrimaryKey.ToString();
				int expectedCosts = System.Convert.ToInt32(boEntity.ExpectedCosts);
				// A cost of -1 is shown as an empty box; any other value, 0 included, is shown as
				// its number.
				if (expectedCosts.Equals(-1))
					WebServiceTextBoxExpectedCosts.Text = string.Empty;
				else
					WebServiceTextBoxExpectedCosts.Text = expectedCosts.ToString();
				WebServiceTextBoxExpectedCosts.WebServiceParamUniqueId = boEntity.PrimaryKey.ToString();
				WebServiceTextBoxSuccessProbability.WebServiceParamUniqueId = boEntity.PrimaryKey.ToString();
				WebServiceTextBoxSuccessProbability.Text = boEntity.SuccessProbability.ToString();
				WebServiceTextBoxBackPayInPercent.WebServiceParamUniqueId = boEntity.PrimaryKey.ToString();
				WebServiceTextBoxBackPayInPercent.Text = boEntity.BackPayInPercent.ToString();
				WebServiceTextBoxExpectedContractDate.WebServiceParamUniqueId = boEntity.PrimaryKey.ToString();
				// The contract date goes as a short date in the current culture into a box hidden
				// by display:none; the visible input is the day selector below, which writes back
				// into this box on the client.
				WebServiceTextBoxExpectedContractDate.Text = boEntity.ExpectedContractDate.Date.ToShortDateString();
				WebServiceTextBoxExpectedContractDate.BaseWebControlAttributes.Add("style", "display:none");
                WebServiceTextBoxExpectedLaunchDate.WebServiceParamUniqueId = boEntity.PrimaryKey.ToString();
                // A null launch date gives an empty hidden box instead of a default date.
                WebServiceTextBoxExpectedLaunchDate.Text = (boEntity.ExpectedLaunchDate.IsNull == true ? string.Empty : boEntity.ExpectedLaunchDate.GetDateTime.ToShortDateString());
				WebServiceTextBoxExpectedLaunchDate.BaseWebControlAttributes.Add("style", "display:none");
				WebServiceTextBoxBackPayInPercent.WebServiceParamUniqueId = boEntity.PrimaryKey.ToString();
				WebServiceTextBoxBackPayInPercent.Text = boEntity.BackPayInPercent.ToString();
				DropDownListBOInternalPhase.WebServiceParamUniqueId = boEntity.PrimaryKey.ToString();

				// Runs after the drop-down's key is set; it rebuilds the phase list and selects
				// the opportunity's current phase.
				FillDropDowns();

                DaySelExpectedContractDate.SelectedDate = new Ixleria.Torlafen.Contacts.Support.NullableDateTime(boEntity.ExpectedContractDate);
                // On focusout the client function BOHeader_SetExpectedContractDate receives the
                // typed input plus the client IDs of the hidden date box and the phase list, both
                // in single quotes.
                DaySelExpectedContractDate.txtDate.TextBox1.Attributes.Add("onfocusout", "BOHeader_SetExpectedContractDate(this,'" + 
					 WebServiceTextBoxExpectedContractDate.BaseWebControlClientID + "','" + 
					 DropDownListBOInternalPhase.BaseWebControlClientID + "');");

                // A null launch date maps to NullableDateTime.Null so the selector shows no date;
                // the focusout wiring matches the contract date one.
                DaySelectorExpectedLaunchDate.SelectedDate = boEntity.ExpectedLaunchDate.IsNull == true ? Ixleria.Torlafen.Contacts.Support.NullableDateTime.Null : new Ixleria.Torlafen.Contacts.Support.NullableDateTime(boEntity.ExpectedLaunchDate.GetDateTime);
                DaySelectorExpectedLaunchDate.txtDate.TextBox1.Attributes.Add("onfocusout", "BOHeader_SetExpectedLaunchDate(this,'" + 
					 WebServiceTextBoxExpectedLaunchDate.BaseWebControlClientID + "','" + 
					 DropDownListBOInternalPhase.BaseWebControlClientID + "');");

				// Editable opportunities link to their detail page; otherwise the link goes
				// nowhere.
				if (boEntity.CanUpDate())
					HyperLinkBOName.NavigateUrl = BusinessOpportunityDetailx.GetRedirectURL(boEntity.PrimaryKey);
				else
					HyperLinkBOName.NavigateUrl = "javascript:void(0);";

				// The name is cut to 45 characters by TrimStringWithWhiteSpaces and HTML-encoded
				// for display, while the tooltip keeps the full name.
				HyperLinkBOName.Text = HttpUtility.HtmlEncode(Dorledex.Functions.TrimStringWithWhiteSpaces(boEntity.Name, 45));
				HyperLinkBOName.ToolTip = boEntity.Name;

				// Toggles eight edit controls; DropDownListBOPhase and txtAdvancePayInPercent are
				// not among them.
				EnableBOHeaderControls(boEntity.CanUpDate());
				
				// Guid.Empty means no customer, so the lookup is skipped. This runs after
				// EnableBOHeaderControls, so a deleted customer disables the fields even when the
				// opportunity is editable; if no contact is found, the state set above stays.
				if(boEntity.CustomerId != System.Guid.Empty)
				{
					IBasicContact bascnt = Ixleria.Torlafen.Contacts.Services.Contacts.GetBasicContactByPrimaryKey (boEntity.CustomerId);

					IBasicHeadQuarters hq = bascnt as IBasicHeadQuarters;
					if(bascnt != null && bascnt.IsDeleted)
					{
						DropDownListBOPhase.Enabled =  false;
						DropDownListBOInternalPhase.Enabled = false;
						DaySelExpectedContractDate.Enabled = false;
						WebServiceTextBoxExpectedContractDate.Enabled = false;
						WebServiceTextBoxExpectedLaunchDate.Enabled = false;
						WebServiceTextBoxExpectedCosts.Enabled = false;
						WebServiceTextBoxSuccessProbability.Enabled = false;
						WebServiceTextBoxBackPayInPercent.Enabled = false;
                        txtAdvancePayInPercent.Enabled = false;
					}
				}
			}
            // Only the exact value "1" shows the advance-payment cell and hides the back-pay box;
            // a missing, empty or other value hides the advance-payment cell and uses the back-pay
            // label texts.
            string sAdvancePaymentVisibility = System.Configuration.ConfigurationSettings.AppSettings["AdvancePaymentVisibility"];

            if(sAdvancePaymentVisibility != null && sAdvancePaymentVisibility.Length > 0 && sAdvancePaymentVisibility.ToString()== "1")
            {
                lblBackPayInPercent.Text = ASPNetPortal._.__["BO_Header_AdvancePayment"]+ ":";
                lblBackPayInPercent.ToolTip = ASPNetPortal._.__["BO_Header_AdvancePayment"];
                tdWebServiceTextBoxBackPayInPercent.Style.Add("display", "none");
            }
            else
            {
                tdAdvancePayInPercent.Style.Add("display", "none");
                lblBackPayInPercent.Text = ASPNetPortal._.__["BO_Header_BackPayInPercent"] + ":";
                lblBackPayInPercent.ToolTip = ASPNetPortal._.__["BO_Header_BackPayInPercentToolTip"];
            }
			// Called last so the data binding runs after the label texts above are set.
			LanguageText();
		}

		/// <summary>
		/// DataBind evaluates each control's binding expressions from the markup on every request.
		/// </summary>
		protected void LanguageText()
		{
			lbltxtExpectedReceipts.DataBind();
			percentageLabel.DataBind();
			lblExpectedContractCosts.DataBind();
			lblBackPayInPercent.DataBind();
			RangeValidatorAdvancePayInPercent.DataBind();
		}

		protected override void Render(HtmlTextWriter writer)
		{
			base.Render (writer);
		}
	

		/// <summary>
		/// set controsl enable or not
		/// </summary>
		/// <param name="isEnabled"></param>
		private void EnableBOHeaderControls(bool isEnabled)
		{
			// Every control here follows the same flag; the caller passes the opportunity's
			// CanUpDate result.
			DropDownListBOInternalPhase.Enabled = isEnabled;
			WebServiceTextBoxExpectedReceipts.Enabled = isEnabled;
			DaySelExpectedContractDate.Enabled = isEnabled;
			WebServiceTextBoxExpectedContractDate.Enabled = isEnabled;
			WebServiceTextBoxExpectedLaunchDate.Enabled = isEnabled;
			WebServiceTextBoxSuccessProbability.Enabled = isEnabled;
			WebServiceTextBoxBackPayInPercent.Enabled = isEnabled;
			WebServiceTextBoxExpectedCosts.Enabled = isEnabled;
		}

		#region Plenění dropdown listu

		private void FillDropDowns()
		{
			FillPhase();
		}

		/// <summary>
		/// Items are cleared first, so repeated calls across postbacks don't add the phases twice.
		/// </summary>
		private void FillPhase()
		{
			DropDownListBOInternalPhase.InnerDropDownWebService.Items.Clear();
			IBusinessOpportunityPhase[] phases;
			phases = BusinessOpportunityPhaseServices.ListAllBusinessOpportunityPhases();
			foreach (IBusinessOpportunityPhase phase in phases)
			{
				ListItem i = new ListItem(phase.Name,phase.PrimaryKey.ToString());
				// A factor of -1 gives a probability of 0; otherwise it is scaled to percent and
				// rounded. For example 0.4 gives 40, and 0.125 gives 12.5, which Math.Round turns
				// into 12 because by default it rounds halves to even.
				if (phase.TotalQuotaFactor == -1d)
					i.Attributes.Add("PercentSuccessProbability", "0");
				else
				{
					int back = (int)System.Math.Round(phase.TotalQuotaFactor*100);
					i.Attributes.Add("PercentSuccessProbability", back.ToString());
				}
				// A DaysToEnd of -1 leaves EndDateFromNow empty; otherwise the date is written as
				// dd.MM.yyyy whatever the culture.
				if (phase.DaysToEnd == -1)
					i.Attributes.Add("EndDateFromNow", "");
				else
					i.Attributes.Add("EndDateFromNow", phase.EndDateFromNow.ToString("dd.MM.yyyy"));
				DropDownListBOInternalPhase.InnerDropDownWebService.Items.Add(i);
			}
			// Reads the current opportunity again for its PhaseId; this is only reached from
			// inside the non-null check in OnPreRender.
			Dorledex.Components.Functions.SelectItemInDropDownListByValue(DropDownListBOInternalPhase.InnerDropDownWebService, Dorledex.Components.Functions.BO.PhaseId.ToString());

		}

		#endregion

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent attaches Page_Load before base.OnInit, so the handler is in place
		/// before Load fires.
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
