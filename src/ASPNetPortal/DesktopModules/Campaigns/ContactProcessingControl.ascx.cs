/*
 * Turns one campaign contact into a CRM subject. On first load it reads the contact's identifiers
 * from the request into view state and fills the subject-type, manager and product lists. On every
 * request it searches active contacts with the same name as possible duplicates. Both save buttons
 * run SaveDataAlgorithm, which reuses the linked subject or a chosen duplicate, or creates a firm
 * or person; it can also add a contact person, a business opportunity and a task, and it always
 * records an event. The subject id is then written back to the campaign contact, and the user is
 * redirected. Lookups are cached per request, and _accountManagerId, set in Page_Load from the
 * selected manager, owns each created opportunity, task and event.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using ASPNetPortal;
using ASPNetPortal.Components.Campaigns.Services;
using ASPNetPortal.Components.Campaigns.Entities;
using ASPNetPortal.Components.Campaigns.Pages;
using Ixleria.Torlafen.Activities.Entities;
using Ixleria.Torlafen.Activities.Services;
using Ixleria.Torlafen.Contacts.Services;
using Ixleria.Torlafen.Contacts.PublicEntities;
using Ixleria.Torlafen.Contacts.Support;
using Ixleria.Torlafen.Activities.DataLayer;
using Ixleria.Torlafen.Activities.Shared;
using NullableDateTime = Ixleria.Torlafen.Activities.Shared.NullableDateTime;
using ASPNetPortal.DesktopModules.Contacts;
using Ixleria.Torlafen.Activities.Web;
using Talteria.CRM.Core.DataLayer;


namespace ASPNetPortal.DesktopModules.Campaigns
{
	public abstract class ContactProcessingControl : CRMWebControl
	{
    /// <summary>
    /// Declaration order gives Person the value 0 and Firm the value 1. These numbers are the
    /// SaveAsType item values, and the save code compares the selected value against them.
    /// </summary>
    protected enum SubjectType
    {
      Person,
      Firm
    }


		protected HtmlTableRow BORow;
		protected HtmlTableRow TaskRow;

    protected HtmlTableRow Tr1;
    protected HtmlTableRow Tr2;
		protected CheckBox MapToExistingContact;

    protected System.Web.UI.WebControls.DropDownList SaveAsType;
    protected System.Web.UI.WebControls.DropDownList ManagerDropDown;
    protected System.Web.UI.WebControls.DropDownList ProductDropDown;
    
    protected const int PrivatePerson = 1;
    protected const int UnknownSubjectType = 4;
    /// <summary>
    /// Turned into a Guid by Functions.ConvertInt32ToGuid and passed as the fourth address argument
    /// in CreateContactPersonForSubject, where the other creators pass NullableGuid.Null.
    /// </summary>
    protected const int CountryCZId = 3;

    protected CheckBox CreateTask;
    protected System.Web.UI.HtmlControls.HtmlTableRow TaskActivityRow;
    protected ASPNetPortal.Components.WebControls.TextAreaControl TaskText;
    protected System.Web.UI.WebControls.CheckBox CreateSoldActivity;

    protected CustomValidator PageValidator;

    protected string ErrorMessage;
    protected Button btnSave;
    protected Button btnSaveAndNext;
    protected Button GoBackButton;
    protected System.Web.UI.WebControls.Label lblDeadLine;
    protected Label lblHead;
		
    protected Ixleria.Torlafen.Activities.Web.DaySelector dsDeadLine;
    protected System.Web.UI.WebControls.RequiredFieldValidator reqTaskText;
    protected System.Web.UI.WebControls.RequiredFieldValidator reqTaskTextStar;

    protected Firms DuplFirms;
    protected System.Web.UI.HtmlControls.HtmlTableRow DuplicatesRow;


    /// <summary>
    /// Read from app settings and parsed on every access. A missing or non-numeric setting makes
    /// int.Parse throw when an opportunity is created. The value is the phase given to each new
    /// business opportunity.
    /// </summary>
    protected int BOPhaseId
    {
      get
      {
        int i = int.Parse(System.Configuration.ConfigurationSettings.AppSettings["IdBusinessOpportunityPhaseForBusinessOpportunityFromCampaign"]); 
        return i;      
      }
    }
    
    protected int CampaignContactID
    {
      // Convert.ToInt32 turns a missing view state entry (null) into 0, so this reads as 0 until
      // ReadFromQueryString has stored a value.
      get { return Convert.ToInt32(ViewState["CampaignContactID"]); }
      set { ViewState["CampaignContactID"] = value; }
    }
    
    ASPNetPortal.Components.Campaigns.Entities.CampaignContact _campaignContact = null;

    /// <summary>
    /// Loaded lazily by primary key and kept for the rest of the request. Save code changes its
    /// SystemId and persists it through this same cached instance.
    /// </summary>
    protected ASPNetPortal.Components.Campaigns.Entities.CampaignContact campaignContact
    {
      get
      {
        if (_campaignContact == null)
          _campaignContact = CampaignContactServices.GetCampaignContactByPrimaryKey(this.CampaignContactID);
        return _campaignContact;
      }
    }


    Ixleria.Torlafen.Contacts.PublicEntities.IBasicContact _existingContact = null;

    /// <summary>
    /// The CRM contact already linked to the campaign contact through SystemId, or null. A null
    /// result is not cached, so each access while it is null repeats the lookup.
    /// </summary>
    protected Ixleria.Torlafen.Contacts.PublicEntities.IBasicContact existingContact
    {
      get
      {
        if (_existingContact == null)
          this.SubjectAlreadyExists(this.campaignContact.SystemId, out _existingContact);
        return _existingContact;

      }
    }


    protected string GoBackURL
    {
      get { return (string)ViewState["GoBackURL"]; }
      set { ViewState["GoBackURL"] = value; }
    }

    protected int CampaignID
    {
      get { return Convert.ToInt32(ViewState["CampaignID"]); }
      set { ViewState["CampaignID"] = value; }
    }
    
    protected int ContactState
    {
      // Unlike the other view state properties, this uses a direct cast rather than
      // Convert.ToInt32, so the entry must have been stored before it is read.
      get { return (int)ViewState["ContactState"]; }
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
    /// Goes back to the campaign contact detail. It passes OldPosition, which Save refreshes from
    /// the contact's current position, along with the list filters kept in view state.
    /// </summary>
    void this_GoBackButton_Click(object o, EventArgs e)
    {
      System.Collections.Hashtable ht = new System.Collections.Hashtable();
      ht["IDCampaignContact"] = CampaignContactID;
      ht["IsIncluded"] = IsIncludedParam;
      ht["Position"] = OldPosition;
      ht["ContactState"] = ContactState;
      ht["CampaignID"] = CampaignID;
      
      DesktopModules.Campaigns.CampaignContactDetail.Redirect(this, ht);
      
    }

    /// <summary>
    /// Runs only on the first load; the values then live in view state across postbacks. A missing
    /// parameter converts to 0. A non-numeric one throws FormatException, which is caught and
    /// replaced by a plain Exception whose message comes from _ under the key shown.
    /// </summary>
    private void ReadFromQueryString()
    {
      try
      {
        CampaignContactID = Convert.ToInt32(this.Request["CampaignContactID"]);
        CampaignID = Convert.ToInt32(this.Request["CampaignID"]);
        ContactState = Convert.ToInt32(this.Request["ContactState"]);
        IsIncludedParam = Convert.ToInt32(this.Request["IsIncludedParam"]);
        OldPosition = Convert.ToInt32(this.Request["OldPosition"]);
        GoBackURL = Request["GoBackURL"];
        
      }
      catch
      {
        throw new Exception(_["CAMPAIGNS_ContactProcessingControl_BadQueryStringParameters"]);
      }
    }

    private void loadDropDowns()
    {
      // The Firm item is added first and preselected, and Person second. Page_Load relies on this
      // order when it sets SelectedIndex 0 or 1 for an existing contact.
      ListItem itemFirm = new ListItem("Firma", ((int)SubjectType.Firm).ToString());
      itemFirm.Selected = true;
      SaveAsType.Items.Add(itemFirm);
      ListItem itemPerson = new ListItem("Kontaktní Osoba", ((int)SubjectType.Person).ToString());      
      SaveAsType.Items.Add(itemPerson);
      SaveAsType.DataBind();

      // Manager items use the user's email as their value. That email is later stored as
      // Id_Manager on new contacts, and Page_Load uses it to look up the numeric user id.
      UsersDB userDB = new UsersDB();
      ManagerDropDown.DataSource = userDB.GetAllUsers();
      ManagerDropDown.DataTextField = "Name";
      ManagerDropDown.DataValueField = "Email";
      ManagerDropDown.DataBind();

      // The manager is preselected from the linked contact's manager when that email is in the
      // list. Otherwise the current user is preselected, and if neither is found the first item
      // stays selected.
      if (existingContact == null)
      {
        ListItem item = ManagerDropDown.Items.FindByValue(PortalSecurity.UserEmail);
        if (item != null)
          item.Selected = true;        
      }
      else
      {
        ListItem item = ManagerDropDown.Items.FindByValue(existingContact.Id_Manager);
        if (item != null)
          item.Selected = true;
        else
        {
          item = ManagerDropDown.Items.FindByValue(PortalSecurity.UserEmail);
          if (item != null)
            item.Selected = true;
        }
      }

      //Zalozeni vstupni aktivity
			ProductDropDown.DataSource = ProductServices.ListActiveProducts();
			ProductDropDown.DataTextField = "Name";
			ProductDropDown.DataValueField = "PrimaryKey";
			ProductDropDown.DataBind();

      // The placeholder is placed at index 0 with value -1. If it is left selected,
      // CreateBusinessOpportunity uses its text as the opportunity name and -1 as the price list
      // id.
      ProductDropDown.Items.Insert(0, new ListItem(_["DEFAULT_DROPDOWNLIST_TEXT_V2"], (-1).ToString()));
    
    }     

    /// <summary>
    /// On first load, ReadFromQueryString must run before loadDropDowns, because the manager
    /// preselection reads existingContact, which needs CampaignContactID. The code after the if
    /// block runs on postbacks too.
    /// </summary>
    private void Page_Load(object sender, EventArgs e)
    {
      dsDeadLine.AttachedLabel = lblDeadLine;

      if (!IsPostBack)
      {
        ReadFromQueryString();
        loadDropDowns();
      }

      // This runs on every request because Duplicates is not kept in view state. The duplicate
      // list control needs the array each time it binds, and OnPreRender decides from it whether
      // the duplicates row shows.
      LoadDuplicities();
      // Loads the selected manager by email and keeps the first row's UserID. For example, if the
      // manager selected is the current user, that user's id becomes the owner of the opportunity,
      // task and event.
      DataTable users = new DataTable(); users.Load(new UsersDB().GetSingleUser(ManagerDropDown.SelectedItem.Value));
      DataRow user = users.Rows[0];
      this._accountManagerId = (int)user["UserID"];

      if (existingContact != null)
      {
        if (existingContact is IBasicPerson)
        {
          // Index 1 is Person and index 0 is Firm, matching the order of items in loadDropDowns.
          // The list is then disabled, so the type of an already linked subject cannot change. The
          // opportunity row shows only for a person with a primary headquarters.
          SaveAsType.SelectedIndex = 1; //Person
          BORow.Visible = (existingContact.Id_PrimaryHQ != Ixleria.Torlafen.Contacts.Support.NullableGuid.Null);
        }
        else
          SaveAsType.SelectedIndex = 0; //Firm

        SaveAsType.Enabled = false;
      }
    }

    protected Ixleria.Torlafen.Contacts.PublicEntities.IBasicContact[] Duplicates;

    /// <summary>
    /// Returns without a search when the campaign contact is already linked to an existing contact.
    /// Otherwise it searches by the campaign contact's Name alone. If it finds none, Duplicates
    /// stays null and DuplFirms is not made visible here.
    /// </summary>
    private void LoadDuplicities()
    {
      Ixleria.Torlafen.Contacts.PublicEntities.IBasicContact contact;
      
      // if the lead was saved as existing contact, then there are no dublicates
      if (SubjectAlreadyExists(this.campaignContact.SystemId, out contact))
        return;

      // create dummy example object to search contacts
      BasicContactSearchExample example = new BasicContactSearchExample();
      example.Name =  this.campaignContact.Name;

      // search contacts by example - return only activecontact)
      Ixleria.Torlafen.Contacts.PublicEntities.IBasicContact[] contacts;
      contacts = Ixleria.Torlafen.Contacts.Services.Contacts.FindContactsByExample(
          example,
          Ixleria.Torlafen.Contacts.PublicEntities.Search.Type.ActiveContact, null);

      // any candidates for duplicity?
      if (contacts.Length > 0)
      {
        this.Duplicates = contacts;
        this.DuplFirms.Visible = true;
        this.DuplFirms.DataBind();
      }
    }

    private void FillLanguageTexts()
    {
      lblDeadLine.DataBind();
      btnSave.DataBind();
      btnSaveAndNext.DataBind();
      MapToExistingContact.DataBind();

      TaskText.DataBind();
      reqTaskText.DataBind();

      GoBackButton.DataBind();
    }

    /// <summary>
    /// Used by other modules to open this control. The hashtable is passed through as the page's
    /// context parameters.
    /// </summary>
    public static void Redirect(PortalModuleControl control, System.Collections.Hashtable contextParams)
    {
      control.Redirect(typeof(ContactProcessing),
        contextParams);
    }

    private void registerJS()
    {
      string strScript;

      // The doubled braces are string.Format escapes for literal JavaScript braces. {0} and {5}
      // both receive the CreateTask client id, and {1} to {3} the three validators that
      // SetRequiredForTask toggles. On page load, setCheckBox syncs these validators with the
      // checkbox state.
      strScript =
(@"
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

			  function clickBusinessOpportunity(check,div)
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
				"
);

      string script = string.Format(
        strScript,
        CreateTask.ClientID,
        dsDeadLine.txtDate.RequiredField.ClientID,
        reqTaskText.ClientID,        
        reqTaskTextStar.ClientID, 
        DuplicatesRow.ClientID,
        CreateTask.ClientID
        );

      // The block is registered under the key "clickCheck", so ASP.NET emits it once per page even
      // if this runs more than once.
      Page.RegisterClientScriptBlock("clickCheck", script);
    }

    /// <summary>
    /// Runs after postback event handlers, so control state and Duplicates are final here.
    /// FillLanguageTexts rebinds the captions, and the script ids are taken at this point.
    /// </summary>
    protected override void OnPreRender(EventArgs e)
    {
      FillLanguageTexts();

      // When duplicates were found, the map-to-existing checkbox is forced on and disabled. Saving
      // then takes the duplicate branch in SaveDataAlgorithm. Without duplicates, it is unchecked
      // and enabled.
      this.DuplicatesRow.Visible = this.Duplicates != null && this.Duplicates.Length > 0;
      this.MapToExistingContact.Checked = this.DuplicatesRow.Visible;
      this.MapToExistingContact.Enabled = !this.DuplicatesRow.Visible;

      registerJS();
      
      if (this.DuplicatesRow.Visible)
        MapToExistingContact.Attributes.Add("onclick",
          "showHideSlc('" + MapToExistingContact.ClientID + "','" + Tr2.ClientID + "')");

      CreateTask.Attributes.Add("onclick",
					"clickCheck('" + CreateTask.ClientID + "','" + TaskActivityRow.ClientID + "')");

      CreateSoldActivity.Attributes.Add("onclick",
				"clickBusinessOpportunity('" + CreateSoldActivity.ClientID + "','" + Tr1.ClientID + "')");

      // The task row is hidden on the server when the box is unchecked. After that, the clickCheck
      // script shows or hides it in the browser and switches the task validators.
      if (!CreateTask.Checked)
        TaskActivityRow.Style.Add("display", "none");
    }



	

    /// <summary>
    /// Server-side copy of the task text rule, so it still applies when client validation is
    /// skipped. The text is required only when CreateTask is checked.
    /// </summary>
    private void PageValidator_ServerValidate(object o, ServerValidateEventArgs e)
    {
      if (this.CreateTask.Checked && this.TaskText.Text.Length == 0)
      {
        PageValidator.ErrorMessage = _["CAMPAIGNS_ContactProcessingControl_TaskTextNotValid"];
        e.IsValid = false;
      }
      else
        e.IsValid = true;
      
    }

    /// <summary>
    /// Save writes the new subject id and position. An empty id means nothing was saved as a
    /// subject, and then no redirect happens.
    /// </summary>
    private void btnSave_Click(object o, System.EventArgs e)
    {
      System.Guid newSubjectId;
      int businessOpportunityId;
      int currentPosition;
      Save(out newSubjectId, out businessOpportunityId, out currentPosition);
      if (newSubjectId != System.Guid.Empty)
      {

        this.campaignContact.SystemId = newSubjectId;
        CampaignContactServices.UpdateCampaignContact(this.campaignContact);
                
        // businessOpportunityId stays -1 unless an opportunity was created. When one exists, the
        // user goes to its detail with this page as the return URL. Otherwise the user goes to the
        // person or firm detail according to SaveAsType.
        if (businessOpportunityId != -1)
        {
          System.Collections.Hashtable ht = new System.Collections.Hashtable();
          ht.Add("Id", businessOpportunityId);
          ht.Add("GoBackUrl", Server.UrlEncode(Request.Url.AbsoluteUri));
          BusinessOpportunityDetail.Redirect(this, ht);
        }
        else
        {
          if (Convert.ToInt32(this.SaveAsType.SelectedItem.Value) == (int)SubjectType.Person)
            ShowPersonDetail.Redirect(this, newSubjectId);
          else
            ShowFirmDetail.Redirect(this, newSubjectId);
        }
      }
    }
    
    /// <summary>
    /// Stores the current position in OldPosition so a later Go Back click returns to the same
    /// place in the list.
    /// </summary>
    void Save(out System.Guid subjectId, out int businessOpportunityId, out int currentPosition)
    {
      SaveDataAlgorithm(out subjectId, out businessOpportunityId, out currentPosition);
      OldPosition = currentPosition;
    }

    /// <summary>
    /// An empty Guid is treated as not linked, and no lookup is made. Otherwise the result depends
    /// on whether the contacts service finds a contact with that key.
    /// </summary>
    private bool SubjectAlreadyExists(System.Guid subjectId, out Ixleria.Torlafen.Contacts.PublicEntities.IBasicContact contact)
    {
      contact = null;

      if (subjectId == System.Guid.Empty)
        return false;

      contact = Ixleria.Torlafen.Contacts.Services.Contacts.GetBasicContactByPrimaryKey(subjectId);
      if (contact == null)
        return false;
      else
        return true;
    }


    private System.Guid CreateSubjectAsContactPerson(CampaignContact contact)
    {
      NewAddress personAdress;
      int moduleId;
      try
      {
        // A missing or non-numeric setting is replaced by -2. Int32.Parse throws on null or bad
        // text, and the catch handles both.
        moduleId = Int32.Parse(System.Configuration.ConfigurationSettings.AppSettings["InterestCampaignContactModuleId"]);
      }
      catch
      {
        moduleId = -2;
      }


      // The campaign contact has one phone and one email, so each is copied into both the office
      // and home fields. The same address object is passed as both addresses, with the Postal
      // type.
      INewPerson person = new NewPerson();
      person.OfficePhone = new NewPhone(contact.Phone);
      person.HomePhone = new NewPhone(contact.Phone);
      person.Fax = new NewPhone(contact.Fax);
      person.HomeEmail = new NewEmail(contact.Email);
      person.OfficeEmail = new NewEmail(contact.Email);
      person.MobilePhone = new NewPhone(contact.MobilePhone);
      person.FirstName = contact.FirstName;
      person.LastName = contact.LastName;
      person.Note = contact.ContactNote;
      person.Id_Manager = this.ManagerDropDown.SelectedItem.Value;
      person.IsActive = true;

      personAdress = new NewAddress(
        contact.ZIPCode,
        contact.City,
        contact.Country,
        Ixleria.Torlafen.Contacts.Support.NullableGuid.Null,
        "",
        contact.Street);

      System.Guid newPersonId =
        Ixleria.Torlafen.Contacts.Services.Contacts.CreateContact(
        person,
        personAdress,
        personAdress,
        Ixleria.Torlafen.Contacts.PublicEntities.Address.Type.Postal,
        moduleId,
        false);

      // This sets SystemId on the cached campaignContact, not on the parameter. btnSave_Click
      // later sets the same id and persists it.
      campaignContact.SystemId = newPersonId;

      return newPersonId;

    }

    /// <summary>
    /// Same steps as CreateSubjectAsContactPerson, but it builds a firm with Name, ICO and DIC and
    /// has no first or last name fields.
    /// </summary>
    private System.Guid CreateSubjectAsFirm(CampaignContact contact)
    {
      NewAddress firmAdress;
      int moduleId;
      try
      {
        moduleId = Int32.Parse(System.Configuration.ConfigurationSettings.AppSettings["InterestCampaignContactModuleId"]);
      }
      catch
      {
        moduleId = -2;
      }

      INewFirm firm = new NewFirm();
      firm.Phone = new NewPhone(contact.Phone);
      firm.Fax = new NewPhone(contact.Fax);
      firm.Email = new NewEmail(contact.Email);
      firm.Name = contact.Name;
      firm.ICO = contact.ICO;
      firm.DIC = contact.DIC;
      firm.Note = contact.ContactNote;
      firm.Id_Manager = this.ManagerDropDown.SelectedItem.Value;
      firm.IsActive = true;

      firmAdress = new NewAddress(
        contact.ZIPCode,
        contact.City,
        contact.Country,
        Ixleria.Torlafen.Contacts.Support.NullableGuid.Null,
        "",
        contact.Street);

      System.Guid newFirmId =
        Ixleria.Torlafen.Contacts.Services.Contacts.CreateContact(
        firm,
        firmAdress,
        firmAdress,
        Ixleria.Torlafen.Contacts.PublicEntities.Address.Type.Postal,
        moduleId,
        false);

      campaignContact.SystemId = newFirmId;

      return newFirmId;
    }

    /// <summary>
    /// Creates a person linked to the given subject through Id_PrimaryHQ. It is called only after a
    /// new firm is created, and only when the campaign contact has a non-blank first and last name.
    /// The module id is fixed at -1 here.
    /// </summary>
    private System.Guid CreateContactPersonForSubject(System.Guid subjectId, CampaignContact contact)
    {
      INewPerson person = new NewPerson();
      person.Fax = new NewPhone(contact.Fax);
      person.HomeEmail = new NewEmail(contact.Email);
      person.MobilePhone = new NewPhone(contact.MobilePhone);
      person.OfficePhone = new NewPhone(contact.Phone);
      person.HomePhone = new NewPhone(contact.Phone);
      person.OfficeEmail = new NewEmail(contact.Email);
      person.Note = contact.ContactNote;
      person.FirstName = contact.FirstName;
      person.LastName = contact.LastName;
      person.Id_Manager = this.ManagerDropDown.SelectedItem.Value;
      person.IsActive = true;
      person.Id_PrimaryHQ = new Ixleria.Torlafen.Contacts.Support.NullableGuid(subjectId);


      NewAddress personAdress = new NewAddress(
        contact.ZIPCode,
        contact.City,
        contact.Country,
        new Ixleria.Torlafen.Contacts.Support.NullableGuid(Functions.ConvertInt32ToGuid(
        Convert.ToInt32(CountryCZId.ToString()))),
        "",
        contact.Street);

      System.Guid newPersonId =
        Ixleria.Torlafen.Contacts.Services.Contacts.CreateContact(
        person,
        personAdress,
        personAdress,
        Ixleria.Torlafen.Contacts.PublicEntities.Address.Type.Postal,
        -1,
        false);

      return newPersonId;
      

    }

    /// <summary>
    /// Builds the opportunity from the product list: its text becomes the name and its value
    /// becomes the price list id. Revenue and probability are 0, expected close is now, and it is
    /// open. It takes the first active quality and the first business source, or -1 when no source
    /// exists.
    /// </summary>
    private int CreateBusinessOpportunity(System.Guid subjectId, System.Guid contactPersonID)
    {
      System.Collections.ArrayList messages;

      string name = this.ProductDropDown.SelectedItem.Text;
      string description = "";
      int inquiryType = -1;
      int phase = this.BOPhaseId;
      decimal expectedRevenue = new decimal(0);
      decimal probability = new decimal(0);
      System.DateTime expectedClose = DateTime.Now;
      Ixleria.Torlafen.Activities.Shared.NullableDateTime realClose = new NullableDateTime((string)null);
      byte isClosed = 0;

      int qualityDefaultID;
      // A null table throws with a message from _. An empty table fails at Rows[0], because
      // DataRowCollection throws for a missing index.
      DataTable dtQuality = Ixleria.Torlafen.Activities.DataLayer.QualityDataServices.GetAllActiveQuality();
      if (dtQuality == null)
        throw new Exception(_["CAMPAIGNS_ContactProcessingControl_NoQualities"]);

      DataRow quality = dtQuality.Rows[0];
      qualityDefaultID = Convert.ToInt32(quality["id_quality"].ToString());

      int leadSourceNotIn = -1;
      int priceListId = Convert.ToInt32(this.ProductDropDown.SelectedItem.Value);

      IBusinessSource[] businessSources = BusinessSourceServices.ListAllBusinessSources();
      int businessSourceID = -1;
      if (businessSources.Length > 0)
        businessSourceID = businessSources[0].PrimaryKey;
			
      System.Guid subject_Id = subjectId;

      BusinessOpportunity busopp = new BusinessOpportunity(
        name,
        description,
        subject_Id,
        inquiryType,
        phase,
        expectedRevenue,
        probability,
        expectedClose,
        realClose,
        isClosed,
        qualityDefaultID,
        this._accountManagerId,
        leadSourceNotIn, priceListId, businessSourceID, 0);

      busopp.NormalizeAndCheckIntegrity(out messages);
      IBusinessOpportunity newBusinessOpportunity = BusinessOpportunityServices.CreateBusinessOpportunity(busopp);
            
      // The contact person is attached only when one was given. Callers pass Guid.Empty when no
      // person was created or linked.
      if (contactPersonID != System.Guid.Empty)
        BusinessOpportunityServices.AddContactPersonToBusinessOpportunity(
          newBusinessOpportunity.PrimaryKey, contactPersonID);

      return newBusinessOpportunity.PrimaryKey;
    }

    /// <summary>
    /// businessOpportunityId can be -1 when no opportunity was created. The deadline is null unless
    /// a day was chosen in dsDeadLine.
    /// </summary>
    private void CreateTaskForBusinessOpportunity(System.Guid subjectId, int businessOpportunityId)
    {
      string description = this.TaskText.Text.Trim();

      Ixleria.Torlafen.Activities.Shared.NullableDateTime deadLine;
      if (dsDeadLine.SelectedDate.IsNull)
        deadLine = new NullableDateTime((string)null);
      else
        deadLine = new Ixleria.Torlafen.Activities.Shared.NullableDateTime(dsDeadLine.SelectedDate.GetDateTime);
      
      int activityTypeDefaultTask =
        ActivityTypeServices.GetActivityDefaultByKind(Ixleria.Torlafen.Activities.Entities.Activity.Kinds.Task);

      Ixleria.Torlafen.Activities.Shared.NullableGuid recipientGuid;
      // Picks who receives the task. With no linked contact, the subject just saved receives it. A
      // linked firm is the recipient itself. A linked person passes the recipient to its primary
      // headquarters, or to none if it has no headquarters.
      if (this.existingContact == null)
        recipientGuid = new Ixleria.Torlafen.Activities.Shared.NullableGuid(subjectId);
      else
        if (this.existingContact is Ixleria.Torlafen.Contacts.PublicEntities.IBasicPerson)
          if (this.existingContact.Id_PrimaryHQ.IsNull)
            recipientGuid = Ixleria.Torlafen.Activities.Shared.NullableGuid.Null;
          else
            recipientGuid = new Ixleria.Torlafen.Activities.Shared.NullableGuid(((System.Guid)this.existingContact.Id_PrimaryHQ));
        else
          recipientGuid = new Ixleria.Torlafen.Activities.Shared.NullableGuid(this.existingContact.Id_Contact);
            

      Ixleria.Torlafen.Activities.Shared.NullableDateTime result = new Ixleria.Torlafen.Activities.Shared.NullableDateTime((string)null);
      
			Ixleria.Torlafen.Activities.Entities.ITask task =
				new Ixleria.Torlafen.Activities.Entities.Task(
             description,
             null,
             null,
             activityTypeDefaultTask,
             businessOpportunityId,
             recipientGuid,
             Ixleria.Torlafen.Activities.Shared.NullableGuid.Null,
             result, //closed
             deadLine,
              0,
             result,      // pause time
             result,		// start time
             result,  // expended time
             Ixleria.Torlafen.Activities.Entities.Task.Priorities.Normal
             );
      task.OwnerId = this._accountManagerId;
            
      // For a linked person, that person is also recorded as the task's contact person, alongside
      // the headquarters recipient.
      if (this.existingContact is Ixleria.Torlafen.Contacts.PublicEntities.IBasicPerson)
        task.ContactPersonId = new Ixleria.Torlafen.Activities.Shared.NullableGuid(this.existingContact.Id_Contact);
      
      Ixleria.Torlafen.Activities.Services.TaskServices.CreateTask(task);

    }

    /// <summary>
    /// Records that the subject came from, or was contacted in, the named campaign. The choice
    /// depends on whether a contact was already linked before this save. Its date is now, and its
    /// recipient uses the same rules as the task.
    /// </summary>
    private void CreateEventForSubject(System.Guid subjectId, int businessOpportunityId, CampaignContact contact)
    {
      Campaign theCampaign = CampaignServices.GetCampaignByPrimaryKey(contact.CampaignId);

      string eventMessage;
      if (this.existingContact == null)
        eventMessage = _["CAMPAIGNS_ContactProcessingControl_ContactWasCreatedFromCampaign"] + " '" + theCampaign.Name + "'";
      else
        eventMessage = _["CAMPAIGNS_ContactProcessingControl_ContactWasContactedInCampaign"] + " '" + theCampaign.Name + "'";

      NullableDateTime dueDate = new NullableDateTime(DateTime.Now);
      int activityType = ActivityTypeServices.GetActivityDefaultByKind(Activity.Kinds.Event);
      NullableDateTime nullDateTime = new NullableDateTime((string)null);

      Ixleria.Torlafen.Activities.Shared.NullableGuid recipientGuid;
      if (this.existingContact == null)
        recipientGuid = new Ixleria.Torlafen.Activities.Shared.NullableGuid(subjectId);
      else
        if (this.existingContact is Ixleria.Torlafen.Contacts.PublicEntities.IBasicPerson)
          if (this.existingContact.Id_PrimaryHQ.IsNull)
            recipientGuid = Ixleria.Torlafen.Activities.Shared.NullableGuid.Null;
          else
            recipientGuid = new Ixleria.Torlafen.Activities.Shared.NullableGuid(((System.Guid)this.existingContact.Id_PrimaryHQ));
        else
          recipientGuid = new Ixleria.Torlafen.Activities.Shared.NullableGuid(this.existingContact.Id_Contact);

      IEvent theEvent =
					new Ixleria.Torlafen.Activities.Entities.Event(
					 eventMessage,
            null,
            null,
            activityType,
            businessOpportunityId,
						recipientGuid,
						Ixleria.Torlafen.Activities.Shared.NullableGuid.Null,
            dueDate,
            nullDateTime,
            false,
						Ixleria.Torlafen.Activities.Entities.Event.EventDisplayTypes.Movable,
						"",
            false,
						PortalSecurity.UserId,
            PortalSecurity.UserEmail
						);

      // The owner is the selected manager, while the creator arguments passed above are the
      // current portal user's id and email.
      theEvent.OwnerId = this._accountManagerId;

      
      if (this.existingContact is Ixleria.Torlafen.Contacts.PublicEntities.IBasicPerson)
        theEvent.ContactPersonId = new Ixleria.Torlafen.Activities.Shared.NullableGuid(this.existingContact.Id_Contact);

      EventServices.CreateEvent(theEvent);

    }

    /// <summary>
    /// Works in three cases. In the first, no contact is linked and no duplicate is chosen, so a
    /// new person or firm is created. In the second, a chosen duplicate is reused. In the third,
    /// the linked contact is reused. An opportunity is made only when CreateSoldActivity is
    /// checked, a task only when CreateTask is checked, and an event in every case.
    /// </summary>
    private void SaveDataAlgorithm(out System.Guid createdSubjectId, out int businessOpportunityId, out int currentPosition)
    {
      bool isDuplChecked = this.MapToExistingContact.Checked;
      System.Guid duplSubjectID = System.Guid.Empty;

      // The first selected id in the duplicate list becomes the subject. This is read even when
      // the branch below does not use it.
      if (isDuplChecked)
        duplSubjectID = new System.Guid(this.DuplFirms.SelectedIDs[0]);


      createdSubjectId = System.Guid.Empty;
      businessOpportunityId = -1;
      // Taken from the campaign contact before any change, and returned so SaveAndNext can look
      // for the contact after this position.
      currentPosition = this.campaignContact.Position;

      if (this.existingContact == null)
      {
        // if the new subject isn't duplicity of an existing one
        if (isDuplChecked == false)
        {
          // create a new person subject and associate it with the campaign contact
          if (Convert.ToInt32(this.SaveAsType.SelectedItem.Value) == (int)SubjectType.Person)
          {
            createdSubjectId = CreateSubjectAsContactPerson(campaignContact);
          }
          else
          {
            System.Guid newContactPersonId = System.Guid.Empty;
            createdSubjectId = CreateSubjectAsFirm(campaignContact);
            // A contact person is added only when both names are non-null and not blank. For
            // example, FirstName "Jan" with an empty LastName creates the firm alone, and the
            // opportunity then gets Guid.Empty as its contact person.
            if (campaignContact.FirstName != null &&
                campaignContact.FirstName.Trim() != string.Empty &&
                campaignContact.LastName != null &&
                campaignContact.LastName.Trim() != string.Empty)
              newContactPersonId = CreateContactPersonForSubject(createdSubjectId, campaignContact);

            if(this.CreateSoldActivity.Checked)
              businessOpportunityId = CreateBusinessOpportunity(createdSubjectId, newContactPersonId);
          }
          
        }
        else
        {
          createdSubjectId = duplSubjectID;

          // With a duplicate chosen, the opportunity is created only when the type is not Person.
          // It is attached to the duplicate with no contact person.
          if(this.CreateSoldActivity.Checked)
            if (Convert.ToInt32(this.SaveAsType.SelectedItem.Value) != (int)SubjectType.Person)
              businessOpportunityId = CreateBusinessOpportunity(createdSubjectId, System.Guid.Empty);
        }       
      }
      else
      {
        createdSubjectId = campaignContact.SystemId;
        if (this.CreateSoldActivity.Checked)
        {
          // For a linked person with a headquarters, the opportunity goes to the headquarters,
          // with the person as its contact person. Without a headquarters, it is attached to the
          // person directly.
          if (Convert.ToInt32(this.SaveAsType.SelectedItem.Value) == (int)SubjectType.Person)
          {
            if (!this.existingContact.Id_PrimaryHQ._IsNull)
            {
              businessOpportunityId = CreateBusinessOpportunity(
                  (System.Guid)this.existingContact.Id_PrimaryHQ,
                  createdSubjectId);
            }
            else
              businessOpportunityId = CreateBusinessOpportunity(createdSubjectId, System.Guid.Empty);
          }
          else
            businessOpportunityId = CreateBusinessOpportunity(createdSubjectId, System.Guid.Empty);
        }
      }

      if (CreateTask.Checked)
      {
        CreateTaskForBusinessOpportunity(createdSubjectId, businessOpportunityId);
      }
      
      // The event is created on every save, even when neither an opportunity nor a task was
      // requested.
      CreateEventForSubject(createdSubjectId, businessOpportunityId, campaignContact);      
    }

    /// <summary>
    /// Saves like btnSave_Click, then moves on to the contact that follows currentPosition in the
    /// same campaign list, filtered by state and inclusion.
    /// </summary>
    private void btnSaveAndNext_Click(object o, System.EventArgs e)
    {
      System.Guid newSubjectId;
      int businessOpportunityId;
      int currentPosition;
      Save(out newSubjectId, out businessOpportunityId, out currentPosition);
      if (newSubjectId != System.Guid.Empty)
      {
        this.campaignContact.SystemId = newSubjectId;
        CampaignContactServices.UpdateCampaignContact(this.campaignContact);

        CampaignContact nextCampaignContact = 
          CampaignContactServices.GetNextCampaignContactInList(CampaignID, ContactState, IsIncludedParam, currentPosition);
        // When there is no next contact, the user returns to the campaign contact list with the
        // same filters.
        if (nextCampaignContact == null)
        {
          System.Collections.Hashtable ht = new System.Collections.Hashtable();
          ht["IDCampaignContact"] = CampaignContactID;
          ht["State"] = ContactState;
          ht["IsIncluded"] = IsIncludedParam;
          ht["CampaignID"] = CampaignID;
          CampaignContactsListControl.Redirect(this, ht);          
          return;
        }

        System.Collections.Hashtable contextParams = new System.Collections.Hashtable();
        // GoBackURL is URL-encoded again for the next detail page, so the return link passes on to
        // the next contact.
        contextParams["GoBackUrl"] = Server.UrlEncode(GoBackURL);
        contextParams["IDCampaignContact"] = nextCampaignContact.PrimaryKey;
        contextParams["IsIncluded"] = IsIncludedParam.ToString();
        contextParams["Position"] = nextCampaignContact.Position;
        contextParams["ContactState"] = ContactState.ToString();
        contextParams["CampaignID"] = CampaignID.ToString();
        DesktopModules.Campaigns.CampaignContactDetail.Redirect(this, contextParams);        
      }
    }


    #region Handlers of custom controls

    /// <summary>
    /// Data source for the DuplFirms control, wired in InitializeComponent. It returns null when no
    /// duplicates were found in this request.
    /// </summary>
    protected Ixleria.Torlafen.Contacts.PublicEntities.IBasicContact[] DuplFirms_LoadFirms()
    {
      return this.Duplicates;
    }

    #endregion
 

    #region Web Form Designer generated code
        
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit, so the Load, Click and ServerValidate
			// handlers are attached before those events fire.
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{    
      this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
      this.btnSaveAndNext.Click += new System.EventHandler(this.btnSaveAndNext_Click);
      this.PageValidator.ServerValidate += new System.Web.UI.WebControls.ServerValidateEventHandler(this.PageValidator_ServerValidate);
      this.Load += new System.EventHandler(this.Page_Load);
      this.GoBackButton.Click += new System.EventHandler(this.this_GoBackButton_Click);

      this.DuplFirms.CustomLoadFirms += new Firms.GetFirmsEventHandler(this.DuplFirms_LoadFirms);
    }

		#endregion

    /// <summary>
    /// Starts at -1 and is replaced in Page_Load on every request by the selected manager's UserID.
    /// The save code reads it as the owner.
    /// </summary>
    private int _accountManagerId = -1;
	}
}
