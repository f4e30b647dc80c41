/*
 * Edits a contact person's phones, e-mail addresses, web addresses, office and home addresses,
 * note and manager as one step of a contact-creation wizard. On the first request, Page_Load fills
 * the country and manager drop-downs and copies the stored EditedPerson into the form. Later
 * postbacks keep what the user typed. Each wizard button except Cancel first runs SaveValues,
 * which writes the form back onto the EditedPerson object, builds new or updated address objects
 * and passes everything to Contacts.UpdateContact. The button then redirects to the previous step,
 * the next step or the person detail page. Cancel instead purges the contact by id and goes to the
 * initial tab, and the validation controls are linked to their text boxes in OnInit, before any of
 * this runs.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Serialization;
using System.Security.Cryptography;

using Ixleria.Torlafen.Contacts;
using static Ixleria.Torlafen.Contacts.PublicEntities.Email;
using static Ixleria.Torlafen.Contacts.PublicEntities.WWW;
using static Ixleria.Torlafen.Contacts.PublicEntities.Phone;
using static Ixleria.Torlafen.Contacts.PublicEntities.Address;
using Ixleria.Torlafen.Contacts.Support;
using Ixleria.Torlafen.Contacts.Services;
using Ixleria.Torlafen.Contacts.Services.Tasks;
using Ixleria.Torlafen.Contacts.PublicEntities;

using ASPNetPortal;
using Dorledex.Components;
using Components=ASPNetPortal.Components;

#endregion

namespace ASPNetPortal.DesktopModules.Contacts
{
    public partial class PersonAdvancedInformations : Dorledex.Portal
    {
        #region Controls

        /// <summary>
        /// Captions for the phone, e-mail and ZIP fields. InitializeWebControls hands each one to
        /// the matching validation control as its AttachedLabel.
        /// </summary>
        protected System.Web.UI.WebControls.Label LabelOfficePhone;
        protected System.Web.UI.WebControls.Label LabelHomePhone;
        protected System.Web.UI.WebControls.Label LabelMobilePhone;
        protected System.Web.UI.WebControls.Label LabelFaxPhone;
        protected System.Web.UI.WebControls.Label LabelOfficeEmail;
        protected System.Web.UI.WebControls.Label LabelHomeEmail;
        protected System.Web.UI.WebControls.Label LabelAddressOnLeft;
        protected System.Web.UI.WebControls.Label LabelFirmAddressZIP;
        protected System.Web.UI.WebControls.Label LabelAddressOnRight;
        protected System.Web.UI.WebControls.Label LabelHomeAddressZIP;
        /// <summary>
        /// These record labels are set only on the first load. The created date is always written,
        /// while the owner and the modifier are written only when their stored values are not null.
        /// </summary>
        protected System.Web.UI.WebControls.Label LabelCreatedDate;
        protected System.Web.UI.WebControls.Label LabelOwner;
        protected System.Web.UI.WebControls.Label LabelModificationDate;
        protected System.Web.UI.WebControls.Label LabelModifiedBy;
        /// <summary>
        /// Shows the edited person. OnPreRender assigns it on every request, postbacks included.
        /// </summary>
        protected Ixleria.Torlafen.Contacts.WebControls.ContactLabel IxleriaContactLabel1;
        /// <summary>
        /// Made visible only when the person has both a ModifiedBy value and a non-null
        /// ModifiedDate. Otherwise it keeps its markup visibility.
        /// </summary>
        protected System.Web.UI.WebControls.Panel PanelModificationInfo;

        protected ASPNetPortal.Components.WebControls.WebServiceStoreButton WebserviceStoreButtonSaveNewPerson;
        protected ASPNetPortal.Components.WebControls.WebServiceStoreButton WebserviceStoreButtonSaveEditPerson;
        protected System.Web.UI.WebControls.ValidationSummary ValidationSummaryPerson;
        protected ASPNetPortal.Components.WebControls.TextAreaControl IxleriaTextAreaControlFirmAddressStreet;
        protected ASPNetPortal.Components.WebControls.TextAreaControl IxleriaTextAreaControlHomeAddressStreet;
        protected ASPNetPortal.Components.WebControls.TextAreaControl IxleriaTextAreaControlNote;
        /// <summary>
        /// One validation control each for four phone boxes, two e-mail boxes and two ZIP boxes.
        /// Each is linked to its text box and caption label in InitializeWebControls.
        /// </summary>
        protected ASPNetPortal.Components.WebControls.ValidationControl IxleriaValidationControlHomePhone;
        protected ASPNetPortal.Components.WebControls.ValidationControl IxleriaValidationControlOfficePhone;
        protected ASPNetPortal.Components.WebControls.ValidationControl IxleriaValidationControlMobilePhone;
        protected ASPNetPortal.Components.WebControls.ValidationControl IxleriaValidationControlFaxPhone;
        protected ASPNetPortal.Components.WebControls.ValidationControl IxleriaValidationControlOfficeEmail;
        protected ASPNetPortal.Components.WebControls.ValidationControl IxleriaValidationControlHomeEmail;
        protected ASPNetPortal.Components.WebControls.ValidationControl IxleriaValidationControlFirmAddressZIP;
        protected ASPNetPortal.Components.WebControls.ValidationControl IxleriaValidationControlHomeAddressZIP;
        protected ASPNetPortal.Components.WebControls.ButtonExtended IxleriaWebControlButtonExtendedAddToFavorites;
        protected ASPNetPortal.Components.WebControls.Button IxleriaButtonWebControlNextStep;
        /// <summary>
        /// These primary-choice radio buttons are read in SaveValues. A checked button makes its
        /// entry primary only when that entry's box is left non-empty.
        /// </summary>
        protected System.Web.UI.WebControls.RadioButton RadioButtonOfficePhonePrimary;
        protected System.Web.UI.WebControls.RadioButton RadioButtonHomePhonePrimary;
        protected System.Web.UI.WebControls.RadioButton RadioButtonMobilePhonePrimary;
        protected System.Web.UI.WebControls.RadioButton RadioButtonOfficeEmailPrimary;
        protected System.Web.UI.WebControls.RadioButton RadioButtonHomeEmailPrimary;
        protected System.Web.UI.WebControls.RadioButton RadioButtonOfficeWWWPrimary;
        protected System.Web.UI.WebControls.RadioButton RadioButtonHomeWWWPrimary;
        protected ASPNetPortal.Components.WebControls.TextAreaControl TextBoxHomeAddressNote;
        protected System.Web.UI.WebControls.TextBox TextBoxHomeAddressCity;
        protected System.Web.UI.WebControls.TextBox TextBoxHomeAddressZIP;
        protected ASPNetPortal.Components.WebControls.TextAreaControl TextBoxFirmAddressNote;
        protected System.Web.UI.WebControls.TextBox TextBoxFirmAddressCity;
        protected System.Web.UI.WebControls.TextBox TextBoxFirmAddressZIP;
        protected System.Web.UI.WebControls.TextBox TextBoxHomeWWW;
        protected System.Web.UI.WebControls.TextBox TextBoxOfficeWWW;
        protected System.Web.UI.WebControls.TextBox TextBoxHomeEmail;
        protected System.Web.UI.WebControls.TextBox TextBoxOfficeEmail;
        protected System.Web.UI.WebControls.TextBox TextBoxFaxPhone;
        protected System.Web.UI.WebControls.TextBox TextBoxMobilePhone;
        protected System.Web.UI.WebControls.TextBox TextBoxHomePhone;
        protected System.Web.UI.WebControls.TextBox TextBoxOfficePhone;
        /// <summary>
        /// The items of this list carry users' Email values, so a person's Id_Manager is matched
        /// against, and saved as, one of those values or the empty placeholder value.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList DropDownManagers;
        /// <summary>
        /// Both country lists use the country id as the item value. Their first item is a
        /// placeholder with an empty value, which SaveValues turns into a Null country id.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList DropDownHomeAddressCountry;
        protected System.Web.UI.WebControls.DropDownList DropDownFirmAddressCountry;
        protected System.Web.UI.HtmlControls.HtmlInputHidden HiddenCurrentContactId;
        /// <summary>
        /// Wizard navigation buttons. Previous, Next and Finish save the form before redirecting,
        /// while Cancel does not save.
        /// </summary>
        protected System.Web.UI.WebControls.Button ButtonCreatePersonPreviousStep;
        protected System.Web.UI.WebControls.Button ButtonCreatePersonNextStep;
        protected System.Web.UI.WebControls.Button ButtonCreatePersonFinish;
        protected System.Web.UI.WebControls.Button ButtonWizzardCancel;


        #endregion

        #region Private attributes and properties

        /// <summary>
        /// Id edited person
        /// </summary>
        private readonly Guid EditedPersonId;

        /// <summary>
        /// Edited person
        /// </summary>
        private readonly IPerson EditedPerson;

        /// <summary>
        /// Zda jde o vytvareni kontaktu v ramci wizzarda
        /// </summary>
        private readonly bool IsWizzardUsed;

        /// <summary>
        /// When false, Page_Load calls GoBack before the first-load fill or any other work.
        /// </summary>
        private readonly bool IsContactEditable;

        /// <summary>
        /// Prededane ID aktualniho primarni HQ
        /// </summary>
        private readonly NullableGuid PrimaryHQIdAssignedFromURL;
        #endregion

        #region Protected attributes and properties

        protected bool IsPrimaryHQAssignedFromURL;

        /// <summary>
        /// HQ ktere je zadano jako primarni z URL parametru
        /// </summary>
        private readonly IBasicHeadQuarters PrimaryHQAssignedFromURL;

        #endregion

        #region Eventhandlers

        /// <summary>
        /// Runs on every request after OnInit, so the validation controls are already tied to their
        /// boxes when this executes.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // The editability check runs first, ahead of both the first-load fill and postback
            // handling.
            if (!IsContactEditable) GoBack();

            // Put user code to initialize the page here
            if (!IsPostBack)
            {
                // Filling happens only on the first request. On postbacks ASP.NET restores the
                // lists and boxes from view state and posted data, so refilling here would discard
                // the user's input. The lists are bound before FillFormWithEditedPerson because
                // that method selects stored country and manager values, which must already exist
                // as items.
                FillDropDowns();
                FillFormWithEditedPerson();
                // When OwnerName is null, the owner label keeps its markup text.
                if (EditedPerson.OwnerName != null)
                    LabelOwner.Text = EditedPerson.OwnerName;
                // ToShortDateString formats with the current culture of the request thread.
                LabelCreatedDate.Text = EditedPerson.CreatedDate.ToShortDateString();
                if (EditedPerson.ModifiedBy != null)
                {
                    LabelModifiedBy.Text = EditedPerson.ModifiedBy;
                    // Both values are needed: a modifier name without a date leaves the
                    // modification panel hidden.
                    if (EditedPerson.ModifiedDate != NullableDateTime.Null)
                    {
                        LabelModificationDate.Text =
                            EditedPerson.ModifiedDate.GetDateTime.ToShortDateString();
                        PanelModificationInfo.Visible = true;
                    }
                }
            }
        }

        /// <summary>
        /// Runs after Load and the click handlers on every request, so the contact label always
        /// shows the current EditedPerson object.
        /// </summary>
        protected override void OnPreRender(System.EventArgs e)
        {
            IxleriaContactLabel1.ContactToShow = EditedPerson;

            base.OnPreRender(e);
        }
        #endregion

        #region Methods
        
        /// <summary>
        /// Metoda, ktera naplni dropdown list zeme a zamestnancu
        /// </summary>
        private void FillDropDowns()
        {
            // A single placeholder item with an empty value is added at index 0 of all three
            // lists. It is inserted after DataBind, because binding replaces the list's items by
            // default and would drop an earlier insert.
            ListItem emptyitem=new ListItem(">>vyberte<<", "");
            // Countries are fetched once here, and the home list below reuses this same data
            // source object instead of calling CountryServices again.
            DropDownFirmAddressCountry.DataSource = CountryServices.GetCountries(NullableBool.True);
            // The "name" column is displayed, and "id_country" becomes the item value that later
            // selections compare against CountryId strings.
            DropDownFirmAddressCountry.DataTextField = "name";
            DropDownFirmAddressCountry.DataValueField = "id_country";        
            DropDownFirmAddressCountry.DataBind();  
            DropDownFirmAddressCountry.Items.Insert(0,emptyitem);
            
            // The home list shares the firm list's data source but is bound separately, so each
            // list has its own items and selection.
            DropDownHomeAddressCountry.DataSource = DropDownFirmAddressCountry.DataSource;
            DropDownHomeAddressCountry.DataTextField = "name";
            DropDownHomeAddressCountry.DataValueField = "id_country";            
            DropDownHomeAddressCountry.DataBind();
            DropDownHomeAddressCountry.Items.Insert(0,emptyitem);

            // Manager candidates come from AdminDB.GetUsers, with Name shown and Email used as the
            // value.
            ASPNetPortal.AdminDB users=new AdminDB();
            DropDownManagers.DataSource=users.GetUsers();
            DropDownManagers.DataTextField="Name";
            DropDownManagers.DataValueField="Email";
            DropDownManagers.DataBind();
            // The placeholder lets the user pick no manager, and SaveValues then stores its empty
            // value as Id_Manager.
            DropDownManagers.Items.Insert(0,emptyitem);
        }

        /// <summary>
        /// Metoda, ktera naplni odpovidajici controly formulare hodnotami kontaktu ulozenymi v databazi
        /// napr. nastaveni PrimaryStatu, HidenInformations atd.
        /// </summary>
        private void FillFormWithEditedPerson()
        {
            // naplneni textboxů
            if (EditedPerson.OfficePhone != null)
            {
                // Stored values are HTML-decoded before display, so the boxes show plain
                // characters instead of entities such as "&amp;".
                TextBoxOfficePhone.Text = HttpUtility.HtmlDecode(EditedPerson.OfficePhone.Number);
            }

            // Each contact entry is optional. A null entry leaves its box at whatever text the
            // markup gives it.
            if (EditedPerson.OfficeEmail != null)
            {
                TextBoxOfficeEmail.Text =
                    HttpUtility.HtmlDecode(EditedPerson.OfficeEmail.Address);
            }

            if (EditedPerson.HomePhone != null)
            {
                TextBoxHomePhone.Text =
                    HttpUtility.HtmlDecode(EditedPerson.HomePhone.Number);
            }

            if (EditedPerson.HomeEmail != null)
            {
                TextBoxHomeEmail.Text =
                    HttpUtility.HtmlDecode(EditedPerson.HomeEmail.Address);
            }

            if (EditedPerson.MobilePhone != null)
            {
                TextBoxMobilePhone.Text =
                    HttpUtility.HtmlDecode(EditedPerson.MobilePhone.Number);
            }

            if (EditedPerson.Fax != null)
            {
                TextBoxFaxPhone.Text =
                    HttpUtility.HtmlDecode(EditedPerson.Fax.Number);
            }

            // The office web address can be edited only when the person has a primary HQ. The box
            // is still filled below whether or not it is enabled.
            TextBoxOfficeWWW.Enabled = EditedPerson.PrimaryHQ != null;

            // Both the entry and its Url are checked, because a stored web entry may exist without
            // a Url.
            if (EditedPerson.OfficeWWW != null && EditedPerson.OfficeWWW.Url != null)
            {
                TextBoxOfficeWWW.Text =
                    HttpUtility.HtmlDecode(EditedPerson.OfficeWWW.Url.ToString());
            }

            if (EditedPerson.PersonalWWW != null && EditedPerson.PersonalWWW.Url != null)
            {
                TextBoxHomeWWW.Text =
                    HttpUtility.HtmlDecode(EditedPerson.PersonalWWW.Url.ToString());
            }

            // When the stored type matches none of these cases, such as None, no radio is checked
            // here and the markup default stays.
            switch (EditedPerson.PrimaryEmailType)
            {
                case PersonEmailTypes.Personal:
                    RadioButtonHomeEmailPrimary.Checked = true;
                    break;
                case (PersonEmailTypes.Office):
                    RadioButtonOfficeEmailPrimary.Checked = true;
                    break;
            }

            // Only home, office and mobile phones can be shown as primary, and the fax has no
            // radio.
            switch (EditedPerson.PrimaryPhoneType)
            {
                    case PersonPhoneTypes.Personal:
                    RadioButtonHomePhonePrimary.Checked = true;
                    break;
                case (PersonPhoneTypes.Office):
                    RadioButtonOfficePhonePrimary.Checked = true;
                    break;
                case (PersonPhoneTypes.Mobile):
                    RadioButtonMobilePhonePrimary.Checked = true;
                    break;
            }

            switch (EditedPerson.PrimaryWWWType)
            {
                case PersonWWWTypes.Personal:
                    RadioButtonHomeWWWPrimary.Checked=true;
                    break;
                case PersonWWWTypes.Office :
                    RadioButtonOfficeWWWPrimary.Checked=true;
                    break;
            }


            // Street, ZIP, note and city are copied only when the address object exists. The
            // country is selected separately below, once it is known the address has one.
            if (EditedPerson.OfficeAddress != null)
            {
                IxleriaTextAreaControlFirmAddressStreet.Text =
                    HttpUtility.HtmlDecode(EditedPerson.OfficeAddress.Street);
                TextBoxFirmAddressZIP.Text =
                    HttpUtility.HtmlDecode(EditedPerson.OfficeAddress.ZIPCode);
                TextBoxFirmAddressNote.Text =
                    HttpUtility.HtmlDecode(EditedPerson.OfficeAddress.Note);
                TextBoxFirmAddressCity.Text =
                    HttpUtility.HtmlDecode(EditedPerson.OfficeAddress.City);
            }

            if (EditedPerson.HomeAddress != null)
            {
                IxleriaTextAreaControlHomeAddressStreet.Text =
                    HttpUtility.HtmlDecode(EditedPerson.HomeAddress.Street);
                TextBoxHomeAddressZIP.Text =
                    HttpUtility.HtmlDecode(EditedPerson.HomeAddress.ZIPCode);
                TextBoxHomeAddressNote.Text =
                    HttpUtility.HtmlDecode(EditedPerson.HomeAddress.Note);
                TextBoxHomeAddressCity.Text =
                    HttpUtility.HtmlDecode(EditedPerson.HomeAddress.City);
            }            

            IxleriaTextAreaControlNote.Text =
                HttpUtility.HtmlDecode(EditedPerson.Note);

            // The country is selected by the GUID's string form, which must equal one of the
            // id_country values bound in FillDropDowns. A Null CountryId leaves the placeholder
            // selected.
            if((EditedPerson.HomeAddress != null)
                &&(EditedPerson.HomeAddress.CountryId != NullableGuid.Null))
            {
                Dorledex.Components.Functions.SelectItemInDropDownListByValue(
                    DropDownHomeAddressCountry, 
                    EditedPerson.HomeAddress.CountryId.ToString());
            }
            
            if((EditedPerson.OfficeAddress != null) && (EditedPerson.OfficeAddress.CountryId != NullableGuid.Null))
            {
                Dorledex.Components.Functions.SelectItemInDropDownListByValue(
                    DropDownFirmAddressCountry, 
                    EditedPerson.OfficeAddress.CountryId.ToString());
            }

            // The primary HQ's manager value is trimmed of padding before it is matched against
            // the Email values of the manager list.
            if (EditedPerson.PrimaryHQ != null && EditedPerson.PrimaryHQ.Id_Manager != null)
            {
                Dorledex.Components.Functions.SelectItemInDropDownListByValue(
                    DropDownManagers, 
                    EditedPerson.PrimaryHQ.Id_Manager.Trim());
            }

                            // The person's own Id_Manager is applied after the HQ's manager. When
                            // both are set, the person's value is therefore the last selection
                            // made.
                            if (EditedPerson.Id_Manager != null)
                            {
                                Dorledex.Components.Functions.SelectItemInDropDownListByValue(
                                    DropDownManagers, 
                                    EditedPerson.Id_Manager.Trim());
                            }
            
                        
            
        }

        /// <summary>
        /// Links each validation control to its text box, both as the control object and by ID, and
        /// to its caption label. OnInit calls this on every request, so the links exist before Load
        /// and before any click handler.
        /// </summary>
        private void InitializeWebControls()
        {           
            //nastaveni atributu pro objekty validace
            IxleriaValidationControlHomePhone.AttachedLabel = LabelHomePhone;
            // TxtBox takes the text box itself, while ControlToValidate takes its ID string, which
            // ASP.NET resolves within the naming container.
            IxleriaValidationControlHomePhone.TxtBox = TextBoxHomePhone;
            IxleriaValidationControlHomePhone.ControlToValidate = TextBoxHomePhone.ID;

            IxleriaValidationControlOfficePhone.AttachedLabel = LabelOfficePhone;
            IxleriaValidationControlOfficePhone.TxtBox = TextBoxOfficePhone;
            IxleriaValidationControlOfficePhone.ControlToValidate = TextBoxOfficePhone.ID;
            
            IxleriaValidationControlMobilePhone.AttachedLabel = LabelMobilePhone;
            IxleriaValidationControlMobilePhone.TxtBox = TextBoxMobilePhone;
            IxleriaValidationControlMobilePhone.ControlToValidate = TextBoxMobilePhone.ID;
            
            IxleriaValidationControlFaxPhone.AttachedLabel = LabelFaxPhone;
            IxleriaValidationControlFaxPhone.TxtBox = TextBoxFaxPhone;
            IxleriaValidationControlFaxPhone.ControlToValidate = TextBoxFaxPhone.ID;
            
            IxleriaValidationControlOfficeEmail.AttachedLabel = LabelOfficeEmail;
            IxleriaValidationControlOfficeEmail.TxtBox = TextBoxOfficeEmail;
            IxleriaValidationControlOfficeEmail.ControlToValidate = TextBoxOfficeEmail.ID;
            
            IxleriaValidationControlHomeEmail.AttachedLabel = LabelHomeEmail;
            IxleriaValidationControlHomeEmail.TxtBox = TextBoxHomeEmail;
            IxleriaValidationControlHomeEmail.ControlToValidate = TextBoxHomeEmail.ID;
            
            // Only the ZIP boxes of the two addresses get validators. Street, city and note are
            // not validated here.
            IxleriaValidationControlFirmAddressZIP.AttachedLabel = LabelFirmAddressZIP;
            IxleriaValidationControlFirmAddressZIP.TxtBox = TextBoxFirmAddressZIP;
            IxleriaValidationControlFirmAddressZIP.ControlToValidate = TextBoxFirmAddressZIP.ID;
            
            
            IxleriaValidationControlHomeAddressZIP.AttachedLabel = LabelHomeAddressZIP;
            IxleriaValidationControlHomeAddressZIP.TxtBox = TextBoxHomeAddressZIP;
            IxleriaValidationControlHomeAddressZIP.ControlToValidate = TextBoxHomeAddressZIP.ID;            
        }
        
        /// <summary>
        /// Metoda volaná pri stisknuti tlacitka dokoncit nebo pokracovat,
        /// do promennych zadanych uzivatelem a provede update v databazi
        /// </summary>
        private void SaveValues()
        {
            // Every form value is read and trimmed up front, before EditedPerson is changed.
            string homeEmail=TextBoxHomeEmail.Text.Trim();
            string officeEmail=TextBoxOfficeEmail.Text.Trim();
            bool isEmailOfficePrimary=RadioButtonOfficeEmailPrimary.Checked;
            bool isEmailHomePrimary=RadioButtonHomeEmailPrimary.Checked;

            string homePhone=TextBoxHomePhone.Text.Trim();
            string mobilePhone=TextBoxMobilePhone.Text.Trim();
            string officePhone=TextBoxOfficePhone.Text.Trim();
            string faxPhone=TextBoxFaxPhone.Text.Trim();
            bool isPhoneHomePrimary=RadioButtonHomePhonePrimary.Checked;
            bool isPhoneOfficePrimary=RadioButtonOfficePhonePrimary.Checked;
            bool isPhoneMobilePrimary=RadioButtonMobilePhonePrimary.Checked;

            string officeWWW=TextBoxOfficeWWW.Text.Trim();
            string homeWWW=TextBoxHomeWWW.Text.Trim();
            bool isWWWOfficePrimary=RadioButtonOfficeWWWPrimary.Checked;
            bool isWWWHomePrimary=RadioButtonHomeWWWPrimary.Checked;

            // The selected value is either a user's Email or the placeholder's empty value, and it
            // is later stored unchanged as Id_Manager.
            string accOwnerId=DropDownManagers.SelectedItem.Value;            
            string contactNote=IxleriaTextAreaControlNote.Text.Trim();          

            // Each country name is read alongside its id so that a new or updated address carries
            // both. The name is blanked further down when the id is not a GUID.
            string officeCountryId=DropDownFirmAddressCountry.SelectedItem.Value;
            string officeCountryName=DropDownFirmAddressCountry.SelectedItem.Text;
            string homeCountryId=DropDownHomeAddressCountry.SelectedItem.Value;
            string homeCountryName=DropDownHomeAddressCountry.SelectedItem.Text;
            string zipCodeFirm=TextBoxFirmAddressZIP.Text.Trim();
            string cityFirm=TextBoxFirmAddressCity.Text.Trim();
            string noteFirm=TextBoxFirmAddressNote.Text.Trim();
            string streetFirm=IxleriaTextAreaControlFirmAddressStreet.Text.Trim();
            string zipCodeHome=TextBoxHomeAddressZIP.Text.Trim();
            string cityHome=TextBoxHomeAddressCity.Text.Trim();
            string streetHome=IxleriaTextAreaControlHomeAddressStreet.Text.Trim();
            string noteHome=TextBoxHomeAddressNote.Text.Trim();                     

            
            // Nastaví standardní primary věci
            EditedPerson.PrimaryEmailType=PersonEmailTypes.None;
            // All three primary types start at None. Each one is set again only for a checked
            // radio whose entry still exists after the updates below.
            EditedPerson.PrimaryPhoneType=PersonPhoneTypes.None;
            EditedPerson.PrimaryWWWType=PersonWWWTypes.None;
            
            // Setting Email
            if (EditedPerson.HomeEmail == null)
            {
                // Every entry follows the same rule. A missing entry with filled text is created,
                // a present entry with filled text is updated in place, and a present entry with
                // emptied text is set to null. For example, an existing home e-mail whose box is
                // cleared ends as HomeEmail = null.
                if (!Functions.IsEmptyString(homeEmail))
                    EditedPerson.HomeEmail = new PrimaryEmail(homeEmail, false);
            }
            else
            {
                if (!Functions.IsEmptyString(homeEmail))
                    EditedPerson.HomeEmail.Address = homeEmail;
                else
                    EditedPerson.HomeEmail = null;
            }
            if (EditedPerson.OfficeEmail == null)
            {
                if (!Functions.IsEmptyString(officeEmail))
                    EditedPerson.OfficeEmail = new PrimaryEmail(officeEmail, false);
            }
            else
            {
                if (!Functions.IsEmptyString(officeEmail))
                    EditedPerson.OfficeEmail.Address = officeEmail;
                else
                    EditedPerson.OfficeEmail = null;
            }

            // A checked radio counts only if its entry survived the step above. For example, a
            // checked office radio with a cleared office box leaves PrimaryEmailType at None. Home
            // is tested after office, so if both were checked, home would win.
            if (isEmailOfficePrimary)
                if (EditedPerson.OfficeEmail != null)                    
                    EditedPerson.PrimaryEmailType = PersonEmailTypes.Office;
                else
                    EditedPerson.PrimaryEmailType = PersonEmailTypes.None;
            
            if (isEmailHomePrimary)
                if (EditedPerson.HomeEmail != null)
                    EditedPerson.PrimaryEmailType = PersonEmailTypes.Personal;
                else
                    EditedPerson.PrimaryEmailType = PersonEmailTypes.None;

            
            // setting Phone
            if (EditedPerson.HomePhone == null)
            {
                if (!Functions.IsEmptyString(homePhone))
                    EditedPerson.HomePhone = new PrimaryPhone(homePhone, false);
            }
            else
            {
                if (!Functions.IsEmptyString(homePhone))
                    EditedPerson.HomePhone.Number = homePhone;
                else
                    EditedPerson.HomePhone = null;
            }
            
            if (EditedPerson.MobilePhone == null)
            {
                if (!Functions.IsEmptyString(mobilePhone))
                    EditedPerson.MobilePhone = new PrimaryPhone(mobilePhone, false);
            }
            else
            {
                if (!Functions.IsEmptyString(mobilePhone))
                    EditedPerson.MobilePhone.Number = mobilePhone;
                else
                    EditedPerson.MobilePhone = null;
            }
            
            if (EditedPerson.OfficePhone == null)
            {
                if (!Functions.IsEmptyString(officePhone))
                    EditedPerson.OfficePhone = new PrimaryPhone(officePhone, false);
            }
            else
            {
                if (!Functions.IsEmptyString(officePhone))
                    EditedPerson.OfficePhone.Number = officePhone;
                else
                    EditedPerson.OfficePhone = null;
            }

            // The fax is created as a NewPhone rather than a PrimaryPhone, and no primary radio
            // refers to it.
            if (EditedPerson.Fax == null)
            {
                if (!Functions.IsEmptyString(faxPhone))
                    EditedPerson.Fax = new NewPhone(faxPhone);
            }
            else
            {
                if (!Functions.IsEmptyString(faxPhone))
                    EditedPerson.Fax.Number = faxPhone;
                else
                    EditedPerson.Fax = null;
            }

            // Phones use the same primary rule, tested in the order home, office, then mobile, so
            // a later checked radio with a surviving entry overrides an earlier one.
            if (isPhoneHomePrimary)
                if (EditedPerson.HomePhone != null)
                    EditedPerson.PrimaryPhoneType = PersonPhoneTypes.Personal;
                else
                    EditedPerson.PrimaryPhoneType = PersonPhoneTypes.None;

            if (isPhoneOfficePrimary)
                if (EditedPerson.OfficePhone != null)
                    EditedPerson.PrimaryPhoneType = PersonPhoneTypes.Office;
                else
                    EditedPerson.PrimaryPhoneType = PersonPhoneTypes.None;
            
            if (isPhoneMobilePrimary)
                if (EditedPerson.MobilePhone != null)
                    EditedPerson.PrimaryPhoneType = PersonPhoneTypes.Mobile;
                else
                    EditedPerson.PrimaryPhoneType = PersonPhoneTypes.None;

            
            // Setting WWW
            if (EditedPerson.OfficeWWW == null)
            {
                if (!Functions.IsEmptyString(officeWWW))
                    EditedPerson.OfficeWWW = new PrimaryWWW(officeWWW, false);
            }
            else
            {
                if (!Functions.IsEmptyString(officeWWW))
                    EditedPerson.OfficeWWW.Url = officeWWW;
                else
                    EditedPerson.OfficeWWW = null;
            }

            if (EditedPerson.PersonalWWW == null)
            {
                if (!Functions.IsEmptyString(homeWWW))
                    EditedPerson.PersonalWWW = new PrimaryWWW(homeWWW, false);
            }
            else
            {
                if (!Functions.IsEmptyString(homeWWW))
                    EditedPerson.PersonalWWW.Url = homeWWW;
                else
                    EditedPerson.PersonalWWW = null;
            }

            
            // Web addresses use the same primary rule: office is tested first and personal last.
            if (isWWWOfficePrimary)
                if (EditedPerson.OfficeWWW != null)
                    EditedPerson.PrimaryWWWType = PersonWWWTypes.Office;
                else
                    EditedPerson.PrimaryWWWType = PersonWWWTypes.None;
            
            if (isWWWHomePrimary)
                if (EditedPerson.PersonalWWW != null)
                    EditedPerson.PrimaryWWWType = PersonWWWTypes.Personal;
                else
                    EditedPerson.PrimaryWWWType = PersonWWWTypes.None;
            
            
            
            // The manager and note are assigned without any emptiness check, so choosing the
            // placeholder stores an empty manager value.
            EditedPerson.Id_Manager = accOwnerId;            
            EditedPerson.Note = contactNote;            
            

            // validation of entered data
            NullableGuid idOfficeCountryId;
            // A value that is not a GUID, such as the placeholder's empty string, yields a Null
            // country id and an empty name. This keeps the placeholder caption from being saved as
            // a country name.
            if (Functions.IsConvertibleToGuid(officeCountryId))
                idOfficeCountryId = new NullableGuid(new Guid(officeCountryId));
            else
            {
                idOfficeCountryId = NullableGuid.Null;
                officeCountryName = string.Empty;
            }
            NullableGuid idHomeCountryId;
            if (Functions.IsConvertibleToGuid(homeCountryId))
                idHomeCountryId = new NullableGuid(new Guid(homeCountryId));
            else
            {
                idHomeCountryId = NullableGuid.Null;
                homeCountryName = string.Empty;
            }

            // Each address object ends as null, a NewAddress or an UpdatedAddress, and is passed
            // to UpdateContact separately instead of being set on EditedPerson.
            IAddress officeAddress=null;
            IAddress homeAddress=null;            
            
            // With no stored office address a NewAddress is built; otherwise an UpdatedAddress
            // reuses the existing Id_OfficeAddress. Either one becomes null when IsAddressEmpty
            // judges it empty, including an existing address whose fields were all cleared.
            if (EditedPerson.OfficeAddress == null)
            {
                officeAddress=new NewAddress(
                    zipCodeFirm,
                    cityFirm,
                    officeCountryName,
                    idOfficeCountryId, 
                    noteFirm,
                    streetFirm);
                if (Ixleria.Torlafen.Contacts.Functions.IsAddressEmpty(officeAddress))
                    officeAddress=null;
            }
            else
            {
                officeAddress=new UpdatedAddress(
                    (Guid)EditedPerson.Id_OfficeAddress,
                    zipCodeFirm,
                    cityFirm,
                    officeCountryName,idOfficeCountryId, 
                    noteFirm,
                    streetFirm);
                if (Ixleria.Torlafen.Contacts.Functions.IsAddressEmpty(officeAddress))
                    officeAddress=null;
            }


            // The home address follows the same new-or-updated rule, keyed on Id_HomeAddress.
            if (EditedPerson.HomeAddress == null)
            {
                homeAddress=new NewAddress(
                    zipCodeHome,
                    cityHome,
                    homeCountryName,
                    idHomeCountryId,
                    noteHome,
                    streetHome);
                if (Ixleria.Torlafen.Contacts.Functions.IsAddressEmpty(homeAddress))
                    homeAddress=null;
            }
            else
            {
                homeAddress=new UpdatedAddress(
                    (Guid)EditedPerson.Id_HomeAddress,
                    zipCodeHome,
                    cityHome,
                    homeCountryName, idHomeCountryId,
                    noteHome,
                    streetHome);
                if (Ixleria.Torlafen.Contacts.Functions.IsAddressEmpty(homeAddress))
                    homeAddress=null;                
            }            

            // Office is preferred by default. Home is chosen only when there is no office address
            // and a home address exists. For example, with only home fields filled the result is
            // Home, and with both or neither filled it stays Office.
            Ixleria.Torlafen.Contacts.PublicEntities.Address.Type preferredAddress=Ixleria.Torlafen.Contacts.PublicEntities.Address.Type.Office;

            if ((officeAddress == null) && (homeAddress != null))
                preferredAddress=Ixleria.Torlafen.Contacts.PublicEntities.Address.Type.Home;
            
            // One call sends the modified EditedPerson together with the two address objects and
            // the preferred address type.
            Ixleria.Torlafen.Contacts.Services.Contacts.UpdateContact(EditedPerson, officeAddress, homeAddress,
                preferredAddress, false);                       
        }
        #endregion

        #region Navigation methods
        /// <summary>
        /// Metoda, ktera zajisti presmerovani na stranku s detailem osoby
        /// </summary>        
        public static void Redirect(Guid Id_Contact, bool isWizzard)
        {

            // The contact id and wizard flag go out as the "IdContact" and "Wizzard" parameters.
            // The bool is written by ToString, so it becomes "True" or "False".
            Portal.Redirect(typeof(PersonAdvancedInformations), "IdContact", Id_Contact.ToString(),
                "Wizzard", isWizzard.ToString());
        }

        /// <summary>
        /// This overload also passes the primary HQ, which the wizard steps carry along in
        /// PrimaryHQIdAssignedFromURL.
        /// </summary>
        public static void Redirect(Guid Id_Contact, bool isWizzard, NullableGuid idPrimaryHQ)
        {
            // A Null HQ id is sent as an empty "IdPrimaryHQ" value rather than being left out.
            string idPrimarHQ=idPrimaryHQ == NullableGuid.Null ? string.Empty : idPrimaryHQ.ToString();

            Portal.Redirect(typeof(PersonAdvancedInformations), 
                "IdContact", Id_Contact.ToString(),
                "Wizzard", isWizzard.ToString(),
                "IdPrimaryHQ", idPrimarHQ);
        }
        #endregion

        #region Eventhandlers
        /// <summary>
        /// Saving first keeps this step's edits when going back to the primary HQ choice. The HQ id
        /// taken from the URL is handed on unchanged.
        /// </summary>
        private void ButtonCreatePersonPreviousStep_Click(object sender, EventArgs e)
        {
            SaveValues();

            ChoosePrimaryHQForContact.Redirect(EditedPersonId, 
                true, PrimaryHQIdAssignedFromURL);            
        }

        /// <summary>
        /// Saves the form and then leaves the wizard for the person's detail page.
        /// </summary>
        private void ButtonCreatePersonFinish_Click(object sender, EventArgs e)
        {
            SaveValues();

            ShowPersonDetail.Redirect(EditedPersonId);
        }

        /// <summary>
        /// Saves the form and then moves on to assigning HQs, passing the wizard flag as true and
        /// the HQ id from the URL.
        /// </summary>
        private void ButtonCreatePersonNextStep_Click(object sender, EventArgs e)
        {            
            SaveValues();

            AssignHQsToPerson.Redirect(EditedPersonId,
                true, PrimaryHQIdAssignedFromURL);            
        }

        /// <summary>
        /// Cancel skips SaveValues entirely. It purges the contact by EditedPersonId and goes to
        /// the portal's initial tab.
        /// </summary>
        private void ButtonWizzardCancel_Click(object sender, EventArgs e)
        {
            Ixleria.Torlafen.Contacts.Services.Contacts.PurgeSelected(EditedPersonId);
            PortalFunctions.GoToInitialTab();
        }
        #endregion

        #region Web Form Designer generated code
        /// <summary>
        /// InitializeComponent attaches Load and the four click handlers before base.OnInit runs.
        /// InitializeWebControls runs after it, so both are in place before Page_Load.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            
            base.OnInit(e);

            InitializeWebControls();
        }
        
        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.ButtonCreatePersonPreviousStep.Click += new System.EventHandler(this.ButtonCreatePersonPreviousStep_Click);
            this.ButtonCreatePersonFinish.Click += new System.EventHandler(this.ButtonCreatePersonFinish_Click);
            this.ButtonCreatePersonNextStep.Click += new System.EventHandler(this.ButtonCreatePersonNextStep_Click);
            this.ButtonWizzardCancel.Click += new System.EventHandler(this.ButtonWizzardCancel_Click);
        }
        #endregion
    }
}
