/*
 * Shows one contact's name, phone and address for merging and lets the user pick another contact.
 * OnPreRender emits a script that opens a modal contact list, writes the returned id into a hidden
 * field and posts back through btnAssign. On that postback, Page_Load reads a Guid from the hidden
 * field, loads the contact and sets Contact, and the same request's pre-render fills the labels
 * from it. DynamicBehavior chooses between the fixed name label and the chooser link, and the
 * captions come from localized strings.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Ixleria.Torlafen.Contacts.Services;

using ASPNetPortal;

using Ixleria.Torlafen.Contacts.PublicEntities;
using Ixleria.Torlafen.Contacts.Support;


namespace ASPNetPortal.DesktopModules.Contacts
{
	/// <summary>
	///		Summary description for MergeContactsContact.
	/// </summary>
	public class MergeContactsContact : System.Web.UI.UserControl
	{
        #region Web.UI Components
        protected System.Web.UI.WebControls.HyperLink hlContactChooser;
        /// <summary>
        /// Holds the id returned by the dialog; it posts back with the form, so Page_Load reloads
        /// that contact on every later postback too.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hfChoosedContact;
        protected Ixleria.Torlafen.Contacts.WebControls.ContactLabel clContactName;
        protected System.Web.UI.WebControls.Label lblContactHeader;
        protected System.Web.UI.WebControls.Label lblCaption;
        protected System.Web.UI.WebControls.Label lblStreet;
        protected System.Web.UI.WebControls.Label lblCity;
        protected System.Web.UI.WebControls.Label lblZIPCode;
        protected System.Web.UI.WebControls.Label lblCountry;
        protected System.Web.UI.WebControls.Label lblPhone;
        protected System.Web.UI.WebControls.Label lblStreetValue;
        protected System.Web.UI.WebControls.Label lblCityValue;
        protected System.Web.UI.WebControls.Label lblZIPCodeValue;
        protected System.Web.UI.WebControls.Label lblCountryValue;
        protected System.Web.UI.WebControls.Label lblPhoneValue;
        protected System.Web.UI.WebControls.Button btnAssign;
        #endregion

        #region Data Members
        /// <summary>
        /// Read by OnPreRender to fill the detail labels; when it is null, they are cleared.
        /// </summary>
        private Ixleria.Torlafen.Contacts.PublicEntities.IBasicContactWithName m_Contact;

        /// <summary>
        /// True shows the chooser link and hides the name label; false does the reverse. Setting
        /// Contact afterwards makes the name label visible again regardless.
        /// </summary>
        public bool DynamicBehavior
        {
            set
            {
                clContactName.Visible = !value;
                hlContactChooser.Visible = value;
            }
        }        
        
        public Ixleria.Torlafen.Contacts.PublicEntities.IBasicContactWithName Contact
        {
            get
            {
                return this.m_Contact;
            }
            set
            {
                this.clContactName.ContactToShow = value;
                clContactName.Visible = true;
                this.m_Contact = value;                
            }
        }        

        public string Caption
        {
            set
            {
                lblCaption.Text = value;
            }
        }
        #endregion

		#region Event Handlers

		private void Page_Load(object sender, System.EventArgs e)
		{
            // Zde vaem kd ktear pijde pokad jsem vybral novej prvek
            if (Functions.IsConvertibleToGuid(hfChoosedContact.Value))
            {
                // Values that are not Guids are ignored, so Contact keeps whatever the host set.
                // The cast throws if the loaded contact lacks the named interface.
                Guid contactId = new Guid(hfChoosedContact.Value);
                this.Contact = (IBasicContactWithName)Ixleria.Torlafen.Contacts.Services.Contacts.GetBasicContactByPrimaryKey(contactId);
                
            }
		}

        #endregion

        #region Event Handlers

		protected override void OnPreRender(EventArgs e)
		{
            string _guid;
            // A fresh 32-digit id each render gives every instance of this control its own script
            // key and function name, so several choosers on one page do not clash.
            _guid = Guid.NewGuid().ToString("N");
            // The script stores whatever the dialog returns, then runs btnAssign's postback
            // reference so the server sees the new id in Page_Load.
            Page.RegisterClientScriptBlock(typeof(MergeContactsContact).FullName + _guid,
                string.Format(
@"
<script language=""javascript"">
//<![CDATA[
function ShowCustomerSelection_{0}(sTarget) {{
  var id = window.showModalDialog('ModalDialog.aspx?FrameTitle=Select&FrameURL=MergeContactsPageContactList.aspx',null,'dialogHeight:470px;dialogWidth:820px;edge: Raised;center: Yes; help: No; resizable: Yes; status: No;scroll: Yes;unadorned: Yes;');
  var oTarget = document.getElementById(sTarget);
  oTarget.value = id;
  {1}
}}
//]]>
</script>", _guid, Page.GetPostBackEventReference(btnAssign)));
            // The link passes this instance's hidden field client id, so the script writes into
            // the right field.
            hlContactChooser.Attributes["onclick"] = string.Format("javascript:ShowCustomerSelection_{0}('{1}')", _guid, hfChoosedContact.ClientID);
            if (this.m_Contact != null)
            {
                // Phone is checked on the named interface but read through IBasicContact; a null
                // phone or address leaves the matching labels empty.
                if (this.m_Contact.Phone != null)
                    lblPhoneValue.Text = ((IBasicContact)this.m_Contact).Phone.Number;
                else
                    lblPhoneValue.Text = string.Empty;
                if (((IBasicContact)this.m_Contact).Address != null)
                {
                    lblCityValue.Text = ((IBasicContact)this.m_Contact).Address.City;
                    lblCountryValue.Text = ((IBasicContact)this.m_Contact).Address.Country;
                    lblStreetValue.Text = ((IBasicContact)this.m_Contact).Address.Street;
                    lblZIPCodeValue.Text = ((IBasicContact)this.m_Contact).Address.ZIPCode;
                }
                else
                {
                    lblCityValue.Text = string.Empty;
                    lblCountryValue.Text = string.Empty;
                    lblStreetValue.Text = string.Empty;
                    lblZIPCodeValue.Text = string.Empty;
                }
            }
            else
            {
                // With no contact, all values are cleared so the labels do not keep earlier text
                // restored from view state.
                lblPhoneValue.Text = string.Empty;
                lblCityValue.Text = string.Empty;
                lblCountryValue.Text = string.Empty;
                lblStreetValue.Text = string.Empty;
                lblZIPCodeValue.Text = string.Empty;
            }
            // Captions are set from localization keys on every render.
            lblContactHeader.Text = Talteria.CRM.Core.Localization.Translator.ReturnLocString("MergeContacts_Contact");
            lblCity.Text = Talteria.CRM.Core.Localization.Translator.ReturnLocString("MergeContacts_City");
            lblCountry.Text = Talteria.CRM.Core.Localization.Translator.ReturnLocString("MergeContacts_Country");
            lblPhone.Text = Talteria.CRM.Core.Localization.Translator.ReturnLocString("MergeContacts_Phone");
            lblStreet.Text = Talteria.CRM.Core.Localization.Translator.ReturnLocString("MergeContacts_Street");
            lblZIPCode.Text = Talteria.CRM.Core.Localization.Translator.ReturnLocString("MergeContacts_ZIPCode");
            hlContactChooser.ToolTip = Talteria.CRM.Core.Localization.Translator.ReturnLocString("MergeContacts_Search");
		}

		/// <summary>
		/// Has no body; the chosen contact is taken from the hidden field in Page_Load, which runs
		/// before this handler on the same postback.
		/// </summary>
		protected void btnAssign_Click(object sender, System.EventArgs e)
		{	
		}
		#endregion		                     

        #region Web Form Designer generated code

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
