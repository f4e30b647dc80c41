/*
 * Edits one business opportunity phase. On first load it reads the phase id from the query string,
 * keeps it in view state, and fills the form either from the phase service or with defaults for a
 * new phase. Save collects the edited fields, falls back to defaults for the optional numbers and
 * the color, and passes them with the id to the phase service. Delete removes the phase by id.
 * Save, delete and cancel all end with the portal's GoBack. BOId is the state shared by load and
 * the click handlers, so InitializeMembers must run on every request before any handler reads it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ASPNetPortal;
using Dorledex.Core;
using Dorledex.Components;
using Ixleria.Torlafen.Activities.Entities;
using Ixleria.Torlafen.Activities.Services;

namespace ASPNetPortal.DesktopModules.Activities
{
    /// <summary>
    /// Editacni cast modulu faze obchodni prilezitosti
    /// </summary>
    public class EditBOPhaseControl : PortalModuleControl
    {
        #region consts

        /// <summary>
        /// Marks a form opened without a usable "iid" value; on first load it disables delete and
        /// selects the new-phase defaults.
        /// </summary>
        const int BOIdDefaultValue = -1;
        #endregion //consts

        #region controls

        protected Components.UserControls.LabelEdit BOPhaseNameLabelEdit;
        protected Label BOPhaseNameLabel;
        protected Components.UserControls.LabelEdit BOPhaseOrderLabelEdit;
        protected Label BOPhaseOrderLabel;
        protected Components.UserControls.LabelEdit BOPhaseAverageDurationLabelEdit;
        protected Label BOPhaseAverageDurationLabel;
        protected Components.UserControls.LabelEdit BOPhaseQFLabelEdit;
        protected Label BOPhaseQFLabel;
        protected Components.UserControls.LabelEdit BOPhaseSuccessProbLabelEdit;
        protected Label BOPhaseSuccessProbLabel;
        protected Components.UserControls.LabelEdit BOPhaseMaxDurationLabelEdit;
        protected Label BOPhaseMaxDurationLabel;
        protected CheckBox IsActiveCheckBox;
        /// <summary>
        /// Shows the chosen highlight color as its background; the value that is actually saved
        /// travels in ColorHidden.
        /// </summary>
        protected HtmlContainerControl ColorLabel;
        /// <summary>
        /// Carries the highlight color across the postback; the save handler reads only this field,
        /// never ColorLabel.
        /// </summary>
        protected HtmlInputHidden ColorHidden;
        protected Button btnStorno;
        protected Button btnDelete;
        protected Button btnSaveClose;
        /// <summary>
        /// Item values are the integer values of the phase states, so load selects by that number
        /// and save parses it back into the enum.
        /// </summary>
        protected DropDownList PhaseStateDDList;
        #endregion

        #region private members

        /// <summary>
        /// Holds the edited phase id for the whole request; on postbacks it is restored from view
        /// state because the query string is read only on first load.
        /// </summary>
        int BOId = BOIdDefaultValue;
        #endregion  //private members


        #region Page events

        /// <summary>
        /// Called when the page loads; on first load fills the form with the edited phase
        /// or with default values for a new phase.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Runs before the postback check so BOId is set both for the initial fill here and for
            // the click handlers that run after Load on a postback.
            InitializeMembers();

            if (!Page.IsPostBack)
            {
                // Filled only on first load; view state keeps the items on postbacks, and filling
                // again would add every item a second time.
                FillStatesDropDownList();

                

                if (BOId != BOIdDefaultValue)
                {
                    IBusinessOpportunityPhase bophase = BusinessOpportunityPhaseServices.GetBusinessOpportunityPhaseById(BOId);
                    FillFormFields(bophase);
                }
                else
                {
                    // A phase without an id has nothing to delete yet.
                    btnDelete.Enabled = false; 
                    FillFormFields(null);
                }



            }
        }

        /// <summary>
        /// Called before form rendering and fills texts according to actual language
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreRender(EventArgs e)
        {

            FillLanguageTexts();

            base.OnPreRender(e);
        }

        /// <summary>
        /// Pairs each LabelEdit with its Label; it is called from OnInit so the links exist before
        /// Load and the click handlers run.
        /// </summary>
        private void AttachLabelsToLabelEditControls()
        {
            BOPhaseNameLabelEdit.AttachedLabel = BOPhaseNameLabel;
            BOPhaseOrderLabelEdit.AttachedLabel = BOPhaseOrderLabel;
            BOPhaseAverageDurationLabelEdit.AttachedLabel = BOPhaseAverageDurationLabel;
            BOPhaseQFLabelEdit.AttachedLabel = BOPhaseQFLabel;
            BOPhaseSuccessProbLabelEdit.AttachedLabel = BOPhaseSuccessProbLabel;
            BOPhaseMaxDurationLabelEdit.AttachedLabel = BOPhaseMaxDurationLabel;

        }

        
        private void InitializeMembers()
        {
            // The query string is used only on the first request; a missing or non-numeric "iid"
            // leaves BOId at -1 and stores nothing in view state.
            if (!Page.IsPostBack && ConvertFunctions.IsConvertibleToInt32(Request.QueryString["iid"]))
            {
                BOId = Convert.ToInt32(Request.QueryString["iid"]);
                // Stored so that postbacks take the id from view state, since the condition above
                // skips the query string whenever IsPostBack is true.
                this.ViewState["_ItemId"] = BOId;
            }
            else if (this.ViewState["_ItemId"] != null)
                BOId = (int)this.ViewState["_ItemId"];
        }

        private void FillFormFields(IBusinessOpportunityPhase phase)
        {
            if (phase != null)
            {
                BOPhaseNameLabelEdit.Text = phase.Name;
                BOPhaseOrderLabelEdit.Text = phase.PhaseOrder.ToString();
                // -1 is the value the save handler stores when no average duration is entered; it
                // is passed to Nz along with the empty string.
                BOPhaseAverageDurationLabelEdit.Text = Convert.ToString(Functions.Nz( phase.AverageDuration, "", true,(short)-1));
                BOPhaseQFLabelEdit.Text = phase.QuotaFactor.ToString();
                BOPhaseSuccessProbLabelEdit.Text = phase.SuccessProbability.ToString();
                BOPhaseMaxDurationLabelEdit.Text =  Convert.ToString(Functions.Nz(phase.MaximumDuration, "", true, (short)-1));
                IsActiveCheckBox.Checked = phase.IsActive;

                // An empty color leaves the swatch and the hidden field unset, so a later save
                // writes "white".
                if (!StringFunctions.IsEmptyString(phase.HighlightColor))
                {
                    ColorLabel.Style.Add("background-color", phase.HighlightColor);
                    ColorHidden.Value = phase.HighlightColor;
                }

                // The state is matched by its integer value as a string, the same form used for
                // the dropdown item values.
                Dorledex.Components.Functions.SelectItemInDropDownListByValue(PhaseStateDDList,Convert.ToInt32( phase.State).ToString());
                

            }
            else
            {
                // A new phase is placed after the existing ones: if the highest order is 4, the
                // field shows 5.
                BOPhaseOrderLabelEdit.Text = (BusinessOpportunityPhaseServices.GetMaxBusinessOpportunityPhaseOrder() + 1).ToString();
                IsActiveCheckBox.Checked = true;
            }

        }

        /// <summary>
        /// Adds one item for each state whose name, lowercased, is one of the four case labels; any
        /// other state name gets no item. Each item shows a fixed display text and carries the
        /// state's integer value, e.g. a state with value 2 gets the value "2".
        /// </summary>
        private void FillStatesDropDownList()
        {
            foreach (string stateName in Enum.GetNames(typeof(BusinessOpportunityPhase.States)))
            {

                switch (stateName.ToLower())
                {
                    case "reserved": { PhaseStateDDList.Items.Add(new ListItem("rezervováno", Convert.ToInt32(Enum.Parse(typeof(BusinessOpportunityPhase.States), stateName)).ToString())); break; }
                    case "open": { PhaseStateDDList.Items.Add(new ListItem("otevřeno", Convert.ToInt32(Enum.Parse(typeof(BusinessOpportunityPhase.States), stateName)).ToString())); break; }
                    case "won": { PhaseStateDDList.Items.Add(new ListItem("získáno", Convert.ToInt32(Enum.Parse(typeof(BusinessOpportunityPhase.States), stateName)).ToString())); break; }
                    case "loosed": { PhaseStateDDList.Items.Add(new ListItem("ztraceno", Convert.ToInt32(Enum.Parse(typeof(BusinessOpportunityPhase.States), stateName)).ToString())); break; }
                }

            }
        }

        /// <summary>
        /// Rebinds the three buttons on every render, so their data-binding expressions are
        /// evaluated each time and not only on first load.
        /// </summary>
        private void FillLanguageTexts()
        {
            btnSaveClose.DataBind();
            btnDelete.DataBind();
            btnStorno.DataBind();

        }

        #endregion // Page events

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            // Runs before InitializeComponent wires Load and the click handlers, so the labels are
            // attached before any of them can run.
            AttachLabelsToLabelEditControls();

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
            btnStorno.Click+=new EventHandler(btnStorno_Click);
            btnSaveClose.Click += new EventHandler(btnSaveClose_Click);
            btnDelete.Click +=new EventHandler(btnDelete_Click);
        }
        #endregion

        #region event handlers

        private void btnStorno_Click(object sender, EventArgs e)
        {
            ((Portal)Page).GoBack();
        }

        /// <summary>
        /// Reads every field, saves, and returns. If any conversion below throws, nothing is saved
        /// and GoBack is not reached.
        /// </summary>
        private void btnSaveClose_Click(object sender, EventArgs e)
        {
            string name = BOPhaseNameLabelEdit.Text;
            // Order and a non-empty quota factor are converted without a check, so non-numeric or
            // out-of-range text throws; an empty quota factor is taken as 0; average and maximum
            // duration fall back to -1 and success probability to 0 when not convertible (a byte,
            // so 0 to 255).
            short phaseOrder = Convert.ToInt16( BOPhaseOrderLabelEdit.Text);
            short averageDuration = -1;
            if(ConvertFunctions.IsConvertibleToInt16(BOPhaseAverageDurationLabelEdit.Text)) averageDuration = Convert.ToInt16(BOPhaseAverageDurationLabelEdit.Text);
            // Enum.Parse accepts the numeric string stored as the item value, e.g. "2" gives the
            // state whose value is 2.
            BusinessOpportunityPhase.States state = (BusinessOpportunityPhase.States)Enum.Parse(typeof(BusinessOpportunityPhase.States), PhaseStateDDList.SelectedItem.Value);
            double quotaFactor = 0;
            if (!StringFunctions.IsEmptyString(BOPhaseQFLabelEdit.Text)) quotaFactor = Convert.ToDouble( BOPhaseQFLabelEdit.Text);
            
            byte successprobability  = 0;
            if (ConvertFunctions.IsConvertibleToByte(BOPhaseSuccessProbLabelEdit.Text)) successprobability = Convert.ToByte(BOPhaseSuccessProbLabelEdit.Text);
            short maxduration = -1;
            if (ConvertFunctions.IsConvertibleToInt16(BOPhaseMaxDurationLabelEdit.Text)) maxduration = Convert.ToInt16(BOPhaseMaxDurationLabelEdit.Text);
            bool isactive = IsActiveCheckBox.Checked;
            string color = ColorHidden.Value;
            // A phase saved without a picked color is stored as "white".
            if(StringFunctions.IsEmptyString(color))color="white";

            // BOId is passed unchanged, so a form opened without an id sends -1.
            BusinessOpportunityPhaseServices.SaveBusinessOpportunityPhase(BOId, name,
                                        phaseOrder,averageDuration,state,
                                        quotaFactor, successprobability, maxduration,
                                        isactive,color);

            ((Portal)Page).GoBack();

        }

        /// <summary>
        /// On first load delete is disabled for a new phase; otherwise the phase is removed by the
        /// id held in BOId, and then the page returns.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            BusinessOpportunityPhaseServices.DeleteBusinessOpportunityPhase(BOId);

            ((Portal)Page).GoBack();
        }

        #endregion //event handlers

    }
}
