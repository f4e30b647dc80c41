namespace CRMS3Manager
{
	/// <summary>
	/// Summary description for FormSettings.
	/// </summary>
	public partial class FormSettings : System.Windows.Forms.Form
	{
		/// <summary>
		/// Layout and captions come from resource keys named "control.Property"; a missing key
		/// fails.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormSettings));
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.TabPageWeb = new System.Windows.Forms.TabPage();
			this.btnSelectConnectionString = new System.Windows.Forms.Button();
			this.ButtonBuildConnectionStringReports = new System.Windows.Forms.Button();
			this.ButtonBuildConnectionString = new System.Windows.Forms.Button();
			this.PictureBoxSMTPSever = new System.Windows.Forms.PictureBox();
			this.PictureBoxConnectionStringReports = new System.Windows.Forms.PictureBox();
			this.PictureBoxConnectionString = new System.Windows.Forms.PictureBox();
			this.PictureBoxWebFolder = new System.Windows.Forms.PictureBox();
			this.ButtonSendSettings = new System.Windows.Forms.Button();
			this.ButtonConnectionStringReports = new System.Windows.Forms.Button();
			this.TextBoxConnectionStringReports = new System.Windows.Forms.TextBox();
			this.label14 = new System.Windows.Forms.Label();
			this.TextBoxSMTPSever = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.ButtonConnectionString = new System.Windows.Forms.Button();
			this.TextBoxConnectionString = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.TextBoxWebFolder = new System.Windows.Forms.TextBox();
			this.ButtonWebFolderSelect = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.TabPageImportMoneyS3 = new System.Windows.Forms.TabPage();
			this.TextBoxMoneyS3 = new System.Windows.Forms.TextBox();
			this.PictureBoxWebURL = new System.Windows.Forms.PictureBox();
			this.PictureBoxPathToAgenda = new System.Windows.Forms.PictureBox();
			this.PictureBoxMoneyS3 = new System.Windows.Forms.PictureBox();
			this.TextBoxConnectionStringImport = new System.Windows.Forms.TextBox();
			this.label17 = new System.Windows.Forms.Label();
			this.ButtonTestWebURL = new System.Windows.Forms.Button();
			this.TextBoxWebURL = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.ButtonPathToAgenda = new System.Windows.Forms.Button();
			this.TextBoxPathToAgenda = new System.Windows.Forms.TextBox();
			this.label15 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.ButtonMoneyS3Folder = new System.Windows.Forms.Button();
			this.TextBoxImportYears = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.TextBoxCommandLineArgumentsImport = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.TabPageExportMoneyS3 = new System.Windows.Forms.TabPage();
			this.TextBoxMoneyS3Static = new System.Windows.Forms.TextBox();
			this.TextBoxExportYears = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.TextBoxConnectionStringExport = new System.Windows.Forms.TextBox();
			this.label18 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.TextBoxCommandLineArgumentsExport = new System.Windows.Forms.TextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.tabOthers = new System.Windows.Forms.TabPage();
			this.comboBoxCurrency = new System.Windows.Forms.ComboBox();
			this.labelCurrency = new System.Windows.Forms.Label();
			this.ComboBoxDefaultCountry = new System.Windows.Forms.ComboBox();
			this.LabelDefaultCountry = new System.Windows.Forms.Label();
			this.FolderBrowserDialogWebFolder = new System.Windows.Forms.FolderBrowserDialog();
			this.OpenFileDialogImportFile = new System.Windows.Forms.OpenFileDialog();
			this.ButtonSave = new System.Windows.Forms.Button();
			this.ButtonCancel = new System.Windows.Forms.Button();
			this.FolderBrowserDialogPathToAgenda = new System.Windows.Forms.FolderBrowserDialog();
			this.OpenFileDialogMoneyS3 = new System.Windows.Forms.OpenFileDialog();
			this.OpenFileDialogExportFile = new System.Windows.Forms.OpenFileDialog();
			this.ToolTipSettings = new System.Windows.Forms.ToolTip(this.components);
			this.tabControl1.SuspendLayout();
			this.TabPageWeb.SuspendLayout();
			this.TabPageImportMoneyS3.SuspendLayout();
			this.TabPageExportMoneyS3.SuspendLayout();
			this.tabOthers.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.AccessibleDescription = resources.GetString("tabControl1.AccessibleDescription");
			this.tabControl1.AccessibleName = resources.GetString("tabControl1.AccessibleName");
			this.tabControl1.Alignment = ((System.Windows.Forms.TabAlignment)(resources.GetObject("tabControl1.Alignment")));
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabControl1.Anchor")));
			this.tabControl1.Appearance = ((System.Windows.Forms.TabAppearance)(resources.GetObject("tabControl1.Appearance")));
			this.tabControl1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabControl1.BackgroundImage")));
			this.tabControl1.Controls.Add(this.TabPageWeb);
			this.tabControl1.Controls.Add(this.TabPageExportMoneyS3);
			this.tabControl1.Controls.Add(this.TabPageImportMoneyS3);
			this.tabControl1.Controls.Add(this.tabOthers);
			this.tabControl1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tabControl1.Dock")));
			this.tabControl1.Enabled = ((bool)(resources.GetObject("tabControl1.Enabled")));
			this.tabControl1.Font = ((System.Drawing.Font)(resources.GetObject("tabControl1.Font")));
			this.tabControl1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabControl1.ImeMode")));
			this.tabControl1.ItemSize = ((System.Drawing.Size)(resources.GetObject("tabControl1.ItemSize")));
			this.tabControl1.Location = ((System.Drawing.Point)(resources.GetObject("tabControl1.Location")));
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.Padding = ((System.Drawing.Point)(resources.GetObject("tabControl1.Padding")));
			this.tabControl1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabControl1.RightToLeft")));
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.ShowToolTips = ((bool)(resources.GetObject("tabControl1.ShowToolTips")));
			this.tabControl1.Size = ((System.Drawing.Size)(resources.GetObject("tabControl1.Size")));
			this.tabControl1.TabIndex = ((int)(resources.GetObject("tabControl1.TabIndex")));
			this.tabControl1.Text = resources.GetString("tabControl1.Text");
			this.ToolTipSettings.SetToolTip(this.tabControl1, resources.GetString("tabControl1.ToolTip"));
			this.tabControl1.Visible = ((bool)(resources.GetObject("tabControl1.Visible")));
			// 
			// TabPageWeb
			// 
			this.TabPageWeb.AccessibleDescription = resources.GetString("TabPageWeb.AccessibleDescription");
			this.TabPageWeb.AccessibleName = resources.GetString("TabPageWeb.AccessibleName");
			this.TabPageWeb.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("TabPageWeb.Anchor")));
			this.TabPageWeb.AutoScroll = ((bool)(resources.GetObject("TabPageWeb.AutoScroll")));
			this.TabPageWeb.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("TabPageWeb.AutoScrollMargin")));
			this.TabPageWeb.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("TabPageWeb.AutoScrollMinSize")));
			this.TabPageWeb.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("TabPageWeb.BackgroundImage")));
			this.TabPageWeb.Controls.Add(this.btnSelectConnectionString);
			this.TabPageWeb.Controls.Add(this.ButtonBuildConnectionStringReports);
			this.TabPageWeb.Controls.Add(this.ButtonBuildConnectionString);
			this.TabPageWeb.Controls.Add(this.PictureBoxSMTPSever);
			this.TabPageWeb.Controls.Add(this.PictureBoxConnectionStringReports);
			this.TabPageWeb.Controls.Add(this.PictureBoxConnectionString);
			this.TabPageWeb.Controls.Add(this.PictureBoxWebFolder);
			this.TabPageWeb.Controls.Add(this.ButtonSendSettings);
			this.TabPageWeb.Controls.Add(this.ButtonConnectionStringReports);
			this.TabPageWeb.Controls.Add(this.TextBoxConnectionStringReports);
			this.TabPageWeb.Controls.Add(this.label14);
			this.TabPageWeb.Controls.Add(this.TextBoxSMTPSever);
			this.TabPageWeb.Controls.Add(this.label3);
			this.TabPageWeb.Controls.Add(this.ButtonConnectionString);
			this.TabPageWeb.Controls.Add(this.TextBoxConnectionString);
			this.TabPageWeb.Controls.Add(this.label2);
			this.TabPageWeb.Controls.Add(this.TextBoxWebFolder);
			this.TabPageWeb.Controls.Add(this.ButtonWebFolderSelect);
			this.TabPageWeb.Controls.Add(this.label1);
			this.TabPageWeb.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("TabPageWeb.Dock")));
			this.TabPageWeb.Enabled = ((bool)(resources.GetObject("TabPageWeb.Enabled")));
			this.TabPageWeb.Font = ((System.Drawing.Font)(resources.GetObject("TabPageWeb.Font")));
			this.TabPageWeb.ImageIndex = ((int)(resources.GetObject("TabPageWeb.ImageIndex")));
			this.TabPageWeb.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("TabPageWeb.ImeMode")));
			this.TabPageWeb.Location = ((System.Drawing.Point)(resources.GetObject("TabPageWeb.Location")));
			this.TabPageWeb.Name = "TabPageWeb";
			this.TabPageWeb.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("TabPageWeb.RightToLeft")));
			this.TabPageWeb.Size = ((System.Drawing.Size)(resources.GetObject("TabPageWeb.Size")));
			this.TabPageWeb.TabIndex = ((int)(resources.GetObject("TabPageWeb.TabIndex")));
			this.TabPageWeb.Text = resources.GetString("TabPageWeb.Text");
			this.ToolTipSettings.SetToolTip(this.TabPageWeb, resources.GetString("TabPageWeb.ToolTip"));
			this.TabPageWeb.ToolTipText = resources.GetString("TabPageWeb.ToolTipText");
			this.TabPageWeb.Visible = ((bool)(resources.GetObject("TabPageWeb.Visible")));
			// 
			// btnSelectConnectionString
			// 
			this.btnSelectConnectionString.AccessibleDescription = resources.GetString("btnSelectConnectionString.AccessibleDescription");
			this.btnSelectConnectionString.AccessibleName = resources.GetString("btnSelectConnectionString.AccessibleName");
			this.btnSelectConnectionString.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnSelectConnectionString.Anchor")));
			this.btnSelectConnectionString.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSelectConnectionString.BackgroundImage")));
			this.btnSelectConnectionString.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnSelectConnectionString.Dock")));
			this.btnSelectConnectionString.Enabled = ((bool)(resources.GetObject("btnSelectConnectionString.Enabled")));
			this.btnSelectConnectionString.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnSelectConnectionString.FlatStyle")));
			this.btnSelectConnectionString.Font = ((System.Drawing.Font)(resources.GetObject("btnSelectConnectionString.Font")));
			this.btnSelectConnectionString.Image = ((System.Drawing.Image)(resources.GetObject("btnSelectConnectionString.Image")));
			this.btnSelectConnectionString.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnSelectConnectionString.ImageAlign")));
			this.btnSelectConnectionString.ImageIndex = ((int)(resources.GetObject("btnSelectConnectionString.ImageIndex")));
			this.btnSelectConnectionString.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnSelectConnectionString.ImeMode")));
			this.btnSelectConnectionString.Location = ((System.Drawing.Point)(resources.GetObject("btnSelectConnectionString.Location")));
			this.btnSelectConnectionString.Name = "btnSelectConnectionString";
			this.btnSelectConnectionString.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnSelectConnectionString.RightToLeft")));
			this.btnSelectConnectionString.Size = ((System.Drawing.Size)(resources.GetObject("btnSelectConnectionString.Size")));
			this.btnSelectConnectionString.TabIndex = ((int)(resources.GetObject("btnSelectConnectionString.TabIndex")));
			this.btnSelectConnectionString.Text = resources.GetString("btnSelectConnectionString.Text");
			this.btnSelectConnectionString.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnSelectConnectionString.TextAlign")));
			this.ToolTipSettings.SetToolTip(this.btnSelectConnectionString, resources.GetString("btnSelectConnectionString.ToolTip"));
			this.btnSelectConnectionString.Visible = ((bool)(resources.GetObject("btnSelectConnectionString.Visible")));
			this.btnSelectConnectionString.Click += new System.EventHandler(this.btnSelectConnectionString_Click);
			// 
			// ButtonBuildConnectionStringReports
			// 
			this.ButtonBuildConnectionStringReports.AccessibleDescription = resources.GetString("ButtonBuildConnectionStringReports.AccessibleDescription");
			this.ButtonBuildConnectionStringReports.AccessibleName = resources.GetString("ButtonBuildConnectionStringReports.AccessibleName");
			this.ButtonBuildConnectionStringReports.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ButtonBuildConnectionStringReports.Anchor")));
			this.ButtonBuildConnectionStringReports.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ButtonBuildConnectionStringReports.BackgroundImage")));
			this.ButtonBuildConnectionStringReports.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ButtonBuildConnectionStringReports.Dock")));
			this.ButtonBuildConnectionStringReports.Enabled = ((bool)(resources.GetObject("ButtonBuildConnectionStringReports.Enabled")));
			this.ButtonBuildConnectionStringReports.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ButtonBuildConnectionStringReports.FlatStyle")));
			this.ButtonBuildConnectionStringReports.Font = ((System.Drawing.Font)(resources.GetObject("ButtonBuildConnectionStringReports.Font")));
			this.ButtonBuildConnectionStringReports.Image = ((System.Drawing.Image)(resources.GetObject("ButtonBuildConnectionStringReports.Image")));
			this.ButtonBuildConnectionStringReports.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonBuildConnectionStringReports.ImageAlign")));
			this.ButtonBuildConnectionStringReports.ImageIndex = ((int)(resources.GetObject("ButtonBuildConnectionStringReports.ImageIndex")));
			this.ButtonBuildConnectionStringReports.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ButtonBuildConnectionStringReports.ImeMode")));
			this.ButtonBuildConnectionStringReports.Location = ((System.Drawing.Point)(resources.GetObject("ButtonBuildConnectionStringReports.Location")));
			this.ButtonBuildConnectionStringReports.Name = "ButtonBuildConnectionStringReports";
			this.ButtonBuildConnectionStringReports.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ButtonBuildConnectionStringReports.RightToLeft")));
			this.ButtonBuildConnectionStringReports.Size = ((System.Drawing.Size)(resources.GetObject("ButtonBuildConnectionStringReports.Size")));
			this.ButtonBuildConnectionStringReports.TabIndex = ((int)(resources.GetObject("ButtonBuildConnectionStringReports.TabIndex")));
			this.ButtonBuildConnectionStringReports.Text = resources.GetString("ButtonBuildConnectionStringReports.Text");
			this.ButtonBuildConnectionStringReports.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonBuildConnectionStringReports.TextAlign")));
			this.ToolTipSettings.SetToolTip(this.ButtonBuildConnectionStringReports, resources.GetString("ButtonBuildConnectionStringReports.ToolTip"));
			this.ButtonBuildConnectionStringReports.Visible = ((bool)(resources.GetObject("ButtonBuildConnectionStringReports.Visible")));
			this.ButtonBuildConnectionStringReports.Click += new System.EventHandler(this.ButtonBuildConnectionStringReports_Click);
			// 
			// ButtonBuildConnectionString
			// 
			this.ButtonBuildConnectionString.AccessibleDescription = resources.GetString("ButtonBuildConnectionString.AccessibleDescription");
			this.ButtonBuildConnectionString.AccessibleName = resources.GetString("ButtonBuildConnectionString.AccessibleName");
			this.ButtonBuildConnectionString.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ButtonBuildConnectionString.Anchor")));
			this.ButtonBuildConnectionString.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ButtonBuildConnectionString.BackgroundImage")));
			this.ButtonBuildConnectionString.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ButtonBuildConnectionString.Dock")));
			this.ButtonBuildConnectionString.Enabled = ((bool)(resources.GetObject("ButtonBuildConnectionString.Enabled")));
			this.ButtonBuildConnectionString.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ButtonBuildConnectionString.FlatStyle")));
			this.ButtonBuildConnectionString.Font = ((System.Drawing.Font)(resources.GetObject("ButtonBuildConnectionString.Font")));
			this.ButtonBuildConnectionString.Image = ((System.Drawing.Image)(resources.GetObject("ButtonBuildConnectionString.Image")));
			this.ButtonBuildConnectionString.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonBuildConnectionString.ImageAlign")));
			this.ButtonBuildConnectionString.ImageIndex = ((int)(resources.GetObject("ButtonBuildConnectionString.ImageIndex")));
			this.ButtonBuildConnectionString.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ButtonBuildConnectionString.ImeMode")));
			this.ButtonBuildConnectionString.Location = ((System.Drawing.Point)(resources.GetObject("ButtonBuildConnectionString.Location")));
			this.ButtonBuildConnectionString.Name = "ButtonBuildConnectionString";
			this.ButtonBuildConnectionString.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ButtonBuildConnectionString.RightToLeft")));
			this.ButtonBuildConnectionString.Size = ((System.Drawing.Size)(resources.GetObject("ButtonBuildConnectionString.Size")));
			this.ButtonBuildConnectionString.TabIndex = ((int)(resources.GetObject("ButtonBuildConnectionString.TabIndex")));
			this.ButtonBuildConnectionString.Text = resources.GetString("ButtonBuildConnectionString.Text");
			this.ButtonBuildConnectionString.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonBuildConnectionString.TextAlign")));
			this.ToolTipSettings.SetToolTip(this.ButtonBuildConnectionString, resources.GetString("ButtonBuildConnectionString.ToolTip"));
			this.ButtonBuildConnectionString.Visible = ((bool)(resources.GetObject("ButtonBuildConnectionString.Visible")));
			this.ButtonBuildConnectionString.Click += new System.EventHandler(this.ButtonBuildConnectionString_Click);
			// 
			// PictureBoxSMTPSever
			// 
			this.PictureBoxSMTPSever.AccessibleDescription = resources.GetString("PictureBoxSMTPSever.AccessibleDescription");
			this.PictureBoxSMTPSever.AccessibleName = resources.GetString("PictureBoxSMTPSever.AccessibleName");
			this.PictureBoxSMTPSever.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PictureBoxSMTPSever.Anchor")));
			this.PictureBoxSMTPSever.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PictureBoxSMTPSever.BackgroundImage")));
			this.PictureBoxSMTPSever.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PictureBoxSMTPSever.Dock")));
			this.PictureBoxSMTPSever.Enabled = ((bool)(resources.GetObject("PictureBoxSMTPSever.Enabled")));
			this.PictureBoxSMTPSever.Font = ((System.Drawing.Font)(resources.GetObject("PictureBoxSMTPSever.Font")));
			this.PictureBoxSMTPSever.Image = ((System.Drawing.Image)(resources.GetObject("PictureBoxSMTPSever.Image")));
			this.PictureBoxSMTPSever.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PictureBoxSMTPSever.ImeMode")));
			this.PictureBoxSMTPSever.Location = ((System.Drawing.Point)(resources.GetObject("PictureBoxSMTPSever.Location")));
			this.PictureBoxSMTPSever.Name = "PictureBoxSMTPSever";
			this.PictureBoxSMTPSever.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PictureBoxSMTPSever.RightToLeft")));
			this.PictureBoxSMTPSever.Size = ((System.Drawing.Size)(resources.GetObject("PictureBoxSMTPSever.Size")));
			this.PictureBoxSMTPSever.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("PictureBoxSMTPSever.SizeMode")));
			this.PictureBoxSMTPSever.TabIndex = ((int)(resources.GetObject("PictureBoxSMTPSever.TabIndex")));
			this.PictureBoxSMTPSever.TabStop = false;
			this.PictureBoxSMTPSever.Text = resources.GetString("PictureBoxSMTPSever.Text");
			this.ToolTipSettings.SetToolTip(this.PictureBoxSMTPSever, resources.GetString("PictureBoxSMTPSever.ToolTip"));
			this.PictureBoxSMTPSever.Visible = ((bool)(resources.GetObject("PictureBoxSMTPSever.Visible")));
			// 
			// PictureBoxConnectionStringReports
			// 
			this.PictureBoxConnectionStringReports.AccessibleDescription = resources.GetString("PictureBoxConnectionStringReports.AccessibleDescription");
			this.PictureBoxConnectionStringReports.AccessibleName = resources.GetString("PictureBoxConnectionStringReports.AccessibleName");
			this.PictureBoxConnectionStringReports.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PictureBoxConnectionStringReports.Anchor")));
			this.PictureBoxConnectionStringReports.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PictureBoxConnectionStringReports.BackgroundImage")));
			this.PictureBoxConnectionStringReports.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PictureBoxConnectionStringReports.Dock")));
			this.PictureBoxConnectionStringReports.Enabled = ((bool)(resources.GetObject("PictureBoxConnectionStringReports.Enabled")));
			this.PictureBoxConnectionStringReports.Font = ((System.Drawing.Font)(resources.GetObject("PictureBoxConnectionStringReports.Font")));
			this.PictureBoxConnectionStringReports.Image = ((System.Drawing.Image)(resources.GetObject("PictureBoxConnectionStringReports.Image")));
			this.PictureBoxConnectionStringReports.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PictureBoxConnectionStringReports.ImeMode")));
			this.PictureBoxConnectionStringReports.Location = ((System.Drawing.Point)(resources.GetObject("PictureBoxConnectionStringReports.Location")));
			this.PictureBoxConnectionStringReports.Name = "PictureBoxConnectionStringReports";
			this.PictureBoxConnectionStringReports.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PictureBoxConnectionStringReports.RightToLeft")));
			this.PictureBoxConnectionStringReports.Size = ((System.Drawing.Size)(resources.GetObject("PictureBoxConnectionStringReports.Size")));
			this.PictureBoxConnectionStringReports.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("PictureBoxConnectionStringReports.SizeMode")));
			this.PictureBoxConnectionStringReports.TabIndex = ((int)(resources.GetObject("PictureBoxConnectionStringReports.TabIndex")));
			this.PictureBoxConnectionStringReports.TabStop = false;
			this.PictureBoxConnectionStringReports.Text = resources.GetString("PictureBoxConnectionStringReports.Text");
			this.ToolTipSettings.SetToolTip(this.PictureBoxConnectionStringReports, resources.GetString("PictureBoxConnectionStringReports.ToolTip"));
			this.PictureBoxConnectionStringReports.Visible = ((bool)(resources.GetObject("PictureBoxConnectionStringReports.Visible")));
			// 
			// PictureBoxConnectionString
			// 
			this.PictureBoxConnectionString.AccessibleDescription = resources.GetString("PictureBoxConnectionString.AccessibleDescription");
			this.PictureBoxConnectionString.AccessibleName = resources.GetString("PictureBoxConnectionString.AccessibleName");
			this.PictureBoxConnectionString.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PictureBoxConnectionString.Anchor")));
			this.PictureBoxConnectionString.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PictureBoxConnectionString.BackgroundImage")));
			this.PictureBoxConnectionString.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PictureBoxConnectionString.Dock")));
			this.PictureBoxConnectionString.Enabled = ((bool)(resources.GetObject("PictureBoxConnectionString.Enabled")));
			this.PictureBoxConnectionString.Font = ((System.Drawing.Font)(resources.GetObject("PictureBoxConnectionString.Font")));
			this.PictureBoxConnectionString.Image = ((System.Drawing.Image)(resources.GetObject("PictureBoxConnectionString.Image")));
			this.PictureBoxConnectionString.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PictureBoxConnectionString.ImeMode")));
			this.PictureBoxConnectionString.Location = ((System.Drawing.Point)(resources.GetObject("PictureBoxConnectionString.Location")));
			this.PictureBoxConnectionString.Name = "PictureBoxConnectionString";
			this.PictureBoxConnectionString.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PictureBoxConnectionString.RightToLeft")));
			this.PictureBoxConnectionString.Size = ((System.Drawing.Size)(resources.GetObject("PictureBoxConnectionString.Size")));
			this.PictureBoxConnectionString.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("PictureBoxConnectionString.SizeMode")));
			this.PictureBoxConnectionString.TabIndex = ((int)(resources.GetObject("PictureBoxConnectionString.TabIndex")));
			this.PictureBoxConnectionString.TabStop = false;
			this.PictureBoxConnectionString.Text = resources.GetString("PictureBoxConnectionString.Text");
			this.ToolTipSettings.SetToolTip(this.PictureBoxConnectionString, resources.GetString("PictureBoxConnectionString.ToolTip"));
			this.PictureBoxConnectionString.Visible = ((bool)(resources.GetObject("PictureBoxConnectionString.Visible")));
			// 
			// PictureBoxWebFolder
			// 
			this.PictureBoxWebFolder.AccessibleDescription = resources.GetString("PictureBoxWebFolder.AccessibleDescription");
			this.PictureBoxWebFolder.AccessibleName = resources.GetString("PictureBoxWebFolder.AccessibleName");
			this.PictureBoxWebFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PictureBoxWebFolder.Anchor")));
			this.PictureBoxWebFolder.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PictureBoxWebFolder.BackgroundImage")));
			this.PictureBoxWebFolder.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PictureBoxWebFolder.Dock")));
			this.PictureBoxWebFolder.Enabled = ((bool)(resources.GetObject("PictureBoxWebFolder.Enabled")));
			this.PictureBoxWebFolder.Font = ((System.Drawing.Font)(resources.GetObject("PictureBoxWebFolder.Font")));
			this.PictureBoxWebFolder.Image = ((System.Drawing.Image)(resources.GetObject("PictureBoxWebFolder.Image")));
			this.PictureBoxWebFolder.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PictureBoxWebFolder.ImeMode")));
			this.PictureBoxWebFolder.Location = ((System.Drawing.Point)(resources.GetObject("PictureBoxWebFolder.Location")));
			this.PictureBoxWebFolder.Name = "PictureBoxWebFolder";
			this.PictureBoxWebFolder.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PictureBoxWebFolder.RightToLeft")));
			this.PictureBoxWebFolder.Size = ((System.Drawing.Size)(resources.GetObject("PictureBoxWebFolder.Size")));
			this.PictureBoxWebFolder.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("PictureBoxWebFolder.SizeMode")));
			this.PictureBoxWebFolder.TabIndex = ((int)(resources.GetObject("PictureBoxWebFolder.TabIndex")));
			this.PictureBoxWebFolder.TabStop = false;
			this.PictureBoxWebFolder.Text = resources.GetString("PictureBoxWebFolder.Text");
			this.ToolTipSettings.SetToolTip(this.PictureBoxWebFolder, resources.GetString("PictureBoxWebFolder.ToolTip"));
			this.PictureBoxWebFolder.Visible = ((bool)(resources.GetObject("PictureBoxWebFolder.Visible")));
			// 
			// ButtonSendSettings
			// 
			this.ButtonSendSettings.AccessibleDescription = resources.GetString("ButtonSendSettings.AccessibleDescription");
			this.ButtonSendSettings.AccessibleName = resources.GetString("ButtonSendSettings.AccessibleName");
			this.ButtonSendSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ButtonSendSettings.Anchor")));
			this.ButtonSendSettings.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ButtonSendSettings.BackgroundImage")));
			this.ButtonSendSettings.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ButtonSendSettings.Dock")));
			this.ButtonSendSettings.Enabled = ((bool)(resources.GetObject("ButtonSendSettings.Enabled")));
			this.ButtonSendSettings.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ButtonSendSettings.FlatStyle")));
			this.ButtonSendSettings.Font = ((System.Drawing.Font)(resources.GetObject("ButtonSendSettings.Font")));
			this.ButtonSendSettings.Image = ((System.Drawing.Image)(resources.GetObject("ButtonSendSettings.Image")));
			this.ButtonSendSettings.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonSendSettings.ImageAlign")));
			this.ButtonSendSettings.ImageIndex = ((int)(resources.GetObject("ButtonSendSettings.ImageIndex")));
			this.ButtonSendSettings.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ButtonSendSettings.ImeMode")));
			this.ButtonSendSettings.Location = ((System.Drawing.Point)(resources.GetObject("ButtonSendSettings.Location")));
			this.ButtonSendSettings.Name = "ButtonSendSettings";
			this.ButtonSendSettings.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ButtonSendSettings.RightToLeft")));
			this.ButtonSendSettings.Size = ((System.Drawing.Size)(resources.GetObject("ButtonSendSettings.Size")));
			this.ButtonSendSettings.TabIndex = ((int)(resources.GetObject("ButtonSendSettings.TabIndex")));
			this.ButtonSendSettings.Text = resources.GetString("ButtonSendSettings.Text");
			this.ButtonSendSettings.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonSendSettings.TextAlign")));
			this.ToolTipSettings.SetToolTip(this.ButtonSendSettings, resources.GetString("ButtonSendSettings.ToolTip"));
			this.ButtonSendSettings.Visible = ((bool)(resources.GetObject("ButtonSendSettings.Visible")));
			this.ButtonSendSettings.Click += new System.EventHandler(this.ButtonSendSettings_Click);
			// 
			// ButtonConnectionStringReports
			// 
			this.ButtonConnectionStringReports.AccessibleDescription = resources.GetString("ButtonConnectionStringReports.AccessibleDescription");
			this.ButtonConnectionStringReports.AccessibleName = resources.GetString("ButtonConnectionStringReports.AccessibleName");
			this.ButtonConnectionStringReports.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ButtonConnectionStringReports.Anchor")));
			this.ButtonConnectionStringReports.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ButtonConnectionStringReports.BackgroundImage")));
			this.ButtonConnectionStringReports.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ButtonConnectionStringReports.Dock")));
			this.ButtonConnectionStringReports.Enabled = ((bool)(resources.GetObject("ButtonConnectionStringReports.Enabled")));
			this.ButtonConnectionStringReports.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ButtonConnectionStringReports.FlatStyle")));
			this.ButtonConnectionStringReports.Font = ((System.Drawing.Font)(resources.GetObject("ButtonConnectionStringReports.Font")));
			this.ButtonConnectionStringReports.Image = ((System.Drawing.Image)(resources.GetObject("ButtonConnectionStringReports.Image")));
			this.ButtonConnectionStringReports.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonConnectionStringReports.ImageAlign")));
			this.ButtonConnectionStringReports.ImageIndex = ((int)(resources.GetObject("ButtonConnectionStringReports.ImageIndex")));
			this.ButtonConnectionStringReports.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ButtonConnectionStringReports.ImeMode")));
			this.ButtonConnectionStringReports.Location = ((System.Drawing.Point)(resources.GetObject("ButtonConnectionStringReports.Location")));
			this.ButtonConnectionStringReports.Name = "ButtonConnectionStringReports";
			this.ButtonConnectionStringReports.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ButtonConnectionStringReports.RightToLeft")));
			this.ButtonConnectionStringReports.Size = ((System.Drawing.Size)(resources.GetObject("ButtonConnectionStringReports.Size")));
			this.ButtonConnectionStringReports.TabIndex = ((int)(resources.GetObject("ButtonConnectionStringReports.TabIndex")));
			this.ButtonConnectionStringReports.Text = resources.GetString("ButtonConnectionStringReports.Text");
			this.ButtonConnectionStringReports.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonConnectionStringReports.TextAlign")));
			this.ToolTipSettings.SetToolTip(this.ButtonConnectionStringReports, resources.GetString("ButtonConnectionStringReports.ToolTip"));
			this.ButtonConnectionStringReports.Visible = ((bool)(resources.GetObject("ButtonConnectionStringReports.Visible")));
			this.ButtonConnectionStringReports.Click += new System.EventHandler(this.ButtonConnectionStringReports_Click);
			// 
			// TextBoxConnectionStringReports
			// 
			this.TextBoxConnectionStringReports.AccessibleDescription = resources.GetString("TextBoxConnectionStringReports.AccessibleDescription");
			this.TextBoxConnectionStringReports.AccessibleName = resources.GetString("TextBoxConnectionStringReports.AccessibleName");
			this.TextBoxConnectionStringReports.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("TextBoxConnectionStringReports.Anchor")));
			this.TextBoxConnectionStringReports.AutoSize = ((bool)(resources.GetObject("TextBoxConnectionStringReports.AutoSize")));
			this.TextBoxConnectionStringReports.BackColor = System.Drawing.SystemColors.Window;
			this.TextBoxConnectionStringReports.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("TextBoxConnectionStringReports.BackgroundImage")));
			this.TextBoxConnectionStringReports.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("TextBoxConnectionStringReports.Dock")));
			this.TextBoxConnectionStringReports.Enabled = ((bool)(resources.GetObject("TextBoxConnectionStringReports.Enabled")));
			this.TextBoxConnectionStringReports.Font = ((System.Drawing.Font)(resources.GetObject("TextBoxConnectionStringReports.Font")));
			this.TextBoxConnectionStringReports.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("TextBoxConnectionStringReports.ImeMode")));
			this.TextBoxConnectionStringReports.Location = ((System.Drawing.Point)(resources.GetObject("TextBoxConnectionStringReports.Location")));
			this.TextBoxConnectionStringReports.MaxLength = ((int)(resources.GetObject("TextBoxConnectionStringReports.MaxLength")));
			this.TextBoxConnectionStringReports.Multiline = ((bool)(resources.GetObject("TextBoxConnectionStringReports.Multiline")));
			this.TextBoxConnectionStringReports.Name = "TextBoxConnectionStringReports";
			this.TextBoxConnectionStringReports.PasswordChar = ((char)(resources.GetObject("TextBoxConnectionStringReports.PasswordChar")));
			this.TextBoxConnectionStringReports.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("TextBoxConnectionStringReports.RightToLeft")));
			this.TextBoxConnectionStringReports.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("TextBoxConnectionStringReports.ScrollBars")));
			this.TextBoxConnectionStringReports.Size = ((System.Drawing.Size)(resources.GetObject("TextBoxConnectionStringReports.Size")));
			this.TextBoxConnectionStringReports.TabIndex = ((int)(resources.GetObject("TextBoxConnectionStringReports.TabIndex")));
			this.TextBoxConnectionStringReports.Text = resources.GetString("TextBoxConnectionStringReports.Text");
			this.TextBoxConnectionStringReports.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("TextBoxConnectionStringReports.TextAlign")));
			this.ToolTipSettings.SetToolTip(this.TextBoxConnectionStringReports, resources.GetString("TextBoxConnectionStringReports.ToolTip"));
			this.TextBoxConnectionStringReports.Visible = ((bool)(resources.GetObject("TextBoxConnectionStringReports.Visible")));
			this.TextBoxConnectionStringReports.WordWrap = ((bool)(resources.GetObject("TextBoxConnectionStringReports.WordWrap")));
			// 
			// label14
			// 
			this.label14.AccessibleDescription = resources.GetString("label14.AccessibleDescription");
			this.label14.AccessibleName = resources.GetString("label14.AccessibleName");
			this.label14.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label14.Anchor")));
			this.label14.AutoSize = ((bool)(resources.GetObject("label14.AutoSize")));
			this.label14.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label14.Dock")));
			this.label14.Enabled = ((bool)(resources.GetObject("label14.Enabled")));
			this.label14.Font = ((System.Drawing.Font)(resources.GetObject("label14.Font")));
			this.label14.Image = ((System.Drawing.Image)(resources.GetObject("label14.Image")));
			this.label14.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label14.ImageAlign")));
			this.label14.ImageIndex = ((int)(resources.GetObject("label14.ImageIndex")));
			this.label14.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label14.ImeMode")));
			this.label14.Location = ((System.Drawing.Point)(resources.GetObject("label14.Location")));
			this.label14.Name = "label14";
			this.label14.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label14.RightToLeft")));
			this.label14.Size = ((System.Drawing.Size)(resources.GetObject("label14.Size")));
			this.label14.TabIndex = ((int)(resources.GetObject("label14.TabIndex")));
			this.label14.Text = resources.GetString("label14.Text");
			this.label14.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label14.TextAlign")));
			this.ToolTipSettings.SetToolTip(this.label14, resources.GetString("label14.ToolTip"));
			this.label14.Visible = ((bool)(resources.GetObject("label14.Visible")));
			// 
			// TextBoxSMTPSever
			// 
			this.TextBoxSMTPSever.AccessibleDescription = resources.GetString("TextBoxSMTPSever.AccessibleDescription");
			this.TextBoxSMTPSever.AccessibleName = resources.GetString("TextBoxSMTPSever.AccessibleName");
			this.TextBoxSMTPSever.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("TextBoxSMTPSever.Anchor")));
			this.TextBoxSMTPSever.AutoSize = ((bool)(resources.GetObject("TextBoxSMTPSever.AutoSize")));
			this.TextBoxSMTPSever.BackColor = System.Drawing.SystemColors.Window;
			this.TextBoxSMTPSever.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("TextBoxSMTPSever.BackgroundImage")));
			this.TextBoxSMTPSever.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("TextBoxSMTPSever.Dock")));
			this.TextBoxSMTPSever.Enabled = ((bool)(resources.GetObject("TextBoxSMTPSever.Enabled")));
			this.TextBoxSMTPSever.Font = ((System.Drawing.Font)(resources.GetObject("TextBoxSMTPSever.Font")));
			this.TextBoxSMTPSever.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("TextBoxSMTPSever.ImeMode")));
			this.TextBoxSMTPSever.Location = ((System.Drawing.Point)(resources.GetObject("TextBoxSMTPSever.Location")));
			this.TextBoxSMTPSever.MaxLength = ((int)(resources.GetObject("TextBoxSMTPSever.MaxLength")));
			this.TextBoxSMTPSever.Multiline = ((bool)(resources.GetObject("TextBoxSMTPSever.Multiline")));
			this.TextBoxSMTPSever.Name = "TextBoxSMTPSever";
			this.TextBoxSMTPSever.PasswordChar = ((char)(resources.GetObject("TextBoxSMTPSever.PasswordChar")));
			this.TextBoxSMTPSever.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("TextBoxSMTPSever.RightToLeft")));
			this.TextBoxSMTPSever.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("TextBoxSMTPSever.ScrollBars")));
			this.TextBoxSMTPSever.Size = ((System.Drawing.Size)(resources.GetObject("TextBoxSMTPSever.Size")));
			this.TextBoxSMTPSever.TabIndex = ((int)(resources.GetObject("TextBoxSMTPSever.TabIndex")));
			this.TextBoxSMTPSever.Text = resources.GetString("TextBoxSMTPSever.Text");
			this.TextBoxSMTPSever.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("TextBoxSMTPSever.TextAlign")));
			this.ToolTipSettings.SetToolTip(this.TextBoxSMTPSever, resources.GetString("TextBoxSMTPSever.ToolTip"));
			this.TextBoxSMTPSever.Visible = ((bool)(resources.GetObject("TextBoxSMTPSever.Visible")));
			this.TextBoxSMTPSever.WordWrap = ((bool)(resources.GetObject("TextBoxSMTPSever.WordWrap")));
			this.TextBoxSMTPSever.TextChanged += new System.EventHandler(this.TextBoxSMTPSever_TextChanged);
			// 
			// label3
			// 
			this.label3.AccessibleDescription = resources.GetString("label3.AccessibleDescription");
			this.label3.AccessibleName = resources.GetString("label3.AccessibleName");
			this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label3.Anchor")));
			this.label3.AutoSize = ((bool)(resources.GetObject("label3.AutoSize")));
			this.label3.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label3.Dock")));
			this.label3.Enabled = ((bool)(resources.GetObject("label3.Enabled")));
			this.label3.Font = ((System.Drawing.Font)(resources.GetObject("label3.Font")));
			this.label3.Image = ((System.Drawing.Image)(resources.GetObject("label3.Image")));
			this.label3.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label3.ImageAlign")));
			this.label3.ImageIndex = ((int)(resources.GetObject("label3.ImageIndex")));
			this.label3.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label3.ImeMode")));
			this.label3.Location = ((System.Drawing.Point)(resources.GetObject("label3.Location")));
			this.label3.Name = "label3";
			this.label3.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label3.RightToLeft")));
			this.label3.Size = ((System.Drawing.Size)(resources.GetObject("label3.Size")));
			this.label3.TabIndex = ((int)(resources.GetObject("label3.TabIndex")));
			this.label3.Text = resources.GetString("label3.Text");
			this.label3.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label3.TextAlign")));
			this.ToolTipSettings.SetToolTip(this.label3, resources.GetString("label3.ToolTip"));
			this.label3.Visible = ((bool)(resources.GetObject("label3.Visible")));
			// 
			// ButtonConnectionString
			// 
			this.ButtonConnectionString.AccessibleDescription = resources.GetString("ButtonConnectionString.AccessibleDescription");
			this.ButtonConnectionString.AccessibleName = resources.GetString("ButtonConnectionString.AccessibleName");
			this.ButtonConnectionString.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ButtonConnectionString.Anchor")));
			this.ButtonConnectionString.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ButtonConnectionString.BackgroundImage")));
			this.ButtonConnectionString.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ButtonConnectionString.Dock")));
			this.ButtonConnectionString.Enabled = ((bool)(resources.GetObject("ButtonConnectionString.Enabled")));
			this.ButtonConnectionString.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ButtonConnectionString.FlatStyle")));
			this.ButtonConnectionString.Font = ((System.Drawing.Font)(resources.GetObject("ButtonConnectionString.Font")));
			this.ButtonConnectionString.Image = ((System.Drawing.Image)(resources.GetObject("ButtonConnectionString.Image")));
			this.ButtonConnectionString.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonConnectionString.ImageAlign")));
			this.ButtonConnectionString.ImageIndex = ((int)(resources.GetObject("ButtonConnectionString.ImageIndex")));
			this.ButtonConnectionString.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ButtonConnectionString.ImeMode")));
			this.ButtonConnectionString.Location = ((System.Drawing.Point)(resources.GetObject("ButtonConnectionString.Location")));
			this.ButtonConnectionString.Name = "ButtonConnectionString";
			this.ButtonConnectionString.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ButtonConnectionString.RightToLeft")));
			this.ButtonConnectionString.Size = ((System.Drawing.Size)(resources.GetObject("ButtonConnectionString.Size")));
			this.ButtonConnectionString.TabIndex = ((int)(resources.GetObject("ButtonConnectionString.TabIndex")));
			this.ButtonConnectionString.Text = resources.GetString("ButtonConnectionString.Text");
			this.ButtonConnectionString.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonConnectionString.TextAlign")));
			this.ToolTipSettings.SetToolTip(this.ButtonConnectionString, resources.GetString("ButtonConnectionString.ToolTip"));
			this.ButtonConnectionString.Visible = ((bool)(resources.GetObject("ButtonConnectionString.Visible")));
			this.ButtonConnectionString.Click += new System.EventHandler(this.ButtonConnectionString_Click);
			// 
			// TextBoxConnectionString
			// 
			this.TextBoxConnectionString.AccessibleDescription = resources.GetString("TextBoxConnectionString.AccessibleDescription");
			this.TextBoxConnectionString.AccessibleName = resources.GetString("TextBoxConnectionString.AccessibleName");
			this.TextBoxConnectionString.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("TextBoxConnectionString.Anchor")));
			this.TextBoxConnectionString.AutoSize = ((bool)(resources.GetObject("TextBoxConnectionString.AutoSize")));
			this.TextBoxConnectionString.BackColor = System.Drawing.SystemColors.Window;
			this.TextBoxConnectionString.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("TextBoxConnectionString.BackgroundImage")));
			this.TextBoxConnectionString.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("TextBoxConnectionString.Dock")));
			this.TextBoxConnectionString.Enabled = ((bool)(resources.GetObject("TextBoxConnectionString.Enabled")));
			this.TextBoxConnectionString.Font = ((System.Drawing.Font)(resources.GetObject("TextBoxConnectionString.Font")));
			this.TextBoxConnectionString.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("TextBoxConnectionString.ImeMode")));
			this.TextBoxConnectionString.Location = ((System.Drawing.Point)(resources.GetObject("TextBoxConnectionString.Location")));
			this.TextBoxConnectionString.MaxLength = ((int)(resources.GetObject("TextBoxConnectionString.MaxLength")));
			this.TextBoxConnectionString.Multiline = ((bool)(resources.GetObject("TextBoxConnectionString.Multiline")));
			this.TextBoxConnectionString.Name = "TextBoxConnectionString";
			this.TextBoxConnectionString.PasswordChar = ((char)(resources.GetObject("TextBoxConnectionString.PasswordChar")));
			this.TextBoxConnectionString.ReadOnly = true;
			this.TextBoxConnectionString.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("TextBoxConnectionString.RightToLeft")));
			this.TextBoxConnectionString.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("TextBoxConnectionString.ScrollBars")));
			this.TextBoxConnectionString.Size = ((System.Drawing.Size)(resources.GetObject("TextBoxConnectionString.Size")));
			this.TextBoxConnectionString.TabIndex = ((int)(resources.GetObject("TextBoxConnectionString.TabIndex")));
			this.TextBoxConnectionString.Text = resources.GetString("TextBoxConnectionString.Text");
			this.TextBoxConnectionString.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("TextBoxConnectionString.TextAlign")));
			this.ToolTipSettings.SetToolTip(this.TextBoxConnectionString, resources.GetString("TextBoxConnectionString.ToolTip"));
			this.TextBoxConnectionString.Visible = ((bool)(resources.GetObject("TextBoxConnectionString.Visible")));
			this.TextBoxConnectionString.WordWrap = ((bool)(resources.GetObject("TextBoxConnectionString.WordWrap")));
			this.TextBoxConnectionString.TextChanged += new System.EventHandler(this.TextBoxConnectionString_TextChanged);
			// 
			// label2
			// 
			this.label2.AccessibleDescription = resources.GetString("label2.AccessibleDescription");
			this.label2.AccessibleName = resources.GetString("label2.AccessibleName");
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label2.Anchor")));
			this.label2.AutoSize = ((bool)(resources.GetObject("label2.AutoSize")));
			this.label2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label2.Dock")));
			this.label2.Enabled = ((bool)(resources.GetObject("label2.Enabled")));
			this.label2.Font = ((System.Drawing.Font)(resources.GetObject("label2.Font")));
			this.label2.Image = ((System.Drawing.Image)(resources.GetObject("label2.Image")));
			this.label2.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label2.ImageAlign")));
			this.label2.ImageIndex = ((int)(resources.GetObject("label2.ImageIndex")));
			this.label2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label2.ImeMode")));
			this.label2.Location = ((System.Drawing.Point)(resources.GetObject("label2.Location")));
			this.label2.Name = "label2";
			this.label2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label2.RightToLeft")));
			this.label2.Size = ((System.Drawing.Size)(resources.GetObject("label2.Size")));
			this.label2.TabIndex = ((int)(resources.GetObject("label2.TabIndex")));
			this.label2.Text = resources.GetString("label2.Text");
			this.label2.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label2.TextAlign")));
			this.ToolTipSettings.SetToolTip(this.label2, resources.GetString("label2.ToolTip"));
			this.label2.Visible = ((bool)(resources.GetObject("label2.Visible")));
			// 
			// TextBoxWebFolder
			// 
			this.TextBoxWebFolder.AccessibleDescription = resources.GetString("TextBoxWebFolder.AccessibleDescription");
			this.TextBoxWebFolder.AccessibleName = resources.GetString("TextBoxWebFolder.AccessibleName");
			this.TextBoxWebFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("TextBoxWebFolder.Anchor")));
			this.TextBoxWebFolder.AutoSize = ((bool)(resources.GetObject("TextBoxWebFolder.AutoSize")));
			this.TextBoxWebFolder.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("TextBoxWebFolder.BackgroundImage")));
			this.TextBoxWebFolder.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("TextBoxWebFolder.Dock")));
			this.TextBoxWebFolder.Enabled = ((bool)(resources.GetObject("TextBoxWebFolder.Enabled")));
			this.TextBoxWebFolder.Font = ((System.Drawing.Font)(resources.GetObject("TextBoxWebFolder.Font")));
			this.TextBoxWebFolder.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("TextBoxWebFolder.ImeMode")));
			this.TextBoxWebFolder.Location = ((System.Drawing.Point)(resources.GetObject("TextBoxWebFolder.Location")));
			this.TextBoxWebFolder.MaxLength = ((int)(resources.GetObject("TextBoxWebFolder.MaxLength")));
			this.TextBoxWebFolder.Multiline = ((bool)(resources.GetObject("TextBoxWebFolder.Multiline")));
			this.TextBoxWebFolder.Name = "TextBoxWebFolder";
			this.TextBoxWebFolder.PasswordChar = ((char)(resources.GetObject("TextBoxWebFolder.PasswordChar")));
			this.TextBoxWebFolder.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("TextBoxWebFolder.RightToLeft")));
			this.TextBoxWebFolder.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("TextBoxWebFolder.ScrollBars")));
			this.TextBoxWebFolder.Size = ((System.Drawing.Size)(resources.GetObject("TextBoxWebFolder.Size")));
			this.TextBoxWebFolder.TabIndex = ((int)(resources.GetObject("TextBoxWebFolder.TabIndex")));
			this.TextBoxWebFolder.Text = resources.GetString("TextBoxWebFolder.Text");
			this.TextBoxWebFolder.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("TextBoxWebFolder.TextAlign")));
			this.ToolTipSettings.SetToolTip(this.TextBoxWebFolder, resources.GetString("TextBoxWebFolder.ToolTip"));
			this.TextBoxWebFolder.Visible = ((bool)(resources.GetObject("TextBoxWebFolder.Visible")));
			this.TextBoxWebFolder.WordWrap = ((bool)(resources.GetObject("TextBoxWebFolder.WordWrap")));
			this.TextBoxWebFolder.Leave += new System.EventHandler(this.TextBoxWebFolder_Leave);
			// 
			// ButtonWebFolderSelect
			// 
			this.ButtonWebFolderSelect.AccessibleDescription = resources.GetString("ButtonWebFolderSelect.AccessibleDescription");
			this.ButtonWebFolderSelect.AccessibleName = resources.GetString("ButtonWebFolderSelect.AccessibleName");
			this.ButtonWebFolderSelect.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ButtonWebFolderSelect.Anchor")));
			this.ButtonWebFolderSelect.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ButtonWebFolderSelect.BackgroundImage")));
			this.ButtonWebFolderSelect.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ButtonWebFolderSelect.Dock")));
			this.ButtonWebFolderSelect.Enabled = ((bool)(resources.GetObject("ButtonWebFolderSelect.Enabled")));
			this.ButtonWebFolderSelect.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ButtonWebFolderSelect.FlatStyle")));
			this.ButtonWebFolderSelect.Font = ((System.Drawing.Font)(resources.GetObject("ButtonWebFolderSelect.Font")));
			this.ButtonWebFolderSelect.Image = ((System.Drawing.Image)(resources.GetObject("ButtonWebFolderSelect.Image")));
			this.ButtonWebFolderSelect.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonWebFolderSelect.ImageAlign")));
			this.ButtonWebFolderSelect.ImageIndex = ((int)(resources.GetObject("ButtonWebFolderSelect.ImageIndex")));
			this.ButtonWebFolderSelect.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ButtonWebFolderSelect.ImeMode")));
			this.ButtonWebFolderSelect.Location = ((System.Drawing.Point)(resources.GetObject("ButtonWebFolderSelect.Location")));
			this.ButtonWebFolderSelect.Name = "ButtonWebFolderSelect";
			this.ButtonWebFolderSelect.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ButtonWebFolderSelect.RightToLeft")));
			this.ButtonWebFolderSelect.Size = ((System.Drawing.Size)(resources.GetObject("ButtonWebFolderSelect.Size")));
			this.ButtonWebFolderSelect.TabIndex = ((int)(resources.GetObject("ButtonWebFolderSelect.TabIndex")));
			this.ButtonWebFolderSelect.Text = resources.GetString("ButtonWebFolderSelect.Text");
			this.ButtonWebFolderSelect.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonWebFolderSelect.TextAlign")));
			this.ToolTipSettings.SetToolTip(this.ButtonWebFolderSelect, resources.GetString("ButtonWebFolderSelect.ToolTip"));
			this.ButtonWebFolderSelect.Visible = ((bool)(resources.GetObject("ButtonWebFolderSelect.Visible")));
			this.ButtonWebFolderSelect.Click += new System.EventHandler(this.ButtonWebFolderSelect_Click);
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
			this.ToolTipSettings.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
			this.label1.Visible = ((bool)(resources.GetObject("label1.Visible")));
			// 
			// TabPageImportMoneyS3
			// 
			this.TabPageImportMoneyS3.AccessibleDescription = resources.GetString("TabPageImportMoneyS3.AccessibleDescription");
			this.TabPageImportMoneyS3.AccessibleName = resources.GetString("TabPageImportMoneyS3.AccessibleName");
			this.TabPageImportMoneyS3.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("TabPageImportMoneyS3.Anchor")));
			this.TabPageImportMoneyS3.AutoScroll = ((bool)(resources.GetObject("TabPageImportMoneyS3.AutoScroll")));
			this.TabPageImportMoneyS3.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("TabPageImportMoneyS3.AutoScrollMargin")));
			this.TabPageImportMoneyS3.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("TabPageImportMoneyS3.AutoScrollMinSize")));
			this.TabPageImportMoneyS3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("TabPageImportMoneyS3.BackgroundImage")));
			this.TabPageImportMoneyS3.Controls.Add(this.TextBoxMoneyS3);
			this.TabPageImportMoneyS3.Controls.Add(this.PictureBoxWebURL);
			this.TabPageImportMoneyS3.Controls.Add(this.PictureBoxPathToAgenda);
			this.TabPageImportMoneyS3.Controls.Add(this.PictureBoxMoneyS3);
			this.TabPageImportMoneyS3.Controls.Add(this.TextBoxConnectionStringImport);
			this.TabPageImportMoneyS3.Controls.Add(this.label17);
			this.TabPageImportMoneyS3.Controls.Add(this.ButtonTestWebURL);
			this.TabPageImportMoneyS3.Controls.Add(this.TextBoxWebURL);
			this.TabPageImportMoneyS3.Controls.Add(this.label11);
			this.TabPageImportMoneyS3.Controls.Add(this.ButtonPathToAgenda);
			this.TabPageImportMoneyS3.Controls.Add(this.TextBoxPathToAgenda);
			this.TabPageImportMoneyS3.Controls.Add(this.label15);
			this.TabPageImportMoneyS3.Controls.Add(this.label7);
			this.TabPageImportMoneyS3.Controls.Add(this.ButtonMoneyS3Folder);
			this.TabPageImportMoneyS3.Controls.Add(this.TextBoxImportYears);
			this.TabPageImportMoneyS3.Controls.Add(this.label10);
			this.TabPageImportMoneyS3.Controls.Add(this.TextBoxCommandLineArgumentsImport);
			this.TabPageImportMoneyS3.Controls.Add(this.label9);
			this.TabPageImportMoneyS3.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("TabPageImportMoneyS3.Dock")));
			this.TabPageImportMoneyS3.Enabled = ((bool)(resources.GetObject("TabPageImportMoneyS3.Enabled")));
			this.TabPageImportMoneyS3.Font = ((System.Drawing.Font)(resources.GetObject("TabPageImportMoneyS3.Font")));
			this.TabPageImportMoneyS3.ImageIndex = ((int)(resources.GetObject("TabPageImportMoneyS3.ImageIndex")));
			this.TabPageImportMoneyS3.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("TabPageImportMoneyS3.ImeMode")));
			this.TabPageImportMoneyS3.Location = ((System.Drawing.Point)(resources.GetObject("TabPageImportMoneyS3.Location")));
			this.TabPageImportMoneyS3.Name = "TabPageImportMoneyS3";
			this.TabPageImportMoneyS3.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("TabPageImportMoneyS3.RightToLeft")));
			this.TabPageImportMoneyS3.Size = ((System.Drawing.Size)(resources.GetObject("TabPageImportMoneyS3.Size")));
			this.TabPageImportMoneyS3.TabIndex = ((int)(resources.GetObject("TabPageImportMoneyS3.TabIndex")));
			this.TabPageImportMoneyS3.Text = resources.GetString("TabPageImportMoneyS3.Text");
			this.ToolTipSettings.SetToolTip(this.TabPageImportMoneyS3, resources.GetString("TabPageImportMoneyS3.ToolTip"));
			this.TabPageImportMoneyS3.ToolTipText = resources.GetString("TabPageImportMoneyS3.ToolTipText");
			this.TabPageImportMoneyS3.Visible = ((bool)(resources.GetObject("TabPageImportMoneyS3.Visible")));
			// 
			// TextBoxMoneyS3
			// 
			this.TextBoxMoneyS3.AccessibleDescription = resources.GetString("TextBoxMoneyS3.AccessibleDescription");
			this.TextBoxMoneyS3.AccessibleName = resources.GetString("TextBoxMoneyS3.AccessibleName");
			this.TextBoxMoneyS3.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("TextBoxMoneyS3.Anchor")));
			this.TextBoxMoneyS3.AutoSize = ((bool)(resources.GetObject("TextBoxMoneyS3.AutoSize")));
			this.TextBoxMoneyS3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("TextBoxMoneyS3.BackgroundImage")));
			this.TextBoxMoneyS3.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("TextBoxMoneyS3.Dock")));
			this.TextBoxMoneyS3.Enabled = ((bool)(resources.GetObject("TextBoxMoneyS3.Enabled")));
			this.TextBoxMoneyS3.Font = ((System.Drawing.Font)(resources.GetObject("TextBoxMoneyS3.Font")));
			this.TextBoxMoneyS3.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("TextBoxMoneyS3.ImeMode")));
			this.TextBoxMoneyS3.Location = ((System.Drawing.Point)(resources.GetObject("TextBoxMoneyS3.Location")));
			this.TextBoxMoneyS3.MaxLength = ((int)(resources.GetObject("TextBoxMoneyS3.MaxLength")));
			this.TextBoxMoneyS3.Multiline = ((bool)(resources.GetObject("TextBoxMoneyS3.Multiline")));
			this.TextBoxMoneyS3.Name = "TextBoxMoneyS3";
			this.TextBoxMoneyS3.PasswordChar = ((char)(resources.GetObject("TextBoxMoneyS3.PasswordChar")));
			this.TextBoxMoneyS3.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("TextBoxMoneyS3.RightToLeft")));
			this.TextBoxMoneyS3.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("TextBoxMoneyS3.ScrollBars")));
			this.TextBoxMoneyS3.Size = ((System.Drawing.Size)(resources.GetObject("TextBoxMoneyS3.Size")));
			this.TextBoxMoneyS3.TabIndex = ((int)(resources.GetObject("TextBoxMoneyS3.TabIndex")));
			this.TextBoxMoneyS3.Text = resources.GetString("TextBoxMoneyS3.Text");
			this.TextBoxMoneyS3.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("TextBoxMoneyS3.TextAlign")));
			this.ToolTipSettings.SetToolTip(this.TextBoxMoneyS3, resources.GetString("TextBoxMoneyS3.ToolTip"));
			this.TextBoxMoneyS3.Visible = ((bool)(resources.GetObject("TextBoxMoneyS3.Visible")));
			this.TextBoxMoneyS3.WordWrap = ((bool)(resources.GetObject("TextBoxMoneyS3.WordWrap")));
			this.TextBoxMoneyS3.TextChanged += new System.EventHandler(this.TextBoxMoneyS3_TextChanged);
			this.TextBoxMoneyS3.Leave += new System.EventHandler(this.TextBoxMoneyS3_Leave);
			// 
			// PictureBoxWebURL
			// 
			this.PictureBoxWebURL.AccessibleDescription = resources.GetString("PictureBoxWebURL.AccessibleDescription");
			this.PictureBoxWebURL.AccessibleName = resources.GetString("PictureBoxWebURL.AccessibleName");
			this.PictureBoxWebURL.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PictureBoxWebURL.Anchor")));
			this.PictureBoxWebURL.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PictureBoxWebURL.BackgroundImage")));
			this.PictureBoxWebURL.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PictureBoxWebURL.Dock")));
			this.PictureBoxWebURL.Enabled = ((bool)(resources.GetObject("PictureBoxWebURL.Enabled")));
			this.PictureBoxWebURL.Font = ((System.Drawing.Font)(resources.GetObject("PictureBoxWebURL.Font")));
			this.PictureBoxWebURL.Image = ((System.Drawing.Image)(resources.GetObject("PictureBoxWebURL.Image")));
			this.PictureBoxWebURL.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PictureBoxWebURL.ImeMode")));
			this.PictureBoxWebURL.Location = ((System.Drawing.Point)(resources.GetObject("PictureBoxWebURL.Location")));
			this.PictureBoxWebURL.Name = "PictureBoxWebURL";
			this.PictureBoxWebURL.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PictureBoxWebURL.RightToLeft")));
			this.PictureBoxWebURL.Size = ((System.Drawing.Size)(resources.GetObject("PictureBoxWebURL.Size")));
			this.PictureBoxWebURL.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("PictureBoxWebURL.SizeMode")));
			this.PictureBoxWebURL.TabIndex = ((int)(resources.GetObject("PictureBoxWebURL.TabIndex")));
			this.PictureBoxWebURL.TabStop = false;
			this.PictureBoxWebURL.Text = resources.GetString("PictureBoxWebURL.Text");
			this.ToolTipSettings.SetToolTip(this.PictureBoxWebURL, resources.GetString("PictureBoxWebURL.ToolTip"));
			this.PictureBoxWebURL.Visible = ((bool)(resources.GetObject("PictureBoxWebURL.Visible")));
			// 
			// PictureBoxPathToAgenda
			// 
			this.PictureBoxPathToAgenda.AccessibleDescription = resources.GetString("PictureBoxPathToAgenda.AccessibleDescription");
			this.PictureBoxPathToAgenda.AccessibleName = resources.GetString("PictureBoxPathToAgenda.AccessibleName");
			this.PictureBoxPathToAgenda.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PictureBoxPathToAgenda.Anchor")));
			this.PictureBoxPathToAgenda.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PictureBoxPathToAgenda.BackgroundImage")));
			this.PictureBoxPathToAgenda.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PictureBoxPathToAgenda.Dock")));
			this.PictureBoxPathToAgenda.Enabled = ((bool)(resources.GetObject("PictureBoxPathToAgenda.Enabled")));
			this.PictureBoxPathToAgenda.Font = ((System.Drawing.Font)(resources.GetObject("PictureBoxPathToAgenda.Font")));
			this.PictureBoxPathToAgenda.Image = ((System.Drawing.Image)(resources.GetObject("PictureBoxPathToAgenda.Image")));
			this.PictureBoxPathToAgenda.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PictureBoxPathToAgenda.ImeMode")));
			this.PictureBoxPathToAgenda.Location = ((System.Drawing.Point)(resources.GetObject("PictureBoxPathToAgenda.Location")));
			this.PictureBoxPathToAgenda.Name = "PictureBoxPathToAgenda";
			this.PictureBoxPathToAgenda.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PictureBoxPathToAgenda.RightToLeft")));
			this.PictureBoxPathToAgenda.Size = ((System.Drawing.Size)(resources.GetObject("PictureBoxPathToAgenda.Size")));
			this.PictureBoxPathToAgenda.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("PictureBoxPathToAgenda.SizeMode")));
			this.PictureBoxPathToAgenda.TabIndex = ((int)(resources.GetObject("PictureBoxPathToAgenda.TabIndex")));
			this.PictureBoxPathToAgenda.TabStop = false;
			this.PictureBoxPathToAgenda.Text = resources.GetString("PictureBoxPathToAgenda.Text");
			this.ToolTipSettings.SetToolTip(this.PictureBoxPathToAgenda, resources.GetString("PictureBoxPathToAgenda.ToolTip"));
			this.PictureBoxPathToAgenda.Visible = ((bool)(resources.GetObject("PictureBoxPathToAgenda.Visible")));
			// 
			// PictureBoxMoneyS3
			// 
			this.PictureBoxMoneyS3.AccessibleDescription = resources.GetString("PictureBoxMoneyS3.AccessibleDescription");
			this.PictureBoxMoneyS3.AccessibleName = resources.GetString("PictureBoxMoneyS3.AccessibleName");
			this.PictureBoxMoneyS3.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PictureBoxMoneyS3.Anchor")));
			this.PictureBoxMoneyS3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PictureBoxMoneyS3.BackgroundImage")));
			this.PictureBoxMoneyS3.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PictureBoxMoneyS3.Dock")));
			this.PictureBoxMoneyS3.Enabled = ((bool)(resources.GetObject("PictureBoxMoneyS3.Enabled")));
			this.PictureBoxMoneyS3.Font = ((System.Drawing.Font)(resources.GetObject("PictureBoxMoneyS3.Font")));
			this.PictureBoxMoneyS3.Image = ((System.Drawing.Image)(resources.GetObject("PictureBoxMoneyS3.Image")));
			this.PictureBoxMoneyS3.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PictureBoxMoneyS3.ImeMode")));
			this.PictureBoxMoneyS3.Location = ((System.Drawing.Point)(resources.GetObject("PictureBoxMoneyS3.Location")));
			this.PictureBoxMoneyS3.Name = "PictureBoxMoneyS3";
			this.PictureBoxMoneyS3.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PictureBoxMoneyS3.RightToLeft")));
			this.PictureBoxMoneyS3.Size = ((System.Drawing.Size)(resources.GetObject("PictureBoxMoneyS3.Size")));
			this.PictureBoxMoneyS3.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("PictureBoxMoneyS3.SizeMode")));
			this.PictureBoxMoneyS3.TabIndex = ((int)(resources.GetObject("PictureBoxMoneyS3.TabIndex")));
			this.PictureBoxMoneyS3.TabStop = false;
			this.PictureBoxMoneyS3.Text = resources.GetString("PictureBoxMoneyS3.Text");
			this.ToolTipSettings.SetToolTip(this.PictureBoxMoneyS3, resources.GetString("PictureBoxMoneyS3.ToolTip"));
			this.PictureBoxMoneyS3.Visible = ((bool)(resources.GetObject("PictureBoxMoneyS3.Visible")));
			// 
			// TextBoxConnectionStringImport
			// 
			this.TextBoxConnectionStringImport.AccessibleDescription = resources.GetString("TextBoxConnectionStringImport.AccessibleDescription");
			this.TextBoxConnectionStringImport.AccessibleName = resources.GetString("TextBoxConnectionStringImport.AccessibleName");
			this.TextBoxConnectionStringImport.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("TextBoxConnectionStringImport.Anchor")));
			this.TextBoxConnectionStringImport.AutoSize = ((bool)(resources.GetObject("TextBoxConnectionStringImport.AutoSize")));
			this.TextBoxConnectionStringImport.BackColor = System.Drawing.SystemColors.Control;
			this.TextBoxConnectionStringImport.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("TextBoxConnectionStringImport.BackgroundImage")));
			this.TextBoxConnectionStringImport.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("TextBoxConnectionStringImport.Dock")));
			this.TextBoxConnectionStringImport.Enabled = ((bool)(resources.GetObject("TextBoxConnectionStringImport.Enabled")));
			this.TextBoxConnectionStringImport.Font = ((System.Drawing.Font)(resources.GetObject("TextBoxConnectionStringImport.Font")));
			this.TextBoxConnectionStringImport.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("TextBoxConnectionStringImport.ImeMode")));
			this.TextBoxConnectionStringImport.Location = ((System.Drawing.Point)(resources.GetObject("TextBoxConnectionStringImport.Location")));
			this.TextBoxConnectionStringImport.MaxLength = ((int)(resources.GetObject("TextBoxConnectionStringImport.MaxLength")));
			this.TextBoxConnectionStringImport.Multiline = ((bool)(resources.GetObject("TextBoxConnectionStringImport.Multiline")));
			this.TextBoxConnectionStringImport.Name = "TextBoxConnectionStringImport";
			this.TextBoxConnectionStringImport.PasswordChar = ((char)(resources.GetObject("TextBoxConnectionStringImport.PasswordChar")));
			this.TextBoxConnectionStringImport.ReadOnly = true;
			this.TextBoxConnectionStringImport.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("TextBoxConnectionStringImport.RightToLeft")));
			this.TextBoxConnectionStringImport.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("TextBoxConnectionStringImport.ScrollBars")));
			this.TextBoxConnectionStringImport.Size = ((System.Drawing.Size)(resources.GetObject("TextBoxConnectionStringImport.Size")));
			this.TextBoxConnectionStringImport.TabIndex = ((int)(resources.GetObject("TextBoxConnectionStringImport.TabIndex")));
			this.TextBoxConnectionStringImport.Text = resources.GetString("TextBoxConnectionStringImport.Text");
			this.TextBoxConnectionStringImport.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("TextBoxConnectionStringImport.TextAlign")));
			this.ToolTipSettings.SetToolTip(this.TextBoxConnectionStringImport, resources.GetString("TextBoxConnectionStringImport.ToolTip"));
			this.TextBoxConnectionStringImport.Visible = ((bool)(resources.GetObject("TextBoxConnectionStringImport.Visible")));
			this.TextBoxConnectionStringImport.WordWrap = ((bool)(resources.GetObject("TextBoxConnectionStringImport.WordWrap")));
			// 
			// label17
			// 
			this.label17.AccessibleDescription = resources.GetString("label17.AccessibleDescription");
			this.label17.AccessibleName = resources.GetString("label17.AccessibleName");
			this.label17.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label17.Anchor")));
			this.label17.AutoSize = ((bool)(resources.GetObject("label17.AutoSize")));
			this.label17.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label17.Dock")));
			this.label17.Enabled = ((bool)(resources.GetObject("label17.Enabled")));
			this.label17.Font = ((System.Drawing.Font)(resources.GetObject("label17.Font")));
			this.label17.Image = ((System.Drawing.Image)(resources.GetObject("label17.Image")));
			this.label17.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label17.ImageAlign")));
			this.label17.ImageIndex = ((int)(resources.GetObject("label17.ImageIndex")));
			this.label17.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label17.ImeMode")));
			this.label17.Location = ((System.Drawing.Point)(resources.GetObject("label17.Location")));
			this.label17.Name = "label17";
			this.label17.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label17.RightToLeft")));
			this.label17.Size = ((System.Drawing.Size)(resources.GetObject("label17.Size")));
			this.label17.TabIndex = ((int)(resources.GetObject("label17.TabIndex")));
			this.label17.Text = resources.GetString("label17.Text");
			this.label17.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label17.TextAlign")));
			this.ToolTipSettings.SetToolTip(this.label17, resources.GetString("label17.ToolTip"));
			this.label17.Visible = ((bool)(resources.GetObject("label17.Visible")));
			// 
			// ButtonTestWebURL
			// 
			this.ButtonTestWebURL.AccessibleDescription = resources.GetString("ButtonTestWebURL.AccessibleDescription");
			this.ButtonTestWebURL.AccessibleName = resources.GetString("ButtonTestWebURL.AccessibleName");
			this.ButtonTestWebURL.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ButtonTestWebURL.Anchor")));
			this.ButtonTestWebURL.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ButtonTestWebURL.BackgroundImage")));
			this.ButtonTestWebURL.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ButtonTestWebURL.Dock")));
			this.ButtonTestWebURL.Enabled = ((bool)(resources.GetObject("ButtonTestWebURL.Enabled")));
			this.ButtonTestWebURL.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ButtonTestWebURL.FlatStyle")));
			this.ButtonTestWebURL.Font = ((System.Drawing.Font)(resources.GetObject("ButtonTestWebURL.Font")));
			this.ButtonTestWebURL.Image = ((System.Drawing.Image)(resources.GetObject("ButtonTestWebURL.Image")));
			this.ButtonTestWebURL.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonTestWebURL.ImageAlign")));
			this.ButtonTestWebURL.ImageIndex = ((int)(resources.GetObject("ButtonTestWebURL.ImageIndex")));
			this.ButtonTestWebURL.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ButtonTestWebURL.ImeMode")));
			this.ButtonTestWebURL.Location = ((System.Drawing.Point)(resources.GetObject("ButtonTestWebURL.Location")));
			this.ButtonTestWebURL.Name = "ButtonTestWebURL";
			this.ButtonTestWebURL.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ButtonTestWebURL.RightToLeft")));
			this.ButtonTestWebURL.Size = ((System.Drawing.Size)(resources.GetObject("ButtonTestWebURL.Size")));
			this.ButtonTestWebURL.TabIndex = ((int)(resources.GetObject("ButtonTestWebURL.TabIndex")));
			this.ButtonTestWebURL.Text = resources.GetString("ButtonTestWebURL.Text");
			this.ButtonTestWebURL.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonTestWebURL.TextAlign")));
			this.ToolTipSettings.SetToolTip(this.ButtonTestWebURL, resources.GetString("ButtonTestWebURL.ToolTip"));
			this.ButtonTestWebURL.Visible = ((bool)(resources.GetObject("ButtonTestWebURL.Visible")));
			this.ButtonTestWebURL.Click += new System.EventHandler(this.ButtonTestWebURL_Click);
			// 
			// TextBoxWebURL
			// 
			this.TextBoxWebURL.AccessibleDescription = resources.GetString("TextBoxWebURL.AccessibleDescription");
			this.TextBoxWebURL.AccessibleName = resources.GetString("TextBoxWebURL.AccessibleName");
			this.TextBoxWebURL.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("TextBoxWebURL.Anchor")));
			this.TextBoxWebURL.AutoSize = ((bool)(resources.GetObject("TextBoxWebURL.AutoSize")));
			this.TextBoxWebURL.BackColor = System.Drawing.SystemColors.Window;
			this.TextBoxWebURL.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("TextBoxWebURL.BackgroundImage")));
			this.TextBoxWebURL.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("TextBoxWebURL.Dock")));
			this.TextBoxWebURL.Enabled = ((bool)(resources.GetObject("TextBoxWebURL.Enabled")));
			this.TextBoxWebURL.Font = ((System.Drawing.Font)(resources.GetObject("TextBoxWebURL.Font")));
			this.TextBoxWebURL.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("TextBoxWebURL.ImeMode")));
			this.TextBoxWebURL.Location = ((System.Drawing.Point)(resources.GetObject("TextBoxWebURL.Location")));
			this.TextBoxWebURL.MaxLength = ((int)(resources.GetObject("TextBoxWebURL.MaxLength")));
			this.TextBoxWebURL.Multiline = ((bool)(resources.GetObject("TextBoxWebURL.Multiline")));
			this.TextBoxWebURL.Name = "TextBoxWebURL";
			this.TextBoxWebURL.PasswordChar = ((char)(resources.GetObject("TextBoxWebURL.PasswordChar")));
			this.TextBoxWebURL.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("TextBoxWebURL.RightToLeft")));
			this.TextBoxWebURL.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("TextBoxWebURL.ScrollBars")));
			this.TextBoxWebURL.Size = ((System.Drawing.Size)(resources.GetObject("TextBoxWebURL.Size")));
			this.TextBoxWebURL.TabIndex = ((int)(resources.GetObject("TextBoxWebURL.TabIndex")));
			this.TextBoxWebURL.Text = resources.GetString("TextBoxWebURL.Text");
			this.TextBoxWebURL.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("TextBoxWebURL.TextAlign")));
			this.ToolTipSettings.SetToolTip(this.TextBoxWebURL, resources.GetString("TextBoxWebURL.ToolTip"));
			this.TextBoxWebURL.Visible = ((bool)(resources.GetObject("TextBoxWebURL.Visible")));
			this.TextBoxWebURL.WordWrap = ((bool)(resources.GetObject("TextBoxWebURL.WordWrap")));
			// 
			// label11
			// 
			this.label11.AccessibleDescription = resources.GetString("label11.AccessibleDescription");
			this.label11.AccessibleName = resources.GetString("label11.AccessibleName");
			this.label11.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label11.Anchor")));
			this.label11.AutoSize = ((bool)(resources.GetObject("label11.AutoSize")));
			this.label11.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label11.Dock")));
			this.label11.Enabled = ((bool)(resources.GetObject("label11.Enabled")));
			this.label11.Font = ((System.Drawing.Font)(resources.GetObject("label11.Font")));
			this.label11.Image = ((System.Drawing.Image)(resources.GetObject("label11.Image")));
			this.label11.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label11.ImageAlign")));
			this.label11.ImageIndex = ((int)(resources.GetObject("label11.ImageIndex")));
			this.label11.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label11.ImeMode")));
			this.label11.Location = ((System.Drawing.Point)(resources.GetObject("label11.Location")));
			this.label11.Name = "label11";
			this.label11.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label11.RightToLeft")));
			this.label11.Size = ((System.Drawing.Size)(resources.GetObject("label11.Size")));
			this.label11.TabIndex = ((int)(resources.GetObject("label11.TabIndex")));
			this.label11.Text = resources.GetString("label11.Text");
			this.label11.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label11.TextAlign")));
			this.ToolTipSettings.SetToolTip(this.label11, resources.GetString("label11.ToolTip"));
			this.label11.Visible = ((bool)(resources.GetObject("label11.Visible")));
			// 
			// ButtonPathToAgenda
			// 
			this.ButtonPathToAgenda.AccessibleDescription = resources.GetString("ButtonPathToAgenda.AccessibleDescription");
			this.ButtonPathToAgenda.AccessibleName = resources.GetString("ButtonPathToAgenda.AccessibleName");
			this.ButtonPathToAgenda.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ButtonPathToAgenda.Anchor")));
			this.ButtonPathToAgenda.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ButtonPathToAgenda.BackgroundImage")));
			this.ButtonPathToAgenda.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ButtonPathToAgenda.Dock")));
			this.ButtonPathToAgenda.Enabled = ((bool)(resources.GetObject("ButtonPathToAgenda.Enabled")));
			this.ButtonPathToAgenda.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ButtonPathToAgenda.FlatStyle")));
			this.ButtonPathToAgenda.Font = ((System.Drawing.Font)(resources.GetObject("ButtonPathToAgenda.Font")));
			this.ButtonPathToAgenda.Image = ((System.Drawing.Image)(resources.GetObject("ButtonPathToAgenda.Image")));
			this.ButtonPathToAgenda.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonPathToAgenda.ImageAlign")));
			this.ButtonPathToAgenda.ImageIndex = ((int)(resources.GetObject("ButtonPathToAgenda.ImageIndex")));
			this.ButtonPathToAgenda.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ButtonPathToAgenda.ImeMode")));
			this.ButtonPathToAgenda.Location = ((System.Drawing.Point)(resources.GetObject("ButtonPathToAgenda.Location")));
			this.ButtonPathToAgenda.Name = "ButtonPathToAgenda";
			this.ButtonPathToAgenda.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ButtonPathToAgenda.RightToLeft")));
			this.ButtonPathToAgenda.Size = ((System.Drawing.Size)(resources.GetObject("ButtonPathToAgenda.Size")));
			this.ButtonPathToAgenda.TabIndex = ((int)(resources.GetObject("ButtonPathToAgenda.TabIndex")));
			this.ButtonPathToAgenda.Text = resources.GetString("ButtonPathToAgenda.Text");
			this.ButtonPathToAgenda.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonPathToAgenda.TextAlign")));
			this.ToolTipSettings.SetToolTip(this.ButtonPathToAgenda, resources.GetString("ButtonPathToAgenda.ToolTip"));
			this.ButtonPathToAgenda.Visible = ((bool)(resources.GetObject("ButtonPathToAgenda.Visible")));
			this.ButtonPathToAgenda.Click += new System.EventHandler(this.ButtonPathToAgenda_Click);
			// 
			// TextBoxPathToAgenda
			// 
			this.TextBoxPathToAgenda.AccessibleDescription = resources.GetString("TextBoxPathToAgenda.AccessibleDescription");
			this.TextBoxPathToAgenda.AccessibleName = resources.GetString("TextBoxPathToAgenda.AccessibleName");
			this.TextBoxPathToAgenda.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("TextBoxPathToAgenda.Anchor")));
			this.TextBoxPathToAgenda.AutoSize = ((bool)(resources.GetObject("TextBoxPathToAgenda.AutoSize")));
			this.TextBoxPathToAgenda.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("TextBoxPathToAgenda.BackgroundImage")));
			this.TextBoxPathToAgenda.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("TextBoxPathToAgenda.Dock")));
			this.TextBoxPathToAgenda.Enabled = ((bool)(resources.GetObject("TextBoxPathToAgenda.Enabled")));
			this.TextBoxPathToAgenda.Font = ((System.Drawing.Font)(resources.GetObject("TextBoxPathToAgenda.Font")));
			this.TextBoxPathToAgenda.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("TextBoxPathToAgenda.ImeMode")));
			this.TextBoxPathToAgenda.Location = ((System.Drawing.Point)(resources.GetObject("TextBoxPathToAgenda.Location")));
			this.TextBoxPathToAgenda.MaxLength = ((int)(resources.GetObject("TextBoxPathToAgenda.MaxLength")));
			this.TextBoxPathToAgenda.Multiline = ((bool)(resources.GetObject("TextBoxPathToAgenda.Multiline")));
			this.TextBoxPathToAgenda.Name = "TextBoxPathToAgenda";
			this.TextBoxPathToAgenda.PasswordChar = ((char)(resources.GetObject("TextBoxPathToAgenda.PasswordChar")));
			this.TextBoxPathToAgenda.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("TextBoxPathToAgenda.RightToLeft")));
			this.TextBoxPathToAgenda.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("TextBoxPathToAgenda.ScrollBars")));
			this.TextBoxPathToAgenda.Size = ((System.Drawing.Size)(resources.GetObject("TextBoxPathToAgenda.Size")));
			this.TextBoxPathToAgenda.TabIndex = ((int)(resources.GetObject("TextBoxPathToAgenda.TabIndex")));
			this.TextBoxPathToAgenda.Text = resources.GetString("TextBoxPathToAgenda.Text");
			this.TextBoxPathToAgenda.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("TextBoxPathToAgenda.TextAlign")));
			this.ToolTipSettings.SetToolTip(this.TextBoxPathToAgenda, resources.GetString("TextBoxPathToAgenda.ToolTip"));
			this.TextBoxPathToAgenda.Visible = ((bool)(resources.GetObject("TextBoxPathToAgenda.Visible")));
			this.TextBoxPathToAgenda.WordWrap = ((bool)(resources.GetObject("TextBoxPathToAgenda.WordWrap")));
			this.TextBoxPathToAgenda.Leave += new System.EventHandler(this.TextBoxPathToAgenda_Leave);
			// 
			// label15
			// 
			this.label15.AccessibleDescription = resources.GetString("label15.AccessibleDescription");
			this.label15.AccessibleName = resources.GetString("label15.AccessibleName");
			this.label15.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label15.Anchor")));
			this.label15.AutoSize = ((bool)(resources.GetObject("label15.AutoSize")));
			this.label15.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label15.Dock")));
			this.label15.Enabled = ((bool)(resources.GetObject("label15.Enabled")));
			this.label15.Font = ((System.Drawing.Font)(resources.GetObject("label15.Font")));
			this.label15.Image = ((System.Drawing.Image)(resources.GetObject("label15.Image")));
			this.label15.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label15.ImageAlign")));
			this.label15.ImageIndex = ((int)(resources.GetObject("label15.ImageIndex")));
			this.label15.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label15.ImeMode")));
			this.label15.Location = ((System.Drawing.Point)(resources.GetObject("label15.Location")));
			this.label15.Name = "label15";
			this.label15.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label15.RightToLeft")));
			this.label15.Size = ((System.Drawing.Size)(resources.GetObject("label15.Size")));
			this.label15.TabIndex = ((int)(resources.GetObject("label15.TabIndex")));
			this.label15.Text = resources.GetString("label15.Text");
			this.label15.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label15.TextAlign")));
			this.ToolTipSettings.SetToolTip(this.label15, resources.GetString("label15.ToolTip"));
			this.label15.Visible = ((bool)(resources.GetObject("label15.Visible")));
			// 
			// label7
			// 
			this.label7.AccessibleDescription = resources.GetString("label7.AccessibleDescription");
			this.label7.AccessibleName = resources.GetString("label7.AccessibleName");
			this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label7.Anchor")));
			this.label7.AutoSize = ((bool)(resources.GetObject("label7.AutoSize")));
			this.label7.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label7.Dock")));
			this.label7.Enabled = ((bool)(resources.GetObject("label7.Enabled")));
			this.label7.Font = ((System.Drawing.Font)(resources.GetObject("label7.Font")));
			this.label7.Image = ((System.Drawing.Image)(resources.GetObject("label7.Image")));
			this.label7.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label7.ImageAlign")));
			this.label7.ImageIndex = ((int)(resources.GetObject("label7.ImageIndex")));
			this.label7.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label7.ImeMode")));
			this.label7.Location = ((System.Drawing.Point)(resources.GetObject("label7.Location")));
			this.label7.Name = "label7";
			this.label7.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label7.RightToLeft")));
			this.label7.Size = ((System.Drawing.Size)(resources.GetObject("label7.Size")));
			this.label7.TabIndex = ((int)(resources.GetObject("label7.TabIndex")));
			this.label7.Text = resources.GetString("label7.Text");
			this.label7.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label7.TextAlign")));
			this.ToolTipSettings.SetToolTip(this.label7, resources.GetString("label7.ToolTip"));
			this.label7.Visible = ((bool)(resources.GetObject("label7.Visible")));
			// 
			// ButtonMoneyS3Folder
			// 
			this.ButtonMoneyS3Folder.AccessibleDescription = resources.GetString("ButtonMoneyS3Folder.AccessibleDescription");
			this.ButtonMoneyS3Folder.AccessibleName = resources.GetString("ButtonMoneyS3Folder.AccessibleName");
			this.ButtonMoneyS3Folder.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ButtonMoneyS3Folder.Anchor")));
			this.ButtonMoneyS3Folder.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ButtonMoneyS3Folder.BackgroundImage")));
			this.ButtonMoneyS3Folder.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ButtonMoneyS3Folder.Dock")));
			this.ButtonMoneyS3Folder.Enabled = ((bool)(resources.GetObject("ButtonMoneyS3Folder.Enabled")));
			this.ButtonMoneyS3Folder.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ButtonMoneyS3Folder.FlatStyle")));
			this.ButtonMoneyS3Folder.Font = ((System.Drawing.Font)(resources.GetObject("ButtonMoneyS3Folder.Font")));
			this.ButtonMoneyS3Folder.Image = ((System.Drawing.Image)(resources.GetObject("ButtonMoneyS3Folder.Image")));
			this.ButtonMoneyS3Folder.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonMoneyS3Folder.ImageAlign")));
			this.ButtonMoneyS3Folder.ImageIndex = ((int)(resources.GetObject("ButtonMoneyS3Folder.ImageIndex")));
			this.ButtonMoneyS3Folder.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ButtonMoneyS3Folder.ImeMode")));
			this.ButtonMoneyS3Folder.Location = ((System.Drawing.Point)(resources.GetObject("ButtonMoneyS3Folder.Location")));
			this.ButtonMoneyS3Folder.Name = "ButtonMoneyS3Folder";
			this.ButtonMoneyS3Folder.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ButtonMoneyS3Folder.RightToLeft")));
			this.ButtonMoneyS3Folder.Size = ((System.Drawing.Size)(resources.GetObject("ButtonMoneyS3Folder.Size")));
			this.ButtonMoneyS3Folder.TabIndex = ((int)(resources.GetObject("ButtonMoneyS3Folder.TabIndex")));
			this.ButtonMoneyS3Folder.Text = resources.GetString("ButtonMoneyS3Folder.Text");
			this.ButtonMoneyS3Folder.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonMoneyS3Folder.TextAlign")));
			this.ToolTipSettings.SetToolTip(this.ButtonMoneyS3Folder, resources.GetString("ButtonMoneyS3Folder.ToolTip"));
			this.ButtonMoneyS3Folder.Visible = ((bool)(resources.GetObject("ButtonMoneyS3Folder.Visible")));
			this.ButtonMoneyS3Folder.Click += new System.EventHandler(this.ButtonMoneyS3Folder_Click);
			// 
			// TextBoxImportYears
			// 
			this.TextBoxImportYears.AccessibleDescription = resources.GetString("TextBoxImportYears.AccessibleDescription");
			this.TextBoxImportYears.AccessibleName = resources.GetString("TextBoxImportYears.AccessibleName");
			this.TextBoxImportYears.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("TextBoxImportYears.Anchor")));
			this.TextBoxImportYears.AutoSize = ((bool)(resources.GetObject("TextBoxImportYears.AutoSize")));
			this.TextBoxImportYears.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("TextBoxImportYears.BackgroundImage")));
			this.TextBoxImportYears.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("TextBoxImportYears.Dock")));
			this.TextBoxImportYears.Enabled = ((bool)(resources.GetObject("TextBoxImportYears.Enabled")));
			this.TextBoxImportYears.Font = ((System.Drawing.Font)(resources.GetObject("TextBoxImportYears.Font")));
			this.TextBoxImportYears.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("TextBoxImportYears.ImeMode")));
			this.TextBoxImportYears.Location = ((System.Drawing.Point)(resources.GetObject("TextBoxImportYears.Location")));
			this.TextBoxImportYears.MaxLength = ((int)(resources.GetObject("TextBoxImportYears.MaxLength")));
			this.TextBoxImportYears.Multiline = ((bool)(resources.GetObject("TextBoxImportYears.Multiline")));
			this.TextBoxImportYears.Name = "TextBoxImportYears";
			this.TextBoxImportYears.PasswordChar = ((char)(resources.GetObject("TextBoxImportYears.PasswordChar")));
			this.TextBoxImportYears.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("TextBoxImportYears.RightToLeft")));
			this.TextBoxImportYears.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("TextBoxImportYears.ScrollBars")));
			this.TextBoxImportYears.Size = ((System.Drawing.Size)(resources.GetObject("TextBoxImportYears.Size")));
			this.TextBoxImportYears.TabIndex = ((int)(resources.GetObject("TextBoxImportYears.TabIndex")));
			this.TextBoxImportYears.Text = resources.GetString("TextBoxImportYears.Text");
			this.TextBoxImportYears.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("TextBoxImportYears.TextAlign")));
			this.ToolTipSettings.SetToolTip(this.TextBoxImportYears, resources.GetString("TextBoxImportYears.ToolTip"));
			this.TextBoxImportYears.Visible = ((bool)(resources.GetObject("TextBoxImportYears.Visible")));
			this.TextBoxImportYears.WordWrap = ((bool)(resources.GetObject("TextBoxImportYears.WordWrap")));
			// 
			// label10
			// 
			this.label10.AccessibleDescription = resources.GetString("label10.AccessibleDescription");
			this.label10.AccessibleName = resources.GetString("label10.AccessibleName");
			this.label10.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label10.Anchor")));
			this.label10.AutoSize = ((bool)(resources.GetObject("label10.AutoSize")));
			this.label10.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label10.Dock")));
			this.label10.Enabled = ((bool)(resources.GetObject("label10.Enabled")));
			this.label10.Font = ((System.Drawing.Font)(resources.GetObject("label10.Font")));
			this.label10.Image = ((System.Drawing.Image)(resources.GetObject("label10.Image")));
			this.label10.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label10.ImageAlign")));
			this.label10.ImageIndex = ((int)(resources.GetObject("label10.ImageIndex")));
			this.label10.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label10.ImeMode")));
			this.label10.Location = ((System.Drawing.Point)(resources.GetObject("label10.Location")));
			this.label10.Name = "label10";
			this.label10.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label10.RightToLeft")));
			this.label10.Size = ((System.Drawing.Size)(resources.GetObject("label10.Size")));
			this.label10.TabIndex = ((int)(resources.GetObject("label10.TabIndex")));
			this.label10.Text = resources.GetString("label10.Text");
			this.label10.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label10.TextAlign")));
			this.ToolTipSettings.SetToolTip(this.label10, resources.GetString("label10.ToolTip"));
			this.label10.Visible = ((bool)(resources.GetObject("label10.Visible")));
			// 
			// TextBoxCommandLineArgumentsImport
			// 
			this.TextBoxCommandLineArgumentsImport.AccessibleDescription = resources.GetString("TextBoxCommandLineArgumentsImport.AccessibleDescription");
			this.TextBoxCommandLineArgumentsImport.AccessibleName = resources.GetString("TextBoxCommandLineArgumentsImport.AccessibleName");
			this.TextBoxCommandLineArgumentsImport.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("TextBoxCommandLineArgumentsImport.Anchor")));
			this.TextBoxCommandLineArgumentsImport.AutoSize = ((bool)(resources.GetObject("TextBoxCommandLineArgumentsImport.AutoSize")));
			this.TextBoxCommandLineArgumentsImport.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("TextBoxCommandLineArgumentsImport.BackgroundImage")));
			this.TextBoxCommandLineArgumentsImport.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("TextBoxCommandLineArgumentsImport.Dock")));
			this.TextBoxCommandLineArgumentsImport.Enabled = ((bool)(resources.GetObject("TextBoxCommandLineArgumentsImport.Enabled")));
			this.TextBoxCommandLineArgumentsImport.Font = ((System.Drawing.Font)(resources.GetObject("TextBoxCommandLineArgumentsImport.Font")));
			this.TextBoxCommandLineArgumentsImport.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("TextBoxCommandLineArgumentsImport.ImeMode")));
			this.TextBoxCommandLineArgumentsImport.Location = ((System.Drawing.Point)(resources.GetObject("TextBoxCommandLineArgumentsImport.Location")));
			this.TextBoxCommandLineArgumentsImport.MaxLength = ((int)(resources.GetObject("TextBoxCommandLineArgumentsImport.MaxLength")));
			this.TextBoxCommandLineArgumentsImport.Multiline = ((bool)(resources.GetObject("TextBoxCommandLineArgumentsImport.Multiline")));
			this.TextBoxCommandLineArgumentsImport.Name = "TextBoxCommandLineArgumentsImport";
			this.TextBoxCommandLineArgumentsImport.PasswordChar = ((char)(resources.GetObject("TextBoxCommandLineArgumentsImport.PasswordChar")));
			this.TextBoxCommandLineArgumentsImport.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("TextBoxCommandLineArgumentsImport.RightToLeft")));
			this.TextBoxCommandLineArgumentsImport.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("TextBoxCommandLineArgumentsImport.ScrollBars")));
			this.TextBoxCommandLineArgumentsImport.Size = ((System.Drawing.Size)(resources.GetObject("TextBoxCommandLineArgumentsImport.Size")));
			this.TextBoxCommandLineArgumentsImport.TabIndex = ((int)(resources.GetObject("TextBoxCommandLineArgumentsImport.TabIndex")));
			this.TextBoxCommandLineArgumentsImport.Text = resources.GetString("TextBoxCommandLineArgumentsImport.Text");
			this.TextBoxCommandLineArgumentsImport.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("TextBoxCommandLineArgumentsImport.TextAlign")));
			this.ToolTipSettings.SetToolTip(this.TextBoxCommandLineArgumentsImport, resources.GetString("TextBoxCommandLineArgumentsImport.ToolTip"));
			this.TextBoxCommandLineArgumentsImport.Visible = ((bool)(resources.GetObject("TextBoxCommandLineArgumentsImport.Visible")));
			this.TextBoxCommandLineArgumentsImport.WordWrap = ((bool)(resources.GetObject("TextBoxCommandLineArgumentsImport.WordWrap")));
			// 
			// label9
			// 
			this.label9.AccessibleDescription = resources.GetString("label9.AccessibleDescription");
			this.label9.AccessibleName = resources.GetString("label9.AccessibleName");
			this.label9.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label9.Anchor")));
			this.label9.AutoSize = ((bool)(resources.GetObject("label9.AutoSize")));
			this.label9.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label9.Dock")));
			this.label9.Enabled = ((bool)(resources.GetObject("label9.Enabled")));
			this.label9.Font = ((System.Drawing.Font)(resources.GetObject("label9.Font")));
			this.label9.Image = ((System.Drawing.Image)(resources.GetObject("label9.Image")));
			this.label9.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label9.ImageAlign")));
			this.label9.ImageIndex = ((int)(resources.GetObject("label9.ImageIndex")));
			this.label9.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label9.ImeMode")));
			this.label9.Location = ((System.Drawing.Point)(resources.GetObject("label9.Location")));
			this.label9.Name = "label9";
			this.label9.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label9.RightToLeft")));
			this.label9.Size = ((System.Drawing.Size)(resources.GetObject("label9.Size")));
			this.label9.TabIndex = ((int)(resources.GetObject("label9.TabIndex")));
			this.label9.Text = resources.GetString("label9.Text");
			this.label9.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label9.TextAlign")));
			this.ToolTipSettings.SetToolTip(this.label9, resources.GetString("label9.ToolTip"));
			this.label9.Visible = ((bool)(resources.GetObject("label9.Visible")));
			// 
			// TabPageExportMoneyS3
			// 
			this.TabPageExportMoneyS3.AccessibleDescription = resources.GetString("TabPageExportMoneyS3.AccessibleDescription");
			this.TabPageExportMoneyS3.AccessibleName = resources.GetString("TabPageExportMoneyS3.AccessibleName");
			this.TabPageExportMoneyS3.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("TabPageExportMoneyS3.Anchor")));
			this.TabPageExportMoneyS3.AutoScroll = ((bool)(resources.GetObject("TabPageExportMoneyS3.AutoScroll")));
			this.TabPageExportMoneyS3.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("TabPageExportMoneyS3.AutoScrollMargin")));
			this.TabPageExportMoneyS3.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("TabPageExportMoneyS3.AutoScrollMinSize")));
			this.TabPageExportMoneyS3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("TabPageExportMoneyS3.BackgroundImage")));
			this.TabPageExportMoneyS3.Controls.Add(this.TextBoxMoneyS3Static);
			this.TabPageExportMoneyS3.Controls.Add(this.TextBoxExportYears);
			this.TabPageExportMoneyS3.Controls.Add(this.label4);
			this.TabPageExportMoneyS3.Controls.Add(this.TextBoxConnectionStringExport);
			this.TabPageExportMoneyS3.Controls.Add(this.label18);
			this.TabPageExportMoneyS3.Controls.Add(this.label13);
			this.TabPageExportMoneyS3.Controls.Add(this.TextBoxCommandLineArgumentsExport);
			this.TabPageExportMoneyS3.Controls.Add(this.label12);
			this.TabPageExportMoneyS3.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("TabPageExportMoneyS3.Dock")));
			this.TabPageExportMoneyS3.Enabled = ((bool)(resources.GetObject("TabPageExportMoneyS3.Enabled")));
			this.TabPageExportMoneyS3.Font = ((System.Drawing.Font)(resources.GetObject("TabPageExportMoneyS3.Font")));
			this.TabPageExportMoneyS3.ImageIndex = ((int)(resources.GetObject("TabPageExportMoneyS3.ImageIndex")));
			this.TabPageExportMoneyS3.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("TabPageExportMoneyS3.ImeMode")));
			this.TabPageExportMoneyS3.Location = ((System.Drawing.Point)(resources.GetObject("TabPageExportMoneyS3.Location")));
			this.TabPageExportMoneyS3.Name = "TabPageExportMoneyS3";
			this.TabPageExportMoneyS3.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("TabPageExportMoneyS3.RightToLeft")));
			this.TabPageExportMoneyS3.Size = ((System.Drawing.Size)(resources.GetObject("TabPageExportMoneyS3.Size")));
			this.TabPageExportMoneyS3.TabIndex = ((int)(resources.GetObject("TabPageExportMoneyS3.TabIndex")));
			this.TabPageExportMoneyS3.Text = resources.GetString("TabPageExportMoneyS3.Text");
			this.ToolTipSettings.SetToolTip(this.TabPageExportMoneyS3, resources.GetString("TabPageExportMoneyS3.ToolTip"));
			this.TabPageExportMoneyS3.ToolTipText = resources.GetString("TabPageExportMoneyS3.ToolTipText");
			this.TabPageExportMoneyS3.Visible = ((bool)(resources.GetObject("TabPageExportMoneyS3.Visible")));
			// 
			// TextBoxMoneyS3Static
			// 
			this.TextBoxMoneyS3Static.AccessibleDescription = resources.GetString("TextBoxMoneyS3Static.AccessibleDescription");
			this.TextBoxMoneyS3Static.AccessibleName = resources.GetString("TextBoxMoneyS3Static.AccessibleName");
			this.TextBoxMoneyS3Static.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("TextBoxMoneyS3Static.Anchor")));
			this.TextBoxMoneyS3Static.AutoSize = ((bool)(resources.GetObject("TextBoxMoneyS3Static.AutoSize")));
			this.TextBoxMoneyS3Static.BackColor = System.Drawing.SystemColors.Control;
			this.TextBoxMoneyS3Static.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("TextBoxMoneyS3Static.BackgroundImage")));
			this.TextBoxMoneyS3Static.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("TextBoxMoneyS3Static.Dock")));
			this.TextBoxMoneyS3Static.Enabled = ((bool)(resources.GetObject("TextBoxMoneyS3Static.Enabled")));
			this.TextBoxMoneyS3Static.Font = ((System.Drawing.Font)(resources.GetObject("TextBoxMoneyS3Static.Font")));
			this.TextBoxMoneyS3Static.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("TextBoxMoneyS3Static.ImeMode")));
			this.TextBoxMoneyS3Static.Location = ((System.Drawing.Point)(resources.GetObject("TextBoxMoneyS3Static.Location")));
			this.TextBoxMoneyS3Static.MaxLength = ((int)(resources.GetObject("TextBoxMoneyS3Static.MaxLength")));
			this.TextBoxMoneyS3Static.Multiline = ((bool)(resources.GetObject("TextBoxMoneyS3Static.Multiline")));
			this.TextBoxMoneyS3Static.Name = "TextBoxMoneyS3Static";
			this.TextBoxMoneyS3Static.PasswordChar = ((char)(resources.GetObject("TextBoxMoneyS3Static.PasswordChar")));
			this.TextBoxMoneyS3Static.ReadOnly = true;
			this.TextBoxMoneyS3Static.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("TextBoxMoneyS3Static.RightToLeft")));
			this.TextBoxMoneyS3Static.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("TextBoxMoneyS3Static.ScrollBars")));
			this.TextBoxMoneyS3Static.Size = ((System.Drawing.Size)(resources.GetObject("TextBoxMoneyS3Static.Size")));
			this.TextBoxMoneyS3Static.TabIndex = ((int)(resources.GetObject("TextBoxMoneyS3Static.TabIndex")));
			this.TextBoxMoneyS3Static.Text = resources.GetString("TextBoxMoneyS3Static.Text");
			this.TextBoxMoneyS3Static.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("TextBoxMoneyS3Static.TextAlign")));
			this.ToolTipSettings.SetToolTip(this.TextBoxMoneyS3Static, resources.GetString("TextBoxMoneyS3Static.ToolTip"));
			this.TextBoxMoneyS3Static.Visible = ((bool)(resources.GetObject("TextBoxMoneyS3Static.Visible")));
			this.TextBoxMoneyS3Static.WordWrap = ((bool)(resources.GetObject("TextBoxMoneyS3Static.WordWrap")));
			// 
			// TextBoxExportYears
			// 
			this.TextBoxExportYears.AccessibleDescription = resources.GetString("TextBoxExportYears.AccessibleDescription");
			this.TextBoxExportYears.AccessibleName = resources.GetString("TextBoxExportYears.AccessibleName");
			this.TextBoxExportYears.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("TextBoxExportYears.Anchor")));
			this.TextBoxExportYears.AutoSize = ((bool)(resources.GetObject("TextBoxExportYears.AutoSize")));
			this.TextBoxExportYears.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("TextBoxExportYears.BackgroundImage")));
			this.TextBoxExportYears.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("TextBoxExportYears.Dock")));
			this.TextBoxExportYears.Enabled = ((bool)(resources.GetObject("TextBoxExportYears.Enabled")));
			this.TextBoxExportYears.Font = ((System.Drawing.Font)(resources.GetObject("TextBoxExportYears.Font")));
			this.TextBoxExportYears.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("TextBoxExportYears.ImeMode")));
			this.TextBoxExportYears.Location = ((System.Drawing.Point)(resources.GetObject("TextBoxExportYears.Location")));
			this.TextBoxExportYears.MaxLength = ((int)(resources.GetObject("TextBoxExportYears.MaxLength")));
			this.TextBoxExportYears.Multiline = ((bool)(resources.GetObject("TextBoxExportYears.Multiline")));
			this.TextBoxExportYears.Name = "TextBoxExportYears";
			this.TextBoxExportYears.PasswordChar = ((char)(resources.GetObject("TextBoxExportYears.PasswordChar")));
			this.TextBoxExportYears.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("TextBoxExportYears.RightToLeft")));
			this.TextBoxExportYears.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("TextBoxExportYears.ScrollBars")));
			this.TextBoxExportYears.Size = ((System.Drawing.Size)(resources.GetObject("TextBoxExportYears.Size")));
			this.TextBoxExportYears.TabIndex = ((int)(resources.GetObject("TextBoxExportYears.TabIndex")));
			this.TextBoxExportYears.Text = resources.GetString("TextBoxExportYears.Text");
			this.TextBoxExportYears.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("TextBoxExportYears.TextAlign")));
			this.ToolTipSettings.SetToolTip(this.TextBoxExportYears, resources.GetString("TextBoxExportYears.ToolTip"));
			this.TextBoxExportYears.Visible = ((bool)(resources.GetObject("TextBoxExportYears.Visible")));
			this.TextBoxExportYears.WordWrap = ((bool)(resources.GetObject("TextBoxExportYears.WordWrap")));
			// 
			// label4
			// 
			this.label4.AccessibleDescription = resources.GetString("label4.AccessibleDescription");
			this.label4.AccessibleName = resources.GetString("label4.AccessibleName");
			this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label4.Anchor")));
			this.label4.AutoSize = ((bool)(resources.GetObject("label4.AutoSize")));
			this.label4.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label4.Dock")));
			this.label4.Enabled = ((bool)(resources.GetObject("label4.Enabled")));
			this.label4.Font = ((System.Drawing.Font)(resources.GetObject("label4.Font")));
			this.label4.Image = ((System.Drawing.Image)(resources.GetObject("label4.Image")));
			this.label4.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label4.ImageAlign")));
			this.label4.ImageIndex = ((int)(resources.GetObject("label4.ImageIndex")));
			this.label4.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label4.ImeMode")));
			this.label4.Location = ((System.Drawing.Point)(resources.GetObject("label4.Location")));
			this.label4.Name = "label4";
			this.label4.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label4.RightToLeft")));
			this.label4.Size = ((System.Drawing.Size)(resources.GetObject("label4.Size")));
			this.label4.TabIndex = ((int)(resources.GetObject("label4.TabIndex")));
			this.label4.Text = resources.GetString("label4.Text");
			this.label4.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label4.TextAlign")));
			this.ToolTipSettings.SetToolTip(this.label4, resources.GetString("label4.ToolTip"));
			this.label4.Visible = ((bool)(resources.GetObject("label4.Visible")));
			// 
			// TextBoxConnectionStringExport
			// 
			this.TextBoxConnectionStringExport.AccessibleDescription = resources.GetString("TextBoxConnectionStringExport.AccessibleDescription");
			this.TextBoxConnectionStringExport.AccessibleName = resources.GetString("TextBoxConnectionStringExport.AccessibleName");
			this.TextBoxConnectionStringExport.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("TextBoxConnectionStringExport.Anchor")));
			this.TextBoxConnectionStringExport.AutoSize = ((bool)(resources.GetObject("TextBoxConnectionStringExport.AutoSize")));
			this.TextBoxConnectionStringExport.BackColor = System.Drawing.SystemColors.Control;
			this.TextBoxConnectionStringExport.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("TextBoxConnectionStringExport.BackgroundImage")));
			this.TextBoxConnectionStringExport.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("TextBoxConnectionStringExport.Dock")));
			this.TextBoxConnectionStringExport.Enabled = ((bool)(resources.GetObject("TextBoxConnectionStringExport.Enabled")));
			this.TextBoxConnectionStringExport.Font = ((System.Drawing.Font)(resources.GetObject("TextBoxConnectionStringExport.Font")));
			this.TextBoxConnectionStringExport.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("TextBoxConnectionStringExport.ImeMode")));
			this.TextBoxConnectionStringExport.Location = ((System.Drawing.Point)(resources.GetObject("TextBoxConnectionStringExport.Location")));
			this.TextBoxConnectionStringExport.MaxLength = ((int)(resources.GetObject("TextBoxConnectionStringExport.MaxLength")));
			this.TextBoxConnectionStringExport.Multiline = ((bool)(resources.GetObject("TextBoxConnectionStringExport.Multiline")));
			this.TextBoxConnectionStringExport.Name = "TextBoxConnectionStringExport";
			this.TextBoxConnectionStringExport.PasswordChar = ((char)(resources.GetObject("TextBoxConnectionStringExport.PasswordChar")));
			this.TextBoxConnectionStringExport.ReadOnly = true;
			this.TextBoxConnectionStringExport.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("TextBoxConnectionStringExport.RightToLeft")));
			this.TextBoxConnectionStringExport.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("TextBoxConnectionStringExport.ScrollBars")));
			this.TextBoxConnectionStringExport.Size = ((System.Drawing.Size)(resources.GetObject("TextBoxConnectionStringExport.Size")));
			this.TextBoxConnectionStringExport.TabIndex = ((int)(resources.GetObject("TextBoxConnectionStringExport.TabIndex")));
			this.TextBoxConnectionStringExport.Text = resources.GetString("TextBoxConnectionStringExport.Text");
			this.TextBoxConnectionStringExport.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("TextBoxConnectionStringExport.TextAlign")));
			this.ToolTipSettings.SetToolTip(this.TextBoxConnectionStringExport, resources.GetString("TextBoxConnectionStringExport.ToolTip"));
			this.TextBoxConnectionStringExport.Visible = ((bool)(resources.GetObject("TextBoxConnectionStringExport.Visible")));
			this.TextBoxConnectionStringExport.WordWrap = ((bool)(resources.GetObject("TextBoxConnectionStringExport.WordWrap")));
			// 
			// label18
			// 
			this.label18.AccessibleDescription = resources.GetString("label18.AccessibleDescription");
			this.label18.AccessibleName = resources.GetString("label18.AccessibleName");
			this.label18.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label18.Anchor")));
			this.label18.AutoSize = ((bool)(resources.GetObject("label18.AutoSize")));
			this.label18.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label18.Dock")));
			this.label18.Enabled = ((bool)(resources.GetObject("label18.Enabled")));
			this.label18.Font = ((System.Drawing.Font)(resources.GetObject("label18.Font")));
			this.label18.Image = ((System.Drawing.Image)(resources.GetObject("label18.Image")));
			this.label18.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label18.ImageAlign")));
			this.label18.ImageIndex = ((int)(resources.GetObject("label18.ImageIndex")));
			this.label18.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label18.ImeMode")));
			this.label18.Location = ((System.Drawing.Point)(resources.GetObject("label18.Location")));
			this.label18.Name = "label18";
			this.label18.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label18.RightToLeft")));
			this.label18.Size = ((System.Drawing.Size)(resources.GetObject("label18.Size")));
			this.label18.TabIndex = ((int)(resources.GetObject("label18.TabIndex")));
			this.label18.Text = resources.GetString("label18.Text");
			this.label18.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label18.TextAlign")));
			this.ToolTipSettings.SetToolTip(this.label18, resources.GetString("label18.ToolTip"));
			this.label18.Visible = ((bool)(resources.GetObject("label18.Visible")));
			// 
			// label13
			// 
			this.label13.AccessibleDescription = resources.GetString("label13.AccessibleDescription");
			this.label13.AccessibleName = resources.GetString("label13.AccessibleName");
			this.label13.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label13.Anchor")));
			this.label13.AutoSize = ((bool)(resources.GetObject("label13.AutoSize")));
			this.label13.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label13.Dock")));
			this.label13.Enabled = ((bool)(resources.GetObject("label13.Enabled")));
			this.label13.Font = ((System.Drawing.Font)(resources.GetObject("label13.Font")));
			this.label13.Image = ((System.Drawing.Image)(resources.GetObject("label13.Image")));
			this.label13.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label13.ImageAlign")));
			this.label13.ImageIndex = ((int)(resources.GetObject("label13.ImageIndex")));
			this.label13.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label13.ImeMode")));
			this.label13.Location = ((System.Drawing.Point)(resources.GetObject("label13.Location")));
			this.label13.Name = "label13";
			this.label13.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label13.RightToLeft")));
			this.label13.Size = ((System.Drawing.Size)(resources.GetObject("label13.Size")));
			this.label13.TabIndex = ((int)(resources.GetObject("label13.TabIndex")));
			this.label13.Text = resources.GetString("label13.Text");
			this.label13.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label13.TextAlign")));
			this.ToolTipSettings.SetToolTip(this.label13, resources.GetString("label13.ToolTip"));
			this.label13.Visible = ((bool)(resources.GetObject("label13.Visible")));
			// 
			// TextBoxCommandLineArgumentsExport
			// 
			this.TextBoxCommandLineArgumentsExport.AccessibleDescription = resources.GetString("TextBoxCommandLineArgumentsExport.AccessibleDescription");
			this.TextBoxCommandLineArgumentsExport.AccessibleName = resources.GetString("TextBoxCommandLineArgumentsExport.AccessibleName");
			this.TextBoxCommandLineArgumentsExport.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("TextBoxCommandLineArgumentsExport.Anchor")));
			this.TextBoxCommandLineArgumentsExport.AutoSize = ((bool)(resources.GetObject("TextBoxCommandLineArgumentsExport.AutoSize")));
			this.TextBoxCommandLineArgumentsExport.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("TextBoxCommandLineArgumentsExport.BackgroundImage")));
			this.TextBoxCommandLineArgumentsExport.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("TextBoxCommandLineArgumentsExport.Dock")));
			this.TextBoxCommandLineArgumentsExport.Enabled = ((bool)(resources.GetObject("TextBoxCommandLineArgumentsExport.Enabled")));
			this.TextBoxCommandLineArgumentsExport.Font = ((System.Drawing.Font)(resources.GetObject("TextBoxCommandLineArgumentsExport.Font")));
			this.TextBoxCommandLineArgumentsExport.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("TextBoxCommandLineArgumentsExport.ImeMode")));
			this.TextBoxCommandLineArgumentsExport.Location = ((System.Drawing.Point)(resources.GetObject("TextBoxCommandLineArgumentsExport.Location")));
			this.TextBoxCommandLineArgumentsExport.MaxLength = ((int)(resources.GetObject("TextBoxCommandLineArgumentsExport.MaxLength")));
			this.TextBoxCommandLineArgumentsExport.Multiline = ((bool)(resources.GetObject("TextBoxCommandLineArgumentsExport.Multiline")));
			this.TextBoxCommandLineArgumentsExport.Name = "TextBoxCommandLineArgumentsExport";
			this.TextBoxCommandLineArgumentsExport.PasswordChar = ((char)(resources.GetObject("TextBoxCommandLineArgumentsExport.PasswordChar")));
			this.TextBoxCommandLineArgumentsExport.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("TextBoxCommandLineArgumentsExport.RightToLeft")));
			this.TextBoxCommandLineArgumentsExport.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("TextBoxCommandLineArgumentsExport.ScrollBars")));
			this.TextBoxCommandLineArgumentsExport.Size = ((System.Drawing.Size)(resources.GetObject("TextBoxCommandLineArgumentsExport.Size")));
			this.TextBoxCommandLineArgumentsExport.TabIndex = ((int)(resources.GetObject("TextBoxCommandLineArgumentsExport.TabIndex")));
			this.TextBoxCommandLineArgumentsExport.Text = resources.GetString("TextBoxCommandLineArgumentsExport.Text");
			this.TextBoxCommandLineArgumentsExport.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("TextBoxCommandLineArgumentsExport.TextAlign")));
			this.ToolTipSettings.SetToolTip(this.TextBoxCommandLineArgumentsExport, resources.GetString("TextBoxCommandLineArgumentsExport.ToolTip"));
			this.TextBoxCommandLineArgumentsExport.Visible = ((bool)(resources.GetObject("TextBoxCommandLineArgumentsExport.Visible")));
			this.TextBoxCommandLineArgumentsExport.WordWrap = ((bool)(resources.GetObject("TextBoxCommandLineArgumentsExport.WordWrap")));
			// 
			// label12
			// 
			this.label12.AccessibleDescription = resources.GetString("label12.AccessibleDescription");
			this.label12.AccessibleName = resources.GetString("label12.AccessibleName");
			this.label12.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label12.Anchor")));
			this.label12.AutoSize = ((bool)(resources.GetObject("label12.AutoSize")));
			this.label12.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label12.Dock")));
			this.label12.Enabled = ((bool)(resources.GetObject("label12.Enabled")));
			this.label12.Font = ((System.Drawing.Font)(resources.GetObject("label12.Font")));
			this.label12.Image = ((System.Drawing.Image)(resources.GetObject("label12.Image")));
			this.label12.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label12.ImageAlign")));
			this.label12.ImageIndex = ((int)(resources.GetObject("label12.ImageIndex")));
			this.label12.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label12.ImeMode")));
			this.label12.Location = ((System.Drawing.Point)(resources.GetObject("label12.Location")));
			this.label12.Name = "label12";
			this.label12.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label12.RightToLeft")));
			this.label12.Size = ((System.Drawing.Size)(resources.GetObject("label12.Size")));
			this.label12.TabIndex = ((int)(resources.GetObject("label12.TabIndex")));
			this.label12.Text = resources.GetString("label12.Text");
			this.label12.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label12.TextAlign")));
			this.ToolTipSettings.SetToolTip(this.label12, resources.GetString("label12.ToolTip"));
			this.label12.Visible = ((bool)(resources.GetObject("label12.Visible")));
			// 
			// tabOthers
			// 
			this.tabOthers.AccessibleDescription = resources.GetString("tabOthers.AccessibleDescription");
			this.tabOthers.AccessibleName = resources.GetString("tabOthers.AccessibleName");
			this.tabOthers.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabOthers.Anchor")));
			this.tabOthers.AutoScroll = ((bool)(resources.GetObject("tabOthers.AutoScroll")));
			this.tabOthers.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tabOthers.AutoScrollMargin")));
			this.tabOthers.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tabOthers.AutoScrollMinSize")));
			this.tabOthers.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabOthers.BackgroundImage")));
			this.tabOthers.Controls.Add(this.comboBoxCurrency);
			this.tabOthers.Controls.Add(this.labelCurrency);
			this.tabOthers.Controls.Add(this.ComboBoxDefaultCountry);
			this.tabOthers.Controls.Add(this.LabelDefaultCountry);
			this.tabOthers.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tabOthers.Dock")));
			this.tabOthers.Enabled = ((bool)(resources.GetObject("tabOthers.Enabled")));
			this.tabOthers.Font = ((System.Drawing.Font)(resources.GetObject("tabOthers.Font")));
			this.tabOthers.ImageIndex = ((int)(resources.GetObject("tabOthers.ImageIndex")));
			this.tabOthers.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabOthers.ImeMode")));
			this.tabOthers.Location = ((System.Drawing.Point)(resources.GetObject("tabOthers.Location")));
			this.tabOthers.Name = "tabOthers";
			this.tabOthers.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabOthers.RightToLeft")));
			this.tabOthers.Size = ((System.Drawing.Size)(resources.GetObject("tabOthers.Size")));
			this.tabOthers.TabIndex = ((int)(resources.GetObject("tabOthers.TabIndex")));
			this.tabOthers.Text = resources.GetString("tabOthers.Text");
			this.ToolTipSettings.SetToolTip(this.tabOthers, resources.GetString("tabOthers.ToolTip"));
			this.tabOthers.ToolTipText = resources.GetString("tabOthers.ToolTipText");
			this.tabOthers.Visible = ((bool)(resources.GetObject("tabOthers.Visible")));
			// 
			// comboBoxCurrency
			// 
			this.comboBoxCurrency.AccessibleDescription = resources.GetString("comboBoxCurrency.AccessibleDescription");
			this.comboBoxCurrency.AccessibleName = resources.GetString("comboBoxCurrency.AccessibleName");
			this.comboBoxCurrency.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("comboBoxCurrency.Anchor")));
			this.comboBoxCurrency.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("comboBoxCurrency.BackgroundImage")));
			this.comboBoxCurrency.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("comboBoxCurrency.Dock")));
			this.comboBoxCurrency.Enabled = ((bool)(resources.GetObject("comboBoxCurrency.Enabled")));
			this.comboBoxCurrency.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxCurrency.Font")));
			this.comboBoxCurrency.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("comboBoxCurrency.ImeMode")));
			this.comboBoxCurrency.IntegralHeight = ((bool)(resources.GetObject("comboBoxCurrency.IntegralHeight")));
			this.comboBoxCurrency.ItemHeight = ((int)(resources.GetObject("comboBoxCurrency.ItemHeight")));
			this.comboBoxCurrency.Location = ((System.Drawing.Point)(resources.GetObject("comboBoxCurrency.Location")));
			this.comboBoxCurrency.MaxDropDownItems = ((int)(resources.GetObject("comboBoxCurrency.MaxDropDownItems")));
			this.comboBoxCurrency.MaxLength = ((int)(resources.GetObject("comboBoxCurrency.MaxLength")));
			this.comboBoxCurrency.Name = "comboBoxCurrency";
			this.comboBoxCurrency.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("comboBoxCurrency.RightToLeft")));
			this.comboBoxCurrency.Size = ((System.Drawing.Size)(resources.GetObject("comboBoxCurrency.Size")));
			this.comboBoxCurrency.TabIndex = ((int)(resources.GetObject("comboBoxCurrency.TabIndex")));
			this.comboBoxCurrency.Text = resources.GetString("comboBoxCurrency.Text");
			this.ToolTipSettings.SetToolTip(this.comboBoxCurrency, resources.GetString("comboBoxCurrency.ToolTip"));
			this.comboBoxCurrency.Visible = ((bool)(resources.GetObject("comboBoxCurrency.Visible")));
			// 
			// labelCurrency
			// 
			this.labelCurrency.AccessibleDescription = resources.GetString("labelCurrency.AccessibleDescription");
			this.labelCurrency.AccessibleName = resources.GetString("labelCurrency.AccessibleName");
			this.labelCurrency.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelCurrency.Anchor")));
			this.labelCurrency.AutoSize = ((bool)(resources.GetObject("labelCurrency.AutoSize")));
			this.labelCurrency.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelCurrency.Dock")));
			this.labelCurrency.Enabled = ((bool)(resources.GetObject("labelCurrency.Enabled")));
			this.labelCurrency.Font = ((System.Drawing.Font)(resources.GetObject("labelCurrency.Font")));
			this.labelCurrency.Image = ((System.Drawing.Image)(resources.GetObject("labelCurrency.Image")));
			this.labelCurrency.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelCurrency.ImageAlign")));
			this.labelCurrency.ImageIndex = ((int)(resources.GetObject("labelCurrency.ImageIndex")));
			this.labelCurrency.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelCurrency.ImeMode")));
			this.labelCurrency.Location = ((System.Drawing.Point)(resources.GetObject("labelCurrency.Location")));
			this.labelCurrency.Name = "labelCurrency";
			this.labelCurrency.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelCurrency.RightToLeft")));
			this.labelCurrency.Size = ((System.Drawing.Size)(resources.GetObject("labelCurrency.Size")));
			this.labelCurrency.TabIndex = ((int)(resources.GetObject("labelCurrency.TabIndex")));
			this.labelCurrency.Text = resources.GetString("labelCurrency.Text");
			this.labelCurrency.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelCurrency.TextAlign")));
			this.ToolTipSettings.SetToolTip(this.labelCurrency, resources.GetString("labelCurrency.ToolTip"));
			this.labelCurrency.Visible = ((bool)(resources.GetObject("labelCurrency.Visible")));
			// 
			// ComboBoxDefaultCountry
			// 
			this.ComboBoxDefaultCountry.AccessibleDescription = resources.GetString("ComboBoxDefaultCountry.AccessibleDescription");
			this.ComboBoxDefaultCountry.AccessibleName = resources.GetString("ComboBoxDefaultCountry.AccessibleName");
			this.ComboBoxDefaultCountry.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ComboBoxDefaultCountry.Anchor")));
			this.ComboBoxDefaultCountry.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ComboBoxDefaultCountry.BackgroundImage")));
			this.ComboBoxDefaultCountry.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ComboBoxDefaultCountry.Dock")));
			this.ComboBoxDefaultCountry.Enabled = ((bool)(resources.GetObject("ComboBoxDefaultCountry.Enabled")));
			this.ComboBoxDefaultCountry.Font = ((System.Drawing.Font)(resources.GetObject("ComboBoxDefaultCountry.Font")));
			this.ComboBoxDefaultCountry.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ComboBoxDefaultCountry.ImeMode")));
			this.ComboBoxDefaultCountry.IntegralHeight = ((bool)(resources.GetObject("ComboBoxDefaultCountry.IntegralHeight")));
			this.ComboBoxDefaultCountry.ItemHeight = ((int)(resources.GetObject("ComboBoxDefaultCountry.ItemHeight")));
			this.ComboBoxDefaultCountry.Location = ((System.Drawing.Point)(resources.GetObject("ComboBoxDefaultCountry.Location")));
			this.ComboBoxDefaultCountry.MaxDropDownItems = ((int)(resources.GetObject("ComboBoxDefaultCountry.MaxDropDownItems")));
			this.ComboBoxDefaultCountry.MaxLength = ((int)(resources.GetObject("ComboBoxDefaultCountry.MaxLength")));
			this.ComboBoxDefaultCountry.Name = "ComboBoxDefaultCountry";
			this.ComboBoxDefaultCountry.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ComboBoxDefaultCountry.RightToLeft")));
			this.ComboBoxDefaultCountry.Size = ((System.Drawing.Size)(resources.GetObject("ComboBoxDefaultCountry.Size")));
			this.ComboBoxDefaultCountry.TabIndex = ((int)(resources.GetObject("ComboBoxDefaultCountry.TabIndex")));
			this.ComboBoxDefaultCountry.Text = resources.GetString("ComboBoxDefaultCountry.Text");
			this.ToolTipSettings.SetToolTip(this.ComboBoxDefaultCountry, resources.GetString("ComboBoxDefaultCountry.ToolTip"));
			this.ComboBoxDefaultCountry.Visible = ((bool)(resources.GetObject("ComboBoxDefaultCountry.Visible")));
			// 
			// LabelDefaultCountry
			// 
			this.LabelDefaultCountry.AccessibleDescription = resources.GetString("LabelDefaultCountry.AccessibleDescription");
			this.LabelDefaultCountry.AccessibleName = resources.GetString("LabelDefaultCountry.AccessibleName");
			this.LabelDefaultCountry.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelDefaultCountry.Anchor")));
			this.LabelDefaultCountry.AutoSize = ((bool)(resources.GetObject("LabelDefaultCountry.AutoSize")));
			this.LabelDefaultCountry.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelDefaultCountry.Dock")));
			this.LabelDefaultCountry.Enabled = ((bool)(resources.GetObject("LabelDefaultCountry.Enabled")));
			this.LabelDefaultCountry.Font = ((System.Drawing.Font)(resources.GetObject("LabelDefaultCountry.Font")));
			this.LabelDefaultCountry.Image = ((System.Drawing.Image)(resources.GetObject("LabelDefaultCountry.Image")));
			this.LabelDefaultCountry.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelDefaultCountry.ImageAlign")));
			this.LabelDefaultCountry.ImageIndex = ((int)(resources.GetObject("LabelDefaultCountry.ImageIndex")));
			this.LabelDefaultCountry.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelDefaultCountry.ImeMode")));
			this.LabelDefaultCountry.Location = ((System.Drawing.Point)(resources.GetObject("LabelDefaultCountry.Location")));
			this.LabelDefaultCountry.Name = "LabelDefaultCountry";
			this.LabelDefaultCountry.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelDefaultCountry.RightToLeft")));
			this.LabelDefaultCountry.Size = ((System.Drawing.Size)(resources.GetObject("LabelDefaultCountry.Size")));
			this.LabelDefaultCountry.TabIndex = ((int)(resources.GetObject("LabelDefaultCountry.TabIndex")));
			this.LabelDefaultCountry.Text = resources.GetString("LabelDefaultCountry.Text");
			this.LabelDefaultCountry.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelDefaultCountry.TextAlign")));
			this.ToolTipSettings.SetToolTip(this.LabelDefaultCountry, resources.GetString("LabelDefaultCountry.ToolTip"));
			this.LabelDefaultCountry.Visible = ((bool)(resources.GetObject("LabelDefaultCountry.Visible")));
			// 
			// FolderBrowserDialogWebFolder
			// 
			this.FolderBrowserDialogWebFolder.Description = resources.GetString("FolderBrowserDialogWebFolder.Description");
			this.FolderBrowserDialogWebFolder.SelectedPath = resources.GetString("FolderBrowserDialogWebFolder.SelectedPath");
			// 
			// OpenFileDialogImportFile
			// 
			this.OpenFileDialogImportFile.Filter = resources.GetString("OpenFileDialogImportFile.Filter");
			this.OpenFileDialogImportFile.Title = resources.GetString("OpenFileDialogImportFile.Title");
			// 
			// ButtonSave
			// 
			this.ButtonSave.AccessibleDescription = resources.GetString("ButtonSave.AccessibleDescription");
			this.ButtonSave.AccessibleName = resources.GetString("ButtonSave.AccessibleName");
			this.ButtonSave.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ButtonSave.Anchor")));
			this.ButtonSave.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ButtonSave.BackgroundImage")));
			this.ButtonSave.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ButtonSave.Dock")));
			this.ButtonSave.Enabled = ((bool)(resources.GetObject("ButtonSave.Enabled")));
			this.ButtonSave.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ButtonSave.FlatStyle")));
			this.ButtonSave.Font = ((System.Drawing.Font)(resources.GetObject("ButtonSave.Font")));
			this.ButtonSave.Image = ((System.Drawing.Image)(resources.GetObject("ButtonSave.Image")));
			this.ButtonSave.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonSave.ImageAlign")));
			this.ButtonSave.ImageIndex = ((int)(resources.GetObject("ButtonSave.ImageIndex")));
			this.ButtonSave.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ButtonSave.ImeMode")));
			this.ButtonSave.Location = ((System.Drawing.Point)(resources.GetObject("ButtonSave.Location")));
			this.ButtonSave.Name = "ButtonSave";
			this.ButtonSave.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ButtonSave.RightToLeft")));
			this.ButtonSave.Size = ((System.Drawing.Size)(resources.GetObject("ButtonSave.Size")));
			this.ButtonSave.TabIndex = ((int)(resources.GetObject("ButtonSave.TabIndex")));
			this.ButtonSave.Text = resources.GetString("ButtonSave.Text");
			this.ButtonSave.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonSave.TextAlign")));
			this.ToolTipSettings.SetToolTip(this.ButtonSave, resources.GetString("ButtonSave.ToolTip"));
			this.ButtonSave.Visible = ((bool)(resources.GetObject("ButtonSave.Visible")));
			this.ButtonSave.Click += new System.EventHandler(this.ButtonSave_Click);
			// 
			// ButtonCancel
			// 
			this.ButtonCancel.AccessibleDescription = resources.GetString("ButtonCancel.AccessibleDescription");
			this.ButtonCancel.AccessibleName = resources.GetString("ButtonCancel.AccessibleName");
			this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ButtonCancel.Anchor")));
			this.ButtonCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ButtonCancel.BackgroundImage")));
			this.ButtonCancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ButtonCancel.Dock")));
			this.ButtonCancel.Enabled = ((bool)(resources.GetObject("ButtonCancel.Enabled")));
			this.ButtonCancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ButtonCancel.FlatStyle")));
			this.ButtonCancel.Font = ((System.Drawing.Font)(resources.GetObject("ButtonCancel.Font")));
			this.ButtonCancel.Image = ((System.Drawing.Image)(resources.GetObject("ButtonCancel.Image")));
			this.ButtonCancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonCancel.ImageAlign")));
			this.ButtonCancel.ImageIndex = ((int)(resources.GetObject("ButtonCancel.ImageIndex")));
			this.ButtonCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ButtonCancel.ImeMode")));
			this.ButtonCancel.Location = ((System.Drawing.Point)(resources.GetObject("ButtonCancel.Location")));
			this.ButtonCancel.Name = "ButtonCancel";
			this.ButtonCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ButtonCancel.RightToLeft")));
			this.ButtonCancel.Size = ((System.Drawing.Size)(resources.GetObject("ButtonCancel.Size")));
			this.ButtonCancel.TabIndex = ((int)(resources.GetObject("ButtonCancel.TabIndex")));
			this.ButtonCancel.Text = resources.GetString("ButtonCancel.Text");
			this.ButtonCancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonCancel.TextAlign")));
			this.ToolTipSettings.SetToolTip(this.ButtonCancel, resources.GetString("ButtonCancel.ToolTip"));
			this.ButtonCancel.Visible = ((bool)(resources.GetObject("ButtonCancel.Visible")));
			this.ButtonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
			// 
			// FolderBrowserDialogPathToAgenda
			// 
			this.FolderBrowserDialogPathToAgenda.Description = resources.GetString("FolderBrowserDialogPathToAgenda.Description");
			this.FolderBrowserDialogPathToAgenda.SelectedPath = resources.GetString("FolderBrowserDialogPathToAgenda.SelectedPath");
			// 
			// OpenFileDialogMoneyS3
			// 
			this.OpenFileDialogMoneyS3.Filter = resources.GetString("OpenFileDialogMoneyS3.Filter");
			this.OpenFileDialogMoneyS3.Title = resources.GetString("OpenFileDialogMoneyS3.Title");
			// 
			// OpenFileDialogExportFile
			// 
			this.OpenFileDialogExportFile.Filter = resources.GetString("OpenFileDialogExportFile.Filter");
			this.OpenFileDialogExportFile.Title = resources.GetString("OpenFileDialogExportFile.Title");
			// 
			// FormSettings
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
			this.Controls.Add(this.ButtonCancel);
			this.Controls.Add(this.ButtonSave);
			this.Controls.Add(this.tabControl1);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "FormSettings";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.ToolTipSettings.SetToolTip(this, resources.GetString("$this.ToolTip"));
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FormSettings_Closing);
			this.tabControl1.ResumeLayout(false);
			this.TabPageWeb.ResumeLayout(false);
			this.TabPageImportMoneyS3.ResumeLayout(false);
			this.TabPageExportMoneyS3.ResumeLayout(false);
			this.tabOthers.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
