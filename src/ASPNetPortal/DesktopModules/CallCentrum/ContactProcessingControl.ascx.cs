/*
 * Processes one call-center campaign contact after a call. It reads the contact's identifiers from
 * the request into ViewState and fills choice lists for subject type, manager, product, owner,
 * account and phase. On save it turns the contact into a firm or a person, optionally adds a
 * linked contact person, a business opportunity named after the campaign answers and a task, and
 * ends by recording an event. Page_Load fills the lists on the first request and, on every
 * request, looks for firms whose name matches the contact's company. OnPreRender wires the client
 * script that shows and hides rows. Both save buttons run SaveDataAlgorithm through Save and then
 * redirect to the saved record or to the next contact.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;
using System.Collections;
using System.Text;
using Talteria.CRM.Core.BusinessLogicLayer;
using Ixleria.Torlafen.Activities.DataLayer;
using Ixleria.Torlafen.Activities.Entities;
using Ixleria.Torlafen.Activities.Exceptions;
using Ixleria.Torlafen.Activities.Services;
using Ixleria.Torlafen.Activities.Shared;
using Ixleria.Torlafen.Contacts.PublicEntities;
using Ixleria.Torlafen.Contacts.Services;
using Shared = Ixleria.Torlafen.Contacts.Shared;
using ASPNetPortal.DesktopModules.Contacts;
using Talteria.CRM.Core.DataLayer;
using ASPNetPortal;
using CallCentrum.Services;
using CallCentrum.Entities;
using System.Resources;

namespace ASPNetPortal.DesktopModules.CallCentrum
{
	/// <summary>
	/// Code-behind for the contact-processing control; the protected control fields are filled by
	/// ASP.NET from server controls with matching IDs.
	/// </summary>
	public abstract class CallCenterContactProcessingControl : CRMWebControl
	{
		protected const int PrivatePerson = 1;
    protected const int UnknownSubjectType = 4;
    /// <summary>
    /// Passed through Functions.ConvertInt32ToGuid to form the fourth NewAddress argument in
    /// CreateContactPersonForSubject.
    /// </summary>
    protected const int CountryCZId = 3;

    /// <summary>
    /// Page_Load shows BORow for an existing person only when it has a primary HQ. The client
    /// script toggles Tr1, Tr3 and Tr4 together from CreateSoldActivity, and Tr2 from
    /// MapToExistingContact.
    /// </summary>
    protected HtmlTableRow BORow;
		protected HtmlTableRow TaskRow;
    protected HtmlTableRow Tr1;
    protected HtmlTableRow Tr2;
    protected HtmlTableRow Tr3;
    protected HtmlTableRow Tr4;

    protected CheckBox MapToExistingContact;
    protected DropDownList SaveAsType;
    protected DropDownList ManagerDropDown;
    protected DropDownList ProductDropDown;
    protected CheckBox CreateTask;
    protected System.Web.UI.HtmlControls.HtmlTableRow TaskActivityRow;
    protected ASPNetPortal.Components.WebControls.TextAreaControl TaskText;      
    protected CheckBox CreateSoldActivity;
    protected CustomValidator PageValidator;
		protected string ErrorMessage;
    protected Button btnSave;
    protected Button btnSaveAndNext;
    protected Button GoBackButton;    
    protected Label lblDeadLine;
    protected System.Web.UI.WebControls.Label lblHead;
    protected Ixleria.Torlafen.Activities.Web.DaySelector dsDeadLine;
    protected System.Web.UI.WebControls.RequiredFieldValidator reqTaskText; 
    protected System.Web.UI.WebControls.RequiredFieldValidator reqTaskTextStar;

    protected ASPNetPortal.DesktopModules.Contacts.Firms DuplFirms;
    /// <summary>
    /// Firms found by LoadDuplicities on every request. The field is not kept in ViewState, so it
    /// is rebuilt each time and stays null when nothing matches, which hides DuplicatesRow in
    /// OnPreRender.
    /// </summary>
    protected Ixleria.Torlafen.Contacts.PublicEntities.IBasicContact[] Duplicates;
    protected System.Web.UI.HtmlControls.HtmlTableRow DuplicatesRow;

    protected DropDownList DropDownOwner;
    protected DropDownList DropDownAccount;
    protected DropDownList DropDownPhaseBO;

    /// <summary>
    /// int.Parse throws when the application setting is missing or not an integer, so every read
    /// needs that setting configured.
    /// </summary>
    protected int BOPhaseId
    {
      get 
      {
        return int.Parse(System.Configuration.ConfigurationSettings.AppSettings["IdBusinessOpportunityPhaseForBusinessOpportunityFromCampaign"]);
      }
    }

    /// <summary>
    /// Convert.ToInt32 turns a missing ViewState entry into 0, so reading this before
    /// ReadFromQueryString yields 0 rather than an error; CampaignID, IsIncludedParam and
    /// OldPosition behave the same way.
    /// </summary>
    protected int CampaignContactID
    {
      get
      {
        return Convert.ToInt32(ViewState["CampaignContactID"]);
      }
      set { ViewState["CampaignContactID"] = value; }
    }

    /// <summary>
    /// UserID of the user picked in ManagerDropDown. Page_Load sets it on every request before any
    /// click handler runs, and CreateEventForSubject uses it as the event owner.
    /// </summary>
    private int _accountManagerId = -1;
    /// <summary>
    /// Loaded on first access from CampaignContactID and then cached for the rest of the request,
    /// so every create method works on one shared object.
    /// </summary>
    private ContactInCampaign _campaignContact = null;
    protected ContactInCampaign campaignContact
    {
      get
      {
        if (_campaignContact == null)
            _campaignContact = ContactInCampaignServices.GetContactInCampaignById(CampaignContactID);
        return _campaignContact;
      }
    }

    protected IBasicContact existingContact
    {
      get
      {        
          return null;
      }
    }

    /// <summary>
    /// btnSaveAndNext_Click passes this, URL-encoded, as the return URL to the next lead's detail.
    /// </summary>
    protected string GoBackURL
    {
      get { return ((string) ViewState["GoBackURL"]); }
      set { ViewState["GoBackURL"] = value; }
    }

    protected int CampaignID
    {
      get { return Convert.ToInt32(ViewState["CampaignID"]); }
      set { ViewState["CampaignID"] = value; }
    }

    /// <summary>
    /// Unlike the Convert.ToInt32 properties, this unboxes directly, so reading it before a value
    /// is stored throws NullReferenceException.
    /// </summary>
    protected int ContactState
    {
      get { return ((int) ViewState["ContactState"]); }
      set { ViewState["ContactState"] = value; }
    }

    protected int IsIncludedParam
    {
      get { return Convert.ToInt32(ViewState["IsIncludedParam"]); }
      set { ViewState["IsIncludedParam"] = value; }
    }

    protected int OldPosition
    {
      get { return Convert.ToInt32(ViewState["OldPosition"]); }
      set { ViewState["OldPosition"] = value; }
    }

    /// <summary>
    /// Back to the lead's detail.
    /// </summary>
    private void this_GoBackButton_Click(object o, System.EventArgs e)
    {
      // Builds the parameters for CallCenterLeadsDetail from the values that ReadFromQueryString
      // stored in ViewState.
      Hashtable nextHash = new Hashtable();
      nextHash.Add("IDCampaignContact", CampaignContactID);
      nextHash.Add("IsIncluded", IsIncludedParam);
      nextHash.Add("Position", OldPosition);
      nextHash.Add("ContactState", ContactState);
      nextHash.Add("CampaignID", CampaignID);
      CallCenterLeadsDetail.Redirect(this, nextHash);
    }




    #region Inicializacia stranky

    private void ReadFromQueryString()
    {
      try
      {
        // Request searches the query string, form, cookies and server variables. Convert.ToInt32
        // maps an absent value to 0, so only a value that is present but not numeric reaches the
        // catch.
        CampaignContactID = Convert.ToInt32(Request["CCCampaignContactID"]);
        CampaignID =  Convert.ToInt32(Request["CCCampaignID"]);
        ContactState = Convert.ToInt32(Request["CCContactState"]);
        IsIncludedParam = Convert.ToInt32(Request["IsIncludedParam"]);
        OldPosition = Convert.ToInt32(Request["OldPosition"]);
        GoBackURL = Request["GoBackURL"];
      }
      catch
      {
        // The caught exception is discarded and replaced by one that carries only the text found
        // under this key.
        throw new Exception(_["CAMPAIGNS_ContactProcessingControl_BadQueryStringParameters"]);
      }
    }

    private void loadDropDowns()
    {
      // Firm is added first and preselected, then person, so index 0 is firm and index 1 is
      // person, which Page_Load relies on when it sets SelectedIndex. The item values are the
      // SubjectType numbers 1 and 0.
      ListItem fi = new ListItem("Firma", ((int)SubjectType.Firm).ToString());
      fi.Selected = true;
      this.SaveAsType.Items.Add(fi);

      ListItem li = new ListItem("Kontaktní Osoba", ((int)SubjectType.Person).ToString());
      this.SaveAsType.Items.Add(li);
      this.SaveAsType.DataBind();

      // Managers are keyed by e-mail. Page_Load later resolves the selected e-mail to a UserID.
      UsersDB dbu = new UsersDB();
      ManagerDropDown.DataSource = dbu.GetAllUsers();
      ManagerDropDown.DataTextField = "Name";
      ManagerDropDown.DataValueField = "Email";
      ManagerDropDown.DataBind();
      ListItem liUser;
      // With an existingContact its manager is preferred; when that e-mail is not in the list, the
      // current user is selected instead, if present.
      if (existingContact == null)
      {
        liUser = ManagerDropDown.Items.FindByValue(PortalSecurity.UserEmail);
        if (liUser != null) 
          liUser.Selected = true;
      }
      else
      {
        liUser = ManagerDropDown.Items.FindByValue(existingContact.Id_Manager);
        if (liUser != null) 
          liUser.Selected = true;
        else
        {
          liUser = ManagerDropDown.Items.FindByValue(PortalSecurity.UserEmail);
          if (liUser != null) liUser.Selected = true;
        }
      }

      this.ProductDropDown.DataSource = ProductServices.ListActiveProducts();
      this.ProductDropDown.DataTextField = "Name";
      this.ProductDropDown.DataValueField = "PrimaryKey";
      this.ProductDropDown.DataBind();
      // Placeholder at index 0 with value -1. CreateBusinessOpportunity reads SelectedItem.Text
      // and Value as they are, so leaving the placeholder selected passes its text as the product
      // code and -1 as the product id.
      ProductDropDown.Items.Insert(0, new ListItem(_["DEFAULT_DROPDOWNLIST_TEXT_V2"], (-1).ToString()));

      //loading  users dropdownlists
      AdminDB dbAdmin = new AdminDB();
      DropDownOwner.DataSource = dbAdmin.GetUsers(true);
      DropDownOwner.DataTextField = "Name";
      DropDownOwner.DataValueField = "UserId";
      DropDownOwner.DataBind();
      // setting current user as default owner
      int userId = PortalSecurity.UserId;
      // FindByValue returns null when the current user is not in GetUsers(true), and setting
      // Selected on null throws. The current user must therefore be in that list, and the same
      // holds for DropDownAccount below.
      DropDownOwner.Items.FindByValue(userId.ToString()).Selected = true;


      DropDownAccount.DataSource = dbAdmin.GetUsers(true);
      DropDownAccount.DataTextField = "Name";
      DropDownAccount.DataValueField = "UserId";
      DropDownAccount.DataBind();
      // setting current user as default account
      userId = PortalSecurity.UserId;
      DropDownAccount.Items.FindByValue(userId.ToString()).Selected = true;

      //loading  phase of BO dropdownlists
      IBusinessOpportunityPhase[] boPhases = BusinessOpportunityPhaseServices.ListAllBusinessOpportunityPhases();
      foreach(IBusinessOpportunityPhase phase in boPhases)
      {
        ListItem itemPhase = new ListItem(phase.Name, phase.PrimaryKey.ToString());
        DropDownPhaseBO.Items.Add(itemPhase);
      }
    }

    private void Page_Load(object sender, System.EventArgs e)
    {
      // pripoj label
      this.dsDeadLine.AttachedLabel = this.lblDeadLine;

      // Only the first request reads the query string and fills the lists; postbacks rely on
      // ViewState for both.
      if (!IsPostBack)
      {        
        ReadFromQueryString();

        loadDropDowns();

      }

      // Runs on every request because Duplicates lives only in a field. It needs campaignContact,
      // which in turn needs CampaignContactID from ViewState.
      LoadDuplicities();

      // Resolves the chosen manager's e-mail to a UserID for event ownership. ManagerDropDown must
      // have a selected item, and GetSingleUser must return at least one row, or Rows[0] throws.
      DataTable users = new DataTable(); users.Load(new UsersDB().GetSingleUser(ManagerDropDown.SelectedItem.Value));
      DataRow userRow = users.Rows[0];
      _accountManagerId = (int) userRow["UserID"];
        

      // With an existingContact, a person is shown as index 1 and a firm as index 0, and the save
      // type is then locked.
      if (existingContact != null)
      {
        if (existingContact is IBasicPerson)
        {
          SaveAsType.SelectedIndex = 1;
          BORow.Visible = (existingContact.Id_PrimaryHQ != Ixleria.Torlafen.Contacts.Support.NullableGuid.Null);
        }
        else SaveAsType.SelectedIndex = 0;
        SaveAsType.Enabled = false;        
      }
    }

    private void LoadDuplicities()
    {
      // Searches with the contact's company as the example name and the default search type.
      // Duplicates is set before DuplFirms.DataBind because the control's CustomLoadFirms handler
      // returns that field.
      BasicContactSearchExample example = new BasicContactSearchExample();
      example.Name = campaignContact.Contact.Company;
      IBasicContact[] resList = Ixleria.Torlafen.Contacts.Services.Contacts.FindContactsByExample(example, Ixleria.Torlafen.Contacts.PublicEntities.Search.Type.Default, null);
      if (resList.Length > 0)
      {
        Duplicates = resList;
        DuplFirms.Visible = true;
        DuplFirms.DataBind();
      }

    }
    private void FillLanguageTexts()
    {
      // Evaluates data-binding expressions on these controls only, leaving the data-bound lists
      // and their selections untouched.
      this.lblDeadLine.DataBind();
      btnSave.DataBind();
      btnSaveAndNext.DataBind();
      MapToExistingContact.DataBind();
      TaskText.DataBind();
      reqTaskText.DataBind();
      GoBackButton.DataBind();
    }
    #endregion

    /// <summary>
    /// Static entry point for other controls: navigates to CallCenterContactProcessing with
    /// contextParams through the given control's Redirect.
    /// </summary>
    public static void Redirect(PortalModuleControl control, System.Collections.Hashtable contextParams)
    {
      control.Redirect(typeof(CallCenterContactProcessing), contextParams);
    }

		#region Vykreslovanie stranky
    /// <summary>
    /// Registruje skript pre vykreslenie textBoxu.
    /// </summary>
    private void registerJS()
    {
      #region Register show hide scripts
      
      // The template goes through string.Format, so every literal brace in the JavaScript is
      // doubled. {0} and {5} are the CreateTask client ID, and {1} to {3} are the three validators
      // that are enabled or disabled together with the task checkbox.
      string script = @"
			<script  language=""javascript"">
			<!--
			  function clickCheck(check,div)
        {{
					var checkbox = document.all[check];
					var table = document.all[div];
					if(checkbox.checked)
          {{
						table.style.display = ''
            if(check == '{0}')
            {{
              SetRequiredForTask(true);
            }}
					}}
					else
          {{
						table.style.display = 'none';
            if(check == '{0}')
            {{
              SetRequiredForTask(false);
            }}
					}}
				}}

			  function clickBusinessOpportunity(check,div1, div2, div3)
        {{
					var checkbox = document.all[check];
					var tr1 = document.all[div1];
					var tr2 = document.all[div2];
					var tr3 = document.all[div3];

					if(checkbox.checked)
          {{
						tr1.style.display = ''
            tr2.style.display = ''
            tr3.style.display = ''
					}}
					else
          {{
						tr1.style.display = 'none';
            tr2.style.display = 'none';
            tr3.style.display = 'none';
					}}
				}}

			  function showHideSlc(check,div)
        {{
					var checkbox = document.all[check];
					var table = document.all[div];
					if(checkbox.checked)
          {{
						table.style.display = ''
					}}
					else
          {{
						table.style.display = 'none';
					}}
				}}
      
        
        function SetRequiredForTask(isEnabled)
        {{
          var validatorsArray = new Array();
                          
          validatorsArray[0] = '{1}';
          validatorsArray[1] = '{2}';
          validatorsArray[2] = '{3}';
          
          if((typeof(ValidatorEnable) != 'undefined') && (typeof(ValidatorEnable) == 'function'))
          {{
            for(i = 0; i < validatorsArray.length; i++)
            {{                                                      
              var oValidator = document.getElementById(validatorsArray[i]);

              if(oValidator)
              {{
                ValidatorEnable(oValidator, isEnabled);
              }}                            
            }}
          }}
        }}
				
				function setCheckBox(){{
					var check = document.all['{5}'];
					SetRequiredForTask(check.checked);					
				}}
		
				window.attachEvent('onload',setCheckBox);

        -->
				</script>
				";

      // The arguments fill {0} to {5} in order, so any change to the placeholders needs a matching
      // change to this list.
      script = string.Format(script, CreateTask.ClientID, dsDeadLine.txtDate.RequiredField.ClientID, reqTaskText.ClientID, reqTaskTextStar.ClientID, 
        this.DuplicatesRow.ClientID, this.CreateTask.ClientID);

      // The key clickCheck makes RegisterClientScriptBlock add the block only once per page, even
      // if this runs again.
      Page.RegisterClientScriptBlock("clickCheck", script);
      #endregion
    }
    #endregion
    #region Event Handlers
    /// <summary>
    /// Runs after the click handlers. When any Duplicates exist, MapToExistingContact is forced
    /// checked and disabled; otherwise it is left unchecked and enabled.
    /// </summary>
    protected override void OnPreRender(System.EventArgs e)
    {
      FillLanguageTexts();

      DuplicatesRow.Visible = Duplicates != null && Duplicates.Length > 0;
      MapToExistingContact.Checked = DuplicatesRow.Visible;
      MapToExistingContact.Enabled = !DuplicatesRow.Visible;

      registerJS();

      if (DuplicatesRow.Visible)
      {
        MapToExistingContact.Attributes.Add("onclick", "showHideSlc('" + MapToExistingContact.ClientID + "','" + Tr2.ClientID + "')");
      }
      // These onclick handlers call the functions registered by registerJS; clickCheck also
      // switches the task validators through SetRequiredForTask.
      CreateTask.Attributes.Add("onclick","clickCheck('" + CreateTask.ClientID + "','" + TaskActivityRow.ClientID + "')");
      CreateSoldActivity.Attributes.Add("onclick", "clickBusinessOpportunity('" + CreateSoldActivity.ClientID + "','" + Tr1.ClientID + "','" + Tr3.ClientID + "','" + Tr4.ClientID + "')");
      // Hides the task row on the server when the box is unchecked, so the first render matches
      // what clickCheck does on the client; the onload script then sets the validators to match
      // the checkbox.
      if (!CreateTask.Checked) 
        TaskActivityRow.Style.Add("display", "none");
    }

    private void PageValidator_ServerValidate(object o, ServerValidateEventArgs e)
    {
      // Task text is required only when a task is requested; an empty box marks the page invalid
      // and sets the error text.
      if ((CreateTask.Checked) && (TaskText.Text.Length == 0))
      {
				PageValidator.ErrorMessage = _["CAMPAIGNS_ContactProcessingControl_TaskTextNotValid"];
        e.IsValid = false;
      }
      else
        e.IsValid = true;
    }

    private void btnSave_Click(object o, EventArgs e)
    {      
      Guid subjectId; int businessOpportunityId; int currentPosition;
      Save(out subjectId, out businessOpportunityId, out currentPosition);
      // Guid.Empty means no subject was saved; in that case no redirect happens and the page
      // simply renders again.
      if (subjectId != Guid.Empty)
      {
        // businessOpportunityId stays -1 unless SaveDataAlgorithm created an opportunity. When it
        // did, the opportunity detail receives this page's encoded URL to return to.
        if (businessOpportunityId != -1)
        {
          // Idem na sbo
          Hashtable parameters = new Hashtable();
          parameters.Add("Id", businessOpportunityId);
          parameters.Add("GoBackUrl", Server.UrlEncode(Request.Url.AbsoluteUri));
          Ixleria.Torlafen.Activities.Web.BusinessOpportunityDetail.Redirect(this, parameters);
        }
        else
        {
          // Otherwise the selected save type decides between person detail and firm detail for the
          // saved subject.
          if (Convert.ToInt32(SaveAsType.SelectedItem.Value) == (int) SubjectType.Person) 
            ShowPersonDetail.Redirect(this, subjectId);
          else
            ShowFirmDetail.Redirect(this, subjectId);
        }
      }


    }
    #endregion

    /// <summary>
    /// Shared by both save buttons, so both record exactly the same data.
    /// </summary>
    private void Save(out Guid subjectId, out int businessOpportunityId, out int currentPosition)
    {      
      SaveDataAlgorithm(out subjectId, out businessOpportunityId, out currentPosition);
      // Stores the position returned by the save so that "save and next" can continue from it.
      // SaveDataAlgorithm returns the position the contact was opened at.
      OldPosition = currentPosition;
    }

    private bool SubjectAlreadyExists(Guid subjectId, out IBasicContact contact)
    {
      contact = null;
      // Guid.Empty returns false without a lookup, and a lookup that finds nothing also returns
      // false; contact is null in both cases.
      if (subjectId == Guid.Empty) return false;
      contact = Ixleria.Torlafen.Contacts.Services.Contacts.GetBasicContactByPrimaryKey(subjectId);
      if (contact == null) return false;
      return true;
    }

    private Guid CreateSubjectAsContactPerson(ContactInCampaign contact)
    {
			int usedModuleId;
			try
			{
				// Any failure reading or parsing InterestCampaignContactModuleId falls back to -2,
				// which is passed to CreateContact unchanged.
				usedModuleId = int.Parse(ConfigurationSettings.AppSettings["InterestCampaignContactModuleId"]);
			}
			catch
			{
				usedModuleId = -2;
			}

      INewPerson np = new NewPerson();
      // The number comes from the first positive call history, while PrimaryPhoneType below is
      // chosen from the contact's own fields.
      string contactPhone = GetPrimaryPhoneByCallCenterContact(contact);
      np.HomePhone = new NewPhone(contactPhone);
      np.Fax = new NewPhone(contact.Contact.FaxNumber);
      np.HomeEmail = new NewEmail(contact.Contact.Email);
      np.OfficeEmail = new NewEmail(contact.Contact.Email);
      np.MobilePhone = new NewPhone(contact.Contact.Mobile);
      np.FirstName = contact.Contact.FirstName;
      np.LastName = contact.Contact.LastName;
      np.Id_Manager = ManagerDropDown.SelectedItem.Value;
      np.IsActive = true;

      // Primary phone type is office when PhoneNumber is non-empty, else mobile when Mobile is
      // non-empty, else home. For example, an empty PhoneNumber with a Mobile set gives mobile.
      if (contact.Contact.PhoneNumber != null && contact.Contact.PhoneNumber != string.Empty)
        np.PrimaryPhoneType = Ixleria.Torlafen.Contacts.PublicEntities.Phone.PersonPhoneTypes.office;
      else if (contact.Contact.Mobile != null && contact.Contact.Mobile != string.Empty)
        np.PrimaryPhoneType = Ixleria.Torlafen.Contacts.PublicEntities.Phone.PersonPhoneTypes.mobile;
      else
        np.PrimaryPhoneType = Ixleria.Torlafen.Contacts.PublicEntities.Phone.PersonPhoneTypes.home;

      // Office when Email is non-empty, else home; both e-mail slots hold the same address either
      // way.
      if (contact.Contact.Email != null && contact.Contact.Email != string.Empty)
        np.PrimaryEmailType = Ixleria.Torlafen.Contacts.PublicEntities.Email.PersonEmailTypes.office;
      else
        np.PrimaryEmailType = Ixleria.Torlafen.Contacts.PublicEntities.Email.PersonEmailTypes.home;

      np.TitleBefore = contact.Contact.DegreeBefore;
      np.TitleAfter = contact.Contact.DegreeAfter;

      // DegreeBefore, LastName and FirstName each get a trailing space, then DegreeAfter follows,
      // then a newline if any of these were present, then Job with a newline, then
      // OperatorComment. For example, LastName L, FirstName F, Job J and comment C give "L F
      // \nJ\nC". Every field is read through Length, so none may be null.
      string note = string.Empty;
      if (contact.Contact.DegreeBefore.Length > 0) note += contact.Contact.DegreeBefore + " ";
      if (contact.Contact.LastName.Length > 0) note += contact.Contact.LastName + " ";
      if (contact.Contact.FirstName.Length > 0) note += contact.Contact.FirstName + " ";
      if (contact.Contact.DegreeAfter.Length > 0) note += contact.Contact.DegreeAfter;
      if (note.Length > 0) note += "\n";
      if (contact.Contact.Job.Length > 0) note += contact.Contact.Job + "\n";
      if (contact.OperatorComment.Length > 0) note += contact.OperatorComment;
      np.Note = note;

      NewAddress aroundAddress;
      
      // One around-type address built from ZIP, city, territory and street is passed as both
      // addresses, with NullableGuid.Null and an empty string for the other two arguments.
      aroundAddress = new NewAddress(contact.Contact.ZIP,
              contact.Contact.City, contact.Contact.Territory, Ixleria.Torlafen.Contacts.Support.NullableGuid.Null, "", contact.Contact.Street);

      Guid newSubject = Ixleria.Torlafen.Contacts.Services.Contacts.CreateContact(np, aroundAddress, aroundAddress, Ixleria.Torlafen.Contacts.PublicEntities.Address.Type.around, usedModuleId, false);      
      // Writes the new id into the cached campaignContact, which is the same object
      // SaveDataAlgorithm passed in.
      campaignContact.Contact.SystemId = newSubject;

      return newSubject;
    }

    private Guid CreateSubjectAsFirm(ContactInCampaign contact)
    {
			int usedModuleId;
			try
			{
				usedModuleId = int.Parse(ConfigurationSettings.AppSettings["InterestCampaignContactModuleId"]);
			}
			catch
			{
				usedModuleId = -2;
			}

      INewFirm firm = new NewFirm();
      string contactPhone = GetPrimaryPhoneByCallCenterContact(contact);
      firm.Phone = new NewPhone(contactPhone);
      firm.Fax = new NewPhone(contact.Contact.FaxNumber);
      firm.Email = new NewEmail(contact.Contact.Email);
      // The name comes from Company, the same field LoadDuplicities searches by. ICO and DIC are
      // copied as they are, and the note holds only OperatorComment.
      firm.Name = contact.Contact.Company;
      firm.ICO = contact.Contact.ICO;
      firm.DIC = contact.Contact.DIC;
      firm.Id_Manager = ManagerDropDown.SelectedItem.Value;
      firm.IsActive = true;
      firm.Note = contact.OperatorComment;

      NewAddress aroundAddress;
      aroundAddress = new NewAddress(contact.Contact.ZIP,
              contact.Contact.City, contact.Contact.Territory, Ixleria.Torlafen.Contacts.Support.NullableGuid.Null, "", contact.Contact.Street);

      Guid newSubject = Ixleria.Torlafen.Contacts.Services.Contacts.CreateContact(firm, aroundAddress, aroundAddress, Ixleria.Torlafen.Contacts.PublicEntities.Address.Type.around, usedModuleId, false);
      campaignContact.Contact.SystemId = newSubject;

      return newSubject;
    }

    private Guid CreateContactPersonForSubject(Guid subjectId, ContactInCampaign contact)
    {
      // Builds a person attached to the given firm through Id_PrimaryHQ. Unlike the other two
      // creators, it leaves SystemId unchanged and passes -1 as the module id.
      INewPerson np = new NewPerson();
      string contactPhone = GetPrimaryPhoneByCallCenterContact(contact);
      np.Fax = new NewPhone(contact.Contact.FaxNumber);
      np.MobilePhone = new NewPhone(contact.Contact.Mobile);
      np.OfficePhone = new NewPhone(contactPhone);
      np.HomePhone = new NewPhone(contactPhone);
      // The chosen number goes into both office and home, and office is always the primary type,
      // whatever fields the contact has.
      np.PrimaryPhoneType = Ixleria.Torlafen.Contacts.PublicEntities.Phone.PersonPhoneTypes.office;
      np.HomeEmail = new NewEmail(contact.Contact.Email);
      np.OfficeEmail = new NewEmail(contact.Contact.Email);
      np.FirstName = contact.Contact.FirstName;
      np.LastName = contact.Contact.LastName;
      np.Id_Manager = ManagerDropDown.SelectedItem.Value;
      np.IsActive = true;
      np.Id_PrimaryHQ = new Ixleria.Torlafen.Contacts.Support.NullableGuid(subjectId);
      np.TitleBefore = contact.Contact.DegreeBefore;
      np.TitleAfter = contact.Contact.DegreeAfter;

      string note = string.Empty;
      if (contact.Contact.DegreeBefore.Length > 0) note += contact.Contact.DegreeBefore + " ";
      if (contact.Contact.LastName.Length > 0) note += contact.Contact.LastName + " ";
      if (contact.Contact.FirstName.Length > 0) note += contact.Contact.FirstName + " ";
      if (contact.Contact.DegreeAfter.Length > 0) note += contact.Contact.DegreeAfter;
      if (note.Length > 0) note += "\n";
      if (contact.Contact.Job.Length > 0) note += contact.Contact.Job + "\n";
      if (contact.OperatorComment.Length > 0) note += contact.OperatorComment;
      np.Note = note;

      // CountryCZId goes from 3 to "3" and back to 3 before ConvertInt32ToGuid. The result fills
      // the address argument that the other creators leave as NullableGuid.Null.
      string cComment = CountryCZId.ToString();
      Ixleria.Torlafen.Contacts.Support.NullableGuid comment = new Ixleria.Torlafen.Contacts.Support.NullableGuid(ASPNetPortal.Functions.ConvertInt32ToGuid(Convert.ToInt32(cComment) ));

      NewAddress aroundAddress;

      aroundAddress = new NewAddress(contact.Contact.ZIP,
              contact.Contact.City, contact.Contact.Territory, comment, "", contact.Contact.Street);

      Guid newSubject = Ixleria.Torlafen.Contacts.Services.Contacts.CreateContact(np, aroundAddress, aroundAddress, Ixleria.Torlafen.Contacts.PublicEntities.Address.Type.around, -1, false);

      return newSubject;
    }

    private string GetPrimaryPhoneByCallCenterContact(ContactInCampaign cmp)
    {
      // Mobile is checked first, then phone, phone 2 and phone 3. For example, a non-positive
      // mobile with a positive phone 2 returns phone 2. An empty string is returned when none
      // qualifies.
      string retval = string.Empty;
      // Najprv sa pozerame do mobilu, ak je kladny tak sa nastavi tento cislo
      if ((cmp.CallHistoryMobile != null) && (cmp.CallHistoryMobile.IdStatusCH == (int)CallHistory.CallHistoryStatus.PositiveCallCampaign))
      {
        retval = cmp.CallHistoryMobile.PhoneNumber;
      }
      // Inak otestujeme na telefon
      else if ((cmp.CallHistoryPhoneNumber != null) && (cmp.CallHistoryPhoneNumber.IdStatusCH == (int)CallHistory.CallHistoryStatus.PositiveCallCampaign))
      {
        retval = cmp.CallHistoryPhoneNumber.PhoneNumber;
      }
      // Telefon 2
      else if ((cmp.CallHistoryPhoneNumber2 != null) && (cmp.CallHistoryPhoneNumber2.IdStatusCH == (int)CallHistory.CallHistoryStatus.PositiveCallCampaign))
      {
        retval = cmp.CallHistoryPhoneNumber2.PhoneNumber;
      }
      // Telefon 3
      else if ((cmp.CallHistoryPhoneNumber3 != null) && (cmp.CallHistoryPhoneNumber3.IdStatusCH == (int)CallHistory.CallHistoryStatus.PositiveCallCampaign))
      {
        retval = cmp.CallHistoryPhoneNumber3.PhoneNumber;
      }
      return retval;
    }

    /// <summary>
    /// Builds the text used as the business opportunity's name. Only questions with IsReport set
    /// contribute, in the order the service returns them.
    /// </summary>
    private string GetAnswers(ContactInCampaign campaignContact)
    {
      Response[] campaignResponses = null;
      campaignResponses = ResponseServices.GetResponses(campaignContact.Id);

      FormQuestion[] formQuestions = null;
      //vyber sa formularove otazky zo sql, kt. maju nejaky text otazky
      formQuestions = FormQuestionServices.GetNonEmptyQuestionsForCampaign(campaignContact.IdCampaign);

      System.Text.StringBuilder sb = new System.Text.StringBuilder();
      for (int i = 0; i < formQuestions.Length; i++)
      {
        if (formQuestions[i].IsReport)
        {
          // The answer to the question (an empty one when the contact gave none).
          Response answer = new Response();
          answer.IdQuestion = formQuestions[i].Id;
          // The loop keeps overwriting answer, so when several responses share the question id,
          // the last one wins.
          foreach (Response r in campaignResponses)
            if (r.IdQuestion == formQuestions[i].Id)
              answer = r;
          // The header text is built even when there are no multi-select responses, but it is
          // appended only when there is at least one.
          MultiSelectResponse[] multiResponse = MultiSelectResponseServices.GetNonEmptyResponsesForQuestionAndContact(answer.IdQuestion, campaignContact.Id);
          string multiResponseMsg = _["CALLCENTRUM_CallCenterContactProcessingControl_MultiResponse"] + ": \n";
          foreach (MultiSelectResponse r in multiResponse)
          {
            // Each line reads as the sub-response label plus number, a colon, the response, then a
            // marker that is non-empty only for a selected option.
            string value = TranslateBoolResponse(r.ContactResponse.ToString());
            multiResponseMsg +=
              string.Format("{0}{1}: {2} {3} \n", _["CALLCENTRUM_CallCenterContactProcessingControl_SubResponse"],
                                                  r.ResponseNumber,
                                                  r.Response,
                                                  value);
          }

          sb.AppendFormat(_["CALLCENTRUM_CallCenterContactProcessingControl_Question"] + " {0} \n", formQuestions[i].QuestText);
          string evalQ = string.Empty;
          if (!ASPNetPortal.Functions.IsEmptyString(answer.EvalQuestion))
            evalQ = answer.EvalQuestion;

          // Only one response kind is written, checked in the order boolean, number, text. A
          // question with none of these flags gets no response line but still gets its comment
          // line.
          if (formQuestions[i].BooleanVisible)
          {
            string response = string.Empty;
            // A null boolean or number gives an empty response rather than a default value.
            if (!answer.RespBoolean.IsNull)
              response = TranslateBoolToCzech(answer.RespBoolean.ToBoolean().ToString());
            sb.AppendFormat(_["CALLCENTRUM_CallCenterContactProcessingControl_Response"] + " {0} \n", response);
          }
          else if (formQuestions[i].NumberVisible)
          {
            string response = string.Empty;
            if (!answer.RespNumeric.IsNull)
              response = answer.RespNumeric.ToInt().ToString();
            sb.AppendFormat(_["CALLCENTRUM_CallCenterContactProcessingControl_Response"] + " {0} \n", response);
          }
          else if (formQuestions[i].TextVisible)
          {
            string response = answer.RespText;
            sb.AppendFormat(_["CALLCENTRUM_CallCenterContactProcessingControl_Response"] + " {0} \n", response);
          }
          sb.AppendFormat(_["CALLCENTRUM_CallCenterContactProcessingControl_Comment"] + " {0} \n", evalQ);
          if (multiResponse.Length > 0)
            sb.AppendFormat(" {0} ", multiResponseMsg);
          sb.AppendFormat(" \n");
        }
      }
      return sb.ToString();
    }

    private string TranslateBoolResponse(string booleanValue)
    {
      // Case-insensitive "true" gives the selected marker; anything else, including "False", gives
      // an empty string.
      if (booleanValue.ToLower() == "true")
        return _["CALLCENTRUM_CallCenterContactProcessingControl_ContactResponseSelected"];

      return string.Empty;
    }

    private string TranslateBoolToCzech(string booleanValue)
    {
      // Maps "true" and "false", in any case, to the yes and no texts and returns any other string
      // unchanged.
      if (booleanValue.ToLower() == "true")
        return _["DEFAULT_Yes"];
      else if (booleanValue.ToLower() == "false")
        return _["DEFAULT_No"];

      return booleanValue;
    }

    private int CreateBusinessOpportunity(Guid subjectId, Guid contactPersonID, ContactInCampaign campaignContact)
    {
      ArrayList dummyWarnings;
      // The product's display text serves as the category code and its value as the product id.
      // Subject type is fixed at -1, amount and probability at 0, the open date at now, with no
      // close date, state InProgressIn and parent -1.
      string productCategoryCode = ProductDropDown.SelectedItem.Text;

      int subjectType = -1;

      int salesPhaseSelected = int.Parse(this.DropDownPhaseBO.SelectedValue);
               
      decimal probability = 0;
      decimal amount = 0;
      DateTime openDate = DateTime.Now;
      NullableDateTime closeDate = new NullableDateTime((string) null);

      byte state = (byte) BusinessOpportunity.BOState.InProgressIn;
      int salesPhase = salesPhaseSelected;
      

      int quality;      
      // Takes the first active quality row. With none it throws, and anything SaveDataAlgorithm
      // created before this call is not undone here.
      DataTable allActiveQuality = QualityDataServices.GetAllActiveQuality();
      if (allActiveQuality != null && allActiveQuality.Rows.Count > 0)
      {
        DataRow row = allActiveQuality.Rows[0];
        quality = Convert.ToInt32(row["id_quality"].ToString());
      }
      else
        throw new Exception(_["CAMPAIGNS_ContactProcessingControl_NoQualities"]);

      int parentId = -1;

      int boAnalysisId = 0;

      int businessProductId = Convert.ToInt32(ProductDropDown.SelectedItem.Value);

      // Uses the first business source in service order, or -1 when the list is empty.
      IBusinessSource[] businessSourceList = BusinessSourceServices.ListAllBusinessSources();
      int businessSourceId = -1;
      if (businessSourceList.Length > 0)
        businessSourceId = businessSourceList[0].PrimaryKey;

      string boName = GetAnswers(campaignContact);
      Guid id_contact = subjectId;
      
      // The account comes from DropDownAccount, independent of the manager chosen in
      // ManagerDropDown.
      int accountId = int.Parse(DropDownAccount.SelectedValue);

      IBusinessOpportunity newBO = new BusinessOpportunity(productCategoryCode, boName, id_contact, subjectType,
        salesPhase, amount, probability, openDate, closeDate, state, quality, accountId, parentId, businessProductId, businessSourceId, boAnalysisId);
      
      // The warnings list filled here is not read afterwards.
      newBO.NormalizeAndCheckIntegrity(out dummyWarnings);
      IBusinessOpportunity  createdOpportunity = BusinessOpportunityServices.CreateBusinessOpportunity(newBO);

      // Guid.Empty means no contact person, so the link is added only when one was created or
      // passed in.
      if(contactPersonID != Guid.Empty)
              BusinessOpportunityServices.AddContactPersonToBusinessOpportunity(createdOpportunity.PrimaryKey, contactPersonID);

      return createdOpportunity.PrimaryKey;
    }

    private void CreateTaskForBusinessOpportunity(Guid subjectId, int businessOpportunityId)
    {
      string name = TaskText.Text.Trim();

      NullableDateTime deadLine;
      // An unselected date gives a null deadline rather than an error.
      if (dsDeadLine.SelectedDate.IsNull)
        deadLine = new NullableDateTime((string) null);
      else
        deadLine = new NullableDateTime(dsDeadLine.SelectedDate.GetDateTime);

      int activityTypeId = ActivityTypeServices.GetActivityDefaultByKind(Activity.Kinds.task);

      // When the ActivityTypes feature is enabled, its configured ActivityType replaces the
      // default task type.
      if (Talteria.CRM.Core.Entities.FeatureCollection.Instance[Talteria.CRM.Core.Entities.FeatureType.ActivityTypes].IsEnabled)
        activityTypeId = Convert.ToInt32(Talteria.CRM.Core.Entities.FeatureCollection.Instance[Talteria.CRM.Core.Entities.FeatureType.ActivityTypes]["ActivityType"].Value);

      NullableGuid contactPersonId;
      // Contact link: the saved subject when there is no existingContact; for an existing person,
      // its primary HQ or null; for an existing firm, the firm's own id.
      if (existingContact == null)
        contactPersonId = new NullableGuid(subjectId);
      else if (existingContact is IBasicPerson)
      {
        if (existingContact.Id_PrimaryHQ.IsNull) contactPersonId = NullableGuid.Null;
        else contactPersonId = new NullableGuid((Guid) existingContact.Id_PrimaryHQ);
      }
      else
        contactPersonId = new NullableGuid(existingContact.Id_Contact);

      NullableDateTime actualTime = new NullableDateTime((string) null); 
      ITask task = new Ixleria.Torlafen.Activities.Entities.Task(name, null, null, activityTypeId, businessOpportunityId, contactPersonId,
        NullableGuid.Null, actualTime, deadLine, (byte) Activity.ActivityState.inprogress, actualTime, actualTime, actualTime,
        Task.Priorities.Normal);
      // The task owner comes from DropDownOwner, while CreateEventForSubject gives the event to
      // the manager's UserID.
      task.OwnerId = int.Parse(DropDownOwner.SelectedValue);

      // For an existing person, the person is also set as ContactPersonId alongside the HQ held in
      // contactPersonId.
      if (existingContact is IBasicPerson)
        task.ContactPersonId = new NullableGuid(existingContact.Id_Contact);

      TaskServices.CreateTask(task);
    }

     private void CreateEventForSubject(Guid subjectId, int businessOpportunityId, ContactInCampaign contact)
    {
      Campaign campaign = CampaignServices.GetCampaignById(contact.IdCampaign);
      
      string eventName;
      // The event name differs for a new subject and an existing one; each is followed by the
      // campaign name in single quotes.
      if (existingContact == null)
        eventName = _["CAMPAIGNS_ContactProcessingControl_ContactWasCreatedFromCampaign"] + " '" + campaign.Name + "'";
      else
        eventName = _["CAMPAIGNS_ContactProcessingControl_ContactWasContactedInCampaign"] + " '" + campaign.Name + "'";

      // The event starts now, has no end, is marked busy, and records the current user's id and
      // e-mail.
      NullableDateTime actualTime = new NullableDateTime(DateTime.Now);

      int activityTypeId = ActivityTypeServices.GetActivityDefaultByKind(Activity.Kinds.activity);

      NullableDateTime datetimeTo = new NullableDateTime((string) null);

      NullableGuid contactPersonId;
      if (existingContact == null)
        contactPersonId = new NullableGuid(subjectId);
      else if (existingContact is IBasicPerson)
      {
        if (existingContact.Id_PrimaryHQ.IsNull) contactPersonId = NullableGuid.Null;
        else contactPersonId = new NullableGuid((Guid) existingContact.Id_PrimaryHQ);
      }
      else
        contactPersonId = new NullableGuid(existingContact.Id_Contact);
											      
      IEvent activity = new Ixleria.Torlafen.Activities.Entities.Event(eventName, ( string ) null, ( string ) null, activityTypeId, businessOpportunityId,
        contactPersonId, NullableGuid.Null, actualTime, datetimeTo, false, Ixleria.Torlafen.Activities.Entities.Event.EventDisplayTypes.Busy, "", false ,
        ASPNetPortal.PortalSecurity.UserId , ASPNetPortal.PortalSecurity.UserEmail );

      // _accountManagerId was set by Page_Load from ManagerDropDown on this same request.
      activity.OwnerId = _accountManagerId;
      if (existingContact is IBasicPerson)
        activity.ContactPersonId = new NullableGuid(existingContact.Id_Contact);      

      EventServices.CreateEvent(activity);
    }


    private void SaveDataAlgorithm(out Guid createdSubjectId, out int businessOpportunityId, out int currentPosition)
    {
      bool createBusinessOpportunity = CreateSoldActivity.Checked;
      bool relateToExistingContact = MapToExistingContact.Checked;
      Guid existingFirmId = Guid.Empty;
      // Mapping parses DuplFirms.SelectedIDs[0] as a Guid, so it needs at least one selected firm
      // whose id is a valid Guid; otherwise it throws.
      if (relateToExistingContact)
        existingFirmId = new Guid(DuplFirms.SelectedIDs[0]);

      // Defaults when nothing is created: no subject, and -1 for the opportunity.
      createdSubjectId = Guid.Empty;
      businessOpportunityId = -1;
      currentPosition = OldPosition;


      if(existingContact == null)
      {
        // Mapping to a listed firm creates no contact. An opportunity is made for that firm only
        // when one is requested and the save type is not person, and it gets no contact person.
        if (relateToExistingContact)
        {
          createdSubjectId = existingFirmId;
          if (createBusinessOpportunity && (Convert.ToInt32(SaveAsType.SelectedItem.Value) != (int) SubjectType.Person))
            businessOpportunityId = CreateBusinessOpportunity(createdSubjectId, Guid.Empty, campaignContact);
        }
        else
        {
          // Saving as a person creates only the person, with no opportunity even when one is
          // requested. Saving as a firm creates the firm, then a linked person when both names are
          // non-blank, then the opportunity if requested.
          if (Convert.ToInt32(SaveAsType.SelectedItem.Value) == (int) SubjectType.Person)
            createdSubjectId = CreateSubjectAsContactPerson(campaignContact);
          else
          {
            Guid createdContactPerson = Guid.Empty;
            createdSubjectId = CreateSubjectAsFirm(campaignContact);
            if (campaignContact.Contact.FirstName != null && campaignContact.Contact.FirstName.Trim() != string.Empty &&
                campaignContact.Contact.LastName != null && campaignContact.Contact.LastName.Trim() != string.Empty)
              createdContactPerson = CreateContactPersonForSubject(createdSubjectId, campaignContact);

            if (createBusinessOpportunity)
              businessOpportunityId = CreateBusinessOpportunity(createdSubjectId, createdContactPerson, campaignContact);
          }
        }
        
      }
      else
      {
        // With an existing contact nothing new is created and its SystemId is used. An opportunity
        // for a person with an HQ goes to the HQ, with the person as its contact person.
        createdSubjectId = campaignContact.Contact.SystemId;

        if (createBusinessOpportunity)
        {
          if (Convert.ToInt32(SaveAsType.SelectedItem.Value) == (int) SubjectType.Person && !existingContact.Id_PrimaryHQ._IsNull)
            businessOpportunityId = CreateBusinessOpportunity((Guid) existingContact.Id_PrimaryHQ, createdSubjectId, campaignContact);
          else
            businessOpportunityId = CreateBusinessOpportunity(createdSubjectId, Guid.Empty, campaignContact);
        }
      }

      // The task, when requested, and the event are created on every branch, with -1 as the
      // opportunity id when none was made.
      if (CreateTask.Checked)
        CreateTaskForBusinessOpportunity(createdSubjectId, businessOpportunityId);

      CreateEventForSubject(createdSubjectId, businessOpportunityId, campaignContact);

    }

    private void btnSaveAndNext_Click(object o, System.EventArgs e)
    {
      Guid subjectId; int businessOpportunityId; int currentPosition;
      Save(out subjectId, out businessOpportunityId, out currentPosition);
      if (subjectId != Guid.Empty)
      {
        int index = 0;
        // A null result sends the user to the leads list with no parameters; otherwise that
        // contact's detail opens.
        ContactInCampaign nextContact = ContactInCampaignServices.GetContact(OldPosition, out index);
        if (nextContact == null)
        {
          Hashtable parameters = new Hashtable();
          CallCenterLeadsList.Redirect(this, parameters);
        }
        else
        {
          Hashtable nextHash = new Hashtable();
          // The next contact's detail receives this page's original GoBackURL, together with the
          // next contact's id, grid position and campaign.
          nextHash.Add("GoBackUrl", Server.UrlEncode(GoBackURL));
          nextHash.Add("CCIDCampaignContact", nextContact.Id);
          nextHash.Add("Position", nextContact.PositionInGrid);
          nextHash.Add("CCCampaignID", nextContact.IdCampaign);
          CallCenterLeadsDetail.Redirect(this, nextHash);
        }
      }
    }

    /// <summary>
    /// Handler for DuplFirms.CustomLoadFirms, wired in InitializeComponent; it returns whatever
    /// LoadDuplicities stored, or null.
    /// </summary>
    protected IBasicContact[] DuplFirms_LoadFirms()
    {
      return Duplicates;
    }

    #region Web Form Designer generated code
		/// <summary>
		/// The handlers are attached before base.OnInit, and so before Load raises Page_Load.
		/// </summary>
		protected override void OnInit(EventArgs e)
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
      this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
      this.btnSaveAndNext.Click += new System.EventHandler(this.btnSaveAndNext_Click);
      this.PageValidator.ServerValidate += new System.Web.UI.WebControls.ServerValidateEventHandler(this.PageValidator_ServerValidate);
      this.Load += new System.EventHandler(this.Page_Load);
      this.GoBackButton.Click += new System.EventHandler(this.this_GoBackButton_Click);
      DuplFirms.CustomLoadFirms += new ASPNetPortal.DesktopModules.Contacts.Firms.GetFirmsEventHandler(this.DuplFirms_LoadFirms);

    }
		#endregion

    /// <summary>
    /// These values double as the SaveAsType item values, Firm as "1" and Person as "0", and are
    /// compared after Convert.ToInt32.
    /// </summary>
    protected enum SubjectType {Person = 0, Firm = 1};

  }
}
