/*
 * Lets the user pair columns from the import source with CRM destination columns, as one step of a
 * multi-form import wizard. Every pairing lives in Services.ImporterServices.MappedFields, keyed
 * by CRM column name. The map and text buttons add entries and the delete button removes them.
 * After each change the form rebuilds the mapped list, refreshes button states and repaints both
 * owner-drawn lists, so mapped entries show in bold red. Previous and Next set NextStep and
 * FormMain.NextForm before closing, which lets the Closing handler tell a step change from leaving
 * the wizard.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using TALTERIA.CRM.CRMManager;

namespace CRMS3Manager
{
    /// <summary>
    /// Reads and writes mapping state shared through Services.ImporterServices instead of keeping
    /// its own copy, so the lists and buttons are always refreshed from that shared dictionary.
    /// </summary>
    public class FormImportStep4 : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button ButtonPrevious;
        private System.Windows.Forms.Button ButtonNext;
        private System.Windows.Forms.ListBox ListBoxImportFields;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ListBox ListBoxCRMFields;
        private System.Windows.Forms.ListBox ListBoxMappedFields;
        private System.Windows.Forms.Button ButtonMap;
        private System.Windows.Forms.Button ButtonDelete;
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Label LabelError;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button ButtonEnterText;
        /// <summary>
        /// Outcome of the text-entry dialog; ButtonEnterText_Click reads Cancel and Text from it
        /// after the dialog closes, so it has to be assigned by then.
        /// </summary>
        private EnterTextResult _EnterTextResult;
        private System.Windows.Forms.Button ButtonClose;
        public EnterTextResult EnterTextResult
        {
            get { return _EnterTextResult; }
            set { _EnterTextResult = value; }
        }
        /// <summary>
        /// Selected value of the import list as a string, or null when nothing is selected; callers
        /// treat null as "mapping not possible".
        /// </summary>
        private string SelectedColumnImport
        {
            get
            {
                string selectedColumnName = null;
                if (ListBoxImportFields.SelectedValue != null) selectedColumnName = ListBoxImportFields.SelectedValue.ToString();
                return selectedColumnName;
            }
        }
        /// <summary>
        /// Selected CRM column's Name (the list's ValueMember), or null when none; this is the key
        /// used in MappedFields.
        /// </summary>
        private string SelectedColumnCRM
        {
            get
            {
                string selectedColumnName = null;
                if (ListBoxCRMFields.SelectedValue != null) selectedColumnName = ListBoxCRMFields.SelectedValue.ToString();
                return selectedColumnName;
            }
        }

        /// <summary>
        /// Becomes true when the user leaves by Previous or Next; the Closing handler checks it to
        /// decide whether to shut the whole wizard.
        /// </summary>
        public bool NextStep
        {
            get { return _NextStep; }
            set { _NextStep = value; }
        }
        private bool _NextStep = false;

        public FormImportStep4()
        {
            InitializeComponent();

            // Starts true so that if the check below throws, only the exception is shown and not
            // the mapping warning as well.
            bool mappedSuccess = true;

            try
            {
                mappedSuccess = Services.ImporterServices.CheckMappedFields();

                BindImportFields(); 
                BindCRMFields();
                ReBindMappedFields();
            }
            catch (Exception ex)
            {
                Services.FormsServices.ShowException(ex, Language.GetTranslationS("FormImportStep4.LoadBadTitle"), Language.GetTranslationS("FormImportStep4.LoadBad"));
            }

            // Runs outside the try so the buttons and error label get a state even when loading
            // failed.
            EnableMappedButton();
            EnableDeleteButton();
            EnableNextButton();

            if (!mappedSuccess)
                MessageBox.Show(Language.GetTranslationS("FormImportStep4.MappingBad"), Language.GetTranslationS("FormImportStep4.MappingBadTitle"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormImportStep4));
            this.ButtonPrevious = new System.Windows.Forms.Button();
            this.ButtonNext = new System.Windows.Forms.Button();
            this.ListBoxImportFields = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.ListBoxCRMFields = new System.Windows.Forms.ListBox();
            this.ListBoxMappedFields = new System.Windows.Forms.ListBox();
            this.ButtonMap = new System.Windows.Forms.Button();
            this.ButtonDelete = new System.Windows.Forms.Button();
            this.LabelError = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ButtonEnterText = new System.Windows.Forms.Button();
            this.ButtonClose = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            //
            // ButtonPrevious
            //
            resources.ApplyResources(this.ButtonPrevious, "ButtonPrevious");
            this.ButtonPrevious.Name = "ButtonPrevious";
            this.ButtonPrevious.Click += new System.EventHandler(this.ButtonPrevious_Click);
            //
            // ButtonNext
            //
            resources.ApplyResources(this.ButtonNext, "ButtonNext");
            this.ButtonNext.Name = "ButtonNext";
            this.ButtonNext.Click += new System.EventHandler(this.ButtonNext_Click);
            //
            // ListBoxImportFields
            //
            resources.ApplyResources(this.ListBoxImportFields, "ListBoxImportFields");
            this.ListBoxImportFields.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ListBoxImportFields.Name = "ListBoxImportFields";
            this.ListBoxImportFields.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ListBoxImportFields_DrawItem);
            this.ListBoxImportFields.SelectedIndexChanged += new System.EventHandler(this.ListBoxFields_SelectedIndexChanged);
            //
            // label1
            //
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            //
            // label2
            //
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            //
            // label3
            //
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            //
            // ListBoxCRMFields
            //
            resources.ApplyResources(this.ListBoxCRMFields, "ListBoxCRMFields");
            this.ListBoxCRMFields.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ListBoxCRMFields.Name = "ListBoxCRMFields";
            this.ListBoxCRMFields.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ListBoxCRMFields_DrawItem);
            this.ListBoxCRMFields.SelectedIndexChanged += new System.EventHandler(this.ListBoxFields_SelectedIndexChanged);
            //
            // ListBoxMappedFields
            //
            resources.ApplyResources(this.ListBoxMappedFields, "ListBoxMappedFields");
            this.ListBoxMappedFields.Name = "ListBoxMappedFields";
            this.ListBoxMappedFields.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            //
            // ButtonMap
            //
            resources.ApplyResources(this.ButtonMap, "ButtonMap");
            this.ButtonMap.Name = "ButtonMap";
            this.ButtonMap.Click += new System.EventHandler(this.ButtonMap_Click);
            //
            // ButtonDelete
            //
            resources.ApplyResources(this.ButtonDelete, "ButtonDelete");
            this.ButtonDelete.Name = "ButtonDelete";
            this.ButtonDelete.Click += new System.EventHandler(this.ButtonDelete_Click);
            //
            // LabelError
            //
            resources.ApplyResources(this.LabelError, "LabelError");
            this.LabelError.ForeColor = System.Drawing.Color.Red;
            this.LabelError.Name = "LabelError";
            //
            // groupBox1
            //
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.ButtonEnterText);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.ListBoxImportFields);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.ListBoxCRMFields);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.ListBoxMappedFields);
            this.groupBox1.Controls.Add(this.ButtonMap);
            this.groupBox1.Controls.Add(this.ButtonDelete);
            this.groupBox1.Controls.Add(this.LabelError);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            //
            // ButtonEnterText
            //
            resources.ApplyResources(this.ButtonEnterText, "ButtonEnterText");
            this.ButtonEnterText.Name = "ButtonEnterText";
            this.ButtonEnterText.Click += new System.EventHandler(this.ButtonEnterText_Click);
            //
            // ButtonClose
            //
            resources.ApplyResources(this.ButtonClose, "ButtonClose");
            this.ButtonClose.Name = "ButtonClose";
            this.ButtonClose.Click += new System.EventHandler(this.ButtonClose_Click);
            //
            // FormImportStep4
            //
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.ButtonClose);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.ButtonPrevious);
            this.Controls.Add(this.ButtonNext);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Name = "FormImportStep4";
            this.ShowInTaskbar = false;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FormImportStep4_Closing);

            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        private void ButtonClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void FormImportStep4_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Any close other than Previous or Next, including ButtonClose, ends the whole wizard.
            if (!this.NextStep) Services.FormsServices.ReallyCloseImportWizard();
        }

        private void ButtonPrevious_Click(object sender, System.EventArgs e)
        {
            // NextStep is set before Close so the Closing handler that Close raises does not shut
            // the wizard down.
            NextStep = true;
            FormMain.NextForm = new FormImportStep3();
            Close();
        }

        private void ButtonNext_Click(object sender, System.EventArgs e)
        {
            NextStep = true;
            FormMain.NextForm = new FormImportStep5();
            Close();
        }

        private void ButtonMap_Click(object sender, System.EventArgs e)
        {
            if (SelectedColumnImport != null)
            {
                // A column mapping: flag false, the import column name and no text; the CRM side
                // is supplied by AddToMappedFields.
                Entities.MappedField mf = new Entities.MappedField(false, SelectedColumnImport, string.Empty);
                this.AddToMappedFields(mf);
            }
        }

        private void ButtonDelete_Click(object sender, System.EventArgs e)
        {
            if (ListBoxMappedFields.SelectedItems.Count > 0)
            {
                // Keys leave MappedFields inside the loop, but the list is only rebound
                // afterwards, so SelectedItems stays unchanged while it is enumerated.
                foreach (object obj in ListBoxMappedFields.SelectedItems)
                {
                    System.Data.DataRowView drv = obj as System.Data.DataRowView;
                    if (drv != null)
                        if (Services.ImporterServices.MappedFields.ContainsKey(drv["Key"].ToString()))
                            Services.ImporterServices.MappedFields.Remove(drv["Key"].ToString());
                }

                this.ReBindMappedFields();
                this.EnableMappedButton();
                this.EnableDeleteButton();
                this.EnableNextButton();
                this.InvalidateListBoxes();
            }
        }

        /// <summary>
        /// Both source lists share this handler, so a selection change in either one re-evaluates
        /// the map buttons.
        /// </summary>
        private void ListBoxFields_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            EnableMappedButton();
        }

        private void ListBoxCRMFields_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Index -1 arrives when there is no item to draw.
            if (e == null || e.Index == -1) return;

            e.DrawBackground();

            // The row's Description is what is shown, while its Name is the key looked up in
            // MappedFields.
            string columnName = ((System.Data.DataRowView)ListBoxCRMFields.Items[e.Index])[ListBoxCRMFields.DisplayMember].ToString();
            string key = ((System.Data.DataRowView)ListBoxCRMFields.Items[e.Index])[ListBoxCRMFields.ValueMember].ToString();
            System.Drawing.Brush brush = System.Drawing.SystemBrushes.ControlText;
            System.Drawing.Font font = e.Font;

            // Selected rows get the highlight text colour, but a mapped CRM column is then
            // overridden to bold red whether selected or not.
            if ((e.State & DrawItemState.Selected) > 0) brush = System.Drawing.SystemBrushes.HighlightText;
            if (Services.ImporterServices.MappedFields.ContainsKey(key))
            {
                font = new System.Drawing.Font(font.FontFamily, font.Size, System.Drawing.FontStyle.Bold);
                brush = Brushes.Red;
            }
            e.Graphics.DrawString(columnName, font, brush, e.Bounds);
        }

        private void ListBoxImportFields_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e == null || e.Index == -1) return;

            e.DrawBackground();

            // Import items are drawn as their ToString text, and that same text is the key passed
            // to IsColumnMapped.
            string columnName = ListBoxImportFields.Items[e.Index].ToString();
            string key = ListBoxImportFields.Items[e.Index].ToString();
            System.Drawing.Brush brush = System.Drawing.SystemBrushes.ControlText;
            System.Drawing.Font font = e.Font;

            if ((e.State & DrawItemState.Selected) > 0) brush = System.Drawing.SystemBrushes.HighlightText;
            if (Services.ImporterServices.IsColumnMapped(key))
            {
                font = new System.Drawing.Font(font.FontFamily, font.Size, System.Drawing.FontStyle.Bold);
                brush = Brushes.Red;
            }
            e.Graphics.DrawString(columnName, font, brush, e.Bounds);
        }

        private void ButtonEnterText_Click(object sender, System.EventArgs e)
        {
            CRMS3Manager.FormEnterText frm = new FormEnterText(this);
            DialogResult done = frm.ShowDialog();
            
            // The outcome comes from EnterTextResult, not from the returned DialogResult; on
            // success a text entry is added with flag true, no import column and the typed text.
            if (!EnterTextResult.Cancel)
            {
                Entities.MappedField mf = new Entities.MappedField(true, string.Empty, EnterTextResult.Text);
                AddToMappedFields(mf);
            }
        }

        private void AddToMappedFields(Entities.MappedField mf)
        {
            // Needs a selected CRM column; if that column already has a mapping nothing happens,
            // so each CRM column holds at most one source.
            if (SelectedColumnCRM != null)
            {
                if (!Services.ImporterServices.MappedFields.ContainsKey(SelectedColumnCRM))
                {
                    Services.ImporterServices.MappedFields.Add(SelectedColumnCRM, mf);
                    this.ReBindMappedFields();
                    this.EnableMappedButton();
                    this.EnableDeleteButton();
                    this.EnableNextButton();
                    this.InvalidateListBoxes();
                }
            }
        }

        /// <summary>
        /// Forces both owner-drawn lists to repaint so their bold red state follows the updated
        /// MappedFields.
        /// </summary>
        private void InvalidateListBoxes()
        {
            this.ListBoxImportFields.Invalidate();
            this.ListBoxCRMFields.Invalidate();
        }

        private void EnableNextButton()
        {
            bool isSet = false;
            // isSet turns true as soon as any one required column is mapped; with required columns
            // A and B and only B mapped, the loop stops at B and Next can be enabled.
            foreach (string s in Services.ImporterServices.RequiredColumns)
                if (Services.ImporterServices.MappedFields.ContainsKey(s)) { isSet = true; break; }
            
            if (!isSet || ListBoxMappedFields.Items.Count == 0)
            {
                string cols = string.Empty;
                // Joins the descriptions of all required columns with ", ", so descriptions Name
                // and Email give "Name, Email" for the MustMap message.
                for (int i = 0; i < Services.ImporterServices.RequiredColumns.Length; i++)
                {
                    cols += Services.ImporterServices.DestinationColumns[Services.ImporterServices.RequiredColumns[i]].ToString();
                    if (i + 1 < Services.ImporterServices.RequiredColumns.Length) cols += ", ";
                }

                LabelError.Text = String.Format(Language.GetTranslationS("FormImportStep4.MustMap"), cols);

                ButtonNext.Enabled = false;
            }
            else
            {
                LabelError.Text = string.Empty;
                ButtonNext.Enabled = true;
            }
        }

        private void EnableMappedButton()
        {
            // Map and text entry need both a selected import column and a selected CRM column, and
            // stay disabled when that CRM column is already mapped, matching the duplicate check
            // in AddToMappedFields.
            if (SelectedColumnImport != null && SelectedColumnCRM != null)
            {
                ButtonMap.Enabled = true;
                ButtonEnterText.Enabled = true;
                if (Services.ImporterServices.MappedFields.ContainsKey(SelectedColumnCRM))
                {
                    ButtonMap.Enabled = false;
                    ButtonEnterText.Enabled = false;
                }
            }
            else
            {
                ButtonMap.Enabled = false;
                ButtonEnterText.Enabled = false;
            }
        }

        private void EnableDeleteButton()
        {
            // Delete is enabled only while at least one mapped entry is selected.
            if (ListBoxMappedFields.SelectedItems.Count > 0) ButtonDelete.Enabled = true;
            else ButtonDelete.Enabled = false;
        }

        private void BindImportFields()
        {
            ListBoxImportFields.DataSource = Services.ImporterServices.GetImportFields();
        }

        private void BindCRMFields()
        {
            // The CRM list shows Description, but its selected value and the MappedFields keys use
            // Name.
            DataTable dt = Services.ImporterServices.DestinationColumnsDataTable;
            ListBoxCRMFields.DataSource = dt;
            ListBoxCRMFields.DisplayMember = "Description";
            ListBoxCRMFields.ValueMember = "Name";
        }

        private void ReBindMappedFields()
        {
            // Each row keeps the CRM name as Key, which delete reads back, and a Display text such
            // as "Col1 -> Email" built from ShowColumnName and the CRM description.
            DataTable dt = new DataTable("Table");
            dt.Columns.Add("Key");
            dt.Columns.Add("Display");

            foreach (string CRMName in Services.ImporterServices.MappedFields.Keys)
            {
                string CRMDescription = Services.ImporterServices.DestinationColumns[CRMName].ToString();
                Entities.MappedField mf = Services.ImporterServices.MappedFields[CRMName] as Entities.MappedField;
                string display = mf.ShowColumnName + " -> " + CRMDescription;
                dt.Rows.Add(new object[] { CRMName, display });
            }

            DataTable dt2 = new DataTable("Table2");
            dt2.Columns.Add("Key");
            dt2.Columns.Add("Display");

            // Select with an empty filter and sort on Display returns every row in display order;
            // copying them into a fresh table makes the bound list show that order.
            DataRow[] drs = dt.Select(string.Empty, "Display");
            foreach (DataRow dr in drs)
            {
                dt2.Rows.Add(new object[] { dr["Key"], dr["Display"] });
            }

            ListBoxMappedFields.DataSource = dt2;
            ListBoxMappedFields.ValueMember = "Key";
            ListBoxMappedFields.DisplayMember = "Display";
        }
    }
}
