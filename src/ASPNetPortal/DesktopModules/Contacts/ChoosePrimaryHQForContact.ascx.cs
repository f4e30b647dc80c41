/*
 * Lets the user pick a primary headquarters from a firm listing, either for the edited contact or
 * as one step of a wizard that creates a person, firm or center. Page_Load decides which button
 * panel and step label are shown. It bases this on the wizard flag, the contact's type, or a
 * contact type given in the URL. OnPreRender shows the contact header, preselects an HQ passed in
 * the URL on first load, and enables the buttons only while something is selected. Each person and
 * firm wizard button first saves the selection through AssignPrimaryHQ and then redirects, so
 * moving in either direction keeps the choice. The static Redirect overloads build the query
 * string for this page.
 */
using System;
using System.Collections;
using ASPNetPortal.UserControls;

using Ixleria.Torlafen.Contacts.Services;
using Ixleria.Torlafen.Contacts.PublicEntities;
using Ixleria.Torlafen.Contacts.Components;
using Ixleria.Torlafen.Contacts.Support;
using Ixleria.Torlafen.Contacts.WebControls;
using Talteria.CRM.Core.Entities;
using Talteria.CRM.Contacts.Business;

namespace ASPNetPortal.DesktopModules.Contacts
{
    public partial class ChoosePrimaryHQForContact : Dorledex.Portal
    {
        protected Firms FirmsPrimaryHQs;
        protected System.Web.UI.WebControls.Button ButtonAssignPrimaryHQ;
        protected System.Web.UI.WebControls.Button ButtonCreatePersonPreviousStep;
        protected System.Web.UI.WebControls.Button ButtonCreatePersonNextStep;
        protected System.Web.UI.WebControls.Button ButtonCreatePersonFinish;
        protected System.Web.UI.WebControls.Button ButtonCreateCenterNextStep;
        protected System.Web.UI.WebControls.Button ButtonCreateFirmPreviousStep;
        protected System.Web.UI.WebControls.Button ButtonCreateFirmNextStep;
        protected System.Web.UI.WebControls.Button ButtonCreateFirmFinish;

        /// <summary>
        /// Page_Load makes one of these visible to pick the set of buttons. The assign-only panel
        /// is used outside the wizard; otherwise it is the panel for the contact's type.
        /// </summary>
        protected System.Web.UI.WebControls.Panel PanelForAssignOnly;
        protected System.Web.UI.WebControls.Panel PanelForPersonWizard;
        protected System.Web.UI.WebControls.Panel PanelForCenterWizzard;
        protected System.Web.UI.WebControls.Panel PanelForFirmWizzard;

        protected System.Web.UI.WebControls.Label LabelEmtyContactHeader;
        protected System.Web.UI.WebControls.Label LabelStep;

        protected ContactLabel IxleriaContactLabel1;
        /// <summary>
        /// Contact whose primary HQ is being set. Page_Load goes back when it is null or deleted,
        /// unless a contact type came from the URL, in which case the page works from the type
        /// alone.
        /// </summary>
        readonly Ixleria.Torlafen.Contacts.PublicEntities.Contact EditedContact;
        readonly Guid EditedContactId;
        readonly bool IsWizzardUsed;

        protected ASPNetPortal.Components.WebControls.GoBackButtonControl IxleriaWebControlGoBackButton;

        protected ASPNetPortal.Components.WebControls.GoBackButtonControl Gobackbuttoncontrol1;
        protected System.Web.UI.HtmlControls.HtmlTableCell GoBackButtonControl1TableCell;

        protected System.Web.UI.HtmlControls.HtmlTableCell GoBackButtonControl1SpacerTableCell;

        protected System.Web.UI.HtmlControls.HtmlTableCell cancelSpacer;

        /// <summary>
        /// HQ id carried in from the URL. It is preselected in the listing on the first request and
        /// passed on to the next person or firm wizard page.
        /// </summary>
        readonly NullableGuid PrimaryHQIdAssignedFromURL;
        readonly bool IsPrimaryHQAssignedFromURL;
        readonly IBasicHeadQuarters PrimaryHQAssignedFromURL;

        readonly ContactType ContactTypeSpecifiedFromURL;
        readonly bool IsContactTypeSpecifiedFromURL;

        /// <summary>
        /// Contact ids hidden from the listing; GetExcludedIds turns them into the Guid array that
        /// the listing and the searches take.
        /// </summary>
        ArrayList ExcludedContactIdsForFind;

        #region Event Handlers

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Null or deleted contacts are sent back only when no contact type is in the URL; with
            // a type, the page carries on without a contact.
            if ((this.EditedContact == null) || (this.EditedContact != null && this.EditedContact.IsDeleted))
                if (!IsContactTypeSpecifiedFromURL)
                    GoBack();
            // Set before any panel logic, so the listing gets the excluded ids in every mode.
            FirmsPrimaryHQs.ExcludedIds = this.GetExcludedIds;
            if (this.IsWizzardUsed)
            {
                if (this.IsContactTypeSpecifiedFromURL)
                {
                    // Only a center type from the URL gets a panel; any other type leaves all four
                    // panels hidden.
                    if (this.ContactTypeSpecifiedFromURL == ContactType.Center)
                    {
                        PanelForCenterWizzard.Visible = true;
                        this.LabelStep.Text = "krok 1/2";
                        this.LabelStep.Visible = true;
                        // Routes the client-side item selection to the center script instead of
                        // the contact script used outside the wizard.
                        FirmsPrimaryHQs.DHTMLItemSelectedEventHandler = "AssignPrimaryHqToCenter";
                    }
                }
                else
                {
                    if (this.EditedContact is IPerson)
                    {
                        PanelForPersonWizard.Visible = true;
                        // Step labels give this page's place in each wizard: second of four for a
                        // person, second of three for a firm, first of two for a center.
                        this.LabelStep.Text = "krok 2/4";
                        this.LabelStep.Visible = true;
                    }
                    if (this.EditedContact is IFirm)
                    {
                        PanelForFirmWizzard.Visible = true;
                        this.LabelStep.Text = "krok 2/3";
                        this.LabelStep.Visible = true;
                    }
                    else
                        if (this.EditedContact is ICenter)
                        {
                            PanelForCenterWizzard.Visible = true;
                            this.LabelStep.Text = "krok 1/2";
                            this.LabelStep.Visible = true;
                            FirmsPrimaryHQs.DHTMLItemSelectedEventHandler = "AssignPrimaryHqToCenter";
                        }
                }
                // In the wizard the go-back cells are hidden and the cancel spacer shown, so the
                // wizard's own buttons are the way to leave the page.
                cancelSpacer.Visible = true;
                if (this.IsWizzardUsed)
                {
                    GoBackButtonControl1TableCell.Visible = false;
                    GoBackButtonControl1SpacerTableCell.Visible = false;
                }
            }
            else
            {
                // Outside the wizard only the plain assign panel is shown, and item selection runs
                // the contact assignment script.
                PanelForAssignOnly.Visible = true;
                FirmsPrimaryHQs.DHTMLItemSelectedEventHandler = "AssignPrimaryHqToContact";
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            IxleriaContactLabel1.DataBind();
            LabelEmtyContactHeader.DataBind();

            ButtonAssignPrimaryHQ.DataBind();
            // With a contact, the header shows it through the contact label; with only a URL type
            // there is no contact, so the empty-contact header is shown instead.
            if (!IsContactTypeSpecifiedFromURL)
            {
                IxleriaContactLabel1.Visible = true;
                IxleriaContactLabel1.ContactToShow = EditedContact as IBasicContactWithName;
            }
            else
                LabelEmtyContactHeader.Visible = true;

            // Preselecting only on the first request lets a later postback keep the user's own
            // choice instead of resetting it to the URL value.
            if (!this.IsPostBack)
                if (this.IsPrimaryHQAssignedFromURL)
                {
                    this.FirmsPrimaryHQs.AllFirms.SelectedIDs = new string[] { this.PrimaryHQIdAssignedFromURL.ToString() };
                }
            base.OnPreRender(e);
            // Read after the preselection above, so an HQ given in the URL enables the assign and
            // center next buttons on first load; with nothing selected, both stay disabled.
            bool enableControls = this.FirmsPrimaryHQs.AllFirms.SelectedIDs.Length > 0;
            this.ButtonAssignPrimaryHQ.Enabled = enableControls;
            this.ButtonCreateCenterNextStep.Enabled = enableControls;
        }

        /// <summary>
        /// A string that does not convert to a Guid becomes NullableGuid.Null, so the service is
        /// called with no HQ instead of the Guid constructor throwing.
        /// </summary>
        void AssignPrimaryHQ(string assignedPrimaryHQId)            
        {
            Ixleria.Torlafen.Contacts.Support.NullableGuid primaryHQId = NullableGuid.Null;
            if (Functions.IsConvertibleToGuid(assignedPrimaryHQId))
                primaryHQId = new NullableGuid(new Guid(assignedPrimaryHQId));
            Ixleria.Torlafen.Contacts.Services.Contacts.SetPrimaryHQForContact(EditedContactId, primaryHQId, false);            
        }
        
        /// <summary>
        /// Saves the listing's current selection; with nothing selected it returns without calling
        /// the service at all.
        /// </summary>
        void AssignPrimaryHQ()
        {
            string primaryHQId = null;
            if (FirmsPrimaryHQs.AllFirms.SelectedIDs.Length > 0)
            {
                primaryHQId = FirmsPrimaryHQs.AllFirms.SelectedId;
                AssignPrimaryHQ(primaryHQId);
            }
        }

        
        private void FirmsPrimaryHQs_ItemSelected(object source, SuperListingControlItemSelectionEventArgs e)
        {   
        }

        private void ButtonAssignPrimaryHQ_Click(object source, System.EventArgs e)
        {            
            // Outside the wizard the assign button saves the selection and returns to the calling
            // page.
            AssignPrimaryHQ();
            GoBack();
        }

        private Guid[] GetExcludedIds
        {
            get
            {
                // ToArray with typeof(Guid) throws if any item in the list is not a Guid.
                return (Guid[])ExcludedContactIdsForFind.ToArray(typeof(Guid));
            }
        }

        private void ButtonCreatePersonFinish_Click(object source, System.EventArgs e)
        {   
            // Person wizard: finish opens the person's detail, previous returns to editing, and
            // next goes on to advanced information. The last two carry the wizard flag and the URL
            // HQ id.
            AssignPrimaryHQ();
            ShowPersonDetail.Redirect(this.EditedContactId);
        }

        private void ButtonCreatePersonPreviousStep_Click(object source, System.EventArgs e)
        {
            AssignPrimaryHQ();
            EditPersonDetail.Redirect(this.EditedContactId, true, this.PrimaryHQIdAssignedFromURL);
        }

        private void ButtonCreatePersonNextStep_Click(object source, System.EventArgs e)
        {   
            AssignPrimaryHQ();
            PersonAdvancedInformations.Redirect(this.EditedContactId, true, this.PrimaryHQIdAssignedFromURL);
        }

        /// <summary>
        /// Provede pøesmìrování na stránku pro zmìnu primární poboèky nebo místa
        /// </summary>
        /// <param name="contactType">Typ zobrazených kontaktù firma nebo centrum</param>
        /// <param name="isWizzard">Wizzard pro zmìnu dané firmy èi místa</param>
        public static void Redirect(ContactType contactType, bool isWizzard)
        {
            // ContactType travels as its numeric value (an enum member of value 2 gives
            // ContactType=2), and the wizard flag as True or False.
            Redirect(typeof(ChoosePrimaryHQForContact),
                "ContactType", Convert.ToByte(contactType).ToString(),
                "Wizzard", isWizzard.ToString());
        }

        /// <summary>
        /// Provede pøesmìrování na stránku pro zmìnu primární poboèky nebo místa
        /// </summary>
        /// <param name="contactType">Typ zobrazených kontaktù firma nebo centrum</param>
        /// <param name="isWizzard">Wizzard pro zmìnu dané firmy èi místa</param>
        public static void Redirect(ContactType contactType, bool isWizzard, Guid primaryHQId, string GoBackUrl)
        {
            Redirect(typeof(ChoosePrimaryHQForContact),
                "ContactType", Convert.ToByte(contactType).ToString(),
                "Wizzard", isWizzard.ToString(),
                "IdPrimaryHQ", primaryHQId.ToString(),
                "GoBackUrl", GoBackUrl);
        }

        /// <summary>
        /// Provede pøesmìrování na stránku pro zmìnu primární poboèky nebo místa
        /// </summary>
        /// <param name="contactType">Typ zobrazených kontaktù firma nebo centrum</param>
        /// <param name="isWizzard">Wizzard pro zmìnu dané firmy èi místa</param>
        public static void Redirect(ContactType contactType, bool isWizzard, Guid primaryHQId)
        {
            Redirect(typeof(ChoosePrimaryHQForContact),
                "ContactType", Convert.ToByte(contactType).ToString(),
                "Wizzard", isWizzard.ToString(),
                "IdPrimaryHQ", primaryHQId.ToString());
        }

        /// <summary>
        /// Opens the page for an existing contact with no HQ preset.
        /// </summary>
        public static void Redirect(Guid Id_Contact, bool isWizzard)
        {
            Redirect(typeof(ChoosePrimaryHQForContact),
              "IdContact", Id_Contact.ToString(),
              "Wizzard", isWizzard.ToString());
        }

        /// <summary>
        /// Provede pøesmìrování na stránku pro zmìnu primární poboèky nebo místa
        /// </summary>
        /// <param name="Id_Contact">ID kontaktu právnické nebo fyzické osoby</param>
        public static void Redirect(Guid Id_Contact, bool isWizzard, NullableGuid idPrimaryHQ)
        {
            // A null HQ id is sent as an empty IdPrimaryHQ parameter rather than as the text of
            // the Null value.
            string _idPrimaryHQ = idPrimaryHQ == NullableGuid.Null ? string.Empty : idPrimaryHQ.ToString();
            Redirect(typeof(ChoosePrimaryHQForContact),
                "IdContact", Id_Contact.ToString(),
                "Wizzard", isWizzard.ToString(),
                "IdPrimaryHQ", _idPrimaryHQ);
        }

        /// <summary>
        /// Lists candidates for the listing: non-deleted headquarters when the edited contact is a
        /// person, and non-deleted firms for any other contact or for none. Both searches leave out
        /// the excluded ids, and the retyping to IBasicContact throws if an item is not one.
        /// </summary>
        private Ixleria.Torlafen.Contacts.PublicEntities.IBasicContact[] FirmsPrimaryHQs_LoadFirms()
        {
            ArrayList resultCollection;
            if (this.EditedContact is Ixleria.Torlafen.Contacts.PublicEntities.IPerson)
            {
                Ixleria.Torlafen.Contacts.PublicEntities.IBasicHQSearchExample searchHqExample = new BasicHQSearchExample();
                searchHqExample.IsDeleted = NullableBool.False;
                resultCollection = new ArrayList(Ixleria.Torlafen.Contacts.Services.Contacts.FindHQsByExample(searchHqExample, Ixleria.Torlafen.Contacts.PublicEntities.Search.Type.Common, null, this.GetExcludedIds));
            }
            else
            {
                Ixleria.Torlafen.Contacts.PublicEntities.IBasicFirmSearchExample searchFirmExample = new BasicFirmSearchExample();
                searchFirmExample.IsDeleted = NullableBool.False;
                resultCollection = new ArrayList(Ixleria.Torlafen.Contacts.Services.Contacts.FindFirmsByExample(searchFirmExample, Ixleria.Torlafen.Contacts.PublicEntities.Search.Type.Common, null, this.GetExcludedIds));
            }
            return (Ixleria.Torlafen.Contacts.PublicEntities.IBasicContact[])resultCollection.ToArray(typeof(Ixleria.Torlafen.Contacts.PublicEntities.IBasicContact));
        }

        private void FirmsPrimaryHQs_ItemDoubleClicked(object source, SuperListingControlItemEventArgs e)
        {
            // With a URL contact type there is no contact to update, so the selected HQ goes
            // straight to the firm edit page; new Guid throws if the selection is not a Guid.
            // Otherwise the double-clicked row's key is saved and the page goes back.
            if (this.IsContactTypeSpecifiedFromURL)
                ASPNetPortal.DesktopModules.Contacts.EditFirmDetail.Redirect(ContactTypeSpecifiedFromURL, new Guid(this.FirmsPrimaryHQs.AllFirms.SelectedId));
            else
            {
                AssignPrimaryHQ(e.PrimaryKeyValue.ToString());
                this.GoBack();                
            }
        }

        private void ButtonCreateCenterNextStep_Click(object source, System.EventArgs e)
        {
            // Same split as a double-click: with a URL type the chosen HQ is handed to the firm
            // edit page; otherwise it is saved to the contact, and the contact is opened for
            // editing in wizard mode.
            if (IsContactTypeSpecifiedFromURL)            
                ASPNetPortal.DesktopModules.Contacts.EditFirmDetail.Redirect(ContactTypeSpecifiedFromURL, new Guid(this.FirmsPrimaryHQs.AllFirms.SelectedId));
            else
            {
                AssignPrimaryHQ();
                ASPNetPortal.DesktopModules.Contacts.EditFirmDetail.Redirect(this.EditedContactId, true);
            }
        }

        private void ButtonCreateFirmPreviousStep_Click(object sender, System.EventArgs e)
        {
            // Firm wizard: each step saves the selection before moving. Previous goes to firm
            // editing, next to assigning HQs with the URL HQ id, and finish to the firm detail.
            AssignPrimaryHQ();
            ASPNetPortal.DesktopModules.Contacts.EditFirmDetail.Redirect(this.EditedContactId, true);
        }

        private void ButtonCreateFirmNextStep_Click(object sender, System.EventArgs e)
        {
            AssignPrimaryHQ();
            AssignHQsToFirm.Redirect(this.EditedContactId, true, this.PrimaryHQIdAssignedFromURL);
        }

        private void ButtonCreateFirmFinish_Click(object sender, System.EventArgs e)
        {
            AssignPrimaryHQ();
            ShowFirmDetail.Redirect(this.EditedContactId);
        }

        private void ButtonWizzardCancel_Click(object source, System.EventArgs e)
        {
            // Cancelling purges the edited contact, if there is one, and returns to the initial
            // tab without saving the selection.
            if (EditedContact != null)
                Ixleria.Torlafen.Contacts.Services.Contacts.PurgeSelected(EditedContactId);
            ASPNetPortal.PortalFunctions.GoToInitialTab();
        }

        #endregion

        # region Web Form Designer generated code

        override protected void OnInit(EventArgs e)
        {
            // The listing's special functions are turned off before handlers are wired and the
            // base init runs.
            this.FirmsPrimaryHQs.SpecialFunctionsVisible = false;
            InitializeComponent();
            base.OnInit(e);
        }

        //NOTE: The following procedure is required by the Web Form Designer
        private void InitializeComponent()
        {
            this.ButtonAssignPrimaryHQ.Click += new System.EventHandler(this.ButtonAssignPrimaryHQ_Click);
            this.ButtonCreatePersonPreviousStep.Click += new System.EventHandler(this.ButtonCreatePersonPreviousStep_Click);
            this.ButtonCreatePersonNextStep.Click += new System.EventHandler(this.ButtonCreatePersonNextStep_Click);
            this.ButtonCreatePersonFinish.Click += new System.EventHandler(this.ButtonCreatePersonFinish_Click);
            this.ButtonCreateCenterNextStep.Click += new System.EventHandler(this.ButtonCreateCenterNextStep_Click);
            this.ButtonCreateFirmPreviousStep.Click += new System.EventHandler(this.ButtonCreateFirmPreviousStep_Click);
            this.ButtonCreateFirmNextStep.Click += new System.EventHandler(this.ButtonCreateFirmNextStep_Click);
            this.ButtonCreateFirmFinish.Click += new System.EventHandler(this.ButtonCreateFirmFinish_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.FirmsPrimaryHQs.AllFirms.ItemDoubleClicked += new SuperListingControlItemEventHandler(this.FirmsPrimaryHQs_ItemDoubleClicked);
        }
        #endregion
    }
}
