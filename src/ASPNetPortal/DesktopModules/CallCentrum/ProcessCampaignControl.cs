/*
 * Drives an operator's work through the contacts of one campaign, one contact at a time: it shows
 * the contact's data and numbers, starts and ends calls, and sets the contact's status. OnInit
 * binds the campaign and operator lists, then either builds the contact list and position from the
 * query string (first request) or restores both from Session (postback). Page_Load saves the
 * edited form back to the current contact before any click handler runs. The handlers record
 * calls, change status or move the index, and OnPreRender refills the form and enables buttons for
 * the resulting contact. Changing a list or the back-call checkbox redirects, which starts a fresh
 * first request.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CallCentrum.Services;
using CallCentrum.Entities;

using Ixleria.Torlafen.Activities.Shared;

namespace ASPNetPortal.DesktopModules.CallCentrum
{
	/// <summary>
	/// Hosted as a portal module. The page lifecycle order OnInit, Page_Load, click handlers,
	/// OnPreRender is what the shared cached state below depends on.
	/// </summary>
	public class ProcessCampaignControl : ASPNetPortal.PortalModuleControl
	{
		/// <summary>
		/// Protected control fields are bound by ASP.NET to the markup controls with the same IDs;
		/// several handlers switch on those IDs, so renaming a control in markup breaks them.
		/// </summary>
		protected System.Web.UI.WebControls.Button ButtonBackToProcess;
		protected System.Web.UI.WebControls.Label LabelNoContactInCampaign;
		protected System.Web.UI.WebControls.TextBox TextBoxBackCallDateTime;
		protected System.Web.UI.WebControls.Label LabelValidNumberSearch;
		protected System.Web.UI.WebControls.TextBox TextBoxValidNumber;
		protected System.Web.UI.WebControls.Button ButtonValidNumberSave;
		protected System.Web.UI.WebControls.Button ButtonValidNumberNotFound;
		protected System.Web.UI.HtmlControls.HtmlContainerControl DivValidationFunctions;
		protected System.Web.UI.HtmlControls.HtmlContainerControl DivCallFunctions;
		protected System.Web.UI.HtmlControls.HtmlContainerControl DivCallFunctionsOther;
		protected System.Web.UI.WebControls.Label LabelCallStatus;
		protected System.Web.UI.HtmlControls.HtmlContainerControl DivQuestions;
		protected System.Web.UI.WebControls.Label LabelShowBackCall;
		protected System.Web.UI.WebControls.Panel PanelNoContactInCampaign;
		protected System.Web.UI.WebControls.Panel PanelContactInCampaign;
		/// <summary>
		/// Receives the current contact in Page_Load and again in ResetForm, so that it follows the
		/// contact the handlers move to.
		/// </summary>
		protected
		QuestionsControl Questions;
		protected System.Web.UI.WebControls.DropDownList DropDownListOperator;
		protected System.Web.UI.WebControls.DropDownList DropDownListCampaign;
		protected System.Web.UI.WebControls.CheckBox CheckBoxShowBackCall;
		protected System.Web.UI.WebControls.Button ButtonValidNumberSearch;
		protected System.Web.UI.WebControls.Label LabelSummary;
		protected System.Web.UI.WebControls.TextBox TextBoxSearchKey;
		protected System.Web.UI.WebControls.Button ButtonSearch;
		protected System.Web.UI.WebControls.Label LabelPhoneNumber;
		protected System.Web.UI.WebControls.Label LabelPhoneNumberState;
		protected System.Web.UI.WebControls.Label LabelPhoneNumberLastCall;
		protected ASPNetPortal.Components.WebControls.ImageButtonExtended ImageButtonPhoneNumber;
		protected System.Web.UI.WebControls.Label LabelPhoneNumber2;
		protected System.Web.UI.WebControls.Label LabelPhoneNumber2State;
		protected System.Web.UI.WebControls.Label LabelPhoneNumber2LastCall;
		protected ASPNetPortal.Components.WebControls.ImageButtonExtended ImageButtonPhoneNumber2;
		protected System.Web.UI.WebControls.Label LabelPhoneNumber3;
		protected System.Web.UI.WebControls.Label LabelPhoneNumber3State;
		protected System.Web.UI.WebControls.Label LabelPhoneNumber3LastCall;
		protected ASPNetPortal.Components.WebControls.ImageButtonExtended ImageButtonPhoneNumber3;
		protected System.Web.UI.WebControls.Label LabelMobile;
		protected System.Web.UI.WebControls.Label LabelMobileState;
		protected System.Web.UI.WebControls.Label LabelMobileLastCall;
		protected ASPNetPortal.Components.WebControls.ImageButtonExtended ImageButtonMobile;
		protected System.Web.UI.WebControls.Label LabelValidNumber;
		protected System.Web.UI.WebControls.Label LabelValidNumberState;
		protected System.Web.UI.WebControls.Label LabelValidNumberLastCall;
		protected ASPNetPortal.Components.WebControls.ImageButtonExtended ImageButtonValidNumber;
		/// <summary>
		/// Despite their names these eight are plain Buttons; their IDs select the outcome case in
		/// ImageButtonEndCall_Click.
		/// </summary>
		protected System.Web.UI.WebControls.Button ImageButtonExtendedCallState1;
		protected System.Web.UI.WebControls.Button ImageButtonExtendedCallState2;
		protected System.Web.UI.WebControls.Button ImageButtonExtendedCallState3;
		protected System.Web.UI.WebControls.Button ImageButtonExtendedCallState4;
		protected System.Web.UI.WebControls.Button ImageButtonExtendedCallState5;
		protected System.Web.UI.WebControls.Button ImageButtonExtendedCallState6;
		protected System.Web.UI.WebControls.Button ImageButtonExtendedCallState7;
		protected System.Web.UI.WebControls.Button ImageButtonExtendedCallState8;
		protected System.Web.UI.WebControls.TextBox TextBoxDegreeBefore;
		protected System.Web.UI.WebControls.TextBox TextBoxFirstName;
		protected System.Web.UI.WebControls.TextBox TextBoxLastName;
		protected System.Web.UI.WebControls.TextBox TextBoxDegreeAfter;
		protected System.Web.UI.WebControls.TextBox TextBoxJob;
		protected System.Web.UI.WebControls.TextBox TextBoxEmail;
		protected System.Web.UI.WebControls.TextBox TextBoxFaxNumber;
		protected System.Web.UI.WebControls.TextBox TextBoxCompany;
		protected System.Web.UI.WebControls.TextBox TextBoxLegalForm;
		protected System.Web.UI.WebControls.TextBox TextBoxStreet;
		protected System.Web.UI.WebControls.TextBox TextBoxNumberDesc;
		protected System.Web.UI.WebControls.TextBox TextBoxZIP;
		protected System.Web.UI.WebControls.TextBox TextBoxCity;
		protected System.Web.UI.WebControls.TextBox TextBoxTerritory;
		protected System.Web.UI.WebControls.TextBox TextBoxICO;
		protected System.Web.UI.WebControls.TextBox TextBoxDIC;
		protected System.Web.UI.WebControls.TextBox TextBoxEmployees;
		protected System.Web.UI.WebControls.TextBox TextBoxOKEC;
		protected System.Web.UI.WebControls.TextBox TextBoxRevenue;
		protected System.Web.UI.WebControls.CheckBox CheckBoxContactChanged;
		protected System.Web.UI.WebControls.Button ButtonBackCall;
		protected System.Web.UI.WebControls.Button ButtonCloseContact;
		protected System.Web.UI.WebControls.Button ButtonCloseContactInterest;
		protected System.Web.UI.WebControls.TextBox TextBoxOperatorComment;
		protected System.Web.UI.WebControls.Label LabelNumberOfCalls;
		protected System.Web.UI.WebControls.Label LabelContactState;
		protected System.Web.UI.WebControls.Button ButtonPrevious;
		protected System.Web.UI.WebControls.Button ButtonNext;

		public
		bool CallCentrumAutomaticCall
		{
		    get 
		    {
			// bool.Parse accepts only "True" or "False" (any case), so any other setting text
			// makes this getter throw.
			return bool.Parse(
				    Functions.GetStringFromAppSettings("CallCentrumAutomaticCall"));
		    }
		}

		/// <summary>
		/// Tri-state cache: -1 means not yet checked, 1 admin, 0 not admin, so the two role checks
		/// run at most once per request.
		/// </summary>
		private
		int _IsCallCentrumAdmin = -1;

		private
		bool IsCallCentrumAdmin
		{
		    get
		    { 
			// Either the CallCentrumAdmin role or the portal Admins role counts as admin here.
			if (_IsCallCentrumAdmin == -1)
			    _IsCallCentrumAdmin =
				    ((PortalSecurity.IsInRole(PortalSecurity.EnumRoles.CallCentrumAdmin)) ||
				    (PortalSecurity.IsInRole(PortalSecurity.EnumRoles.Admins)))
				    ? 1 : 0;
			return _IsCallCentrumAdmin == 1;
		    }
		}

		public
		bool OnlyBackCall
		{
		    // true.ToString() is "True", so the comparison is case-sensitive: "true" in the
		    // request does not switch on back-call mode.
		    get { return (Request["ShowBackCall"] == true.ToString()); }
		}

		public
		string UrlToPhoneList
		{
		    get
		    {
			// With no current contact the URL falls back to a blank page.
			string url = "about:blank";
			// The format string takes five placeholders, filled in order with last name, first
			// name, street, number description and city of the current contact.
			if ((ContactInCampaign != null))
			    url = string.Format(
				    global::CallCentrum.Services.CommonServices.UrlToPhoneList,
				    ContactInCampaign.Contact.LastName,
				    ContactInCampaign.Contact.FirstName,
				    ContactInCampaign.Contact.Street,
				    ContactInCampaign.Contact.NumberDesc,
				    ContactInCampaign.Contact.City);
			return url;
		    }
		}

		/// <summary>
		/// Same exact "True" comparison as OnlyBackCall; this flag turns the control into the
		/// number-validation view in OnInit.
		/// </summary>
		private
		bool Validation
		{
		    get { return (Request["Validation"] == true.ToString()); }
		}

		/// <summary>
		/// When "True", the list holds every contact of the campaign instead of only open ones,
		/// unless Validation or back-call mode takes precedence.
		/// </summary>
		private
		bool AllContact
		{
		    get { return (Request["AllContact"] == true.ToString()); }
		}

		/// <summary>
		/// Per-request copy of the contact list; OnInit stores it in Session on the first request
		/// and reloads it from there on each postback, so one list is kept across postbacks until a
		/// redirect rebuilds it.
		/// </summary>
		public ContactInCampaign[] _ContactsInCampaign = null;
		/// <summary>
		/// Zero-based position in the contact list; equal to or past the array length means there
		/// is no current contact.
		/// </summary>
		private int _ContactIndex = 0;

		private
		CallHistory _LastCall = null;

		private
		CallHistory LastCall
		{
		    get
		    {
			// Looks up the current contact's unfinished call. A non-null result means a call is in
			// progress, which switches OnPreRender from dial buttons to outcome buttons. ResetForm
			// clears the cache so the next read sees calls started or ended in this request.
			if (_LastCall == null && ContactInCampaign != null)
			    _LastCall = CallHistoryServices.GetLastUnFinishedCall(ContactInCampaign.Id);
			return _LastCall;
		    }
		}

		/// <summary>
		/// -1 marks the count as not yet loaded; the service is asked only on first use.
		/// </summary>
		private
		int _NumberOfContactsInCampaign = -1;

		private
		int NumberOfContactsInCampaign
		{
		    get
		    {
			// Counts depend on the selected campaign and operator, so they must not be read before
			// OnInit has set both lists.
			if (_NumberOfContactsInCampaign == -1)
			    _NumberOfContactsInCampaign = ContactInCampaignServices.GetNumberOfContactsInCampaign(this.IdCampaign, this.IdOperator);
			return _NumberOfContactsInCampaign;
		    }
		}

		private
		int _NumberOfOpenContactsInCampaign = -1;

		private
		int NumberOfOpenContactsInCampaign
		{
		    get
		    {
			if (_NumberOfOpenContactsInCampaign == -1)
			    _NumberOfOpenContactsInCampaign = ContactInCampaignServices.GetNumberOfOpenContactsInCampaign(this.IdCampaign, this.IdOperator);
			return _NumberOfOpenContactsInCampaign;
		    }
		}

		/// <summary>
		/// Lazily loads the list for the selected campaign and operator. The first access fixes
		/// which list is used, so IdCampaign and IdOperator must already be set.
		/// </summary>
		public
		ContactInCampaign[] ContactsInCampaign
		{
		    get
		    {
			// Precedence: validation list first, then back-call list, then open contacts, and the
			// full list only when AllContact is set.
			if (_ContactsInCampaign == null)
			    if (Validation)
				_ContactsInCampaign = ContactInCampaignServices.GetContactInCampaignForValidation(
					this.IdCampaign, this.IdOperator);
			    else if (OnlyBackCall)
				_ContactsInCampaign = ContactInCampaignServices.GetBackCallContactInCampaign(
					this.IdCampaign, this.IdOperator);
			    else if (!AllContact)
				_ContactsInCampaign = ContactInCampaignServices.GetOpenContactInCampaign(
					this.IdCampaign, this.IdOperator);
			    else
				_ContactsInCampaign = ContactInCampaignServices.GetAllContactInCampaign(
					this.IdCampaign, this.IdOperator);
			return _ContactsInCampaign;
		    }
		}

		/// <summary>
		/// The setter writes Session as well, so a move made in a handler survives to the next
		/// postback; OnInit writes the backing field directly while restoring.
		/// </summary>
		public
		int ContactIndex
		{
		    get { return _ContactIndex; }
		    set
		    {
			Session["ContactIndex"] = value;
			_ContactIndex = value;
		    }
		}

		public
		ContactInCampaign ContactInCampaign
		{
		    get
		    {
			// Past the end gives null, which OnPreRender shows as the empty panel. A negative
			// index is not caught here and would throw from the array access.
			if (ContactIndex >= ContactsInCampaign.Length)
			    return null;
			else
			    return ContactsInCampaign[this.ContactIndex];
		    }
		}

		private
		int IdContactInCampaign
		{
		    get
		    {
			int id = -1;
			// An absent or empty IdContactInCampaign request value gives -1; a non-numeric one
			// makes int.Parse throw.
			if ((Request["IdContactInCampaign"] != null) && (Request["IdContactInCampaign"].Length > 0))
			    id = int.Parse(Request["IdContactInCampaign"]);
			return id;
		    }
		}

		private
		int IdCampaign
		{
		    get
		    {
			int id = -1;
			// A missing or non-numeric selection, as with an empty list, is swallowed and yields
			// -1.
			try
			{
			    id = int.Parse(this.DropDownListCampaign.SelectedValue);
			}
			catch 
			{
			}
			return id;
		    }
		    set
		    {
			// The old item is deselected first because a DropDownList with two selected items
			// throws when rendered.
			if (this.DropDownListCampaign.SelectedItem != null)
			    this.DropDownListCampaign.SelectedItem.Selected = false;
			// If the value is not among the bound items nothing is selected, so BindDropDownLists
			// must run before this setter.
			ListItem li = this.DropDownListCampaign.Items.FindByValue(value.ToString());
			if (li != null)
			    li.Selected = true;
		    }
		}

		/// <summary>
		/// Same parse-or--1 getter and deselect-then-select setter as IdCampaign, against the
		/// operator list.
		/// </summary>
		private
		int IdOperator
		{
		    get
		    {
			int id = -1;
			try
			{
			    id = int.Parse(this.DropDownListOperator.SelectedValue);
			}
			catch 
			{
			}
			return id;
		    }
		    set
		    {
			if (this.DropDownListOperator.SelectedItem != null)
			    this.DropDownListOperator.SelectedItem.Selected = false;
			ListItem li = this.DropDownListOperator.Items.FindByValue(value.ToString());
			if (li != null)
			    li.Selected = true;
		    }
		}

		/// <summary>
		/// Loaded once per request from the selected campaign id; a later change of IdCampaign in
		/// the same request is not seen.
		/// </summary>
		private Campaign _Campaign = null;

		public
		Campaign Campaign
		{
		    get 
		    {
			if (_Campaign == null)
			    _Campaign = CampaignServices.GetCampaignById(this.IdCampaign);
			return _Campaign;
		    }
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
		    // Runs after OnInit has restored the index and list, so the question control gets the
		    // contact that was on screen when the postback was sent.
		    this.Questions.ContactInCampaign = ContactInCampaign;

		    // On every postback, including navigation and call buttons, the edited fields are
		    // stored before the click handler changes the current contact.
		    if (Page.IsPostBack)
		        if (ContactInCampaign != null)
			SaveContactInfo();
		}

		protected override void OnPreRender(EventArgs e)
		{
		    // Shows open over total contacts, e.g. 12 open of 40 gives "12/40".
		    LabelSummary.Text = NumberOfOpenContactsInCampaign.ToString() + "/" + NumberOfContactsInCampaign.ToString();

		    if ((ContactInCampaign != null))
		    {
			this.ButtonValidNumberSearch.Enabled = true;
			PanelNoContactInCampaign.Visible = false;
			PanelContactInCampaign.Visible = true;
			FillContactInfo();
			FillHistory();

			// With no call in progress a dial button is enabled only when its number is non-empty;
			// during a call all dial buttons are off so a second call cannot start.
			if (LastCall == null)
			{
			    ImageButtonPhoneNumber.Enabled = (ContactInCampaign.Contact.PhoneNumber.Length > 0);
			    ImageButtonPhoneNumber2.Enabled = (ContactInCampaign.Contact.PhoneNumber2.Length > 0);
			    ImageButtonPhoneNumber3.Enabled = (ContactInCampaign.Contact.PhoneNumber3.Length > 0);
			    ImageButtonMobile.Enabled = (ContactInCampaign.Contact.Mobile.Length > 0);
			    ImageButtonValidNumber.Enabled = (ContactInCampaign.Contact.ValidNumber.Length > 0);
			}
			else
			{
			    ImageButtonPhoneNumber.Enabled = false;
			    ImageButtonPhoneNumber2.Enabled = false;
			    ImageButtonPhoneNumber3.Enabled = false;
			    ImageButtonMobile.Enabled = false;
			    ImageButtonValidNumber.Enabled = false;
			}
			// Outcome buttons 1 to 7 and the close and back-call buttons work only while a call is
			// in progress; button 8 is enabled whenever a contact is shown.
			ImageButtonExtendedCallState1.Enabled = !(LastCall == null);
			ImageButtonExtendedCallState2.Enabled = !(LastCall == null);
			ImageButtonExtendedCallState3.Enabled = !(LastCall == null);
			ImageButtonExtendedCallState4.Enabled = !(LastCall == null);
			ImageButtonExtendedCallState5.Enabled = !(LastCall == null);
			ImageButtonExtendedCallState6.Enabled = !(LastCall == null);
			ImageButtonExtendedCallState7.Enabled = !(LastCall == null);
			ImageButtonExtendedCallState8.Enabled = true;
			this.ButtonCloseContact.Enabled = !(LastCall == null);
			this.ButtonCloseContactInterest.Enabled = !(LastCall == null);
			this.ButtonBackCall.Enabled = !(LastCall == null);
			this.TextBoxBackCallDateTime.Enabled = !(LastCall == null);
		    }
		    else
		    {
			this.ButtonValidNumberSearch.Enabled = false;
			this.ButtonBackToProcess.Enabled = false;
			PanelNoContactInCampaign.Visible = true;
			PanelContactInCampaign.Visible = false;
			// The empty-panel text depends on the mode, checking back-call mode before validation
			// mode.
			if (OnlyBackCall)
			    LabelNoContactInCampaign.Text = this._["CALLCENTRUM_ProcessCampaignControl_LabelNoContactInCampaign_Text1"];
			else if (Validation)
			    LabelNoContactInCampaign.Text = this._["CALLCENTRUM_ProcessCampaignControl_LabelNoContactInCampaign_Text2"];
			else
			    LabelNoContactInCampaign.Text = this._["CALLCENTRUM_ProcessCampaignControl_LabelNoContactInCampaign_Text3"];
		    }

		    // Validation search is offered only for campaigns whose LookFor is set, overriding the
		    // enabling above.
		    if (Campaign == null || !Campaign.LookFor)
			this.ButtonValidNumberSearch.Enabled = false;

		    // Moving between contacts is blocked while a call is open so that a call cannot be
		    // left without an outcome.
		    if (LastCall == null)
		    {
			ButtonPrevious.Enabled = (ContactIndex > 0);
			// Next needs a following item: with 3 contacts and index 2, 2 + 1 < 3 is false, so
			// Next is disabled.
			ButtonNext.Enabled = ((ContactIndex != -1) && (ContactIndex + 1 < ContactsInCampaign.Length));
		    }
		    else
		    {
			ButtonPrevious.Enabled = false;
			ButtonNext.Enabled = false;
		    }

		    // The back-call date box is emptied on every render so a previous entry is not reused.
		    TextBoxBackCallDateTime.Text = string.Empty;

		    // Only the client-side disabled attribute is set for non-admins; the server control
		    // itself stays enabled.
		    if (!IsCallCentrumAdmin)
			DropDownListOperator.Attributes["disabled"] = "true";

		    // Texts are set after the state logic above, right before the base render step.
		    Languages();
		    base.OnPreRender (e);
		}

		/// <summary>
		/// Assigns every caption, tooltip and alternate text from entries of _ looked up by fixed
		/// keys; the three phone buttons share one key.
		/// </summary>
		private
		void Languages()
		{
		    LabelShowBackCall.Text = _["CALLCENTRUM_ProcessCampaignControl_LabelShowBackCall_Text"];
		    ButtonValidNumberSearch.Text = _["CALLCENTRUM_ProcessCampaignControl_ButtonValidNumberSearch"];
		    ButtonBackToProcess.Text = _["CALLCENTRUM_ProcessCampaignControl_ButtonBackToProcess"];
		    ImageButtonPhoneNumber.AlternateText = _["CALLCENTRUM_ProcessCampaignControl_ImageButtonPhoneNumber_AlternateText"];
		    ImageButtonPhoneNumber2.AlternateText = _["CALLCENTRUM_ProcessCampaignControl_ImageButtonPhoneNumber_AlternateText"];
		    ImageButtonPhoneNumber3.AlternateText = _["CALLCENTRUM_ProcessCampaignControl_ImageButtonPhoneNumber_AlternateText"];
		    ImageButtonMobile.AlternateText = _["CALLCENTRUM_ProcessCampaignControl_ImageButtonMobile_AlternateText"];
		    ImageButtonValidNumber.AlternateText = _["CALLCENTRUM_ProcessCampaignControl_ImageButtonValidNumber_AlternateText"];
		    LabelCallStatus.Text = _["CALLCENTRUM_ProcessCampaignControl_LabelCallStatus_Text"];
		    ImageButtonExtendedCallState1.Text = _["CALLCENTRUM_ProcessCampaignControl_ImageButtonExtendedCallState1_Text"];
		    ImageButtonExtendedCallState1.ToolTip = _["CALLCENTRUM_ProcessCampaignControl_ImageButtonExtendedCallState1_Title"];
		    ImageButtonExtendedCallState2.Text = _["CALLCENTRUM_ProcessCampaignControl_ImageButtonExtendedCallState2_Text"];
		    ImageButtonExtendedCallState2.ToolTip = _["CALLCENTRUM_ProcessCampaignControl_ImageButtonExtendedCallState2_Title"];
		    ImageButtonExtendedCallState3.Text = _["CALLCENTRUM_ProcessCampaignControl_ImageButtonExtendedCallState3_Text"];
		    ImageButtonExtendedCallState3.ToolTip = _["CALLCENTRUM_ProcessCampaignControl_ImageButtonExtendedCallState3_Title"];
		    ImageButtonExtendedCallState4.Text = _["CALLCENTRUM_ProcessCampaignControl_ImageButtonExtendedCallState4_Text"];
		    ImageButtonExtendedCallState4.ToolTip = _["CALLCENTRUM_ProcessCampaignControl_ImageButtonExtendedCallState4_Title"];
		    ImageButtonExtendedCallState5.Text = _["CALLCENTRUM_ProcessCampaignControl_ImageButtonExtendedCallState5_Text"];
		    ImageButtonExtendedCallState5.ToolTip = _["CALLCENTRUM_ProcessCampaignControl_ImageButtonExtendedCallState5_Title"];
		    ImageButtonExtendedCallState6.Text = _["CALLCENTRUM_ProcessCampaignControl_ImageButtonExtendedCallState6_Text"];
		    ImageButtonExtendedCallState6.ToolTip = _["CALLCENTRUM_ProcessCampaignControl_ImageButtonExtendedCallState6_Title"];
		    ImageButtonExtendedCallState7.Text = _["CALLCENTRUM_ProcessCampaignControl_ImageButtonExtendedCallState7_Text"];
		    ImageButtonExtendedCallState7.ToolTip = _["CALLCENTRUM_ProcessCampaignControl_ImageButtonExtendedCallState7_Title"];
		    ImageButtonExtendedCallState8.Text = _["CALLCENTRUM_ProcessCampaignControl_ImageButtonExtendedCallState8_Text"];
		    ImageButtonExtendedCallState8.ToolTip = _["CALLCENTRUM_ProcessCampaignControl_ImageButtonExtendedCallState8_Title"];
		    ButtonValidNumberSave.Text = _["CALLCENTRUM_ProcessCampaignControl_ButtonValidNumberSave_Text"];
		    ButtonValidNumberNotFound.Text = _["CALLCENTRUM_ProcessCampaignControl_ButtonValidNumberNotFound"];
		    ButtonPrevious.Text = _["CALLCENTRUM_ProcessCampaignControl_ButtonPrevious_Text"];
		    ButtonCloseContact.Text = _["CALLCENTRUM_ProcessCampaignControl_ButtonCloseContact_Text"];
		    ButtonCloseContactInterest.Text = _["CALLCENTRUM_ProcessCampaignControl_ButtonCloseContactInterest_Text"];
		    ButtonNext.Text = _["CALLCENTRUM_ProcessCampaignControl_ButtonNext_Text"];
		    ButtonSearch.Text = _["CALLCENTRUM_ProcessCampaignControl_ButtonSearch"];
		    LabelValidNumberSearch.Text = _["CALLCENTRUM_ProcessCampaignControl_LabelValidNumberSearch"];
		    ButtonBackCall.Text = _["CALLCENTRUM_ProcessCampaignControl_ButtonBackCall"];
		}

		/// <summary>
		/// Copies all edit boxes into the current contact and stores both the contact and its
		/// campaign link.
		/// </summary>
		private
		void SaveContactInfo()
		{
		    if (ContactInCampaign != null)
		    {
			ContactInCampaign.Contact.DegreeBefore = this.TextBoxDegreeBefore.Text;
			ContactInCampaign.Contact.FirstName = this.TextBoxFirstName.Text;
			ContactInCampaign.Contact.LastName = this.TextBoxLastName.Text;
			ContactInCampaign.Contact.DegreeAfter = this.TextBoxDegreeAfter.Text;
			ContactInCampaign.Contact.Job = this.TextBoxJob.Text;
			ContactInCampaign.Contact.Email = this.TextBoxEmail.Text;
			ContactInCampaign.Contact.FaxNumber = this.TextBoxFaxNumber.Text;
			ContactInCampaign.Contact.Company = this.TextBoxCompany.Text;
			ContactInCampaign.Contact.LegalForm = this.TextBoxLegalForm.Text;
			ContactInCampaign.Contact.Street = this.TextBoxStreet.Text;
			ContactInCampaign.Contact.NumberDesc = this.TextBoxNumberDesc.Text;
			ContactInCampaign.Contact.ZIP = this.TextBoxZIP.Text;
			ContactInCampaign.Contact.City = this.TextBoxCity.Text;
			ContactInCampaign.Contact.Territory = this.TextBoxTerritory.Text;
			ContactInCampaign.Contact.ICO = this.TextBoxICO.Text;
			ContactInCampaign.Contact.DIC = this.TextBoxDIC.Text;
			ContactInCampaign.Contact.OKEC = this.TextBoxOKEC.Text;
			// Employees and revenue start as null, so a value the NullableInt constructor rejects
			// is saved as null rather than stopping the save.
			NullableInt empl = NullableInt.Null;
			NullableInt rev = NullableInt.Null;
			try
			{
			    empl = new NullableInt(this.TextBoxEmployees.Text);
			}
			catch
			{
			}
			try
			{
			    rev = new NullableInt(this.TextBoxRevenue.Text);
			}
			catch
			{
			}
			ContactInCampaign.Contact.Employees = empl;
			ContactInCampaign.Contact.Revenue = rev;
			// The contact record is updated first and ClearCache is called before the
			// campaign-specific fields are written and the link is saved.
			ContactServices.UpdateContact(ContactInCampaign.Contact);
			ContactInCampaign.ClearCache();
			ContactInCampaign.Changed = CheckBoxContactChanged.Checked;
			ContactInCampaign.OperatorComment = this.TextBoxOperatorComment.Text;
			ContactInCampaignServices.SaveContactInCampaign(ContactInCampaign);
		    }
		}

		/// <summary>
		/// Requires a current contact; OnPreRender calls it only after checking ContactInCampaign
		/// for null.
		/// </summary>
		private
		void FillContactInfo()
		{
		    LabelNumberOfCalls.Text = ContactInCampaign.NumberOfCalls.ToString();
		    // Date and time of the back call are appended only when a back-call time exists and
		    // the contact's status is BackCall; otherwise just the status name is shown.
		    LabelContactState.Text = ContactInCampaign.ContactStatus.StatusName +
					     ((!ContactInCampaign.BackCall.IsNull && ContactInCampaign.IdContactStatus == (int)EContactStatus.BackCall)
						    ? ", " + ContactInCampaign.BackCall.GetDateTime.ToShortDateString() + " " + ContactInCampaign.BackCall.GetDateTime.ToShortTimeString()
						    : string.Empty);
		    LabelPhoneNumber.Text = ContactInCampaign.Contact.PhoneNumber;
		    LabelPhoneNumber2.Text = ContactInCampaign.Contact.PhoneNumber2;
		    LabelPhoneNumber3.Text = ContactInCampaign.Contact.PhoneNumber3;
		    LabelMobile.Text = ContactInCampaign.Contact.Mobile;
		    LabelValidNumber.Text = ContactInCampaign.Contact.ValidNumber;

		    this.TextBoxDegreeBefore.Text = ContactInCampaign.Contact.DegreeBefore;
		    this.TextBoxFirstName.Text = ContactInCampaign.Contact.FirstName;
		    this.TextBoxLastName.Text = ContactInCampaign.Contact.LastName;
		    this.TextBoxDegreeAfter.Text = ContactInCampaign.Contact.DegreeAfter;
		    this.TextBoxJob.Text = ContactInCampaign.Contact.Job;
		    this.TextBoxEmail.Text = ContactInCampaign.Contact.Email;
		    this.TextBoxFaxNumber.Text = ContactInCampaign.Contact.FaxNumber;
		    this.TextBoxCompany.Text = ContactInCampaign.Contact.Company;
		    this.TextBoxLegalForm.Text = ContactInCampaign.Contact.LegalForm;
		    this.TextBoxStreet.Text = ContactInCampaign.Contact.Street;
		    this.TextBoxNumberDesc.Text = ContactInCampaign.Contact.NumberDesc;
		    this.TextBoxZIP.Text = ContactInCampaign.Contact.ZIP;
		    this.TextBoxCity.Text = ContactInCampaign.Contact.City;
		    this.TextBoxTerritory.Text = ContactInCampaign.Contact.Territory;
		    this.TextBoxICO.Text = ContactInCampaign.Contact.ICO;
		    this.TextBoxDIC.Text = ContactInCampaign.Contact.DIC;
		    // Null employees or revenue is shown as an empty box, which SaveContactInfo turns back
		    // into null on the next postback.
		    if (!ContactInCampaign.Contact.Employees.IsNull)
			this.TextBoxEmployees.Text = ContactInCampaign.Contact.Employees.ToInt().ToString();
		    else
			this.TextBoxEmployees.Text = string.Empty;
		    this.TextBoxOKEC.Text = ContactInCampaign.Contact.OKEC;
		    if (!ContactInCampaign.Contact.Revenue.IsNull)
			this.TextBoxRevenue.Text = ContactInCampaign.Contact.Revenue.ToInt().ToString();
		    else
			this.TextBoxRevenue.Text = string.Empty;
		    CheckBoxContactChanged.Checked = ContactInCampaign.Changed;
		    this.TextBoxOperatorComment.Text = ContactInCampaign.OperatorComment;
		}

		/// <summary>
		/// For each of the five numbers, shows the start of its recorded call and that call's
		/// status name, or clears both labels when there is none.
		/// </summary>
		private
		void FillHistory()
		{
		    if (ContactInCampaign.CallHistoryPhoneNumber != null)
		    {
			this.LabelPhoneNumberLastCall.Text = ContactInCampaign.CallHistoryPhoneNumber.CallDtStart.ToShortDateString() + ", " +
							ContactInCampaign.CallHistoryPhoneNumber.CallDtStart.ToShortTimeString();
			// The state label is set only when the call history entry has a status.
			if (ContactInCampaign.CallHistoryPhoneNumber.Status != null)
			    this.LabelPhoneNumberState.Text = ContactInCampaign.CallHistoryPhoneNumber.Status.StatusName;
		    }
		    else
		    {
			this.LabelPhoneNumberLastCall.Text = string.Empty;
			this.LabelPhoneNumberState.Text = string.Empty;
		    }
		    if (ContactInCampaign.CallHistoryPhoneNumber2 != null)
		    {
			this.LabelPhoneNumber2LastCall.Text = ContactInCampaign.CallHistoryPhoneNumber2.CallDtStart.ToShortDateString() + ", " +
							ContactInCampaign.CallHistoryPhoneNumber2.CallDtStart.ToShortTimeString();
			if (ContactInCampaign.CallHistoryPhoneNumber2.Status != null)
			    this.LabelPhoneNumber2State.Text = ContactInCampaign.CallHistoryPhoneNumber2.Status.StatusName;
		    }
		    else
		    {
			this.LabelPhoneNumber2LastCall.Text = string.Empty;
			this.LabelPhoneNumber2State.Text = string.Empty;
		    }
		    if (ContactInCampaign.CallHistoryPhoneNumber3 != null)
		    {
			this.LabelPhoneNumber3LastCall.Text = ContactInCampaign.CallHistoryPhoneNumber3.CallDtStart.ToShortDateString() + ", " +
							ContactInCampaign.CallHistoryPhoneNumber3.CallDtStart.ToShortTimeString();
			if (ContactInCampaign.CallHistoryPhoneNumber3.Status != null)
			    this.LabelPhoneNumber3State.Text = ContactInCampaign.CallHistoryPhoneNumber3.Status.StatusName;
		    }
		    else
		    {
			this.LabelPhoneNumber3LastCall.Text = string.Empty;
			this.LabelPhoneNumber3State.Text = string.Empty;
		    }
		    if (ContactInCampaign.CallHistoryMobile != null)
		    {
			this.LabelMobileLastCall.Text = ContactInCampaign.CallHistoryMobile.CallDtStart.ToShortDateString() + ", " +
						ContactInCampaign.CallHistoryMobile.CallDtStart.ToShortTimeString();
			if (ContactInCampaign.CallHistoryMobile.Status != null)
			    this.LabelMobileState.Text = ContactInCampaign.CallHistoryMobile.Status.StatusName;
		    }
		    else
		    {
			this.LabelMobileLastCall.Text = string.Empty;
			this.LabelMobileState.Text = string.Empty;
		    }
		    if (ContactInCampaign.CallHistoryValidNumber != null)
		    {
			this.LabelValidNumberLastCall.Text = ContactInCampaign.CallHistoryValidNumber.CallDtStart.ToShortDateString() + ", " +
						ContactInCampaign.CallHistoryValidNumber.CallDtStart.ToShortTimeString();
			if (ContactInCampaign.CallHistoryValidNumber.Status != null)
			    this.LabelValidNumberState.Text = ContactInCampaign.CallHistoryValidNumber.Status.StatusName;
		    }
		    else
		    {
			this.LabelValidNumberLastCall.Text = string.Empty;
			this.LabelValidNumberState.Text = string.Empty;
		    }
		}

		/// <summary>
		/// Every operator is listed; campaigns are all campaigns for admins or only those assigned
		/// to the current user.
		/// </summary>
		private void BindDropDownLists()
		{
		    DropDownListOperator.DataSource = OperatorsServices.GetOperators();
		    DropDownListOperator.DataTextField = "Name";
		    DropDownListOperator.DataValueField = "UserId";
		    DropDownListOperator.DataBind();
		    // The false argument is passed to both campaign queries alike.
		    if (IsCallCentrumAdmin)
			DropDownListCampaign.DataSource = CampaignServices.GetAllCampaigns(false);
		    else
			DropDownListCampaign.DataSource = CampaignServices.GetCampaignsForUser(PortalSecurity.UserId, false);
		    DropDownListCampaign.DataTextField = "Name";
		    DropDownListCampaign.DataValueField = "Id";
		    DropDownListCampaign.DataBind();
		}

		protected 
		override void OnInit(EventArgs e)
		{
		    //
		    // CODEGEN: This call is required by the ASP.NET Web Form Designer.
		    //
		    InitializeComponent();
		    base.OnInit(e);

		    // The list and index are computed only on the first request and then kept in Session;
		    // postbacks reuse that list.
		    if (!Page.IsPostBack)
		    {
			this.CheckBoxShowBackCall.Checked = OnlyBackCall;
			BindDropDownLists();
			// Opening a given contact selects its campaign and processing operator first, so the
			// list loaded next is the one that contains it.
			if (IdContactInCampaign != -1)
			{
			    ContactInCampaign contactInCampaign = ContactInCampaignServices.GetContactInCampaignById(IdContactInCampaign);
			    IdCampaign = contactInCampaign.IdCampaign;
			    IdOperator = contactInCampaign.IdProcessedBy.ToInt();
			    // This loop is the first access to ContactsInCampaign, so the list is built with
			    // the selections just made. If the id is not in the list, the index stays 0.
			    for(int i = 0; i < ContactsInCampaign.Length; i++)
				if (ContactsInCampaign[i].Id == IdContactInCampaign)
				{
				    _ContactIndex = i;
				    break;
				}
			}
			else
			{
			    // Defaults to the current user as operator; an operator from the query string is
			    // honoured only for admins, while a campaign from it is honoured for anyone.
			    IdOperator = PortalSecurity.UserId;
			    if (Request["IdCampaign"] != null)
				IdCampaign = int.Parse(Request["IdCampaign"]);
			    if (Request["IdOperator"] != null && IsCallCentrumAdmin)
				IdOperator = int.Parse(Request["IdOperator"]);
			}
			// Writes the index and the list into Session so the postback branch below can restore
			// them.
			Session["ContactIndex"] = ContactIndex;
			Session["ContactsInCampaign"] = ContactsInCampaign;
		    }
		    else
		    {
			// A missing index falls back to 0; a missing list stays null and the
			// ContactsInCampaign getter reloads it on first use.
			_ContactIndex = (Session["ContactIndex"] != null) ? (int)Session["ContactIndex"] : 0;
			_ContactsInCampaign = (ContactInCampaign[])Session["ContactsInCampaign"];
		    }

		    // Validation mode hides every call control and shows only the validation tools; normal
		    // mode hides the validation tools.
		    if (Validation)
		    {
			this.ButtonBackToProcess.Visible = true;
			this.LabelShowBackCall.Visible = false;
			this.CheckBoxShowBackCall.Visible = false;
			this.ButtonValidNumberSearch.Visible = false;
			this.ButtonBackCall.Enabled = false;
			ImageButtonPhoneNumber.Visible = false;
			ImageButtonPhoneNumber2.Visible = false;
			ImageButtonPhoneNumber3.Visible = false;
			ImageButtonMobile.Visible = false;
			ImageButtonValidNumber.Visible = false;
			ImageButtonExtendedCallState1.Visible = false;
			ImageButtonExtendedCallState2.Visible = false;
			ImageButtonExtendedCallState3.Visible = false;
			ImageButtonExtendedCallState4.Visible = false;
			ImageButtonExtendedCallState5.Visible = false;
			ImageButtonExtendedCallState6.Visible = false;
			ImageButtonExtendedCallState7.Visible = false;
			ImageButtonExtendedCallState8.Visible = false;
			DivQuestions.Visible = false;
			Questions.Visible = false;
			ButtonBackCall.Visible = false;
			ButtonCloseContact.Visible = false;
			ButtonCloseContactInterest.Visible = false;
			TextBoxOperatorComment.Visible = false;
			LabelCallStatus.Visible = false;
			DivCallFunctions.Visible = false;
			DivCallFunctionsOther.Visible = false;
		    }
		    else
		    {
			this.ButtonBackToProcess.Visible = false;
			DivValidationFunctions.Visible = false;
			this.LabelValidNumberSearch.Visible = false;
			this.TextBoxValidNumber.Visible = false;
			this.ButtonValidNumberSave.Visible = false;
			this.ButtonValidNumberNotFound.Visible = false;
		    }
		}
		
		#region Web Form Designer generated code
		/// <summary>
		/// Wires Page_Load and every handler; the shared handlers tell their senders apart by
		/// control ID.
		/// </summary>
		private void InitializeComponent()
		{    
		    this.Load += new System.EventHandler(this.Page_Load);

		    this.ButtonValidNumberSearch.Click += new System.EventHandler(this.ButtonValidNumberSearch_Click);
		    this.ButtonBackToProcess.Click += new System.EventHandler(this.ButtonBackToProcess_Click);
		    this.ButtonSearch.Click += new System.EventHandler(this.ButtonSearch_Click);
		    ImageButtonPhoneNumber.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButtonCall_Click);
		    ImageButtonPhoneNumber2.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButtonCall_Click);
		    ImageButtonPhoneNumber3.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButtonCall_Click);
		    ImageButtonMobile.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButtonCall_Click);
		    ImageButtonValidNumber.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButtonCall_Click);
		    this.ImageButtonExtendedCallState1.Click += new System.EventHandler(this.ImageButtonEndCall_Click);
		    this.ImageButtonExtendedCallState2.Click += new System.EventHandler(this.ImageButtonEndCall_Click);
		    this.ImageButtonExtendedCallState3.Click += new System.EventHandler(this.ImageButtonEndCall_Click);
		    this.ImageButtonExtendedCallState4.Click += new System.EventHandler(this.ImageButtonEndCall_Click);
		    this.ImageButtonExtendedCallState5.Click += new System.EventHandler(this.ImageButtonEndCall_Click);
		    this.ImageButtonExtendedCallState6.Click += new System.EventHandler(this.ImageButtonEndCall_Click);
		    this.ImageButtonExtendedCallState7.Click += new System.EventHandler(this.ImageButtonEndCall_Click);
		    this.ImageButtonExtendedCallState8.Click += new System.EventHandler(this.ImageButtonEndCall_Click);
		    this.ButtonBackCall.Click += new System.EventHandler(this.ButtonBackCall_Click);
		    this.ButtonCloseContact.Click += new System.EventHandler(this.ButtonCloseContact_Click);
		    this.ButtonCloseContactInterest.Click += new System.EventHandler(this.ButtonCloseContactInterest_Click);
		    this.ButtonPrevious.Click += new System.EventHandler(this.ButtonPrevious_Click);
		    this.ButtonNext.Click += new System.EventHandler(this.ButtonNext_Click);
		    ButtonValidNumberSave.Click += new System.EventHandler(this.ButtonValidNumberSave_Click);
		    ButtonValidNumberNotFound.Click += new System.EventHandler(this.ButtonValidNumberNotFound_Click);
		    this.CheckBoxShowBackCall.CheckedChanged += new System.EventHandler(this.CheckBoxShowBackCall_CheckedChanged);
		    this.DropDownListOperator.SelectedIndexChanged += new System.EventHandler(this.DropDownList_SelectedIndexChanged);
		    this.DropDownListCampaign.SelectedIndexChanged += new System.EventHandler(this.DropDownList_SelectedIndexChanged);
		}
		#endregion

		/// <summary>
		/// A list change redirects rather than re-binding in place, so the next request is a first
		/// load that rebuilds the contact list and its Session copy. Response.Redirect ends the
		/// request, so OnPreRender does not run.
		/// </summary>
		private
		void DropDownList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		    string url = ProcessCampaign.GetRedirectURL(Validation, AllContact, CheckBoxShowBackCall.Checked, IdCampaign, IdOperator);
		    Response.Redirect(url);
		}

		/// <summary>
		/// Same redirect as a list change, carrying the new checkbox state as the back-call flag.
		/// </summary>
		private
		void CheckBoxShowBackCall_CheckedChanged(object sender, System.EventArgs e)
		{
		    string url = ProcessCampaign.GetRedirectURL(Validation, AllContact, CheckBoxShowBackCall.Checked, IdCampaign, IdOperator);
		    Response.Redirect(url);
		}

		/// <summary>
		/// Marks the current contact for validation, saves it, then redirects to a URL built from
		/// its id and three flags.
		/// </summary>
		private
		void ButtonValidNumberSearch_Click(object sender, System.EventArgs e)
		{
		    ContactInCampaign.IdContactStatus = (int)EContactStatus.Validation;
		    ContactInCampaignServices.SaveContactInCampaign(ContactInCampaign);
		    string url = ProcessCampaign.GetRedirectURL(ContactInCampaign.Id, true, false, false);
		    Response.Redirect(url);
		}

		/// <summary>
		/// Redirects to a URL built from the current contact's id and a different set of flags,
		/// passing no status change.
		/// </summary>
		private
		void ButtonBackToProcess_Click(object sender, System.EventArgs e)
		{
		    string url = ProcessCampaign.GetRedirectURL(ContactInCampaign.Id, false, true, false);
		    Response.Redirect(url);
		}

		/// <summary>
		/// Hands the typed search key to the contact search page URL.
		/// </summary>
		private
		void ButtonSearch_Click(object sender, System.EventArgs e)
		{
		    string url = ContactSearch.GetRedirectURL(TextBoxSearchKey.Text);
		    Response.Redirect(url);
		}

		/// <summary>
		/// Starts a call to the number behind the clicked button and asks the browser to dial it.
		/// </summary>
		private
		void ImageButtonCall_Click(object sender, ImageClickEventArgs e)
		{
		    string phoneNumber = string.Empty;
		    ASPNetPortal.Components.WebControls.ImageButtonExtended button =
				    (ASPNetPortal.Components.WebControls.ImageButtonExtended)sender;
		    // An unmatched button ID leaves the number empty.
		    switch (button.ID)
		    {
			case ("ImageButtonPhoneNumber"):
			    phoneNumber = ContactInCampaign.Contact.PhoneNumber;
			    break;
			case ("ImageButtonPhoneNumber2"):
			    phoneNumber = ContactInCampaign.Contact.PhoneNumber2;
			    break;
			case ("ImageButtonPhoneNumber3"):
			    phoneNumber = ContactInCampaign.Contact.PhoneNumber3;
			    break;
			case ("ImageButtonMobile"):
			    phoneNumber = ContactInCampaign.Contact.Mobile;
			    break;
			case ("ImageButtonValidNumber"):
			    phoneNumber = ContactInCampaign.Contact.ValidNumber;
			    break;
		    }

		    // CallStart records an unfinished call, which LastCall will find and which switches
		    // the outcome buttons on.
		    CallHistoryServices.CallStart(ContactInCampaign.Id, phoneNumber);

		    // Clears the cached LastCall so OnPreRender in this request sees the call just
		    // started; the index is not moved.
		    ResetForm(false);

		    // The number is JavaScript-encoded before it is placed in the script; on page load the
		    // script calls a client function named Call, which reads PhoneNumberForCall.
		    string js = string.Format("<script>var PhoneNumberForCall = \"{0}\";window.attachEvent( \"onload\", Call );</script>", HttpUtility.JavaScriptStringEncode(phoneNumber));
		    this.Page.RegisterStartupScript("Call", js);
		}

		/// <summary>
		/// Shared outcome handler for the eight call-state buttons and the back-call and two close
		/// buttons, chosen by sender ID.
		/// </summary>
		private
		void ImageButtonEndCall_Click(object sender, EventArgs e)
		{
		    // A null sender is replaced by a new Control whose ID is null, so no case matches and
		    // the defaults Ignore and None stay.
		    if (sender == null)
			sender = new Control();
		    // With no open call only the form is reset; no status is written.
		    if (LastCall == null)
			ResetForm(false);
		    else
		    {
			bool goToNext = false;
			EContactStatus status = EContactStatus.Ignore;
			EStatusCallHistory history = EStatusCallHistory.None;
			// Each case gives a contact status, a call-history outcome and whether to move to the
			// next contact.
			switch (((Control)sender).ID)
			{
			    case ("ImageButtonExtendedCallState1"):
				status = EContactStatus.NotCalled;
				history = EStatusCallHistory.CallEndUser;
				break;
			    case ("ImageButtonExtendedCallState2"):
				status = EContactStatus.Called;
				history = EStatusCallHistory.CallEndNoAnswer;
				break;
			    case ("ImageButtonExtendedCallState3"):
				status = EContactStatus.Called;
				history = EStatusCallHistory.CallEndInterupted;
				break;
			    case ("ImageButtonExtendedCallState4"):
				status = EContactStatus.Called;
				history = EStatusCallHistory.CallEndInprogress;
				break;
			    case ("ImageButtonExtendedCallState5"):
				status = EContactStatus.Called;
				history = EStatusCallHistory.CallEndBusy;
				break;
			    // Outcomes 6 and 7 advance and set NotCalled only when the campaign's LookFor is
			    // off; with LookFor on the contact becomes Called and stays, unless CheckValid
			    // below advances it.
			    case ("ImageButtonExtendedCallState6"):
				if (!Campaign.LookFor)
				{
				    status = EContactStatus.NotCalled;
				    goToNext = true;
				}
				else
				    status = EContactStatus.Called;
				history = EStatusCallHistory.CallEndInvalidNumber;
				break;
			    case ("ImageButtonExtendedCallState7"):
				if (!Campaign.LookFor)
				{
				    status = EContactStatus.NotCalled;
				    goToNext = true;
				}
				else
				    status = EContactStatus.Called;
				history = EStatusCallHistory.CallEndValidNumber;
				break;
			    // Button 8 always advances and sets NotCalled.
			    case ("ImageButtonExtendedCallState8"):
				goToNext = true;
				status = EContactStatus.NotCalled;
				history = EStatusCallHistory.CallEndNotInterest;
				break;
			    case ("ButtonCloseContact"):
				goToNext = true;
				status = EContactStatus.Archived;
				history = EStatusCallHistory.CallEndValidNumber;
				break;
			    case ("ButtonCloseContactInterest"):
				goToNext = true;
				status = EContactStatus.Prospective;
				history = EStatusCallHistory.CallEndValidNumber;
				break;
			    // A text the NullableDateTime constructor rejects, or a time outside the two
			    // parsed bounds, leaves the back-call time null; the BackCall status is set either
			    // way.
			    case ("ButtonBackCall"):
				NullableDateTime callBack = null;
				try
				{
				    callBack = new NullableDateTime(TextBoxBackCallDateTime.Text);
				    if ((callBack.GetDateTime < DateTime.Parse("1/1/1900")) || (callBack.GetDateTime > DateTime.Parse("1/1/2100")))
					callBack = null;
				}
				catch
				{ }
				ContactInCampaign.BackCall = callBack;
				goToNext = true;
				status = EContactStatus.BackCall;
				history = EStatusCallHistory.CallEndBackCall;
				break;
			}
			// The call is closed with the chosen outcome before the status is written.
			if (LastCall != null)
			    CallHistoryServices.CallEnd(LastCall.Id, history);
			ContactInCampaign.IdContactStatus = (int)status;

			// Call cap: when MaxCalls is set and the contact has reached it, the status is forced
			// to NotCalled and the form advances; e.g. MaxCalls 3 and NumberOfCalls 3 triggers
			// this.
			if (!Campaign.MaxCalls.IsNull)
			    if (ContactInCampaign.NumberOfCalls >= Campaign.MaxCalls.ToInt())
			    {
				ContactInCampaign.IdContactStatus = (int)EContactStatus.NotCalled;
				goToNext = true;
			    }
			ContactInCampaignServices.SaveContactInCampaign(ContactInCampaign);
			// For LookFor campaigns the contact is saved first, then a true CheckValid also
			// advances.
			if (Campaign.LookFor)
			    if (ContactInCampaign.CheckValid())
				goToNext = true;

			// Moves on only if some step above asked for it.
			ResetForm(goToNext);
		    }

		}

		/// <summary>
		/// Shared after-action step used by every handler that changes the current contact or its
		/// call.
		/// </summary>
		private
		void ResetForm(bool goToNext)
		{
		    // Advances only when asked, outside back-call mode, and only when a next contact
		    // exists; at the last contact the index stays.
		    if (goToNext)
			if (!OnlyBackCall)
			    if (ContactIndex + 1 < ContactsInCampaign.Length)
				ContactIndex = ContactIndex + 1;
		    // Drops the cached call so the next LastCall read queries again for the contact now
		    // current.
		    _LastCall = null;
		    // Page_Load gave the question control the old contact, so it is set again after any
		    // move.
		    this.Questions.ContactInCampaign = ContactInCampaign;
		}

		/// <summary>
		/// The three buttons pass their own sender so the ID switch picks their case; the event
		/// argument is not used.
		/// </summary>
		private
		void ButtonBackCall_Click(object sender, EventArgs e) => ImageButtonEndCall_Click(sender, null);

		private
		void ButtonCloseContact_Click(object sender, EventArgs e) => ImageButtonEndCall_Click(sender, null);

		private
		void ButtonCloseContactInterest_Click(object sender, EventArgs e) => ImageButtonEndCall_Click(sender, null);

		/// <summary>
		/// The index is not range-checked here; OnPreRender enables this button only when the index
		/// is above 0 and no call is open.
		/// </summary>
		private
		void ButtonPrevious_Click(object sender, EventArgs e)
		{
		    ContactIndex = ContactIndex - 1;
		    ResetForm(false);
		}

		/// <summary>
		/// Same as Previous; OnPreRender enables Next only when a following contact exists.
		/// </summary>
		private
		void ButtonNext_Click(object sender, EventArgs e)
		{
		    ContactIndex = ContactIndex + 1;
		    ResetForm(false);
		}

		/// <summary>
		/// Records that a valid number was found: the contact becomes Called with validation value
		/// 1, the number is stored on the contact and a ValidNumber record is created.
		/// </summary>
		private
		void ButtonValidNumberSave_Click(object sender, EventArgs e)
		{
		    ContactInCampaign.IdContactStatus = (int)EContactStatus.Called;
		    ContactInCampaign.IdValidation = new NullableInt(1);
		    ContactInCampaignServices.SaveContactInCampaign(ContactInCampaign);
		    // The contact update comes after the link is saved, with the number taken from the
		    // validation text box.
		    ContactInCampaign.Contact.ValidNumber = TextBoxValidNumber.Text;
		    ContactServices.UpdateContact(ContactInCampaign.Contact);
		    ContactInCampaign.ClearCache();

		    // A separate ValidNumber record links the found number to this contact-in-campaign.
		    ValidNumber validNumber = new ValidNumber();
		    validNumber.LookForNumber = TextBoxValidNumber.Text;
		    validNumber.IdContactInCampaign = ContactInCampaign.Id;
		    ValidNumberServices.CreateValidNumber(validNumber);

		    // The view stays on the same contact after saving.
		    ResetForm(false);
		}

		/// <summary>
		/// Records that no number was found: status NotCalled, validation value 2, and the
		/// contact's valid number is emptied.
		/// </summary>
		private
		void ButtonValidNumberNotFound_Click(object sender, EventArgs e)
		{
		    ContactInCampaign.IdContactStatus = (int)EContactStatus.NotCalled;
		    ContactInCampaign.IdValidation = new NullableInt(2);
		    ContactInCampaignServices.SaveContactInCampaign(ContactInCampaign);
		    ContactInCampaign.Contact.ValidNumber = string.Empty;
		    ContactServices.UpdateContact(ContactInCampaign.Contact);
		    ContactInCampaign.ClearCache();

		    ResetForm(false);
		}
	}
}
