/*
 * Shows one person's contact detail inside a portal module, with tabs for firms, activities,
 * documents, business opportunities and, depending on the licence, pharma and software-product
 * tabs. OnInit reads the licence flags and resolves the contact id, first from the module setting
 * and then from the Id_Contact query parameter; the id is kept in ViewState. Page_Load removes
 * tabs the licence does not allow, selects the starting tab on the first request and passes the id
 * to the child controls. OnPreRender fills the display fields, data binds, and turns off editing
 * when the person is marked deleted. The contact is loaded lazily, cached in savedContact and
 * reloaded when the id changes. The button handlers redirect to edit, task or event pages with a
 * GoBackUrl that carries the current tab and id.
 */
namespace ASPNetPortal.DesktopModules.Contacts
{
  using System;
  using System.Collections;
  using System.ComponentModel;
  using System.Data;
  using System.Drawing;
  using System.Web;
  using System.Web.UI;
  using System.Web.UI.HtmlControls;
  using System.Web.UI.WebControls;
  using Coral.Components;
  using Coral.Functions;
  using Coral.WebControls;
  using TALTERIA.CRM.Dorledex;
  using Ixleria.Torlafen.Activities.Entities;
  using Ixleria.Torlafen.Activities.Services;
  using Ixleria.Torlafen.Activities.Web;
  using Ixleria.Torlafen.Contacts.PublicEntities;
  using Ixleria.Torlafen.Contacts.Services;
  using Ixleria.Torlafen.Contacts.Support;
  using Ixleria.Core;
  using Dorledex.Components;
  using TALTERIA.CRM.Dorledex.Components.UserControls;

  public abstract class PersonDetail : CRMWebControl
  {
        /// <summary>
        /// Same setting key as FirmDetail. When a module setting holds a Guid under this key,
        /// InitializeComponent uses it as the contact id ahead of the query string.
        /// </summary>
        internal static string Id_ContactSettingKey = FirmDetail.Id_ContactSettingKey;

    #region Controls

    /// <summary>
    /// Receives the street, city and country of the contact's Address in SetFormularDesign.
    /// </summary>
    protected TALTERIA.CRM.Dorledex.Components.UserControls.ShowOnMap FirmMap;
    /// <summary>
    /// Receives the same address parts taken from the contact's HomeAddress.
    /// </summary>
    protected TALTERIA.CRM.Dorledex.Components.UserControls.ShowOnMap PersonMap;

    #region Contact Data and Email
    protected TALTERIA.CRM.Dorledex.Components.UserControls.Permissions Permissions;
    protected System.Web.UI.WebControls.Label LabelBirthDate;
    protected System.Web.UI.WebControls.Label LabelNameDay;

    #endregion

    protected ASPNetPortal.Components.WebControls.Button IxleriaWebControlButtonDelete;
    protected ASPNetPortal.Components.WebControls.Button IxleriaWebControlButtonDeletePersonData;
    protected System.Web.UI.WebControls.Button ButtonRefresh;
 
    protected Dorledex.DesktopModules.Customization.UserFieldsLoaderControl UserFieldsLoader;

    protected ASPNetPortal.DesktopModules.Pharma.LabourCalendarControl LabourCalendar;
    protected Dorledex.DesktopModules.Pharma.TreatmentStatisticsListControl TreatmentStatisticList;
    protected Dorledex.DesktopModules.Pharma.TargetingMonthControl TargetingControl;
    protected Dorledex.DesktopModules.Pharma.ReferenceListControl ReferenceListControl;

    /// <summary>
    /// HideUnAllowedTabs removes tabs from this strip by ID, and SelectedBookmark reads and writes
    /// its SelectedIndex.
    /// </summary>
    protected Microsoft.Web.UI.WebControls.TabStrip TabStrip_Detail;
    /// <summary>
    /// Holds the page views that pair with the tabs. Unlicensed ones are removed by ID together
    /// with their tabs.
    /// </summary>
    protected Microsoft.Web.UI.WebControls.MultiPage MultiPage1;
    protected ASPNetPortal.Components.WebControls.LabelExtended LabelExtendedPersonsPrimaryHQ;
    protected System.Web.UI.WebControls.HyperLink HyperlinkChosePrimaryHQ;
    protected ASPNetPortal.Components.WebControls.ImageButtonExtended ImageButtonRemovePrimaryHQ;
    protected System.Web.UI.WebControls.Button ButtonEditPerson;
    protected System.Web.UI.WebControls.Button ButtonNewPerson;
    protected ASPNetPortal.Components.WebControls.Image ImageChoosePrimaryHQ;
    protected System.Web.UI.WebControls.Panel PanelPersonDetail;
    protected Ixleria.Torlafen.Activities.Web.ActivitiesForPerson personActivities;
    protected System.Web.UI.WebControls.Label lblFirstName;
    protected System.Web.UI.WebControls.Label lblLastName;
    protected System.Web.UI.WebControls.Label lblCategory;
    protected System.Web.UI.WebControls.Label lblPosition;
    protected ASPNetPortal.Components.WebControls.TextAreaControl lblNote;
    protected System.Web.UI.WebControls.Label lblSalutation;
    protected System.Web.UI.WebControls.Label lblFirmAddressStreet;
    protected System.Web.UI.WebControls.Label lblFirmAddressZIPCode;
    protected System.Web.UI.WebControls.Label lblFirmAddressCity;
    protected System.Web.UI.WebControls.Label lblFirmAddressCountry;
    protected ASPNetPortal.Components.WebControls.TextAreaControl lblFirmAddressNote;
    protected System.Web.UI.WebControls.Label lblPersonAddressStreet;
    protected System.Web.UI.WebControls.Label lblPersonAddressZIPCode;
    protected System.Web.UI.WebControls.Label lblPersonAddressCity;
    protected System.Web.UI.WebControls.Label lblPersonAddressCountry;
    protected ASPNetPortal.Components.WebControls.TextAreaControl lblPersonAddressNote;
    protected ASPNetPortal.Components.WebControls.ImageButtonExtended ImageButtonCreateEvent;
    protected ASPNetPortal.Components.WebControls.ImageButtonExtended ImageButtonCreateTask;
    protected ASPNetPortal.Components.WebControls.ImageButtonExtended ImageButtonCreatePhoneMessage;
    protected ASPNetPortal.Components.WebControls.ImageButtonExtended ImageButtonDeleteEvent;
    protected FirmsForPerson FirmsForPerson1;
    /// <summary>
    /// Set by SetFormularDesign to an inline CSS visibility rule taken from the contact's
    /// IsNoteVisible flag. It is not read anywhere in this class.
    /// </summary>
    protected string style;
    protected System.Web.UI.HtmlControls.HtmlImage ImageSetVisibility;
    protected System.Web.UI.WebControls.Panel PanelNote;
    protected ASPNetPortal.DesktopModules.Documents.Document documents;
    protected ASPNetPortal.Components.WebControls.ImageButtonExtended ExportPersonsActivitiesToCSVImageButtonExtended;
    protected Ixleria.Torlafen.Activities.Web.BusinessOpportunityCustomerList BusinessOpportunity;
    protected Dorledex.DesktopModules.Pharma.SpecializationChooser SpecChooser;
    protected System.Web.UI.HtmlControls.HtmlAnchor CopyToClipBoardSendingAddress;
    protected System.Web.UI.HtmlControls.HtmlAnchor CopyToClipBoardHomeAddress;

    protected Dorledex.DesktopModules.Contacts.SWProductsControl SWProductsCtrl;
    protected global::CallCentrum.CTICaller.CTICall CTICallContactOfficePhone;
    protected global::CallCentrum.CTICaller.CTICall CTICallContactHomePhone;
    protected global::CallCentrum.CTICaller.CTICall CTICallContactMobile;
    #endregion

    #region Variables
    /// <summary>
    /// Set by the edit button's command handler. OnPreRender checks it and redirects, so the
    /// redirect happens after the postback events have run.
    /// </summary>
    bool GoToEditation = false;
    /// <summary>
    /// The three licence and feature flags are set in OnInit, before Page_Load and
    /// HideUnAllowedTabs read them.
    /// </summary>
    protected bool isPharmaAllowed = false;
    protected bool isSPSSAllowed = false;
    bool isCTIEnabled = false;
    /// <summary>
    /// Guid.Empty marks "no contact". Id_Contact returns it when ViewState holds no id, and
    /// reloadContact will not load a contact for it.
    /// </summary>
    System.Guid defaultId_Contact = System.Guid.Empty;
    /// <summary>
    /// Both addresses are assigned only in PreparePropertiesForDataBinding, and only when the
    /// contact has them. Otherwise they stay null.
    /// </summary>
    IAddress homeAddress = null;
    IAddress officeAddress = null;

    /// <summary>
    /// Cache for SubPerson. It stays null while the contact has no primary HQ or the lookup finds
    /// nothing.
    /// </summary>
    ISubordinatedPerson _SubPerson = null;
    #endregion

    #region SelectedTabIndex
    /// <summary>
    /// Selected Tab Index for module
    /// </summary>
    public int SelectedBookmark
    {
      get
      {
        // Tab indexes count only the tabs left after HideUnAllowedTabs has removed the unlicensed
        // ones.
        return this.TabStrip_Detail.SelectedIndex;
      }
      set
      {
        // Any exception thrown by the tab strip is swallowed, so a bad index does not fail the
        // request.
        try
        {
          this.TabStrip_Detail.SelectedIndex = value;
        }
        catch
        {}
      }
    }
    #endregion

    /// <summary>
    /// Values run from 0 for Informations to 9 for SWProducts, in declaration order.
    /// </summary>
    public enum PersonDetailEnum
    {
      Informations,
      Firms,
      Activities,
      Documents,
      LabourHours,
      TreatmentStatistic,
      Targeting,
      Reference,
      BusinessOpportunities,
      SWProducts
    }

    #region Page_Load

    private void Page_Load(object sender, System.EventArgs e)
    {
      // Runs on every request, including postbacks, and before the starting tab is selected.
      this.HideUnAllowedTabs();
      // Only on the first request is the tab taken from the query string. On postbacks the
      // selection is left as the tab strip restored it.
      if(!IsPostBack)
        this.InitMyControls();

      // Every step that needs a contact is guarded by this check. With an empty id the detail
      // panel is not made visible here.
      if (Id_Contact != System.Guid.Empty)
      {
        this.Permissions.IdEntity = Id_Contact;
        this.Permissions.Entity = Talteria.CRM.Permission.Entities.EnumEntityType.Contact;

        this.PanelPersonDetail.Visible = true;
        this.FirmsForPerson1.Person = this.Contact;
        this.BusinessOpportunity.PersonDetailContainer = this;

        // The pharma child controls get the id only when licensed. Otherwise HideUnAllowedTabs has
        // already hidden them.
        if (this.isPharmaAllowed)
        {
          this.TreatmentStatisticList.IdContact = this.Id_Contact;
          this.TargetingControl.IdContact = this.Id_Contact;
          this.ReferenceListControl.IdContact = this.Id_Contact;
        }

        //check if is entered primary hq to function get program for person
        this.SWProductsCtrl.IdContact = this.Contact.Id_PrimaryHQ;
        // IdContact receives the primary HQ id, which may be NullableGuid.Null, while IdPerson
        // wraps the person's own id.
        this.SWProductsCtrl.IdPerson = new Ixleria.Torlafen.Contacts.Support.NullableGuid(this.Contact.Id_Contact);

        // SetFormularDesign fills the labels and sets the remove button's visibility, which
        // OnPreRender later reads.
        this.SetFormularDesign();
        this.AddingControlsOnTabs();
      }

      // Applied whether or not a contact is set.
      personActivities.BaseActivityList.Lister.SpecialFunctionsVisible = false;
    }
    #endregion

    #region Contact
    /// <summary>
    /// Cached contact. reloadContact replaces it whenever its id no longer matches Id_Contact.
    /// </summary>
    BasicContact savedContact;

    /// <summary>
    /// Loads when nothing is cached and the id is not empty, or when the cached contact's id
    /// differs from Id_Contact. For example, after Id_Contact changes from A to B, the cached A no
    /// longer matches, so B is fetched. An empty id with nothing cached loads nothing, and Contact
    /// then returns null.
    /// </summary>
    private void reloadContact()
    {
      if (
        (this.savedContact == null && Id_Contact != this.defaultId_Contact)
        ||
        (
        this.savedContact != null
        && savedContact.Id_Contact != Id_Contact
        )
        )
      {
        this.savedContact = (BasicContact) Contacts.GetPersonById(this.Id_Contact);

        // An id that matches no person fails loudly with a localized message instead of leaving
        // the cache empty.
        if (this.savedContact == null)
          throw new System.ApplicationException(@_["CONTACTS_PersonDetail_PersonNotExists"]);
      }
    }

    /// <summary>
    /// Every access goes through reloadContact, so the value follows the current Id_Contact. It is
    /// null when no id is set.
    /// </summary>
    public Person Contact
    {
      get
      {
        this.reloadContact();
        return (Person) this.savedContact;
      }
    }

    /// <summary>
    /// Stored in ViewState so the id survives postbacks.
    /// </summary>
    public System.Guid Id_Contact
    {
      get
      {
        object result = this.ViewState["id_Contact"];
        if (result != null)
          return (System.Guid) result;
        else
          return this.defaultId_Contact;
      }
      set
      {
        // Guid.Empty is ignored, so the id cannot be cleared through this setter. Any other value
        // is stored and the contact is loaded at once, so an unknown id throws here.
        if (this.defaultId_Contact != value)
        {
          this.ViewState["id_Contact"] = value;
          this.reloadContact();
        }
      }
    }
    #endregion

    #region ContactAddress

    /// <summary>
    /// Null until PreparePropertiesForDataBinding has run in OnPreRender.
    /// </summary>
    public IAddress ContactHomeAddress
    {
      get { return this.homeAddress; }
    }

    public IAddress ContactOfficeAddress
    {
      get { return this.officeAddress; }
    }

    #endregion

    #region DetailProperties

    /// <summary>
    /// This field and the other display fields below are filled in PreparePropertiesForDataBinding.
    /// Before that they are null.
    /// </summary>
    string contactBirthDate;
    public string ContactBirthDate
    {
      get { return this.contactBirthDate; }
    }

    string contactNameDay;
    public string ContactNameDay
    {
      get { return this.contactNameDay; }
    }

    string contactTerritory;
    public string ContactTerritory
    {
      get { return this.contactTerritory; }
    }


    /// <summary>
    /// Looks up the person's link to the primary HQ only when a primary HQ is set. A null result is
    /// not cached, so the lookup repeats on the next access.
    /// </summary>
    private ISubordinatedPerson SubPerson
    {
      get
      {
        if (this._SubPerson != null)
          return this._SubPerson;
        else
        {
          if (this.Contact != null)
            if (Contact.Id_PrimaryHQ != NullableGuid.Null)
              this._SubPerson = Contacts.GetSuperiorHQForPersonWithData(Contact.Id_Contact,(System.Guid)Contact.Id_PrimaryHQ);

          return this._SubPerson;
        }
      }
    }

    /// <summary>
    /// Built from the HQ link's phone, or as an empty Phone when there is no link, and cached after
    /// the first access. The getter therefore never returns null.
    /// </summary>
    IPhone contactOfficePhone;
    public IPhone ContactOfficePhone
    {
      get
      {
        if (this.contactOfficePhone != null)
          return contactOfficePhone;
        else
        {
          if (this.SubPerson != null)
            contactOfficePhone = new Phone(this.SubPerson.Phone);
          else
            contactOfficePhone = new Phone(); //empty
          return contactOfficePhone;
        }
      }
    }

    /// <summary>
    /// Same caching and fallback as ContactOfficePhone, using the HQ link's fax.
    /// </summary>
    IPhone contactOfficeFax;
    public IPhone ContactOfficeFax
    {
      get
      {
        if (this.contactOfficeFax != null)
          return contactOfficeFax;
        else
        {
          if (this.SubPerson != null)
            contactOfficeFax = new Phone(this.SubPerson.Fax);
          else
            contactOfficeFax = new Phone(); //empty
          return contactOfficeFax;
        }
      }
    }

    /// <summary>
    /// This phone and the contact fields that follow become non-null, possibly empty instances once
    /// PreparePropertiesForDataBinding has run.
    /// </summary>
    IPhone contactHomePhone;
    public IPhone ContactHomePhone
    {
      get { return this.contactHomePhone; }
    }

    IPhone contactMobilePhone;
    public IPhone ContactMobilePhone
    {
      get { return this.contactMobilePhone; }
    }

    IPhone contactFax;
    public IPhone ContactFax
    {
      get { return this.contactFax; }
    }

    IEmail contactOfficeEmail;
    public IEmail ContactOfficeEmail
    {
      get { return this.contactOfficeEmail; }
    }

    IEmail contactHomeEmail;
    public IEmail ContactHomeEmail
    {
      get { return this.contactHomeEmail; }
    }

    IWWW contactOfficeWWW;
    public IWWW ContactOfficeWWW
    {
      get { return this.contactOfficeWWW; }
    }

    IWWW contactPersonalWWW;
    public IWWW ContactPersonalWWW
    {
      get { return this.contactPersonalWWW; }
    }

    string contactCreatedDate;
    public string ContactCreatedDate
    {
      get { return this.contactCreatedDate; }
    }

    string contactModifiedDate;
    public string ContactModifiedDate
    {
      get { return this.contactModifiedDate; }
    }

    #endregion

    /// <summary>
    /// Runs after all postback handlers, so the edit redirect, data binding and enabled states
    /// reflect what those handlers changed.
    /// </summary>
    protected override void OnPreRender(EventArgs e)
    {
      base.OnPreRender(e);

      #region GoToEdit
      if (this.GoToEditation)
      {
        Hashtable UrlParameters = new Hashtable();
        // The return address is the current URL combined with GetGoBackParams. The edit page can
        // then bring the user back to the same tab and person.
        string action = StringFunctions.CheckAndRebuildUri(Request.Url, GetGoBackParams());
        action = Server.UrlEncode(action);
        UrlParameters.Add("GoBackUrl", action);
        UrlParameters.Add("IdContact", Id_Contact);
        EditPersonDetail.Redirect((ASPNetPortal.PortalModuleControl)this, UrlParameters);
      }
      #endregion
      if (this.Id_Contact != System.Guid.Empty)
      {
        // add JS formula
        this.ImageSetVisibility.Attributes.Add("onclick", string.Format("SetVisibility_{0}(this);", this.ClientID));
        this.RegisterFunction();

        // Fills the fields behind the public Contact* properties before DataBind runs.
        this.PreparePropertiesForDataBinding();
        this.DataBind();
        // After the DataBind, which would bind the chooser's lists afresh and drop the stored ticks.
        if (this.isPharmaAllowed)
          this.SpecChooser.LoadControl(this.Id_Contact);
        // lblNote.Text was filled by SetFormularDesign during Page_Load, so an empty note hides
        // the whole panel.
        if (ASPNetPortal.Functions.IsEmptyString(this.lblNote.Text))
          this.PanelNote.Visible = false;

        // Mirrors the remove button's visibility, which SetFormularDesign sets to true on every
        // load with an id and the remove handler sets to false. "New person" is offered only when
        // the primary-HQ row is active and a primary HQ is set.
        ButtonNewPerson.Visible = ImageButtonRemovePrimaryHQ.Visible && this.Contact.Id_PrimaryHQ != NullableGuid.Null;
      }

      // Export is offered only when the activity list holds at least one item.
      this.ExportPersonsActivitiesToCSVImageButtonExtended.Enabled = this.personActivities.BaseActivityList.Lister.NumberOfItems > 0;

      // Ted clovek je oznaceny ako Deleted; v PersonModule nastavujeme obsah detailu na tohto cloveka.
      bool needPreview = this.Contact != null && this.Contact.IsDeleted;

      // needPreview is true only for a loaded contact marked deleted. Refresh is then enabled and
      // every editing action below is disabled. With no contact it is false.
      this.ButtonRefresh.Enabled = needPreview;
      
      this.HyperlinkChosePrimaryHQ.Enabled = !needPreview;
      this.ImageChoosePrimaryHQ.ImageUrl = needPreview ? "~/Images/lupa_no.gif" : "~/Images/lupa2.gif";
      this.ImageButtonRemovePrimaryHQ.Enabled = !needPreview;
      this.ButtonEditPerson.Enabled = !needPreview;
      this.IxleriaWebControlButtonDelete.Enabled = !needPreview;

      // Shown only to administrators on pharma licences. The click handler checks the role again.
      if ((isPharmaAllowed)&&(PortalSecurity.IsInRole(PortalSecurity.EnumRoles.Administrator)))
        IxleriaWebControlButtonDeletePersonData.Visible = true;
      else
        IxleriaWebControlButtonDeletePersonData.Visible = false;

      this.ButtonNewPerson.Enabled = !needPreview;

      this.ImageButtonCreateEvent.Enabled = !needPreview; //create new activity
      this.ImageButtonCreateTask.Enabled = !needPreview; // create new activity
      this.ImageButtonCreatePhoneMessage.Enabled = !needPreview;
      this.ImageButtonDeleteEvent.Enabled = !needPreview;

      this.personActivities.Editable = !needPreview;
      this.documents.Editable = !needPreview;
      this.FirmsForPerson1.Editable = !needPreview; //business contacts
      this.BusinessOpportunity.Editable = !needPreview;

      // An empty id becomes the all-zero Guid text in the e-mail list URL.
      string id_Contact = Id_Contact.ToString();

      // Both values default to an empty string. The highlight id falls back to the tab id when
      // highlighttabid is absent.
      string tabId = "";
      string highlevelId = "";
      if (Request["tabid"] != null)
        tabId = Request["tabid"].ToString();
      if (Request["highlighttabid"] != null)
        highlevelId = Request["highlighttabid"].ToString();
      else
        highlevelId = tabId;

      string url = Dorledex.Functions.GetCurrentFullURL + "/DesktopModules/Documents/emailList.aspx?contactid=" + id_Contact + "&mid=" + ModuleId + "&tabid=" + tabId + "&highlightedtabid=" + highlevelId;
      // Popup of 640 by 480 pixels for the e-mail list of this contact, opened in a new window.
      ASPNetPortal.Components.JSObjects.WindowOpen newWindow =
        new ASPNetPortal.Components.JSObjects.WindowOpen(url);
      newWindow.MenuBar = false;
      newWindow.Location = false;
      newWindow.Resizable = true;
      newWindow.ScrollBars = true;
      newWindow.ToolBar = false;
      newWindow.Status = true;
      newWindow.TitleBar = false;
      newWindow.Height = 480;
      newWindow.Width = 640;
      newWindow.Target = 
        ASPNetPortal.Components.JSObjects.WindowOpenEnumerationTypes.Target.Blank;
      // Stores the name of the registered open-window function, which ShowModalDlgJs exposes to
      // the markup.
      this.woFunction = newWindow.RegisterOpenNewWindowScript(this.Page, this.ClientID, false);

      this.LabelBirthDate.Text = this.ContactBirthDate;
      this.LabelNameDay.Text = this.ContactNameDay;

      // A birth date or name day that falls on today is shown in red.
      if (this.Contact != null && !this.Contact.BirthDate.IsNull)
        if (ASPNetPortal.Functions.IsToday(this.Contact.BirthDate.GetDateTime))
          this.LabelBirthDate.ForeColor = System.Drawing.Color.Red;
      if (this.Contact != null && !this.Contact.NameDay.IsNull)
        if (ASPNetPortal.Functions.IsToday(this.Contact.NameDay.GetDateTime))
          this.LabelNameDay.ForeColor = System.Drawing.Color.Red;

      // The copy-to-clipboard anchors appear only with the SPSS customization level.
      this.CopyToClipBoardHomeAddress.Visible = this.CopyToClipBoardSendingAddress.Visible = isSPSSAllowed;

      // The office phone getter never returns null. The home and mobile numbers stay null when
      // PreparePropertiesForDataBinding did not run because no id was set.
      this.CTICallContactOfficePhone.Visible = isCTIEnabled;
      if (this.ContactOfficePhone != null)
        this.CTICallContactOfficePhone.PhoneNumber = this.ContactOfficePhone.Number;
      this.CTICallContactHomePhone.Visible = isCTIEnabled;
      if (this.ContactHomePhone != null)
        this.CTICallContactHomePhone.PhoneNumber = this.ContactHomePhone.Number;
      this.CTICallContactMobile.Visible = isCTIEnabled;
      if (this.ContactMobilePhone != null)
        this.CTICallContactMobile.PhoneNumber = this.ContactMobilePhone.Number;
    }

    /// <summary>
    /// Emits the client function SetVisibility_&lt;ClientID&gt;, which toggles the note field's CSS
    /// visibility and swaps the toggle image. It uses the image element's HideImgSrc and ShowImgSrc
    /// attributes, which this class never sets.
    /// </summary>
    void RegisterFunction()
    {
      // Format slots: {0} is the note's client id, {1} is this control's ClientID and {2} is the
      // images folder. Doubled braces produce literal braces in String.Format.
      string showhideString = @"
      <script language=""JavaScript"">
      <!--
        function SetVisibility_{1}(imageChanger)
        {{
          var elementField = document.forms[0].elements['{0}'];
          
          if( elementField )
          {{
            if(elementField.style.visibility == 'hidden')
            {{
              imageChanger.src = '{2}' + imageChanger.HideImgSrc;
              elementField.style.visibility = 'visible';            
            }}
            else
            {{
              imageChanger.src = '{2}' + imageChanger.ShowImgSrc;
              elementField.style.visibility = 'hidden';
            }} 
          }}
        }}
      //-->
      </script>";      
      // The key includes ClientID, so each instance of the control registers its own block.
      this.Page.RegisterClientScriptBlock("SetVisibility_" + this.ClientID + "(" + this + ")", 
        String.Format(showhideString, this.lblNote.ClientID, this.ClientID, Dorledex.Functions.GetCurrentImagesFolder));

    }

    #region Firms
    /// <summary>
    /// Returns the person's headquarters without the primary HQ, keeping only undeleted ones. For
    /// example, HQs A, B and C with B primary give A and C, minus any deleted. A missing contact or
    /// HQ list gives an empty array.
    /// </summary>
    private IBasicContact[] contacts_LoadFirms()
    {
      if (this.Contact == null || this.Contact.HeadQuarters == null)
        return new IBasicContact[0];

      IBasicContact[] resultArray = this.Contact.HeadQuarters;
      // vytvorime zoznam firiem bez primarnej firmy. Ostatne (deleted...) neupravujeme.
      if (Contact.Id_PrimaryHQ != NullableGuid.Null)
      {
        System.Collections.ArrayList al = new ArrayList();

        foreach (IBasicContact contact in resultArray)
        {
          // Only the primary HQ is removed here. Deleted entries are left for the final helper to
          // filter out.
          if (contact.Id_Contact != Contact.Id_PrimaryHQ.ToGuid())
            al.Add(contact);
        }

        resultArray = (IBasicContact[])al.ToArray(typeof(IBasicContact));
      }
      return Dorledex.Components.Functions.GetArrayOfUndeletedContacts(resultArray);
    }

    #endregion

    #region PreparePropertiesForDataBinding
    /// <summary>
    ///  Pripravi instancne premenne pre viazanie dat
    /// </summary>
    private void PreparePropertiesForDataBinding()
    {
      // ak ma osoba dresu, pouzi ju
      if (this.Contact.HomeAddress != null)
        this.homeAddress = this.Contact.HomeAddress;

      // The office address is taken only when present. Otherwise the field keeps its earlier
      // value.
      if (this.Contact.OfficeAddress != null)
        this.officeAddress = this.Contact.OfficeAddress;

      if (this.Contact.BirthDate != null)
        this.contactBirthDate = this.Contact.BirthDate.ToDateString();
      else
        this.contactBirthDate = string.Empty;

      // Removes the last four characters of the date text. A 10-character string keeps its first
      // 6.
      if (this.Contact.NameDay != null)
        this.contactNameDay = this.Contact.NameDay.ToDateString().Remove(
          this.Contact.NameDay.ToDateString().Length - 4, 4);
      else
        this.contactNameDay = string.Empty;

      if (this.Contact.Territory != null)
        this.contactTerritory = this.Contact.Territory.Name;
      else
        this.contactTerritory = string.Empty;

      // DateTime.MinValue means no creation date. The format gives day and month without leading
      // zeros and a four-digit year.
      if(this.Contact.CreatedDate != DateTime.MinValue)
        this.contactCreatedDate = this.Contact.CreatedDate.ToString("d.M.yyyy");
      else
        this.contactCreatedDate = string.Empty;

      // ModifiedDate uses NullableDateTime.Null as its "not set" value.
      if (this.Contact.ModifiedDate != NullableDateTime.Null)
        this.contactModifiedDate = this.Contact.ModifiedDate.ToDateString();
      else
        this.contactModifiedDate = string.Empty;

      // sem sa pokusa vlozit premenna pretoze do labelu nevie vlozit null
      if (this.Contact.HomePhone != null)
        this.contactHomePhone = this.Contact.HomePhone;
      else
        this.contactHomePhone = new Phone();

      // Each contact channel falls back to an empty instance, so bound labels never receive null.
      if (this.Contact.MobilePhone != null)
        this.contactMobilePhone = this.Contact.MobilePhone;
      else
        this.contactMobilePhone = new Phone();

      if (this.Contact.Fax != null)
        this.contactFax = this.Contact.Fax;
      else
        this.contactFax = new Phone();

      if (this.Contact.OfficeEmail != null)
        this.contactOfficeEmail = this.Contact.OfficeEmail;
      else
        this.contactOfficeEmail = new Email();

      if (this.Contact.HomeEmail != null)
        this.contactHomeEmail = this.Contact.HomeEmail;
      else
        this.contactHomeEmail = new Email();

      if (this.Contact.OfficeWWW != null)
        this.contactOfficeWWW = this.Contact.OfficeWWW;
      else
        this.contactOfficeWWW = new WWW();

      if (this.Contact.PersonalWWW != null)
        this.contactPersonalWWW = this.Contact.PersonalWWW;
      else
        this.contactPersonalWWW = new WWW();
    }
    #endregion

    // Daj tlacidla na prageov, etc...
    private void AddingControlsOnTabs()
    {
      // Hands the contact id to the documents, business-opportunity, activities and
      // labour-calendar tabs.
      this.documents.ContactId = Id_Contact;
      this.BusinessOpportunity.CustomerId = Id_Contact.ToString();

      // Poznamky a aktivity na jeden tab po novom...
      this.personActivities.IdPerson = Contact.Id_Contact;
      this.LabourCalendar.ContactId = Id_Contact;
    }

    /// <summary>
    /// Redirects a module to this control with the contact id as a parameter, which
    /// InitializeComponent reads back.
    /// </summary>
    public static void Redirect(ASPNetPortal.PortalModuleControl control, System.Guid Id_Contact)
    {
      control.Redirect(typeof(PersonDetail),
        new string[] { "Id_Contact", Id_Contact.ToString() });
    }

    /// <summary>
    /// Refreshes the contact on the service side, passing its primary HQ, then reloads the cached
    /// copy directly. It is reachable only while the contact is deleted, because OnPreRender
    /// enables the button only then.
    /// </summary>
    private void ButtonRefresh_Command(object sender, CommandEventArgs e)
    {
      Contacts.RefreshContact(Contact.Id_Contact, Contact.Id_PrimaryHQ);
      this.savedContact = (BasicContact)Contacts.GetPersonById(Id_Contact);
    }

    /// <summary>
    /// Ulozenie zoznamu aktivit osoby funkciou personActivities.BaseActivityList.Lister.ExportToCSV()
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ExportPersonsActivitiesToCSVImageButtonExtended_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
      // The export is done entirely by the activity lister.
      personActivities.BaseActivityList.Lister.ExportToCSV();
    }

    /// <summary>
    /// Calls the contact service's DeleteContact with false as the second argument, then returns to
    /// the portal's initial tab.
    /// </summary>
    private void IxleriaWebControlButtonDelete_Click(object source, System.EventArgs e)
    {
      // Oznaci osobu ako vymazanu.
      Ixleria.Torlafen.Contacts.Services.Contacts.DeleteContact(Id_Contact, false);
      ASPNetPortal.PortalFunctions.GoToInitialTab();
    }

    /// <summary>
    /// The role is checked again on the server, not only through the button's visibility.
    /// </summary>
    private void IxleriaWebControlButtonDeletePersonData_ServerClick(object sender, System.EventArgs e)
    {
      if (PortalSecurity.IsInRole(PortalSecurity.EnumRoles.Administrator))
      {        
        //cez webovu metodu nastavi personalne udaje kontaktu ako deleted
        global::Pharma.Services.Contacts.DeleteContactPersonalData(this.Contact.Id_Contact, PortalSecurity.UserId);
        ASPNetPortal.PortalFunctions.GoToInitialTab();
      }
    }

    private void ImageButtonCreatePhoneMessage_Click(object source, System.Web.UI.ImageClickEventArgs e)
    {
      // Opens the phone message page without passing any contact data.
      this.Response.Redirect(ASPNetPortal.Functions.GetCurrentFullURL + "/DesktopModules/Activities/PhoneCallMessage.aspx");
    }

    /// <summary>
    /// Novy TASK.
    /// pri vytvarani: automaticky vypln do adresara zakaznika FIRMU a do Kontaktnej osoby OSOBU.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ImageButtonCreateTask_Click(object sender, ImageClickEventArgs e)
    {
      // The task page gets a return URL, the default task type, the primary HQ as customer when
      // set, and this person as contact person when the id is not empty.
      Hashtable UrlParameters = new Hashtable();
      string action = StringFunctions.CheckAndRebuildUri(Request.Url, GetGoBackParams());
      UrlParameters.Add("GoBackUrl", Server.UrlEncode(action));
      UrlParameters.Add("IdTaskType", ActivityTypeServices.GetActivityDefaultByKind(Activity.Kinds.NormalTask));
      if (this.Contact.Id_PrimaryHQ != NullableGuid.Null)
        UrlParameters.Add("idCustomer", this.Contact.Id_PrimaryHQ);
      if (Id_Contact != System.Guid.Empty)
        UrlParameters.Add("idContactPerson", Id_Contact);
      UrlParameters.Add("UseReferrer", false);
      Ixleria.Torlafen.Activities.Web.EditTaskControl.Redirect(this, UrlParameters);
    }

    private void ImageButtonCreateEvent_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
      // Same as the task case, but without the customer and using the default event type.
      Hashtable UrlParameters = new Hashtable();
      string action = StringFunctions.CheckAndRebuildUri(Request.Url, GetGoBackParams());
      UrlParameters.Add("GoBackUrl", Server.UrlEncode(action));
      UrlParameters.Add("type", ActivityTypeServices.GetActivityDefaultByKind(Activity.Kinds.Event));

      if (Id_Contact != System.Guid.Empty)
        UrlParameters.Add("idContactPerson", Id_Contact);
      UrlParameters.Add("UseReferrer", false);
      Ixleria.Torlafen.Activities.Web.EditEvent.Redirect(this, UrlParameters);
    }

    private void ImageButtonDeleteEvent_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
    }

    /// <summary>
    /// Hides the button first, so the change shows and the HQ is removed only once, then clears the
    /// primary HQ, resets the label and reloads the detail.
    /// </summary>
    private void ImageButtonRemovePrimaryHQ_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
      this.ImageButtonRemovePrimaryHQ.Visible = false; //svolim mu vymazat len raz (aby bola vidiet zmena)
      Contacts.SetPrimaryHQForContact(Id_Contact, NullableGuid.Null, false);
      LabelExtendedPersonsPrimaryHQ.UseDefaultText();
      ShowPersonDetail.Redirect(Id_Contact);
    }

    /// <summary>
    /// Sends the user to the HQ assignment page with a return URL and this contact's id.
    /// </summary>
    private void AssignParentContactsButton_OnClick(object sender, EventArgs e)
    {
      Hashtable UrlParameters = new Hashtable();
      string action = StringFunctions.CheckAndRebuildUri(Request.Url, GetGoBackParams());
      action = Server.UrlEncode(action);
      UrlParameters.Add("GoBackUrl", action);
      UrlParameters.Add("Id_Contact", Id_Contact);
      AssignHQsToPerson.Redirect(this, UrlParameters);
    }

    private void RemoveParentContactsButton_OnClick(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Shared by the edit and new-person buttons, told apart by CommandName. Editing sets a flag
    /// that OnPreRender turns into a redirect.
    /// </summary>
    private void GoToEditPersonDetailPage(object sender, CommandEventArgs e)
    {
      if (e.CommandName == "newPerson")
      {
        // The new person is created under this person's primary HQ. The cast assumes a primary HQ
        // exists, which the visibility of ButtonNewPerson requires.
        EditPersonDetail.Redirect((System.Guid)this.Contact.Id_PrimaryHQ);
      }
      else
        GoToEditation = true;     //Edit - Id ma nastavene priamo to EditPersonDetail
    }

    #region Component Designer generated code
    /// <summary>
    /// InitializeComponent runs before base.OnInit and sets Id_Contact: first from the module
    /// setting under Id_ContactSettingKey, then from the Id_Contact query parameter if the id is
    /// still empty. The licence flags are read after that. UserFieldsLoader receives the loaded
    /// contact, which is null when no id was found.
    /// </summary>
    override protected void OnInit(EventArgs e)
    {
      //
      // CODEGEN: This call is required by the ASP.NET Web Form Designer.
      //
      InitializeComponent();
      base.OnInit(e);
      
      ASPNetPortal.Portal portal = this.Page as ASPNetPortal.Portal;
      isPharmaAllowed = portal.portalBase.License.IsSubsystemAllowed(Talteria.CRM.Core.Licensing.License.Subsystems.Pharma);
      isSPSSAllowed = Talteria.CRM.Core.Licensing.License.CustomizationLevel2.Contains(Talteria.CRM.Core.Licensing.License.EnumCustomizationLevel2.GarrivoSPSSBalik);
      isCTIEnabled = Talteria.CRM.Core.Entities.FeatureCollection.Instance[Talteria.CRM.Core.Entities.FeatureType.CTICaller].IsEnabled;

      if (this.UserFieldsLoader != null)
        this.UserFieldsLoader.GetUserFields(this.Contact, Ixleria.Core.ExternalTypes.Contact);
    }

    /// <summary>
    ///		Required method for Designer support - do not modify
    ///		the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.Load += new System.EventHandler(this.Page_Load);
      this.ImageButtonCreateTask.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButtonCreateTask_Click);
      this.ImageButtonCreatePhoneMessage.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButtonCreatePhoneMessage_Click);
      this.ImageButtonCreateEvent.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButtonCreateEvent_Click);
      this.ImageButtonDeleteEvent.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButtonDeleteEvent_Click);
      this.ImageButtonRemovePrimaryHQ.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButtonRemovePrimaryHQ_Click);
      this.ButtonEditPerson.Command += new CommandEventHandler(this.GoToEditPersonDetailPage);
      this.ButtonNewPerson.Command += new CommandEventHandler(this.GoToEditPersonDetailPage);
      this.IxleriaWebControlButtonDelete.ServerClick += new System.EventHandler(this.IxleriaWebControlButtonDelete_Click);
      this.ButtonRefresh.Command += new CommandEventHandler(this.ButtonRefresh_Command);
      this.IxleriaWebControlButtonDeletePersonData.ServerClick += new System.EventHandler(this.IxleriaWebControlButtonDeletePersonData_ServerClick);
            
      string com = this.Settings[Id_ContactSettingKey] + "";
      if (com != "" && ASPNetPortal.Functions.IsConvertibleToGuid(com.Trim()))
        Id_Contact = new System.Guid(com.Trim());
      if (Id_Contact == this.defaultId_Contact && this.Request["Id_Contact"] != null
        && ASPNetPortal.Functions.IsConvertibleToGuid(this.Request["Id_Contact"].ToString()))
        Id_Contact = new System.Guid(this.Request["Id_Contact"].ToString());

      this.ExportPersonsActivitiesToCSVImageButtonExtended.Click += new System.Web.UI.ImageClickEventHandler(this.ExportPersonsActivitiesToCSVImageButtonExtended_Click);
    }

    #endregion

    /// <summary>
    /// Pre hlavicku v popup menu
    /// </summary>
    protected string ShowModalDlgJs
    {
      // Null until OnPreRender has registered the popup script.
      get { return this.woFunction; }
    }
    /// <summary>
    /// Premenna v ktorej sa uchovava meno funkcie vytvorenej pre otvorenie noveho okna
    /// </summary>
    private string woFunction;

    /// <summary>
    /// Selects the starting tab from the PersonBookmarkID parameter.
    /// </summary>
    private void InitMyControls()
    {
      try
      {
        // A missing parameter converts to 0. A non-numeric value throws, and the catch also
        // selects tab 0.
        this.SelectedBookmark = Convert.ToInt32(Request.QueryString["PersonBookmarkID"]);
      }
      catch
      {
        this.SelectedBookmark = 0;
      }
    }

    /// <summary>
    /// Builds the return parameters read back by InitMyControls and InitializeComponent. For
    /// example, tab 2 gives "PersonBookmarkID=2&amp;Id_Contact=&lt;id&gt;".
    /// </summary>
    private string GetGoBackParams()
    {
      string result = "";
      string tabIndex = this.TabStrip_Detail.SelectedIndex.ToString();
      result += "PersonBookmarkID=" + Server.UrlEncode(tabIndex) + "&";

      result += "Id_Contact=" + Server.UrlEncode(Id_Contact.ToString());
      return result;
    }

    /// <summary>
    /// Fills the header, note, primary HQ, position and the two address blocks from the contact on
    /// every load that has an id.
    /// </summary>
    private void SetFormularDesign()
    {
      // The label shows at most 35 characters, and the tooltip keeps the full name.
      LabelExtendedPersonsPrimaryHQ.Text = Dorledex.Functions.TrimStringWithWhiteSpaces(
                                                                          Contact.PrimaryHQName, 35);
      LabelExtendedPersonsPrimaryHQ.ToolTip = Contact.PrimaryHQName;

      // Set to true on every load with an id. OnPreRender copies it into the new-person button's
      // visibility.
      this.ImageButtonRemovePrimaryHQ.Visible = true;

      //SHOW or HIDE field Note
      if (!this.Contact.IsNoteVisible)
      {
        // The style and the plus or minus image follow the stored IsNoteVisible flag.
        style = "visibility:hidden;";
        ImageSetVisibility.Src = Dorledex.Functions.GetCurrentImagesFolder + "/plusD.gif";
      }
      else
      {
        style = "visibility:visible;";
        ImageSetVisibility.Src = Dorledex.Functions.GetCurrentImagesFolder + "/minusD.gif";
      }

      // If Note owner == loggedaccount show panel always (value Note...IsNoteVisible in Database not change)
      // Vypisat ak je osoba viditelna, alebo je to aktualny pouzivatel (owner).
      if (!this.Contact.IsNoteVisible &&
        PortalSecurity.UserFriendlyName.Equals(this.Contact.OwnerName))
        this.lblNote.Visible = true;
      // visible for all
      else if (this.Contact.IsNoteVisible)
        lblNote.Visible = true;
      // not visible for all
      else
        this.PanelNote.Visible = false;

      // NavigateUrl is used as a format string: {0} is the contact id, {1} the highlight tab id,
      // {2} the tab id and {3} the module id.
      this.HyperlinkChosePrimaryHQ.NavigateUrl =
        string.Format(this.HyperlinkChosePrimaryHQ.NavigateUrl, Id_Contact.ToString(), 
        ((PortalSettings)HttpContext.Current.Items["PortalSettings"]).ActiveTab.HighlightTabId.ToString(),
        ((PortalSettings)HttpContext.Current.Items["PortalSettings"]).ActiveTab.TabId.ToString(), this.ModuleId.ToString());

      // The choose link is made visible when there is no primary HQ. This method does not hide it
      // otherwise.
      if (this.Contact.PrimaryHQ == null)
      {
        HyperlinkChosePrimaryHQ.Visible = true;
      }
      // Hlavicka. smerujem na detail danej osoby.  

      // firstName + lastName -> 15 znakov + ...
      lblFirstName.Text = Dorledex.Functions.TrimStringWithWhiteSpaces(this.Contact.FirstName, 15);
      // Names are cut to 15 characters, and the tooltips carry the full text.
      lblFirstName.ToolTip = this.Contact.FirstName;
      lblLastName.Text = Dorledex.Functions.TrimStringWithWhiteSpaces(this.Contact.LastName, 15);
      lblLastName.ToolTip = this.Contact.LastName;

      // Prebrane z FirmDetail
      lblCategory.Text = this.Contact.Category;
      lblNote.Text = this.Contact.Note;
      lblSalutation.Text = this.Contact.Salutation;

      if (Contact.Id_PrimaryHQ != NullableGuid.Null)
      {
        // Separate lookup from SubPerson. Its result is not cached.
        ISubordinatedPerson tmp = Contacts.GetSuperiorHQForPersonWithData(Contact.Id_Contact, (System.Guid)Contact.Id_PrimaryHQ);
        if (tmp != null)
          lblPosition.Text = tmp.Position;
      }

      if (this.Contact.Address != null)
      {
        // Each address part is read by property name and written both to the label and to the map
        // control.
        lblFirmAddressStreet.Text = FirmMap.Street =
          (string)Dorledex.Components.Functions.CheckPropertyExistence(this.Contact.Address, "Street");
        lblFirmAddressCity.Text = FirmMap.City =
          (string)Dorledex.Components.Functions.CheckPropertyExistence(this.Contact.Address, "City");
        lblFirmAddressCountry.Text = FirmMap.CountryName =
          (string)Dorledex.Components.Functions.CheckPropertyExistence(this.Contact.Address, "Country");
        // A null country id is passed to the map as Guid.Empty.
        NullableGuid country = (NullableGuid)Dorledex.Components.Functions.CheckPropertyExistence(this.Contact.Address, "CountryId");
        FirmMap.CountryId = country.IsNull ? System.Guid.Empty : country.ToGuid();
        lblFirmAddressNote.Text = (string)Dorledex.Components.Functions.CheckPropertyExistence(this.Contact.Address, "Note");
        lblFirmAddressZIPCode.Text = (string)Dorledex.Components.Functions.CheckPropertyExistence(this.Contact.Address, "ZIPCode");
      }
      //Address: Personal Address
      if (this.Contact.HomeAddress != null)
      {
        lblPersonAddressStreet.Text = PersonMap.Street =
          (string)Dorledex.Components.Functions.CheckPropertyExistence(this.Contact.HomeAddress, "Street");
        lblPersonAddressCity.Text = PersonMap.City =
          (string)Dorledex.Components.Functions.CheckPropertyExistence(this.Contact.HomeAddress, "City");
        lblPersonAddressCountry.Text = PersonMap.CountryName =
          (string)Dorledex.Components.Functions.CheckPropertyExistence(this.Contact.HomeAddress, "Country");
        // Same null handling for the home address country.
        NullableGuid country = (NullableGuid)Dorledex.Components.Functions.CheckPropertyExistence(this.Contact.HomeAddress, "CountryId");
        PersonMap.CountryId = country.IsNull ? System.Guid.Empty : country.ToGuid();
        lblPersonAddressNote.Text = (string)Dorledex.Components.Functions.CheckPropertyExistence(this.Contact.HomeAddress, "Note");
        lblPersonAddressZIPCode.Text = (string)Dorledex.Components.Functions.CheckPropertyExistence(this.Contact.HomeAddress, "ZIPCode");
      }
    }

    /// <summary>
    /// Collects the IDs of tabs and page views the licence does not allow, then removes them from
    /// the strip and the multipage. Pharma removes four pairs, SPSS one pair, and business
    /// opportunities one pair, on a CRMS3 start licence or when opportunities for persons are not
    /// allowed.
    /// </summary>
    private void HideUnAllowedTabs()
    {
      ArrayList tabs = new ArrayList();
      ArrayList pageviews = new ArrayList();

      // Move inti chroniform module in pharma package
      if (!this.isPharmaAllowed) 
      {
        this.ReferenceListControl.Visible = false;
        this.LabourCalendar.Visible = false;
        this.TreatmentStatisticList.Visible = false;
        this.TargetingControl.Visible = false;
        tabs.Add("TabLabourHours");
        tabs.Add("TabTreatmentStatistic");
        tabs.Add("TabTargeting");
        tabs.Add("TabReference");
        pageviews.Add("MpLabourHours");
        pageviews.Add("MpTreatmentStatistic");
        pageviews.Add("MpTargeting");
        pageviews.Add("MpReference");
      }

      if (!isSPSSAllowed)
      {
        tabs.Add("TabSWProducts");
        pageviews.Add("MpSWProducts");
      }

      //B2B Opportunity moduly su pristupne len pre full verziu
      bool isCRMS3 = Talteria.CRM.Core.Licensing.License.CurrentLicence.IsCRMS3Start || Talteria.CRM.Core.Licensing.License.CurrentLicence.IsCRMS3StartRegistered;
      bool isBusinessPortunityForPersonsAllowed = Ixleria.Torlafen.Activities.Services.BusinessOpportunityServices.IsBusinessOpportunityForPersonsAllowed();
      if (isCRMS3 || !isBusinessPortunityForPersonsAllowed)
      {
        tabs.Add("TabBOpp");
        pageviews.Add("MpBOpp");
      }

      // The removal helpers take string arrays, so the lists are copied into arrays.
      string[] tempTabs = new string[tabs.Count];
      tabs.CopyTo(tempTabs);
      string[] tempPageviews = new string[pageviews.Count];
      pageviews.CopyTo(tempPageviews);

      // The rightSide argument tells the helper which side of each tab its separator sits on.
      Dorledex.Components.Functions.RemoveUnusedTabs(tempTabs, this.TabStrip_Detail, ASPNetPortal.PortalEnumerationTypes.TabSeparatorPosition.rightSide);
      Dorledex.Components.Functions.RemoveUnusedPageViews(tempPageviews, this.MultiPage1);
    }

  }
}
