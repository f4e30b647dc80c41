/*
 * Code-behind for a contacts print-settings form where the user picks a print form (list, records,
 * labels or envelopes) and its options, then opens a preview popup. Page_Load adapts the form to
 * whether searchExample is a firm or a person search example. The same type test later decides
 * which query parameters the preview URL carries. PreviewButton_OnClick reads the checked radio
 * buttons and checkboxes and builds a relative URL under PrintForms with printOutId and printOut
 * appended, and RegisterPreviewScript emits a script that opens it in a new window. Other module
 * controls reach this page through the static Redirect overloads, which pass the printOut flag in
 * the query string.
 */
namespace ASPNetPortal.DesktopModules.Contacts
{
	using System;
	using Ixleria.Torlafen.Contacts.PublicEntities;
	using System.Data.OleDb;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using HtmlTable = System.Web.UI.HtmlControls.HtmlTable;
	using Button = System.Web.UI.WebControls.Button;

	public partial class PrintSettings : Dorledex.PortalNoCRM
	{
	    protected CheckBox infoFirm;
	    protected CheckBox infoPerson;
	    protected CheckBox persons;
	    protected CheckBox Activities;
	    protected CheckBox Documents;
	    protected CheckBox PrintContAddress;
	    protected RadioButton LabelOptionA;
	    protected RadioButton LabelOptionB;
	    protected HtmlInputRadioButton EnvelopeTypeA;
	    protected HtmlInputRadioButton EnvelopeTypeB;
	    protected HtmlTable TABLE5;
	    protected HtmlTable Table6;
	    protected HtmlTable FirmRecord;
	    protected HtmlTable PersonRecord;
	    protected Button PrintButton;
	    protected Button PreviewButton;
        protected RadioButton ListRadio;
        protected RadioButton RecordsRadio;
        protected RadioButton LabelRadio;
        protected RadioButton RadioEnvelope;
	    protected CheckBox centers;
	    protected CheckBox references;
	    protected CheckBox Projects;
	    protected CheckBox PrintContAddressEnvelope;
		
	    protected int moduleId = 0;
	    
	#region Designer created controls
	#region Positioning controls
	    protected HtmlInputRadioButton firstlabel1, firstlabel2, firstlabel3, firstlabel4, firstlabel5, firstlabel6, firstlabel7, firstlabel8, firstlabel9, firstlabel10, firstlabel11, firstlabel12, firstlabel13, firstlabel14;

	    protected HtmlInputRadioButton SecondLabel1, SecondLabel2, SecondLabel3, SecondLabel4, SecondLabel5, SecondLabel6, SecondLabel7, SecondLabel8, SecondLabel9, SecondLabel10, SecondLabel11, SecondLabel12, SecondLabel13, SecondLabel14, SecondLabel15, SecondLabel16, SecondLabel17, SecondLabel18, SecondLabel19, SecondLabel20, SecondLabel21, SecondLabel22, SecondLabel23, SecondLabel24;
	#endregion Positioning controls

	#endregion

	    /// <summary>
	    /// Position radios for label variants A and B, in the order SetLabelPositionButtonsList
	    /// adds them; they stay empty unless the label preview branch runs.
	    /// </summary>
	    private System.Collections.ArrayList LabelAPositionButtonsList = new System.Collections.ArrayList();
	    private System.Collections.ArrayList LabelBPositionButtonsList = new System.Collections.ArrayList();

        /// <summary>
        /// Its runtime type, firm or person search example, drives both the layout set in Page_Load
        /// and the parameters of each preview URL.
        /// </summary>
        private IBasicContactSearchExample searchExample;

	    /// <summary>
	    /// printOut goes through bool.ToString, so the query value is "True" or "False", which
	    /// Convert.ToBoolean in SaveViewState parses back.
	    /// </summary>
	    public static void Redirect(PortalModuleControl sender, bool printOut)
	    {
	        sender.Redirect(typeof (PrintSettings), "printOut", printOut.ToString());
	    }
        /// <summary>
        /// Same as the overload above but also passes printOutId, which SaveViewState keeps in view
        /// state on the first non-printOut request.
        /// </summary>
        public static void Redirect(PortalModuleControl sender, bool printOut, string printOutId)
        {
            sender.Redirect(typeof(PrintSettings), "printOut", printOut.ToString(), "printOutId", printOutId);
        }

        private void Page_Load(object sender, EventArgs e)
        {
           
            // Query-string parameters are read first, ahead of the layout decisions that follow.
            GetQueryStringParams();
            

            // A firm search shows the firm record options and disables both contact-address
            // checkboxes, because the firm branches of the preview always send address=false; a
            // person search does the reverse. If searchExample matches neither interface,
            // including when it is null, the visibility and enabled state from the markup are
            // kept.
            if (searchExample is IBasicFirmSearchExample)
            {
                FirmRecord.Visible = true;
                PersonRecord.Visible = false;
                PrintContAddress.Enabled = false;
                PrintContAddressEnvelope.Enabled = false;
            }
            else if (searchExample is IBasicPersonSearchExample)
            {
                FirmRecord.Visible = false;
                PersonRecord.Visible = true;
                PrintContAddress.Enabled = true;
                PrintContAddressEnvelope.Enabled = true;
            }

            //Labels
            if (LabelOptionA.Checked)
            {
                // Checked reflects the posted value on postback, so after each round trip TABLE5
                // is shown for option A and Table6 for option B; if neither is checked, both keep
                // their markup visibility.
                TABLE5.Visible = true;
                Table6.Visible = false;
            }
            else if (LabelOptionB.Checked)
            {
                TABLE5.Visible = false;
                Table6.Visible = true;
            }
        }

        /// <summary>
        /// Convert.ToBoolean returns false for a missing printOut value, so a visit without that
        /// parameter counts as non-printOut here.
        /// </summary>
        protected override object SaveViewState()
        {
            // The printOutId from the query string is stored in view state only on the first
            // request of a non-printOut visit; if the visit carries none, null is stored.
            if (!Page.IsPostBack && Convert.ToBoolean(Request["printOut"]) == false)
                ViewState["PrintOutId"] = Request.QueryString["printOutId"];

            return base.SaveViewState();
        }

        /// <summary>
        /// Fills the lists in numeric order, 14 buttons for variant A and 24 for variant B. Both
        /// lists are created with each page object, so they start empty on every request; a second
        /// call in the same request would add every button again, and the position loops would then
        /// append a checked value twice.
        /// </summary>
        private void SetLabelPositionButtonsList()
        {
            LabelAPositionButtonsList.Add(firstlabel1);
            LabelAPositionButtonsList.Add(firstlabel2);
            LabelAPositionButtonsList.Add(firstlabel3);
            LabelAPositionButtonsList.Add(firstlabel4);
            LabelAPositionButtonsList.Add(firstlabel5);
            LabelAPositionButtonsList.Add(firstlabel6);
            LabelAPositionButtonsList.Add(firstlabel7);
            LabelAPositionButtonsList.Add(firstlabel8);
            LabelAPositionButtonsList.Add(firstlabel9);
            LabelAPositionButtonsList.Add(firstlabel10);
            LabelAPositionButtonsList.Add(firstlabel11);
            LabelAPositionButtonsList.Add(firstlabel12);
            LabelAPositionButtonsList.Add(firstlabel13);
            LabelAPositionButtonsList.Add(firstlabel14);

            
            LabelBPositionButtonsList.Add(SecondLabel1);
            LabelBPositionButtonsList.Add(SecondLabel2);
            LabelBPositionButtonsList.Add(SecondLabel3);
            LabelBPositionButtonsList.Add(SecondLabel4);
            LabelBPositionButtonsList.Add(SecondLabel5);
            LabelBPositionButtonsList.Add(SecondLabel6);
            LabelBPositionButtonsList.Add(SecondLabel7);
            LabelBPositionButtonsList.Add(SecondLabel8);
            LabelBPositionButtonsList.Add(SecondLabel9);
            LabelBPositionButtonsList.Add(SecondLabel10);
            LabelBPositionButtonsList.Add(SecondLabel11);
            LabelBPositionButtonsList.Add(SecondLabel12);
            LabelBPositionButtonsList.Add(SecondLabel13);
            LabelBPositionButtonsList.Add(SecondLabel14);            
            LabelBPositionButtonsList.Add(SecondLabel15);
            LabelBPositionButtonsList.Add(SecondLabel16);
            LabelBPositionButtonsList.Add(SecondLabel17);
            LabelBPositionButtonsList.Add(SecondLabel18);
            LabelBPositionButtonsList.Add(SecondLabel19);
            LabelBPositionButtonsList.Add(SecondLabel20);
            LabelBPositionButtonsList.Add(SecondLabel21);
            LabelBPositionButtonsList.Add(SecondLabel22);
            LabelBPositionButtonsList.Add(SecondLabel23);
            LabelBPositionButtonsList.Add(SecondLabel24);
        }

        /// <summary>
        /// Appended to every preview URL through Guid.ToString, which gives the hyphenated
        /// 36-character form.
        /// </summary>
        private System.Guid printOutGUID = Guid.Empty;

        private void RegisterPreviewScript(string previewUrl)
        {
            // JavaScriptStringEncode escapes quotes and backslashes in the URL so it cannot end
            // the single-quoted window.open argument early. The popup opens at 640 by 480 pixels,
            // placed at left 200 and top 130, with scrollbars and resizing allowed.
            string popup =
                        @"
                      <script language=""JavaScript"">                      
                        window.open('" + System.Web.HttpUtility.JavaScriptStringEncode(previewUrl) + @"', '_blank', 'directories=no, height=480, left=200, location=no, menubar=no, resizable=yes, scrollbars=yes, status=yes, toolbar=no, top=130, width=640');                       
                      </script>
                      ";
            // Registered under the fixed key PreviewScript; the page emits one block per key, so a
            // second registration in the same request is ignored.
            Page.RegisterClientScriptBlock("PreviewScript", popup);
        }

    #region Web Form Designer generated code
	    /// <summary>
	    /// Wires the Load and preview-click handlers before calling base.OnInit; PrintButton gets
	    /// no handler here.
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
            this.Load += new EventHandler(Page_Load);
            this.PreviewButton.Click += new EventHandler(PreviewButton_OnClick);
        }

	    private void PreviewButton_OnClick(object sender, EventArgs e)
    {
        // The print form is chosen by the first checked radio in the order list, records, labels,
        // envelope. If none is checked, no script is registered and the postback opens no popup.
        if (ListRadio.Checked)
        {
            RegisterPreviewScript("PrintForms/PrintList.aspx?printOutId=" + printOutGUID.ToString() + "&printOut=" + Request["printOut"].ToString());
        }
        else if (RecordsRadio.Checked)
        {
            string previewUrl = "";

            // Both branches send all five section flags, forcing options that do not fit the
            // contact type to false. For example, a firm with only infoFirm checked yields
            // ?contact=firm&infoFirm=true&persons=false&centers=false&references=false&infoPerson=false.
            if (searchExample is IBasicFirmSearchExample)
            {
                previewUrl = "?contact=firm";
                //firma specificni stavky
                if (infoFirm.Checked)
                    previewUrl += "&infoFirm=true";
                else
                    previewUrl += "&infoFirm=false";
                
                if (persons.Checked)
                    previewUrl += "&persons=true";
                else
                    previewUrl += "&persons=false";

                if (centers.Checked)
                    previewUrl += "&centers=true";
                else
                    previewUrl += "&centers=false";

                //spolecne stavky
                if (references.Checked)
                    previewUrl += "&references=true";
                else
                    previewUrl += "&references=false";

                // Person details are never requested for a firm printout.
                previewUrl += "&infoPerson=false";
            }
            else if (searchExample is IBasicPersonSearchExample)
            {
                previewUrl = "?contact=person";
                //osoba specificke stavky
                if (infoPerson.Checked)
                    previewUrl += "&infoPerson=true";
                else
                    previewUrl += "&infoPerson=false";
                
                if (references.Checked)
                    previewUrl += "&references=true";
                else
                    previewUrl += "&references=false";
                

                previewUrl += "&infoFirm=false";
                previewUrl += "&persons=false";
                previewUrl += "&centers=false";
            }
              
            // The branch's query string already begins with '?', so the shared parameters are
            // joined with '&'.
            RegisterPreviewScript("PrintForms/PrintRecords.aspx" + previewUrl + "&printOutId=" + printOutGUID.ToString() + "&printOut=" + Request["printOut"].ToString());
        }
        else if (LabelRadio.Checked)
        {
            // The position lists are only needed in this branch, so they are filled just before
            // the loops that read them.
            SetLabelPositionButtonsList();
            string previewUrl = "";
            
            // Firms always get address=false, matching the checkbox that Page_Load disables; for
            // persons the contact-address checkbox decides.
            if (searchExample is IBasicFirmSearchExample)
                previewUrl += "?address=false";
            else if (searchExample is IBasicPersonSearchExample)
            {
                if (PrintContAddress.Checked)
                    previewUrl += "?address=true";
                else
                    previewUrl += "?address=false";
            }
            
            if (LabelOptionA.Checked)
            {
                previewUrl += "&variant=a";
                // Each checked button appends a positon parameter carrying its Value, giving for
                // example ?address=true&variant=a&positon= followed by that Value. If no position
                // is checked, no positon parameter is sent.
                foreach (HtmlInputRadioButton rb in LabelAPositionButtonsList)
                    if (rb.Checked)
                        previewUrl += "&positon=" + rb.Value;
            }
            else if (LabelOptionB.Checked)
            {
                previewUrl += "&variant=b";
                foreach (HtmlInputRadioButton rb in LabelBPositionButtonsList)
                    if (rb.Checked)
                        previewUrl += "&positon=" + rb.Value;
            }

            string window = "PrintForms/PrintLabel.aspx" + previewUrl + "&printOutId=" + printOutGUID.ToString() + "&printOut=" + Request["printOut"].ToString();
            RegisterPreviewScript(window);
        }
        else if (RadioEnvelope.Checked)
        {
            string previewUrl = "";
            
            // Unlike labels, the envelope URL starts with the variant and adds address second,
            // e.g. ?variant=b&address=false for a firm.
            if (EnvelopeTypeA.Checked)
                previewUrl += "?variant=a";
            else if (EnvelopeTypeB.Checked)
                previewUrl += "?variant=b";
            
            if (searchExample is IBasicFirmSearchExample)
                previewUrl += "&address=false";
            else if (searchExample is IBasicPersonSearchExample)
            {
                // Uses the envelope's own contact-address checkbox, separate from PrintContAddress
                // used for labels.
                if (PrintContAddressEnvelope.Checked)
                    previewUrl += "&address=true";
                else
                    previewUrl += "&address=false";
            }

            string window = "PrintForms/PrintEnvelope.aspx" + previewUrl + "&printOutId=" + printOutGUID.ToString() + "&printOut=" + Request["printOut"].ToString();
            RegisterPreviewScript(window);
        }
    }
    #endregion
}
}
