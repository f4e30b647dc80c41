/*
 * Runs the first step of an import wizard, where the user picks a source type, an import file and
 * what to import: contacts, a new campaign, a call-centre campaign or products. The constructor
 * restores earlier choices from the static settings on ImporterServices and from a static file
 * path, then sets which controls are enabled. Each change of source, file text, campaign name or
 * contacts/campaign radio re-runs InitNextButton. On Next the choices are checked and written back
 * to ImporterServices, along with a connection string and table for non-Custom sources.
 * FormImportStep2 is then queued on FormMain and the form closes, while any other close shuts down
 * the wizard.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
namespace CRMS3Manager
{
	/// <summary>
	/// Apart from the designer components, its only state is the per-instance _NextStep flag and
	/// the static file path; the other choices live in static members of ImporterServices, which
	/// outlive this form.
	/// </summary>
	public class FormImportStep1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button ButtonNext;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox ComboBoxDataSource;
		private System.Windows.Forms.Button ButtonClose;
		private System.Windows.Forms.TextBox TextBoxImportFile;
		private System.Windows.Forms.Button ButtonImportFile;
		private System.Windows.Forms.OpenFileDialog OpenFileDialogImportFile;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label LabelImportFile;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.RadioButton RadioButtonContactsImport;
		private System.Windows.Forms.RadioButton RadioButtonCampaignImport;
		private System.Windows.Forms.TextBox TextBoxCampaignName;
		private System.Windows.Forms.Label LabelCampaignName;
		private System.Windows.Forms.RadioButton RadioButtonCallCentrumImport;
		private System.Windows.Forms.Label LabelCallCentrumImport;
		private System.Windows.Forms.ComboBox ComboBoxCallCentrumCampaign;
		private System.Windows.Forms.RadioButton RadioButtonProductImport;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Starts false on every new instance, so each fresh step ends the wizard when closed
		/// unless Next gets through all its checks.
		/// </summary>
		private bool _NextStep = false;
		//conection string
		private string AlbertinaTableName
		{
			get
			{
				// Each of these settings is read on every access, so changes to the configuration
				// are picked up without reopening the form.
				return ASPNetPortal.Functions.GetStringFromAppSettings("AlbertinaTableName");
			}
		}
		private string CallCentrumCampaignTableName
		{
			get
			{
				return ASPNetPortal.Functions.GetStringFromAppSettings("CallCentrumCampaignTableName");
			}
		}
		private string OutlookConnectionString
		{
			get
			{
				return ASPNetPortal.Functions.GetStringFromAppSettings("OutlookConnectionString");
			}
		}
		private string AlbertinaConnectinString
		{
			get
			{
				return ASPNetPortal.Functions.GetStringFromAppSettings("AlbertinaConnectinString");
			}
		}
		private string CallCentrumCampaignConnectionString
		{
			get
			{
				return ASPNetPortal.Functions.GetStringFromAppSettings("CallCentrumCampaignConnectionString");
			}
		}

		/// <summary>
		/// This field is static, so it outlives the form and is shared by every instance of this
		/// step.
		/// </summary>
		private static string _ImportFileStatic = null;
		/// <summary>
		/// Written only in ButtonNext_Click, after the campaign-name check passes, and read only in
		/// the constructor.
		/// </summary>
		private static string ImportFileStatic
		{
			get{return _ImportFileStatic;}
			set{_ImportFileStatic = value;}
		}
		//init import file and datasource
		private string ImportFile
		{
			get
			{
				// Trimmed, so a path typed with surrounding spaces still passes TestImportFile and
				// gives the same folder and file name in ButtonNext_Click.
				return TextBoxImportFile.Text.Trim();
			}
			set
			{
				// When the value changes, TextChanged fires and re-runs InitNextButton.
				TextBoxImportFile.Text = value;
			}
		}
		/// <summary>
		/// Select datasource type
		/// </summary>
		private CRMS3Manager.Services.ImporterServices.DatasourceTypes DatasourceType
		{
			get
			{
				CRMS3Manager.Services.ImporterServices.DatasourceTypes DatasourceType;
				// These indices must match the order of the items added in the constructor and the
				// cases in SelectDatasourceType. Index -1, meaning no selection, falls to Custom.
				switch(ComboBoxDataSource.SelectedIndex)
				{
					case 0:
						DatasourceType = CRMS3Manager.Services.ImporterServices.DatasourceTypes.MsOutook;
						break;
					case 1:
						DatasourceType = CRMS3Manager.Services.ImporterServices.DatasourceTypes.Albertina;
						break;
					case 2:
						DatasourceType = CRMS3Manager.Services.ImporterServices.DatasourceTypes.CallCentrum;
						break;
					default:
						DatasourceType = Services.ImporterServices.DatasourceTypes.Custom;
						break;
				}
				return DatasourceType;
			}
		}
		/// <summary>
		/// Select import type
		/// </summary>
		private CRMS3Manager.Services.ImporterServices.ImportTypes ImportType
		{
			get
			{
				CRMS3Manager.Services.ImporterServices.ImportTypes ImportType;
				// If none of the first three radios is checked, the import is treated as a product
				// import.
				if(this.RadioButtonCampaignImport.Checked) ImportType = CRMS3Manager.Services.ImporterServices.ImportTypes.CampaignImport;
				else if (this.RadioButtonContactsImport.Checked) ImportType = CRMS3Manager.Services.ImporterServices.ImportTypes.ContactImport;
				else if (this.RadioButtonCallCentrumImport.Checked) ImportType = Services.ImporterServices.ImportTypes.CallCentrumCapaignImport;
				else ImportType = Services.ImporterServices.ImportTypes.ProductImport;
				return ImportType;
			}
		}
		/// <summary>
		/// Next step property
		/// </summary>
		public bool NextStep
		{
			// Setting this true before closing stops FormImportStep1_Closing from shutting down
			// the wizard.
			get{return _NextStep;}
			set{_NextStep = value;}
		}
		public FormImportStep1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The order in which items are added defines the index mapping used by DatasourceType.
			this.ComboBoxDataSource.Items.Add("Microsoft Outlook (.csv)");
			this.ComboBoxDataSource.Items.Add("Albertina (.xls)");
			ComboBoxDataSource.Items.Add(TALTERIA.CRM.CRMManager.Language.GetTranslationS("FormImportStep1.CallCenter"));
			ComboBoxDataSource.Items.Add(TALTERIA.CRM.CRMManager.Language.GetTranslationS("FormImportStep1.OwnDataSource"));
			// Index 0 is the default. SelectDatasourceType overrides it only when a type was
			// stored by an earlier pass.
			ComboBoxDataSource.SelectedIndex = 0;
			// Changing the index fires ComboBoxDataSource_SelectedIndexChanged, so the file
			// controls' enabled state follows the restored source. The assignment above already
			// fired it once, moving from -1 to 0.
			this.SelectDatasourceType();
			// Fills the campaign combo before the import type is restored, and sets whether the
			// call-centre radio can be chosen.
			this.BindCallCentrumCampaigns();
			// On the first pass the static value is null, and a TextBox shows null text as empty.
			ImportFile = ImportFileStatic;
			// Also refills the campaign name text box, whose TextChanged handler re-evaluates the
			// Next button.
			this.SelectImportType();
			// Enabling is done explicitly here because the call-centre and product radios have no
			// CheckedChanged handler wired up.
			this.InitTextBoxCampaignName();
			this.InitComboBoxCallCentrumCampaign();
			this.InitNextButton();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormImportStep1));
			this.ButtonNext = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.ComboBoxDataSource = new System.Windows.Forms.ComboBox();
			this.ButtonClose = new System.Windows.Forms.Button();
			this.LabelImportFile = new System.Windows.Forms.Label();
			this.TextBoxImportFile = new System.Windows.Forms.TextBox();
			this.ButtonImportFile = new System.Windows.Forms.Button();
			this.OpenFileDialogImportFile = new System.Windows.Forms.OpenFileDialog();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.RadioButtonProductImport = new System.Windows.Forms.RadioButton();
			this.ComboBoxCallCentrumCampaign = new System.Windows.Forms.ComboBox();
			this.LabelCallCentrumImport = new System.Windows.Forms.Label();
			this.RadioButtonCallCentrumImport = new System.Windows.Forms.RadioButton();
			this.TextBoxCampaignName = new System.Windows.Forms.TextBox();
			this.LabelCampaignName = new System.Windows.Forms.Label();
			this.RadioButtonCampaignImport = new System.Windows.Forms.RadioButton();
			this.RadioButtonContactsImport = new System.Windows.Forms.RadioButton();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// ButtonNext
			// 
			this.ButtonNext.AccessibleDescription = resources.GetString("ButtonNext.AccessibleDescription");
			this.ButtonNext.AccessibleName = resources.GetString("ButtonNext.AccessibleName");
			this.ButtonNext.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ButtonNext.Anchor")));
			this.ButtonNext.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ButtonNext.BackgroundImage")));
			this.ButtonNext.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ButtonNext.Dock")));
			this.ButtonNext.Enabled = ((bool)(resources.GetObject("ButtonNext.Enabled")));
			this.ButtonNext.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ButtonNext.FlatStyle")));
			this.ButtonNext.Font = ((System.Drawing.Font)(resources.GetObject("ButtonNext.Font")));
			this.ButtonNext.Image = ((System.Drawing.Image)(resources.GetObject("ButtonNext.Image")));
			this.ButtonNext.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonNext.ImageAlign")));
			this.ButtonNext.ImageIndex = ((int)(resources.GetObject("ButtonNext.ImageIndex")));
			this.ButtonNext.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ButtonNext.ImeMode")));
			this.ButtonNext.Location = ((System.Drawing.Point)(resources.GetObject("ButtonNext.Location")));
			this.ButtonNext.Name = "ButtonNext";
			this.ButtonNext.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ButtonNext.RightToLeft")));
			this.ButtonNext.Size = ((System.Drawing.Size)(resources.GetObject("ButtonNext.Size")));
			this.ButtonNext.TabIndex = ((int)(resources.GetObject("ButtonNext.TabIndex")));
			this.ButtonNext.Text = resources.GetString("ButtonNext.Text");
			this.ButtonNext.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonNext.TextAlign")));
			this.ButtonNext.Visible = ((bool)(resources.GetObject("ButtonNext.Visible")));
			this.ButtonNext.Click += new System.EventHandler(this.ButtonNext_Click);
			// 
			// label1
			// 
			this.label1.AccessibleDescription = resources.GetString("label1.AccessibleDescription");
			this.label1.AccessibleName = resources.GetString("label1.AccessibleName");
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label1.Anchor")));
			this.label1.AutoSize = ((bool)(resources.GetObject("label1.AutoSize")));
			this.label1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label1.Dock")));
			this.label1.Enabled = ((bool)(resources.GetObject("label1.Enabled")));
			this.label1.Font = ((System.Drawing.Font)(resources.GetObject("label1.Font")));
			this.label1.Image = ((System.Drawing.Image)(resources.GetObject("label1.Image")));
			this.label1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.ImageAlign")));
			this.label1.ImageIndex = ((int)(resources.GetObject("label1.ImageIndex")));
			this.label1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label1.ImeMode")));
			this.label1.Location = ((System.Drawing.Point)(resources.GetObject("label1.Location")));
			this.label1.Name = "label1";
			this.label1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label1.RightToLeft")));
			this.label1.Size = ((System.Drawing.Size)(resources.GetObject("label1.Size")));
			this.label1.TabIndex = ((int)(resources.GetObject("label1.TabIndex")));
			this.label1.Text = resources.GetString("label1.Text");
			this.label1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.TextAlign")));
			this.label1.Visible = ((bool)(resources.GetObject("label1.Visible")));
			// 
			// ComboBoxDataSource
			// 
			this.ComboBoxDataSource.AccessibleDescription = resources.GetString("ComboBoxDataSource.AccessibleDescription");
			this.ComboBoxDataSource.AccessibleName = resources.GetString("ComboBoxDataSource.AccessibleName");
			this.ComboBoxDataSource.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ComboBoxDataSource.Anchor")));
			this.ComboBoxDataSource.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ComboBoxDataSource.BackgroundImage")));
			this.ComboBoxDataSource.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ComboBoxDataSource.Dock")));
			this.ComboBoxDataSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxDataSource.Enabled = ((bool)(resources.GetObject("ComboBoxDataSource.Enabled")));
			this.ComboBoxDataSource.Font = ((System.Drawing.Font)(resources.GetObject("ComboBoxDataSource.Font")));
			this.ComboBoxDataSource.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ComboBoxDataSource.ImeMode")));
			this.ComboBoxDataSource.IntegralHeight = ((bool)(resources.GetObject("ComboBoxDataSource.IntegralHeight")));
			this.ComboBoxDataSource.ItemHeight = ((int)(resources.GetObject("ComboBoxDataSource.ItemHeight")));
			this.ComboBoxDataSource.Location = ((System.Drawing.Point)(resources.GetObject("ComboBoxDataSource.Location")));
			this.ComboBoxDataSource.MaxDropDownItems = ((int)(resources.GetObject("ComboBoxDataSource.MaxDropDownItems")));
			this.ComboBoxDataSource.MaxLength = ((int)(resources.GetObject("ComboBoxDataSource.MaxLength")));
			this.ComboBoxDataSource.Name = "ComboBoxDataSource";
			this.ComboBoxDataSource.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ComboBoxDataSource.RightToLeft")));
			this.ComboBoxDataSource.Size = ((System.Drawing.Size)(resources.GetObject("ComboBoxDataSource.Size")));
			this.ComboBoxDataSource.TabIndex = ((int)(resources.GetObject("ComboBoxDataSource.TabIndex")));
			this.ComboBoxDataSource.Text = resources.GetString("ComboBoxDataSource.Text");
			this.ComboBoxDataSource.Visible = ((bool)(resources.GetObject("ComboBoxDataSource.Visible")));
			this.ComboBoxDataSource.SelectedIndexChanged += new System.EventHandler(this.ComboBoxDataSource_SelectedIndexChanged);
			// 
			// ButtonClose
			// 
			this.ButtonClose.AccessibleDescription = resources.GetString("ButtonClose.AccessibleDescription");
			this.ButtonClose.AccessibleName = resources.GetString("ButtonClose.AccessibleName");
			this.ButtonClose.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ButtonClose.Anchor")));
			this.ButtonClose.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ButtonClose.BackgroundImage")));
			this.ButtonClose.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ButtonClose.Dock")));
			this.ButtonClose.Enabled = ((bool)(resources.GetObject("ButtonClose.Enabled")));
			this.ButtonClose.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ButtonClose.FlatStyle")));
			this.ButtonClose.Font = ((System.Drawing.Font)(resources.GetObject("ButtonClose.Font")));
			this.ButtonClose.Image = ((System.Drawing.Image)(resources.GetObject("ButtonClose.Image")));
			this.ButtonClose.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonClose.ImageAlign")));
			this.ButtonClose.ImageIndex = ((int)(resources.GetObject("ButtonClose.ImageIndex")));
			this.ButtonClose.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ButtonClose.ImeMode")));
			this.ButtonClose.Location = ((System.Drawing.Point)(resources.GetObject("ButtonClose.Location")));
			this.ButtonClose.Name = "ButtonClose";
			this.ButtonClose.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ButtonClose.RightToLeft")));
			this.ButtonClose.Size = ((System.Drawing.Size)(resources.GetObject("ButtonClose.Size")));
			this.ButtonClose.TabIndex = ((int)(resources.GetObject("ButtonClose.TabIndex")));
			this.ButtonClose.Text = resources.GetString("ButtonClose.Text");
			this.ButtonClose.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonClose.TextAlign")));
			this.ButtonClose.Visible = ((bool)(resources.GetObject("ButtonClose.Visible")));
			this.ButtonClose.Click += new System.EventHandler(this.ButtonClose_Click);
			// 
			// LabelImportFile
			// 
			this.LabelImportFile.AccessibleDescription = resources.GetString("LabelImportFile.AccessibleDescription");
			this.LabelImportFile.AccessibleName = resources.GetString("LabelImportFile.AccessibleName");
			this.LabelImportFile.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelImportFile.Anchor")));
			this.LabelImportFile.AutoSize = ((bool)(resources.GetObject("LabelImportFile.AutoSize")));
			this.LabelImportFile.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelImportFile.Dock")));
			this.LabelImportFile.Enabled = ((bool)(resources.GetObject("LabelImportFile.Enabled")));
			this.LabelImportFile.Font = ((System.Drawing.Font)(resources.GetObject("LabelImportFile.Font")));
			this.LabelImportFile.Image = ((System.Drawing.Image)(resources.GetObject("LabelImportFile.Image")));
			this.LabelImportFile.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelImportFile.ImageAlign")));
			this.LabelImportFile.ImageIndex = ((int)(resources.GetObject("LabelImportFile.ImageIndex")));
			this.LabelImportFile.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelImportFile.ImeMode")));
			this.LabelImportFile.Location = ((System.Drawing.Point)(resources.GetObject("LabelImportFile.Location")));
			this.LabelImportFile.Name = "LabelImportFile";
			this.LabelImportFile.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelImportFile.RightToLeft")));
			this.LabelImportFile.Size = ((System.Drawing.Size)(resources.GetObject("LabelImportFile.Size")));
			this.LabelImportFile.TabIndex = ((int)(resources.GetObject("LabelImportFile.TabIndex")));
			this.LabelImportFile.Text = resources.GetString("LabelImportFile.Text");
			this.LabelImportFile.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelImportFile.TextAlign")));
			this.LabelImportFile.Visible = ((bool)(resources.GetObject("LabelImportFile.Visible")));
			// 
			// TextBoxImportFile
			// 
			this.TextBoxImportFile.AccessibleDescription = resources.GetString("TextBoxImportFile.AccessibleDescription");
			this.TextBoxImportFile.AccessibleName = resources.GetString("TextBoxImportFile.AccessibleName");
			this.TextBoxImportFile.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("TextBoxImportFile.Anchor")));
			this.TextBoxImportFile.AutoSize = ((bool)(resources.GetObject("TextBoxImportFile.AutoSize")));
			this.TextBoxImportFile.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("TextBoxImportFile.BackgroundImage")));
			this.TextBoxImportFile.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("TextBoxImportFile.Dock")));
			this.TextBoxImportFile.Enabled = ((bool)(resources.GetObject("TextBoxImportFile.Enabled")));
			this.TextBoxImportFile.Font = ((System.Drawing.Font)(resources.GetObject("TextBoxImportFile.Font")));
			this.TextBoxImportFile.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("TextBoxImportFile.ImeMode")));
			this.TextBoxImportFile.Location = ((System.Drawing.Point)(resources.GetObject("TextBoxImportFile.Location")));
			this.TextBoxImportFile.MaxLength = ((int)(resources.GetObject("TextBoxImportFile.MaxLength")));
			this.TextBoxImportFile.Multiline = ((bool)(resources.GetObject("TextBoxImportFile.Multiline")));
			this.TextBoxImportFile.Name = "TextBoxImportFile";
			this.TextBoxImportFile.PasswordChar = ((char)(resources.GetObject("TextBoxImportFile.PasswordChar")));
			this.TextBoxImportFile.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("TextBoxImportFile.RightToLeft")));
			this.TextBoxImportFile.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("TextBoxImportFile.ScrollBars")));
			this.TextBoxImportFile.Size = ((System.Drawing.Size)(resources.GetObject("TextBoxImportFile.Size")));
			this.TextBoxImportFile.TabIndex = ((int)(resources.GetObject("TextBoxImportFile.TabIndex")));
			this.TextBoxImportFile.Text = resources.GetString("TextBoxImportFile.Text");
			this.TextBoxImportFile.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("TextBoxImportFile.TextAlign")));
			this.TextBoxImportFile.Visible = ((bool)(resources.GetObject("TextBoxImportFile.Visible")));
			this.TextBoxImportFile.WordWrap = ((bool)(resources.GetObject("TextBoxImportFile.WordWrap")));
			this.TextBoxImportFile.TextChanged += new System.EventHandler(this.TextBoxImportFile_TextChanged);
			// 
			// ButtonImportFile
			// 
			this.ButtonImportFile.AccessibleDescription = resources.GetString("ButtonImportFile.AccessibleDescription");
			this.ButtonImportFile.AccessibleName = resources.GetString("ButtonImportFile.AccessibleName");
			this.ButtonImportFile.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ButtonImportFile.Anchor")));
			this.ButtonImportFile.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ButtonImportFile.BackgroundImage")));
			this.ButtonImportFile.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ButtonImportFile.Dock")));
			this.ButtonImportFile.Enabled = ((bool)(resources.GetObject("ButtonImportFile.Enabled")));
			this.ButtonImportFile.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ButtonImportFile.FlatStyle")));
			this.ButtonImportFile.Font = ((System.Drawing.Font)(resources.GetObject("ButtonImportFile.Font")));
			this.ButtonImportFile.Image = ((System.Drawing.Image)(resources.GetObject("ButtonImportFile.Image")));
			this.ButtonImportFile.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonImportFile.ImageAlign")));
			this.ButtonImportFile.ImageIndex = ((int)(resources.GetObject("ButtonImportFile.ImageIndex")));
			this.ButtonImportFile.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ButtonImportFile.ImeMode")));
			this.ButtonImportFile.Location = ((System.Drawing.Point)(resources.GetObject("ButtonImportFile.Location")));
			this.ButtonImportFile.Name = "ButtonImportFile";
			this.ButtonImportFile.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ButtonImportFile.RightToLeft")));
			this.ButtonImportFile.Size = ((System.Drawing.Size)(resources.GetObject("ButtonImportFile.Size")));
			this.ButtonImportFile.TabIndex = ((int)(resources.GetObject("ButtonImportFile.TabIndex")));
			this.ButtonImportFile.Text = resources.GetString("ButtonImportFile.Text");
			this.ButtonImportFile.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonImportFile.TextAlign")));
			this.ButtonImportFile.Visible = ((bool)(resources.GetObject("ButtonImportFile.Visible")));
			this.ButtonImportFile.Click += new System.EventHandler(this.ButtonImportFile_Click);
			// 
			// OpenFileDialogImportFile
			// 
			this.OpenFileDialogImportFile.Filter = resources.GetString("OpenFileDialogImportFile.Filter");
			this.OpenFileDialogImportFile.Title = resources.GetString("OpenFileDialogImportFile.Title");
			// 
			// groupBox1
			// 
			this.groupBox1.AccessibleDescription = resources.GetString("groupBox1.AccessibleDescription");
			this.groupBox1.AccessibleName = resources.GetString("groupBox1.AccessibleName");
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBox1.Anchor")));
			this.groupBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBox1.BackgroundImage")));
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.LabelImportFile,
																					this.label1,
																					this.ButtonImportFile,
																					this.TextBoxImportFile,
																					this.ComboBoxDataSource});
			this.groupBox1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBox1.Dock")));
			this.groupBox1.Enabled = ((bool)(resources.GetObject("groupBox1.Enabled")));
			this.groupBox1.Font = ((System.Drawing.Font)(resources.GetObject("groupBox1.Font")));
			this.groupBox1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBox1.ImeMode")));
			this.groupBox1.Location = ((System.Drawing.Point)(resources.GetObject("groupBox1.Location")));
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBox1.RightToLeft")));
			this.groupBox1.Size = ((System.Drawing.Size)(resources.GetObject("groupBox1.Size")));
			this.groupBox1.TabIndex = ((int)(resources.GetObject("groupBox1.TabIndex")));
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = resources.GetString("groupBox1.Text");
			this.groupBox1.Visible = ((bool)(resources.GetObject("groupBox1.Visible")));
			// 
			// groupBox2
			// 
			this.groupBox2.AccessibleDescription = resources.GetString("groupBox2.AccessibleDescription");
			this.groupBox2.AccessibleName = resources.GetString("groupBox2.AccessibleName");
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBox2.Anchor")));
			this.groupBox2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBox2.BackgroundImage")));
			this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.RadioButtonProductImport,
																					this.ComboBoxCallCentrumCampaign,
																					this.LabelCallCentrumImport,
																					this.RadioButtonCallCentrumImport,
																					this.TextBoxCampaignName,
																					this.LabelCampaignName,
																					this.RadioButtonCampaignImport,
																					this.RadioButtonContactsImport});
			this.groupBox2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBox2.Dock")));
			this.groupBox2.Enabled = ((bool)(resources.GetObject("groupBox2.Enabled")));
			this.groupBox2.Font = ((System.Drawing.Font)(resources.GetObject("groupBox2.Font")));
			this.groupBox2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBox2.ImeMode")));
			this.groupBox2.Location = ((System.Drawing.Point)(resources.GetObject("groupBox2.Location")));
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBox2.RightToLeft")));
			this.groupBox2.Size = ((System.Drawing.Size)(resources.GetObject("groupBox2.Size")));
			this.groupBox2.TabIndex = ((int)(resources.GetObject("groupBox2.TabIndex")));
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = resources.GetString("groupBox2.Text");
			this.groupBox2.Visible = ((bool)(resources.GetObject("groupBox2.Visible")));
			// 
			// RadioButtonProductImport
			// 
			this.RadioButtonProductImport.AccessibleDescription = resources.GetString("RadioButtonProductImport.AccessibleDescription");
			this.RadioButtonProductImport.AccessibleName = resources.GetString("RadioButtonProductImport.AccessibleName");
			this.RadioButtonProductImport.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("RadioButtonProductImport.Anchor")));
			this.RadioButtonProductImport.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("RadioButtonProductImport.Appearance")));
			this.RadioButtonProductImport.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("RadioButtonProductImport.BackgroundImage")));
			this.RadioButtonProductImport.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonProductImport.CheckAlign")));
			this.RadioButtonProductImport.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("RadioButtonProductImport.Dock")));
			this.RadioButtonProductImport.Enabled = ((bool)(resources.GetObject("RadioButtonProductImport.Enabled")));
			this.RadioButtonProductImport.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("RadioButtonProductImport.FlatStyle")));
			this.RadioButtonProductImport.Font = ((System.Drawing.Font)(resources.GetObject("RadioButtonProductImport.Font")));
			this.RadioButtonProductImport.Image = ((System.Drawing.Image)(resources.GetObject("RadioButtonProductImport.Image")));
			this.RadioButtonProductImport.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonProductImport.ImageAlign")));
			this.RadioButtonProductImport.ImageIndex = ((int)(resources.GetObject("RadioButtonProductImport.ImageIndex")));
			this.RadioButtonProductImport.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("RadioButtonProductImport.ImeMode")));
			this.RadioButtonProductImport.Location = ((System.Drawing.Point)(resources.GetObject("RadioButtonProductImport.Location")));
			this.RadioButtonProductImport.Name = "RadioButtonProductImport";
			this.RadioButtonProductImport.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("RadioButtonProductImport.RightToLeft")));
			this.RadioButtonProductImport.Size = ((System.Drawing.Size)(resources.GetObject("RadioButtonProductImport.Size")));
			this.RadioButtonProductImport.TabIndex = ((int)(resources.GetObject("RadioButtonProductImport.TabIndex")));
			this.RadioButtonProductImport.Text = resources.GetString("RadioButtonProductImport.Text");
			this.RadioButtonProductImport.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonProductImport.TextAlign")));
			this.RadioButtonProductImport.Visible = ((bool)(resources.GetObject("RadioButtonProductImport.Visible")));
			// 
			// ComboBoxCallCentrumCampaign
			// 
			this.ComboBoxCallCentrumCampaign.AccessibleDescription = resources.GetString("ComboBoxCallCentrumCampaign.AccessibleDescription");
			this.ComboBoxCallCentrumCampaign.AccessibleName = resources.GetString("ComboBoxCallCentrumCampaign.AccessibleName");
			this.ComboBoxCallCentrumCampaign.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ComboBoxCallCentrumCampaign.Anchor")));
			this.ComboBoxCallCentrumCampaign.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ComboBoxCallCentrumCampaign.BackgroundImage")));
			this.ComboBoxCallCentrumCampaign.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ComboBoxCallCentrumCampaign.Dock")));
			this.ComboBoxCallCentrumCampaign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxCallCentrumCampaign.Enabled = ((bool)(resources.GetObject("ComboBoxCallCentrumCampaign.Enabled")));
			this.ComboBoxCallCentrumCampaign.Font = ((System.Drawing.Font)(resources.GetObject("ComboBoxCallCentrumCampaign.Font")));
			this.ComboBoxCallCentrumCampaign.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ComboBoxCallCentrumCampaign.ImeMode")));
			this.ComboBoxCallCentrumCampaign.IntegralHeight = ((bool)(resources.GetObject("ComboBoxCallCentrumCampaign.IntegralHeight")));
			this.ComboBoxCallCentrumCampaign.ItemHeight = ((int)(resources.GetObject("ComboBoxCallCentrumCampaign.ItemHeight")));
			this.ComboBoxCallCentrumCampaign.Location = ((System.Drawing.Point)(resources.GetObject("ComboBoxCallCentrumCampaign.Location")));
			this.ComboBoxCallCentrumCampaign.MaxDropDownItems = ((int)(resources.GetObject("ComboBoxCallCentrumCampaign.MaxDropDownItems")));
			this.ComboBoxCallCentrumCampaign.MaxLength = ((int)(resources.GetObject("ComboBoxCallCentrumCampaign.MaxLength")));
			this.ComboBoxCallCentrumCampaign.Name = "ComboBoxCallCentrumCampaign";
			this.ComboBoxCallCentrumCampaign.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ComboBoxCallCentrumCampaign.RightToLeft")));
			this.ComboBoxCallCentrumCampaign.Size = ((System.Drawing.Size)(resources.GetObject("ComboBoxCallCentrumCampaign.Size")));
			this.ComboBoxCallCentrumCampaign.TabIndex = ((int)(resources.GetObject("ComboBoxCallCentrumCampaign.TabIndex")));
			this.ComboBoxCallCentrumCampaign.Text = resources.GetString("ComboBoxCallCentrumCampaign.Text");
			this.ComboBoxCallCentrumCampaign.Visible = ((bool)(resources.GetObject("ComboBoxCallCentrumCampaign.Visible")));
			// 
			// LabelCallCentrumImport
			// 
			this.LabelCallCentrumImport.AccessibleDescription = resources.GetString("LabelCallCentrumImport.AccessibleDescription");
			this.LabelCallCentrumImport.AccessibleName = resources.GetString("LabelCallCentrumImport.AccessibleName");
			this.LabelCallCentrumImport.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelCallCentrumImport.Anchor")));
			this.LabelCallCentrumImport.AutoSize = ((bool)(resources.GetObject("LabelCallCentrumImport.AutoSize")));
			this.LabelCallCentrumImport.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelCallCentrumImport.Dock")));
			this.LabelCallCentrumImport.Enabled = ((bool)(resources.GetObject("LabelCallCentrumImport.Enabled")));
			this.LabelCallCentrumImport.Font = ((System.Drawing.Font)(resources.GetObject("LabelCallCentrumImport.Font")));
			this.LabelCallCentrumImport.Image = ((System.Drawing.Image)(resources.GetObject("LabelCallCentrumImport.Image")));
			this.LabelCallCentrumImport.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelCallCentrumImport.ImageAlign")));
			this.LabelCallCentrumImport.ImageIndex = ((int)(resources.GetObject("LabelCallCentrumImport.ImageIndex")));
			this.LabelCallCentrumImport.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelCallCentrumImport.ImeMode")));
			this.LabelCallCentrumImport.Location = ((System.Drawing.Point)(resources.GetObject("LabelCallCentrumImport.Location")));
			this.LabelCallCentrumImport.Name = "LabelCallCentrumImport";
			this.LabelCallCentrumImport.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelCallCentrumImport.RightToLeft")));
			this.LabelCallCentrumImport.Size = ((System.Drawing.Size)(resources.GetObject("LabelCallCentrumImport.Size")));
			this.LabelCallCentrumImport.TabIndex = ((int)(resources.GetObject("LabelCallCentrumImport.TabIndex")));
			this.LabelCallCentrumImport.Text = resources.GetString("LabelCallCentrumImport.Text");
			this.LabelCallCentrumImport.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelCallCentrumImport.TextAlign")));
			this.LabelCallCentrumImport.Visible = ((bool)(resources.GetObject("LabelCallCentrumImport.Visible")));
			// 
			// RadioButtonCallCentrumImport
			// 
			this.RadioButtonCallCentrumImport.AccessibleDescription = resources.GetString("RadioButtonCallCentrumImport.AccessibleDescription");
			this.RadioButtonCallCentrumImport.AccessibleName = resources.GetString("RadioButtonCallCentrumImport.AccessibleName");
			this.RadioButtonCallCentrumImport.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("RadioButtonCallCentrumImport.Anchor")));
			this.RadioButtonCallCentrumImport.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("RadioButtonCallCentrumImport.Appearance")));
			this.RadioButtonCallCentrumImport.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("RadioButtonCallCentrumImport.BackgroundImage")));
			this.RadioButtonCallCentrumImport.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonCallCentrumImport.CheckAlign")));
			this.RadioButtonCallCentrumImport.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("RadioButtonCallCentrumImport.Dock")));
			this.RadioButtonCallCentrumImport.Enabled = ((bool)(resources.GetObject("RadioButtonCallCentrumImport.Enabled")));
			this.RadioButtonCallCentrumImport.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("RadioButtonCallCentrumImport.FlatStyle")));
			this.RadioButtonCallCentrumImport.Font = ((System.Drawing.Font)(resources.GetObject("RadioButtonCallCentrumImport.Font")));
			this.RadioButtonCallCentrumImport.Image = ((System.Drawing.Image)(resources.GetObject("RadioButtonCallCentrumImport.Image")));
			this.RadioButtonCallCentrumImport.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonCallCentrumImport.ImageAlign")));
			this.RadioButtonCallCentrumImport.ImageIndex = ((int)(resources.GetObject("RadioButtonCallCentrumImport.ImageIndex")));
			this.RadioButtonCallCentrumImport.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("RadioButtonCallCentrumImport.ImeMode")));
			this.RadioButtonCallCentrumImport.Location = ((System.Drawing.Point)(resources.GetObject("RadioButtonCallCentrumImport.Location")));
			this.RadioButtonCallCentrumImport.Name = "RadioButtonCallCentrumImport";
			this.RadioButtonCallCentrumImport.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("RadioButtonCallCentrumImport.RightToLeft")));
			this.RadioButtonCallCentrumImport.Size = ((System.Drawing.Size)(resources.GetObject("RadioButtonCallCentrumImport.Size")));
			this.RadioButtonCallCentrumImport.TabIndex = ((int)(resources.GetObject("RadioButtonCallCentrumImport.TabIndex")));
			this.RadioButtonCallCentrumImport.Text = resources.GetString("RadioButtonCallCentrumImport.Text");
			this.RadioButtonCallCentrumImport.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonCallCentrumImport.TextAlign")));
			this.RadioButtonCallCentrumImport.Visible = ((bool)(resources.GetObject("RadioButtonCallCentrumImport.Visible")));
			// 
			// TextBoxCampaignName
			// 
			this.TextBoxCampaignName.AccessibleDescription = resources.GetString("TextBoxCampaignName.AccessibleDescription");
			this.TextBoxCampaignName.AccessibleName = resources.GetString("TextBoxCampaignName.AccessibleName");
			this.TextBoxCampaignName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("TextBoxCampaignName.Anchor")));
			this.TextBoxCampaignName.AutoSize = ((bool)(resources.GetObject("TextBoxCampaignName.AutoSize")));
			this.TextBoxCampaignName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("TextBoxCampaignName.BackgroundImage")));
			this.TextBoxCampaignName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("TextBoxCampaignName.Dock")));
			this.TextBoxCampaignName.Enabled = ((bool)(resources.GetObject("TextBoxCampaignName.Enabled")));
			this.TextBoxCampaignName.Font = ((System.Drawing.Font)(resources.GetObject("TextBoxCampaignName.Font")));
			this.TextBoxCampaignName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("TextBoxCampaignName.ImeMode")));
			this.TextBoxCampaignName.Location = ((System.Drawing.Point)(resources.GetObject("TextBoxCampaignName.Location")));
			this.TextBoxCampaignName.MaxLength = ((int)(resources.GetObject("TextBoxCampaignName.MaxLength")));
			this.TextBoxCampaignName.Multiline = ((bool)(resources.GetObject("TextBoxCampaignName.Multiline")));
			this.TextBoxCampaignName.Name = "TextBoxCampaignName";
			this.TextBoxCampaignName.PasswordChar = ((char)(resources.GetObject("TextBoxCampaignName.PasswordChar")));
			this.TextBoxCampaignName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("TextBoxCampaignName.RightToLeft")));
			this.TextBoxCampaignName.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("TextBoxCampaignName.ScrollBars")));
			this.TextBoxCampaignName.Size = ((System.Drawing.Size)(resources.GetObject("TextBoxCampaignName.Size")));
			this.TextBoxCampaignName.TabIndex = ((int)(resources.GetObject("TextBoxCampaignName.TabIndex")));
			this.TextBoxCampaignName.Text = resources.GetString("TextBoxCampaignName.Text");
			this.TextBoxCampaignName.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("TextBoxCampaignName.TextAlign")));
			this.TextBoxCampaignName.Visible = ((bool)(resources.GetObject("TextBoxCampaignName.Visible")));
			this.TextBoxCampaignName.WordWrap = ((bool)(resources.GetObject("TextBoxCampaignName.WordWrap")));
			this.TextBoxCampaignName.TextChanged += new System.EventHandler(this.TextBoxCampaignName_TextChanged);
			// 
			// LabelCampaignName
			// 
			this.LabelCampaignName.AccessibleDescription = resources.GetString("LabelCampaignName.AccessibleDescription");
			this.LabelCampaignName.AccessibleName = resources.GetString("LabelCampaignName.AccessibleName");
			this.LabelCampaignName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelCampaignName.Anchor")));
			this.LabelCampaignName.AutoSize = ((bool)(resources.GetObject("LabelCampaignName.AutoSize")));
			this.LabelCampaignName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelCampaignName.Dock")));
			this.LabelCampaignName.Enabled = ((bool)(resources.GetObject("LabelCampaignName.Enabled")));
			this.LabelCampaignName.Font = ((System.Drawing.Font)(resources.GetObject("LabelCampaignName.Font")));
			this.LabelCampaignName.Image = ((System.Drawing.Image)(resources.GetObject("LabelCampaignName.Image")));
			this.LabelCampaignName.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelCampaignName.ImageAlign")));
			this.LabelCampaignName.ImageIndex = ((int)(resources.GetObject("LabelCampaignName.ImageIndex")));
			this.LabelCampaignName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelCampaignName.ImeMode")));
			this.LabelCampaignName.Location = ((System.Drawing.Point)(resources.GetObject("LabelCampaignName.Location")));
			this.LabelCampaignName.Name = "LabelCampaignName";
			this.LabelCampaignName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelCampaignName.RightToLeft")));
			this.LabelCampaignName.Size = ((System.Drawing.Size)(resources.GetObject("LabelCampaignName.Size")));
			this.LabelCampaignName.TabIndex = ((int)(resources.GetObject("LabelCampaignName.TabIndex")));
			this.LabelCampaignName.Text = resources.GetString("LabelCampaignName.Text");
			this.LabelCampaignName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelCampaignName.TextAlign")));
			this.LabelCampaignName.Visible = ((bool)(resources.GetObject("LabelCampaignName.Visible")));
			// 
			// RadioButtonCampaignImport
			// 
			this.RadioButtonCampaignImport.AccessibleDescription = resources.GetString("RadioButtonCampaignImport.AccessibleDescription");
			this.RadioButtonCampaignImport.AccessibleName = resources.GetString("RadioButtonCampaignImport.AccessibleName");
			this.RadioButtonCampaignImport.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("RadioButtonCampaignImport.Anchor")));
			this.RadioButtonCampaignImport.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("RadioButtonCampaignImport.Appearance")));
			this.RadioButtonCampaignImport.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("RadioButtonCampaignImport.BackgroundImage")));
			this.RadioButtonCampaignImport.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonCampaignImport.CheckAlign")));
			this.RadioButtonCampaignImport.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("RadioButtonCampaignImport.Dock")));
			this.RadioButtonCampaignImport.Enabled = ((bool)(resources.GetObject("RadioButtonCampaignImport.Enabled")));
			this.RadioButtonCampaignImport.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("RadioButtonCampaignImport.FlatStyle")));
			this.RadioButtonCampaignImport.Font = ((System.Drawing.Font)(resources.GetObject("RadioButtonCampaignImport.Font")));
			this.RadioButtonCampaignImport.Image = ((System.Drawing.Image)(resources.GetObject("RadioButtonCampaignImport.Image")));
			this.RadioButtonCampaignImport.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonCampaignImport.ImageAlign")));
			this.RadioButtonCampaignImport.ImageIndex = ((int)(resources.GetObject("RadioButtonCampaignImport.ImageIndex")));
			this.RadioButtonCampaignImport.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("RadioButtonCampaignImport.ImeMode")));
			this.RadioButtonCampaignImport.Location = ((System.Drawing.Point)(resources.GetObject("RadioButtonCampaignImport.Location")));
			this.RadioButtonCampaignImport.Name = "RadioButtonCampaignImport";
			this.RadioButtonCampaignImport.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("RadioButtonCampaignImport.RightToLeft")));
			this.RadioButtonCampaignImport.Size = ((System.Drawing.Size)(resources.GetObject("RadioButtonCampaignImport.Size")));
			this.RadioButtonCampaignImport.TabIndex = ((int)(resources.GetObject("RadioButtonCampaignImport.TabIndex")));
			this.RadioButtonCampaignImport.Text = resources.GetString("RadioButtonCampaignImport.Text");
			this.RadioButtonCampaignImport.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonCampaignImport.TextAlign")));
			this.RadioButtonCampaignImport.Visible = ((bool)(resources.GetObject("RadioButtonCampaignImport.Visible")));
			this.RadioButtonCampaignImport.CheckedChanged += new System.EventHandler(this.RadioButtonCampaignImport_CheckedChanged);
			// 
			// RadioButtonContactsImport
			// 
			this.RadioButtonContactsImport.AccessibleDescription = resources.GetString("RadioButtonContactsImport.AccessibleDescription");
			this.RadioButtonContactsImport.AccessibleName = resources.GetString("RadioButtonContactsImport.AccessibleName");
			this.RadioButtonContactsImport.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("RadioButtonContactsImport.Anchor")));
			this.RadioButtonContactsImport.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("RadioButtonContactsImport.Appearance")));
			this.RadioButtonContactsImport.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("RadioButtonContactsImport.BackgroundImage")));
			this.RadioButtonContactsImport.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonContactsImport.CheckAlign")));
			this.RadioButtonContactsImport.Checked = true;
			this.RadioButtonContactsImport.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("RadioButtonContactsImport.Dock")));
			this.RadioButtonContactsImport.Enabled = ((bool)(resources.GetObject("RadioButtonContactsImport.Enabled")));
			this.RadioButtonContactsImport.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("RadioButtonContactsImport.FlatStyle")));
			this.RadioButtonContactsImport.Font = ((System.Drawing.Font)(resources.GetObject("RadioButtonContactsImport.Font")));
			this.RadioButtonContactsImport.Image = ((System.Drawing.Image)(resources.GetObject("RadioButtonContactsImport.Image")));
			this.RadioButtonContactsImport.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonContactsImport.ImageAlign")));
			this.RadioButtonContactsImport.ImageIndex = ((int)(resources.GetObject("RadioButtonContactsImport.ImageIndex")));
			this.RadioButtonContactsImport.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("RadioButtonContactsImport.ImeMode")));
			this.RadioButtonContactsImport.Location = ((System.Drawing.Point)(resources.GetObject("RadioButtonContactsImport.Location")));
			this.RadioButtonContactsImport.Name = "RadioButtonContactsImport";
			this.RadioButtonContactsImport.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("RadioButtonContactsImport.RightToLeft")));
			this.RadioButtonContactsImport.Size = ((System.Drawing.Size)(resources.GetObject("RadioButtonContactsImport.Size")));
			this.RadioButtonContactsImport.TabIndex = ((int)(resources.GetObject("RadioButtonContactsImport.TabIndex")));
			this.RadioButtonContactsImport.TabStop = true;
			this.RadioButtonContactsImport.Text = resources.GetString("RadioButtonContactsImport.Text");
			this.RadioButtonContactsImport.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonContactsImport.TextAlign")));
			this.RadioButtonContactsImport.Visible = ((bool)(resources.GetObject("RadioButtonContactsImport.Visible")));
			this.RadioButtonContactsImport.CheckedChanged += new System.EventHandler(this.RadioButtonContactsImport_CheckedChanged);
			// 
			// FormImportStep1
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.groupBox2,
																		  this.groupBox1,
																		  this.ButtonClose,
																		  this.ButtonNext});
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "FormImportStep1";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FormImportStep1_Closing);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#region Componet events
		#region Next button
		/// <summary>
		/// Checks the campaign name, then writes the step's choices into the static
		/// ImporterServices settings, builds the source connection for file sources, and hands over
		/// to FormImportStep2.
		/// </summary>
		private void ButtonNext_Click(object sender, System.EventArgs e)
		{
			//nezadavat campaign ak existuje
			if ((this.ImportType == CRMS3Manager.Services.ImporterServices.ImportTypes.CampaignImport) &&
				(ASPNetPortal.Components.Campaigns.Services.CampaignServices.CampaignExists(TextBoxCampaignName.Text.Trim())))
			{
				// This check runs before anything is written, so a rejected campaign name leaves
				// ImporterServices untouched and the form open.
				MessageBox.Show(TALTERIA.CRM.CRMManager.Language.GetTranslationS("FormImportStep1.CampaignExists"),TALTERIA.CRM.CRMManager.Language.GetTranslationS("FormImportStep1.CampaignExistsTitle"),MessageBoxButtons.OK,MessageBoxIcon.Warning);
				TextBoxCampaignName.Focus();
				return;
			}
			// The path is kept in a static field so that reopening this step, for example by going
			// back from a later one, refills the file box through the constructor.
			ImportFileStatic = ImportFile;
			// Stored for every import type, so a non-campaign import also carries whatever text
			// the disabled box still holds, possibly empty.
			Services.ImporterServices.CampaignName = TextBoxCampaignName.Text.Trim();
			// When no call-centre campaign is selected, IdCampaignCC keeps whatever value it
			// already had.
			if(ComboBoxCallCentrumCampaign.SelectedItem != null) Services.ImporterServices.IdCampaignCC= ((CallCentrum.Entities.Campaign)ComboBoxCallCentrumCampaign.SelectedItem).Id;
			Services.ImporterServices.DatasourceType = this.DatasourceType;
			// Mappings and destination are cleared on every Next. Non-custom sources reload
			// mappings from config below, while Custom continues with them empty.
			Services.ImporterServices.CleareMappedFields();
			Services.ImporterServices.CleareDestination();
			Services.ImporterServices.ImportType = ImportType;
			// A Custom source skips the file check, so FilePath, TableName and
			// ImportConnectionString keep their earlier values.
			if(this.DatasourceType != CRMS3Manager.Services.ImporterServices.DatasourceTypes.Custom)
			{
				//test import file existence
				if(!TestImportFile()) 
				{
					// By this point the settings above are already written and the mappings
					// cleared, while the form stays open for another try.
					MessageBox.Show(TALTERIA.CRM.CRMManager.Language.GetTranslationS("FormImportStep1.ImportFileDoesNotExists"),TALTERIA.CRM.CRMManager.Language.GetTranslationS("FormImportStep1.ImportFileDoesNotExistsTitle"),MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}
				string table;
				//set datasource
				string debugFolder = System.IO.Path.GetDirectoryName(ImportFile);
				string connectionString;
				if(DatasourceType == Services.ImporterServices.DatasourceTypes.MsOutook)
				{
					connectionString = this.OutlookConnectionString;
					// The Outlook connection string takes the folder in its placeholder, and the
					// file name ("contacts.csv") serves as the table.
					connectionString = string.Format(connectionString,debugFolder);
					table = System.IO.Path.GetFileName(ImportFile);
				}
				else
				{
					if(DatasourceType == Services.ImporterServices.DatasourceTypes.Albertina)
					{
						connectionString = this.AlbertinaConnectinString;
						table = this.AlbertinaTableName;
					}
					else
					{
						connectionString = CallCentrumCampaignConnectionString;
						table = CallCentrumCampaignTableName;
					}
					debugFolder = System.IO.Path.GetDirectoryName(ImportFile);
					// For the spreadsheet sources the full file path goes into the placeholder,
					// and the table name comes from app settings.
					connectionString = string.Format(connectionString,ImportFile);
				}
				// FilePath always gets the folder, not the file. For C:\data\book.xls under
				// Albertina it is C:\data, while the connection string was formatted with the full
				// path.
				Services.ImporterServices.FilePath = debugFolder;
				Services.ImporterServices.TableName = table;
				Services.ImporterServices.ImportConnectionString = connectionString;
				Services.ImporterServices.MappedFields = Services.ImporterServices.MappedFieldsConfig;
			}
			// This must be set before Close, because the Closing handler ends the whole wizard
			// whenever NextStep is still false.
			NextStep = true;
			// Its constructor runs here, after all the shared settings above have been written.
			FormMain.NextForm = new FormImportStep2();
			this.Close();
		}
		#endregion
		#region Close button
		private void ButtonClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		#endregion
		#region Import file button
		/// <summary>
		/// Pre-fills the dialog only when the typed path exists. An empty box keeps the dialog's
		/// previous FileName, and Custom keeps the last filter set.
		/// </summary>
		private void ButtonImportFile_Click(object sender, System.EventArgs e)
		{
			//init import file location
			if(TextBoxImportFile.Text.Trim().Length > 0) 
				if(System.IO.File.Exists(TextBoxImportFile.Text.Trim()))
					OpenFileDialogImportFile.FileName = TextBoxImportFile.Text.Trim();
				else
					OpenFileDialogImportFile.FileName = string.Empty;
			//set file extension filter
			if(DatasourceType == Services.ImporterServices.DatasourceTypes.MsOutook)
				OpenFileDialogImportFile.Filter = "Comma Separated Value (*.csv)|*.csv|All files (*.*)|*.*";
			else if(DatasourceType == Services.ImporterServices.DatasourceTypes.Albertina)
				OpenFileDialogImportFile.Filter = "Microsoft Excel (*.xls)|*.xls|All files (*.*)|*.*";
			else if(DatasourceType == Services.ImporterServices.DatasourceTypes.CallCentrum)
				OpenFileDialogImportFile.Filter = "Microsoft Excel (*.xls)|*.xls|All files (*.*)|*.*";
			// A cancelled dialog leaves the text box unchanged. OK writes the chosen path, which
			// fires TextChanged and re-checks Next.
			DialogResult dr = OpenFileDialogImportFile.ShowDialog();
			if (dr == DialogResult.OK) TextBoxImportFile.Text = OpenFileDialogImportFile.FileName;
		}
		#endregion
		#region ChangeDatasource
		private void ComboBoxDataSource_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The file controls are usable only for the three file-based sources. Custom disables
			// them.
			EnableImportFile(this.DatasourceType == Services.ImporterServices.DatasourceTypes.MsOutook ||
				this.DatasourceType == Services.ImporterServices.DatasourceTypes.Albertina ||
				this.DatasourceType == Services.ImporterServices.DatasourceTypes.CallCentrum);
			// Next needs a file name only for Outlook and Albertina. CallCentrum and Custom can
			// therefore enable Next with an empty box, and for CallCentrum TestImportFile then
			// catches the missing file.
			this.InitNextButton();
		}
		#endregion
		#region ChangeText
		private void TextBoxImportFile_TextChanged(object sender, System.EventArgs e)
		{
			this.InitNextButton();
		}
		#endregion
		#region ChangeImportType
		/// <summary>
		/// A radio that loses its check also raises CheckedChanged, so moving from contacts to the
		/// call-centre or product radio refreshes the controls through this handler.
		/// </summary>
		private void RadioButtonContactsImport_CheckedChanged(object sender, System.EventArgs e)
		{
			this.InitTextBoxCampaignName();
			this.InitComboBoxCallCentrumCampaign();
			this.InitNextButton();
		}

		/// <summary>
		/// Same refresh as the contacts handler. Switching between these two radios runs it twice,
		/// once for each radio, with the same result.
		/// </summary>
		private void RadioButtonCampaignImport_CheckedChanged(object sender, System.EventArgs e)
		{
			this.InitTextBoxCampaignName();
			this.InitComboBoxCallCentrumCampaign();
			this.InitNextButton();
		}
		#endregion
		#region CampaignName
		private void TextBoxCampaignName_TextChanged(object sender, System.EventArgs e)
		{
			this.InitNextButton();
		}
		#endregion
		#region FormImportStep1 Closing
		private void FormImportStep1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Any close that does not come from a valid Next, whether from the Close button or
			// elsewhere, ends the entire import wizard.
			if(!NextStep) Services.FormsServices.ReallyCloseImportWizard();
		}
		#endregion
		#endregion
		// prepaja vsetky call centrum kampane do combo boxu
		private void BindCallCentrumCampaigns()
		{
			// The combo binds to this array, and ButtonNext_Click casts SelectedItem back to
			// Campaign.
			CallCentrum.Entities.Campaign[] campaigns = CallCentrum.Services.CampaignServices.GetAllCampaigns(false);
			ComboBoxCallCentrumCampaign.DataSource=campaigns;
			ComboBoxCallCentrumCampaign.DisplayMember="Name";
			// These name the Campaign properties used for display and value; SelectedItem still
			// returns the Campaign object itself, as the cast in ButtonNext_Click expects.
			ComboBoxCallCentrumCampaign.ValueMember="Id";
			// Call-centre import cannot be chosen when no campaigns exist.
			RadioButtonCallCentrumImport.Enabled = (campaigns.Length > 0);
		}
		#region Init controls
		private void InitTextBoxCampaignName()
		{
			// The label and the box follow the campaign radio together. Disabling does not clear
			// the text, so a later switch back shows the same name.
			TextBoxCampaignName.Enabled = (RadioButtonCampaignImport.Checked);
			LabelCampaignName.Enabled = (RadioButtonCampaignImport.Checked);
		}

		private void InitComboBoxCallCentrumCampaign()
		{
			// Enabled only while the call-centre radio is checked. The selection itself is kept,
			// and ButtonNext_Click reads it regardless of the import type.
			ComboBoxCallCentrumCampaign.Enabled = (RadioButtonCallCentrumImport.Checked);
			LabelCallCentrumImport.Enabled=(RadioButtonCallCentrumImport.Checked);
		}
		#endregion
		#region Select comboBox
		private void SelectDatasourceType()
		{
			// Unknow means no earlier pass stored a type, so the default index 0 stays.
			if(Services.ImporterServices.DatasourceType != Services.ImporterServices.DatasourceTypes.Unknow)
			{
				// This reverses the getter's mapping. For example, a stored Albertina selects
				// index 1, and the getter maps index 1 back to Albertina. An enum value not listed
				// here leaves index 0.
				switch(Services.ImporterServices.DatasourceType)
				{
					case Services.ImporterServices.DatasourceTypes.MsOutook:
						ComboBoxDataSource.SelectedIndex = 0;
						break;
					case Services.ImporterServices.DatasourceTypes.Albertina:
						ComboBoxDataSource.SelectedIndex = 1;
						break;
					case Services.ImporterServices.DatasourceTypes.CallCentrum:
						ComboBoxDataSource.SelectedIndex = 2;
						break;
					case Services.ImporterServices.DatasourceTypes.Custom:
						ComboBoxDataSource.SelectedIndex = 3;
						break;
				}
			}
		}

		/// <summary>
		/// ProductImport and any other unlisted type leave the radio state from the designer, where
		/// contacts is checked.
		/// </summary>
		private void SelectImportType()
		{
			switch(Services.ImporterServices.ImportType)
			{
				case Services.ImporterServices.ImportTypes.ContactImport:
					RadioButtonContactsImport.Checked = true;
					break;
				case Services.ImporterServices.ImportTypes.CampaignImport:
					RadioButtonCampaignImport.Checked = true;
					break;
				case Services.ImporterServices.ImportTypes.CallCentrumCapaignImport:
					RadioButtonCallCentrumImport.Checked = true;
					break;
			}
			// The campaign name is restored for every import type, not only campaign imports.
			TextBoxCampaignName.Text = Services.ImporterServices.CampaignName;
		}
		#endregion

		#region Control's methods
		/// <summary>
		/// Init next button - enable or disable it
		/// </summary>
		private void InitNextButton()
		{
			//Import file
			if(((DatasourceType == Services.ImporterServices.DatasourceTypes.MsOutook) ||
				(this.DatasourceType == Services.ImporterServices.DatasourceTypes.Albertina))
				&& (TextBoxImportFile.Text.Trim().Length == 0))
				ButtonNext.Enabled = false;
				//campain name
			else if ((ImportType == Services.ImporterServices.ImportTypes.CampaignImport)
				&& (TextBoxCampaignName.Text.Trim().Length == 0))
				ButtonNext.Enabled = false;
			else ButtonNext.Enabled = true;
		}
		/// <summary>
		/// Enable/Disable Import file line
		/// </summary>
		/// <param name="val"></param>
		private void EnableImportFile(bool val)
		{
			// Only the enabled state changes. The path text is kept, so switching back to a file
			// source reuses it, and Next still reads it.
			TextBoxImportFile.Enabled = val;
			ButtonImportFile.Enabled = val;
			LabelImportFile.Enabled = val;
		}
		/// <summary>
		/// Test import file existence
		/// </summary>
		private bool TestImportFile()
		{
			// An empty path returns false without touching the file system. File.Exists also
			// returns false, rather than throwing, for invalid paths.
			if(ImportFile.Length > 0)
			{
				return System.IO.File.Exists(ImportFile);
			}
			else return false;
		}
		#endregion
	}//end class
}//end namespace
