/*
 * Starts a Windows Forms tool and shows its main menu for a CRM database and its accounting
 * imports and exports. Main sets the thread culture from app settings, then either runs one
 * unattended mode picked by a single command-line switch or shows FormMain. The menu buttons open
 * modal dialogs for settings, Money S3 import and export, an import wizard, and database backup,
 * restore and delete. Configuration import and export run on a worker thread.
 * DatabaseSettingsServices reports back through static events, and the form's handlers move those
 * calls to the UI thread before resetting the cursor and the status bar. The import wizard chains
 * its step forms through the static NextForm property.
 */
namespace CRMS3Manager
{
	using System;
	using System.IO;
	using System.Data;
	using System.Text;
	using System.Drawing;
	using System.Resources;
	using System.Security;
	using System.Data.SqlClient;
	using System.ComponentModel;
	using System.Configuration;
	using System.Globalization;
	using System.Threading;
	using System.Web;
	using System.Windows.Forms;
	using Microsoft.Win32;
	using Talteria.CRM.Core.Services;
	using TALTERIA.CRM.CRMManager;
	using ASPNetPortal;
	using CRMS3Manager.Services;
	using SIS.Services;

	/// <summary>
	/// Main menu window, which also holds the static program entry point.
	/// </summary>
	public class FormMain : System.Windows.Forms.Form
	{
		#region Internal types

		#endregion

		#region Constructor & destructor

		/// <summary>
		/// Builds the controls, applies the accounting switch and subscribes this instance to the
		/// static completion events of DatabaseSettingsServices, which the configuration worker
		/// threads raise.
		/// </summary>
		public FormMain()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//
			// Enable/Disable controls
			//
			bool bDisableAccounting = ASPNetPortal.Functions.GetBooleanFromAppSettings("DisableAccounting");
			// Done after InitializeComponent, which sets Enabled from resources and would
			// otherwise override this. The "DisableAccounting" setting turns off the Money S3
			// import and export and both configuration file buttons.
			ButtonImportMoneyS3.Enabled = !bDisableAccounting;
			ButtonImportConfiguration.Enabled = !bDisableAccounting;
			ButtonExportConfiguration.Enabled = !bDisableAccounting;
			ExportImportMoneyS3.Enabled = !bDisableAccounting;

			//
			// Register for action events on database settings services
			//
			DatabaseSettingsServices.OnActionFinish += new DatabaseSettingsServices.ActionFinish(this.DatabaseSettingsServices_OnActionFinish);
			// Both events must be handled, because the wait cursor and status text set by the
			// configuration buttons are reset only in these handlers.
			DatabaseSettingsServices.OnActionError += new DatabaseSettingsServices.ActionError(this.DatabaseSettingsServices_OnActionError);
        }

		#endregion

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The tooltip was created with this container, so disposing components also releases
			// it.
			if (disposing )
				if (components != null) 
					components.Dispose();
			base.Dispose( disposing );
		}
		#endregion

		#region Public static properties

		/// <summary>
		/// Static, so a single value is shared by FormMain and every wizard step form that reads or
		/// sets NextForm.
		/// </summary>
		private static System.Windows.Forms.Form _NextForm = null; 
		/// <summary>
		/// Drives the import wizard loop in ButtonImport_Click. Each step form must set this to the
		/// following form, or to null to end the wizard. Leaving it unchanged shows the same form
		/// again.
		/// </summary>
		public static System.Windows.Forms.Form NextForm
		{
			get { return _NextForm; }
			set { _NextForm = value; }
		}
		#endregion

		#region Windows Form Designer generated code (InitializeComponent + declaration)
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormMain));
			this.ButtonSettings = new System.Windows.Forms.Button();
			this.ButtonImportMoneyS3 = new System.Windows.Forms.Button();
			this.ExportImportMoneyS3 = new System.Windows.Forms.Button();
			this.ButtonImport = new System.Windows.Forms.Button();
			this.ButtonBackupDB = new System.Windows.Forms.Button();
			this.ButtonRestoreDB = new System.Windows.Forms.Button();
			this.ToolTipMain = new System.Windows.Forms.ToolTip(this.components);
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.pictureBox6 = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.ButtonClose = new System.Windows.Forms.Button();
			this.ButtonImportConfiguration = new System.Windows.Forms.Button();
			this.ButtonExportConfiguration = new System.Windows.Forms.Button();
			this.ButtonDeleteDatabase = new System.Windows.Forms.Button();
			this.StatusBarMain = new System.Windows.Forms.StatusBar();
			this.statusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
			this.OpenFileDialogImportConfiguration = new System.Windows.Forms.OpenFileDialog();
			this.SaveFileDialogExportConfiguration = new System.Windows.Forms.SaveFileDialog();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).BeginInit();
			this.SuspendLayout();
			// 
			// ButtonSettings
			// 
			this.ButtonSettings.AccessibleDescription = resources.GetString("ButtonSettings.AccessibleDescription");
			this.ButtonSettings.AccessibleName = resources.GetString("ButtonSettings.AccessibleName");
			this.ButtonSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ButtonSettings.Anchor")));
			this.ButtonSettings.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ButtonSettings.BackgroundImage")));
			this.ButtonSettings.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ButtonSettings.Dock")));
			this.ButtonSettings.Enabled = ((bool)(resources.GetObject("ButtonSettings.Enabled")));
			this.ButtonSettings.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ButtonSettings.FlatStyle")));
			this.ButtonSettings.Font = ((System.Drawing.Font)(resources.GetObject("ButtonSettings.Font")));
			this.ButtonSettings.Image = ((System.Drawing.Image)(resources.GetObject("ButtonSettings.Image")));
			this.ButtonSettings.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonSettings.ImageAlign")));
			this.ButtonSettings.ImageIndex = ((int)(resources.GetObject("ButtonSettings.ImageIndex")));
			this.ButtonSettings.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ButtonSettings.ImeMode")));
			this.ButtonSettings.Location = ((System.Drawing.Point)(resources.GetObject("ButtonSettings.Location")));
			this.ButtonSettings.Name = "ButtonSettings";
			this.ButtonSettings.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ButtonSettings.RightToLeft")));
			this.ButtonSettings.Size = ((System.Drawing.Size)(resources.GetObject("ButtonSettings.Size")));
			this.ButtonSettings.TabIndex = ((int)(resources.GetObject("ButtonSettings.TabIndex")));
			this.ButtonSettings.Text = resources.GetString("ButtonSettings.Text");
			this.ButtonSettings.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonSettings.TextAlign")));
			this.ToolTipMain.SetToolTip(this.ButtonSettings, resources.GetString("ButtonSettings.ToolTip"));
			this.ButtonSettings.Visible = ((bool)(resources.GetObject("ButtonSettings.Visible")));
			this.ButtonSettings.Click += new System.EventHandler(this.ButtonSettings_Click);
			// 
			// ButtonImportMoneyS3
			// 
			this.ButtonImportMoneyS3.AccessibleDescription = resources.GetString("ButtonImportMoneyS3.AccessibleDescription");
			this.ButtonImportMoneyS3.AccessibleName = resources.GetString("ButtonImportMoneyS3.AccessibleName");
			this.ButtonImportMoneyS3.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ButtonImportMoneyS3.Anchor")));
			this.ButtonImportMoneyS3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ButtonImportMoneyS3.BackgroundImage")));
			this.ButtonImportMoneyS3.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ButtonImportMoneyS3.Dock")));
			this.ButtonImportMoneyS3.Enabled = ((bool)(resources.GetObject("ButtonImportMoneyS3.Enabled")));
			this.ButtonImportMoneyS3.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ButtonImportMoneyS3.FlatStyle")));
			this.ButtonImportMoneyS3.Font = ((System.Drawing.Font)(resources.GetObject("ButtonImportMoneyS3.Font")));
			this.ButtonImportMoneyS3.Image = ((System.Drawing.Image)(resources.GetObject("ButtonImportMoneyS3.Image")));
			this.ButtonImportMoneyS3.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonImportMoneyS3.ImageAlign")));
			this.ButtonImportMoneyS3.ImageIndex = ((int)(resources.GetObject("ButtonImportMoneyS3.ImageIndex")));
			this.ButtonImportMoneyS3.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ButtonImportMoneyS3.ImeMode")));
			this.ButtonImportMoneyS3.Location = ((System.Drawing.Point)(resources.GetObject("ButtonImportMoneyS3.Location")));
			this.ButtonImportMoneyS3.Name = "ButtonImportMoneyS3";
			this.ButtonImportMoneyS3.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ButtonImportMoneyS3.RightToLeft")));
			this.ButtonImportMoneyS3.Size = ((System.Drawing.Size)(resources.GetObject("ButtonImportMoneyS3.Size")));
			this.ButtonImportMoneyS3.TabIndex = ((int)(resources.GetObject("ButtonImportMoneyS3.TabIndex")));
			this.ButtonImportMoneyS3.Text = resources.GetString("ButtonImportMoneyS3.Text");
			this.ButtonImportMoneyS3.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonImportMoneyS3.TextAlign")));
			this.ToolTipMain.SetToolTip(this.ButtonImportMoneyS3, resources.GetString("ButtonImportMoneyS3.ToolTip"));
			this.ButtonImportMoneyS3.Visible = ((bool)(resources.GetObject("ButtonImportMoneyS3.Visible")));
			this.ButtonImportMoneyS3.Click += new System.EventHandler(this.ButtonImportMoneyS3_Click);
			// 
			// ExportImportMoneyS3
			// 
			this.ExportImportMoneyS3.AccessibleDescription = resources.GetString("ExportImportMoneyS3.AccessibleDescription");
			this.ExportImportMoneyS3.AccessibleName = resources.GetString("ExportImportMoneyS3.AccessibleName");
			this.ExportImportMoneyS3.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ExportImportMoneyS3.Anchor")));
			this.ExportImportMoneyS3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ExportImportMoneyS3.BackgroundImage")));
			this.ExportImportMoneyS3.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ExportImportMoneyS3.Dock")));
			this.ExportImportMoneyS3.Enabled = ((bool)(resources.GetObject("ExportImportMoneyS3.Enabled")));
			this.ExportImportMoneyS3.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ExportImportMoneyS3.FlatStyle")));
			this.ExportImportMoneyS3.Font = ((System.Drawing.Font)(resources.GetObject("ExportImportMoneyS3.Font")));
			this.ExportImportMoneyS3.Image = ((System.Drawing.Image)(resources.GetObject("ExportImportMoneyS3.Image")));
			this.ExportImportMoneyS3.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ExportImportMoneyS3.ImageAlign")));
			this.ExportImportMoneyS3.ImageIndex = ((int)(resources.GetObject("ExportImportMoneyS3.ImageIndex")));
			this.ExportImportMoneyS3.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ExportImportMoneyS3.ImeMode")));
			this.ExportImportMoneyS3.Location = ((System.Drawing.Point)(resources.GetObject("ExportImportMoneyS3.Location")));
			this.ExportImportMoneyS3.Name = "ExportImportMoneyS3";
			this.ExportImportMoneyS3.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ExportImportMoneyS3.RightToLeft")));
			this.ExportImportMoneyS3.Size = ((System.Drawing.Size)(resources.GetObject("ExportImportMoneyS3.Size")));
			this.ExportImportMoneyS3.TabIndex = ((int)(resources.GetObject("ExportImportMoneyS3.TabIndex")));
			this.ExportImportMoneyS3.Text = resources.GetString("ExportImportMoneyS3.Text");
			this.ExportImportMoneyS3.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ExportImportMoneyS3.TextAlign")));
			this.ToolTipMain.SetToolTip(this.ExportImportMoneyS3, resources.GetString("ExportImportMoneyS3.ToolTip"));
			this.ExportImportMoneyS3.Visible = ((bool)(resources.GetObject("ExportImportMoneyS3.Visible")));
			this.ExportImportMoneyS3.Click += new System.EventHandler(this.ExportImportMoneyS3_Click);
			// 
			// ButtonImport
			// 
			this.ButtonImport.AccessibleDescription = resources.GetString("ButtonImport.AccessibleDescription");
			this.ButtonImport.AccessibleName = resources.GetString("ButtonImport.AccessibleName");
			this.ButtonImport.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ButtonImport.Anchor")));
			this.ButtonImport.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ButtonImport.BackgroundImage")));
			this.ButtonImport.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ButtonImport.Dock")));
			this.ButtonImport.Enabled = ((bool)(resources.GetObject("ButtonImport.Enabled")));
			this.ButtonImport.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ButtonImport.FlatStyle")));
			this.ButtonImport.Font = ((System.Drawing.Font)(resources.GetObject("ButtonImport.Font")));
			this.ButtonImport.Image = ((System.Drawing.Image)(resources.GetObject("ButtonImport.Image")));
			this.ButtonImport.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonImport.ImageAlign")));
			this.ButtonImport.ImageIndex = ((int)(resources.GetObject("ButtonImport.ImageIndex")));
			this.ButtonImport.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ButtonImport.ImeMode")));
			this.ButtonImport.Location = ((System.Drawing.Point)(resources.GetObject("ButtonImport.Location")));
			this.ButtonImport.Name = "ButtonImport";
			this.ButtonImport.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ButtonImport.RightToLeft")));
			this.ButtonImport.Size = ((System.Drawing.Size)(resources.GetObject("ButtonImport.Size")));
			this.ButtonImport.TabIndex = ((int)(resources.GetObject("ButtonImport.TabIndex")));
			this.ButtonImport.Text = resources.GetString("ButtonImport.Text");
			this.ButtonImport.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonImport.TextAlign")));
			this.ToolTipMain.SetToolTip(this.ButtonImport, resources.GetString("ButtonImport.ToolTip"));
			this.ButtonImport.Visible = ((bool)(resources.GetObject("ButtonImport.Visible")));
			this.ButtonImport.Click += new System.EventHandler(this.ButtonImport_Click);
			// 
			// ButtonBackupDB
			// 
			this.ButtonBackupDB.AccessibleDescription = resources.GetString("ButtonBackupDB.AccessibleDescription");
			this.ButtonBackupDB.AccessibleName = resources.GetString("ButtonBackupDB.AccessibleName");
			this.ButtonBackupDB.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ButtonBackupDB.Anchor")));
			this.ButtonBackupDB.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ButtonBackupDB.BackgroundImage")));
			this.ButtonBackupDB.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ButtonBackupDB.Dock")));
			this.ButtonBackupDB.Enabled = ((bool)(resources.GetObject("ButtonBackupDB.Enabled")));
			this.ButtonBackupDB.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ButtonBackupDB.FlatStyle")));
			this.ButtonBackupDB.Font = ((System.Drawing.Font)(resources.GetObject("ButtonBackupDB.Font")));
			this.ButtonBackupDB.Image = ((System.Drawing.Image)(resources.GetObject("ButtonBackupDB.Image")));
			this.ButtonBackupDB.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonBackupDB.ImageAlign")));
			this.ButtonBackupDB.ImageIndex = ((int)(resources.GetObject("ButtonBackupDB.ImageIndex")));
			this.ButtonBackupDB.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ButtonBackupDB.ImeMode")));
			this.ButtonBackupDB.Location = ((System.Drawing.Point)(resources.GetObject("ButtonBackupDB.Location")));
			this.ButtonBackupDB.Name = "ButtonBackupDB";
			this.ButtonBackupDB.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ButtonBackupDB.RightToLeft")));
			this.ButtonBackupDB.Size = ((System.Drawing.Size)(resources.GetObject("ButtonBackupDB.Size")));
			this.ButtonBackupDB.TabIndex = ((int)(resources.GetObject("ButtonBackupDB.TabIndex")));
			this.ButtonBackupDB.Text = resources.GetString("ButtonBackupDB.Text");
			this.ButtonBackupDB.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonBackupDB.TextAlign")));
			this.ToolTipMain.SetToolTip(this.ButtonBackupDB, resources.GetString("ButtonBackupDB.ToolTip"));
			this.ButtonBackupDB.Visible = ((bool)(resources.GetObject("ButtonBackupDB.Visible")));
			this.ButtonBackupDB.Click += new System.EventHandler(this.ButtonBackupDB_Click);
			// 
			// ButtonRestoreDB
			// 
			this.ButtonRestoreDB.AccessibleDescription = resources.GetString("ButtonRestoreDB.AccessibleDescription");
			this.ButtonRestoreDB.AccessibleName = resources.GetString("ButtonRestoreDB.AccessibleName");
			this.ButtonRestoreDB.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ButtonRestoreDB.Anchor")));
			this.ButtonRestoreDB.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ButtonRestoreDB.BackgroundImage")));
			this.ButtonRestoreDB.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ButtonRestoreDB.Dock")));
			this.ButtonRestoreDB.Enabled = ((bool)(resources.GetObject("ButtonRestoreDB.Enabled")));
			this.ButtonRestoreDB.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ButtonRestoreDB.FlatStyle")));
			this.ButtonRestoreDB.Font = ((System.Drawing.Font)(resources.GetObject("ButtonRestoreDB.Font")));
			this.ButtonRestoreDB.Image = ((System.Drawing.Image)(resources.GetObject("ButtonRestoreDB.Image")));
			this.ButtonRestoreDB.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonRestoreDB.ImageAlign")));
			this.ButtonRestoreDB.ImageIndex = ((int)(resources.GetObject("ButtonRestoreDB.ImageIndex")));
			this.ButtonRestoreDB.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ButtonRestoreDB.ImeMode")));
			this.ButtonRestoreDB.Location = ((System.Drawing.Point)(resources.GetObject("ButtonRestoreDB.Location")));
			this.ButtonRestoreDB.Name = "ButtonRestoreDB";
			this.ButtonRestoreDB.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ButtonRestoreDB.RightToLeft")));
			this.ButtonRestoreDB.Size = ((System.Drawing.Size)(resources.GetObject("ButtonRestoreDB.Size")));
			this.ButtonRestoreDB.TabIndex = ((int)(resources.GetObject("ButtonRestoreDB.TabIndex")));
			this.ButtonRestoreDB.Text = resources.GetString("ButtonRestoreDB.Text");
			this.ButtonRestoreDB.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonRestoreDB.TextAlign")));
			this.ToolTipMain.SetToolTip(this.ButtonRestoreDB, resources.GetString("ButtonRestoreDB.ToolTip"));
			this.ButtonRestoreDB.Visible = ((bool)(resources.GetObject("ButtonRestoreDB.Visible")));
			this.ButtonRestoreDB.Click += new System.EventHandler(this.ButtonRestoreDB_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.AccessibleDescription = resources.GetString("pictureBox1.AccessibleDescription");
			this.pictureBox1.AccessibleName = resources.GetString("pictureBox1.AccessibleName");
			this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pictureBox1.Anchor")));
			this.pictureBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.BackgroundImage")));
			this.pictureBox1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pictureBox1.Dock")));
			this.pictureBox1.Enabled = ((bool)(resources.GetObject("pictureBox1.Enabled")));
			this.pictureBox1.Font = ((System.Drawing.Font)(resources.GetObject("pictureBox1.Font")));
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pictureBox1.ImeMode")));
			this.pictureBox1.Location = ((System.Drawing.Point)(resources.GetObject("pictureBox1.Location")));
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pictureBox1.RightToLeft")));
			this.pictureBox1.Size = ((System.Drawing.Size)(resources.GetObject("pictureBox1.Size")));
			this.pictureBox1.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("pictureBox1.SizeMode")));
			this.pictureBox1.TabIndex = ((int)(resources.GetObject("pictureBox1.TabIndex")));
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Text = resources.GetString("pictureBox1.Text");
			this.ToolTipMain.SetToolTip(this.pictureBox1, resources.GetString("pictureBox1.ToolTip"));
			this.pictureBox1.Visible = ((bool)(resources.GetObject("pictureBox1.Visible")));
			// 
			// pictureBox2
			// 
			this.pictureBox2.AccessibleDescription = resources.GetString("pictureBox2.AccessibleDescription");
			this.pictureBox2.AccessibleName = resources.GetString("pictureBox2.AccessibleName");
			this.pictureBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pictureBox2.Anchor")));
			this.pictureBox2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox2.BackgroundImage")));
			this.pictureBox2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pictureBox2.Dock")));
			this.pictureBox2.Enabled = ((bool)(resources.GetObject("pictureBox2.Enabled")));
			this.pictureBox2.Font = ((System.Drawing.Font)(resources.GetObject("pictureBox2.Font")));
			this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
			this.pictureBox2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pictureBox2.ImeMode")));
			this.pictureBox2.Location = ((System.Drawing.Point)(resources.GetObject("pictureBox2.Location")));
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pictureBox2.RightToLeft")));
			this.pictureBox2.Size = ((System.Drawing.Size)(resources.GetObject("pictureBox2.Size")));
			this.pictureBox2.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("pictureBox2.SizeMode")));
			this.pictureBox2.TabIndex = ((int)(resources.GetObject("pictureBox2.TabIndex")));
			this.pictureBox2.TabStop = false;
			this.pictureBox2.Text = resources.GetString("pictureBox2.Text");
			this.ToolTipMain.SetToolTip(this.pictureBox2, resources.GetString("pictureBox2.ToolTip"));
			this.pictureBox2.Visible = ((bool)(resources.GetObject("pictureBox2.Visible")));
			// 
			// pictureBox3
			// 
			this.pictureBox3.AccessibleDescription = resources.GetString("pictureBox3.AccessibleDescription");
			this.pictureBox3.AccessibleName = resources.GetString("pictureBox3.AccessibleName");
			this.pictureBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pictureBox3.Anchor")));
			this.pictureBox3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox3.BackgroundImage")));
			this.pictureBox3.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pictureBox3.Dock")));
			this.pictureBox3.Enabled = ((bool)(resources.GetObject("pictureBox3.Enabled")));
			this.pictureBox3.Font = ((System.Drawing.Font)(resources.GetObject("pictureBox3.Font")));
			this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
			this.pictureBox3.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pictureBox3.ImeMode")));
			this.pictureBox3.Location = ((System.Drawing.Point)(resources.GetObject("pictureBox3.Location")));
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pictureBox3.RightToLeft")));
			this.pictureBox3.Size = ((System.Drawing.Size)(resources.GetObject("pictureBox3.Size")));
			this.pictureBox3.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("pictureBox3.SizeMode")));
			this.pictureBox3.TabIndex = ((int)(resources.GetObject("pictureBox3.TabIndex")));
			this.pictureBox3.TabStop = false;
			this.pictureBox3.Text = resources.GetString("pictureBox3.Text");
			this.ToolTipMain.SetToolTip(this.pictureBox3, resources.GetString("pictureBox3.ToolTip"));
			this.pictureBox3.Visible = ((bool)(resources.GetObject("pictureBox3.Visible")));
			// 
			// pictureBox6
			// 
			this.pictureBox6.AccessibleDescription = resources.GetString("pictureBox6.AccessibleDescription");
			this.pictureBox6.AccessibleName = resources.GetString("pictureBox6.AccessibleName");
			this.pictureBox6.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pictureBox6.Anchor")));
			this.pictureBox6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox6.BackgroundImage")));
			this.pictureBox6.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pictureBox6.Dock")));
			this.pictureBox6.Enabled = ((bool)(resources.GetObject("pictureBox6.Enabled")));
			this.pictureBox6.Font = ((System.Drawing.Font)(resources.GetObject("pictureBox6.Font")));
			this.pictureBox6.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox6.Image")));
			this.pictureBox6.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pictureBox6.ImeMode")));
			this.pictureBox6.Location = ((System.Drawing.Point)(resources.GetObject("pictureBox6.Location")));
			this.pictureBox6.Name = "pictureBox6";
			this.pictureBox6.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pictureBox6.RightToLeft")));
			this.pictureBox6.Size = ((System.Drawing.Size)(resources.GetObject("pictureBox6.Size")));
			this.pictureBox6.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("pictureBox6.SizeMode")));
			this.pictureBox6.TabIndex = ((int)(resources.GetObject("pictureBox6.TabIndex")));
			this.pictureBox6.TabStop = false;
			this.pictureBox6.Text = resources.GetString("pictureBox6.Text");
			this.ToolTipMain.SetToolTip(this.pictureBox6, resources.GetString("pictureBox6.ToolTip"));
			this.pictureBox6.Visible = ((bool)(resources.GetObject("pictureBox6.Visible")));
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
			this.label1.ForeColor = System.Drawing.Color.DimGray;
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
			this.ToolTipMain.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
			this.label1.Visible = ((bool)(resources.GetObject("label1.Visible")));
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
			this.label2.ForeColor = System.Drawing.Color.DimGray;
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
			this.ToolTipMain.SetToolTip(this.label2, resources.GetString("label2.ToolTip"));
			this.label2.Visible = ((bool)(resources.GetObject("label2.Visible")));
			// 
			// label5
			// 
			this.label5.AccessibleDescription = resources.GetString("label5.AccessibleDescription");
			this.label5.AccessibleName = resources.GetString("label5.AccessibleName");
			this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label5.Anchor")));
			this.label5.AutoSize = ((bool)(resources.GetObject("label5.AutoSize")));
			this.label5.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label5.Dock")));
			this.label5.Enabled = ((bool)(resources.GetObject("label5.Enabled")));
			this.label5.Font = ((System.Drawing.Font)(resources.GetObject("label5.Font")));
			this.label5.ForeColor = System.Drawing.Color.DimGray;
			this.label5.Image = ((System.Drawing.Image)(resources.GetObject("label5.Image")));
			this.label5.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label5.ImageAlign")));
			this.label5.ImageIndex = ((int)(resources.GetObject("label5.ImageIndex")));
			this.label5.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label5.ImeMode")));
			this.label5.Location = ((System.Drawing.Point)(resources.GetObject("label5.Location")));
			this.label5.Name = "label5";
			this.label5.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label5.RightToLeft")));
			this.label5.Size = ((System.Drawing.Size)(resources.GetObject("label5.Size")));
			this.label5.TabIndex = ((int)(resources.GetObject("label5.TabIndex")));
			this.label5.Text = resources.GetString("label5.Text");
			this.label5.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label5.TextAlign")));
			this.ToolTipMain.SetToolTip(this.label5, resources.GetString("label5.ToolTip"));
			this.label5.Visible = ((bool)(resources.GetObject("label5.Visible")));
			// 
			// label6
			// 
			this.label6.AccessibleDescription = resources.GetString("label6.AccessibleDescription");
			this.label6.AccessibleName = resources.GetString("label6.AccessibleName");
			this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label6.Anchor")));
			this.label6.AutoSize = ((bool)(resources.GetObject("label6.AutoSize")));
			this.label6.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label6.Dock")));
			this.label6.Enabled = ((bool)(resources.GetObject("label6.Enabled")));
			this.label6.Font = ((System.Drawing.Font)(resources.GetObject("label6.Font")));
			this.label6.ForeColor = System.Drawing.Color.DimGray;
			this.label6.Image = ((System.Drawing.Image)(resources.GetObject("label6.Image")));
			this.label6.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label6.ImageAlign")));
			this.label6.ImageIndex = ((int)(resources.GetObject("label6.ImageIndex")));
			this.label6.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label6.ImeMode")));
			this.label6.Location = ((System.Drawing.Point)(resources.GetObject("label6.Location")));
			this.label6.Name = "label6";
			this.label6.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label6.RightToLeft")));
			this.label6.Size = ((System.Drawing.Size)(resources.GetObject("label6.Size")));
			this.label6.TabIndex = ((int)(resources.GetObject("label6.TabIndex")));
			this.label6.Text = resources.GetString("label6.Text");
			this.label6.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label6.TextAlign")));
			this.ToolTipMain.SetToolTip(this.label6, resources.GetString("label6.ToolTip"));
			this.label6.Visible = ((bool)(resources.GetObject("label6.Visible")));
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
			this.ToolTipMain.SetToolTip(this.ButtonClose, resources.GetString("ButtonClose.ToolTip"));
			this.ButtonClose.Visible = ((bool)(resources.GetObject("ButtonClose.Visible")));
			this.ButtonClose.Click += new System.EventHandler(this.ButtonClose_Click);
			// 
			// ButtonImportConfiguration
			// 
			this.ButtonImportConfiguration.AccessibleDescription = resources.GetString("ButtonImportConfiguration.AccessibleDescription");
			this.ButtonImportConfiguration.AccessibleName = resources.GetString("ButtonImportConfiguration.AccessibleName");
			this.ButtonImportConfiguration.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ButtonImportConfiguration.Anchor")));
			this.ButtonImportConfiguration.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ButtonImportConfiguration.BackgroundImage")));
			this.ButtonImportConfiguration.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ButtonImportConfiguration.Dock")));
			this.ButtonImportConfiguration.Enabled = ((bool)(resources.GetObject("ButtonImportConfiguration.Enabled")));
			this.ButtonImportConfiguration.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ButtonImportConfiguration.FlatStyle")));
			this.ButtonImportConfiguration.Font = ((System.Drawing.Font)(resources.GetObject("ButtonImportConfiguration.Font")));
			this.ButtonImportConfiguration.Image = ((System.Drawing.Image)(resources.GetObject("ButtonImportConfiguration.Image")));
			this.ButtonImportConfiguration.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonImportConfiguration.ImageAlign")));
			this.ButtonImportConfiguration.ImageIndex = ((int)(resources.GetObject("ButtonImportConfiguration.ImageIndex")));
			this.ButtonImportConfiguration.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ButtonImportConfiguration.ImeMode")));
			this.ButtonImportConfiguration.Location = ((System.Drawing.Point)(resources.GetObject("ButtonImportConfiguration.Location")));
			this.ButtonImportConfiguration.Name = "ButtonImportConfiguration";
			this.ButtonImportConfiguration.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ButtonImportConfiguration.RightToLeft")));
			this.ButtonImportConfiguration.Size = ((System.Drawing.Size)(resources.GetObject("ButtonImportConfiguration.Size")));
			this.ButtonImportConfiguration.TabIndex = ((int)(resources.GetObject("ButtonImportConfiguration.TabIndex")));
			this.ButtonImportConfiguration.Text = resources.GetString("ButtonImportConfiguration.Text");
			this.ButtonImportConfiguration.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonImportConfiguration.TextAlign")));
			this.ToolTipMain.SetToolTip(this.ButtonImportConfiguration, resources.GetString("ButtonImportConfiguration.ToolTip"));
			this.ButtonImportConfiguration.Visible = ((bool)(resources.GetObject("ButtonImportConfiguration.Visible")));
			this.ButtonImportConfiguration.Click += new System.EventHandler(this.ButtonImportConfiguration_Click);
			// 
			// ButtonExportConfiguration
			// 
			this.ButtonExportConfiguration.AccessibleDescription = resources.GetString("ButtonExportConfiguration.AccessibleDescription");
			this.ButtonExportConfiguration.AccessibleName = resources.GetString("ButtonExportConfiguration.AccessibleName");
			this.ButtonExportConfiguration.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ButtonExportConfiguration.Anchor")));
			this.ButtonExportConfiguration.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ButtonExportConfiguration.BackgroundImage")));
			this.ButtonExportConfiguration.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ButtonExportConfiguration.Dock")));
			this.ButtonExportConfiguration.Enabled = ((bool)(resources.GetObject("ButtonExportConfiguration.Enabled")));
			this.ButtonExportConfiguration.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ButtonExportConfiguration.FlatStyle")));
			this.ButtonExportConfiguration.Font = ((System.Drawing.Font)(resources.GetObject("ButtonExportConfiguration.Font")));
			this.ButtonExportConfiguration.Image = ((System.Drawing.Image)(resources.GetObject("ButtonExportConfiguration.Image")));
			this.ButtonExportConfiguration.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonExportConfiguration.ImageAlign")));
			this.ButtonExportConfiguration.ImageIndex = ((int)(resources.GetObject("ButtonExportConfiguration.ImageIndex")));
			this.ButtonExportConfiguration.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ButtonExportConfiguration.ImeMode")));
			this.ButtonExportConfiguration.Location = ((System.Drawing.Point)(resources.GetObject("ButtonExportConfiguration.Location")));
			this.ButtonExportConfiguration.Name = "ButtonExportConfiguration";
			this.ButtonExportConfiguration.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ButtonExportConfiguration.RightToLeft")));
			this.ButtonExportConfiguration.Size = ((System.Drawing.Size)(resources.GetObject("ButtonExportConfiguration.Size")));
			this.ButtonExportConfiguration.TabIndex = ((int)(resources.GetObject("ButtonExportConfiguration.TabIndex")));
			this.ButtonExportConfiguration.Text = resources.GetString("ButtonExportConfiguration.Text");
			this.ButtonExportConfiguration.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonExportConfiguration.TextAlign")));
			this.ToolTipMain.SetToolTip(this.ButtonExportConfiguration, resources.GetString("ButtonExportConfiguration.ToolTip"));
			this.ButtonExportConfiguration.Visible = ((bool)(resources.GetObject("ButtonExportConfiguration.Visible")));
			this.ButtonExportConfiguration.Click += new System.EventHandler(this.ButtonExportConfiguration_Click);
			// 
			// ButtonDeleteDatabase
			// 
			this.ButtonDeleteDatabase.AccessibleDescription = resources.GetString("ButtonDeleteDatabase.AccessibleDescription");
			this.ButtonDeleteDatabase.AccessibleName = resources.GetString("ButtonDeleteDatabase.AccessibleName");
			this.ButtonDeleteDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ButtonDeleteDatabase.Anchor")));
			this.ButtonDeleteDatabase.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ButtonDeleteDatabase.BackgroundImage")));
			this.ButtonDeleteDatabase.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ButtonDeleteDatabase.Dock")));
			this.ButtonDeleteDatabase.Enabled = ((bool)(resources.GetObject("ButtonDeleteDatabase.Enabled")));
			this.ButtonDeleteDatabase.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ButtonDeleteDatabase.FlatStyle")));
			this.ButtonDeleteDatabase.Font = ((System.Drawing.Font)(resources.GetObject("ButtonDeleteDatabase.Font")));
			this.ButtonDeleteDatabase.Image = ((System.Drawing.Image)(resources.GetObject("ButtonDeleteDatabase.Image")));
			this.ButtonDeleteDatabase.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonDeleteDatabase.ImageAlign")));
			this.ButtonDeleteDatabase.ImageIndex = ((int)(resources.GetObject("ButtonDeleteDatabase.ImageIndex")));
			this.ButtonDeleteDatabase.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ButtonDeleteDatabase.ImeMode")));
			this.ButtonDeleteDatabase.Location = ((System.Drawing.Point)(resources.GetObject("ButtonDeleteDatabase.Location")));
			this.ButtonDeleteDatabase.Name = "ButtonDeleteDatabase";
			this.ButtonDeleteDatabase.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ButtonDeleteDatabase.RightToLeft")));
			this.ButtonDeleteDatabase.Size = ((System.Drawing.Size)(resources.GetObject("ButtonDeleteDatabase.Size")));
			this.ButtonDeleteDatabase.TabIndex = ((int)(resources.GetObject("ButtonDeleteDatabase.TabIndex")));
			this.ButtonDeleteDatabase.Text = resources.GetString("ButtonDeleteDatabase.Text");
			this.ButtonDeleteDatabase.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonDeleteDatabase.TextAlign")));
			this.ToolTipMain.SetToolTip(this.ButtonDeleteDatabase, resources.GetString("ButtonDeleteDatabase.ToolTip"));
			this.ButtonDeleteDatabase.Visible = ((bool)(resources.GetObject("ButtonDeleteDatabase.Visible")));
			this.ButtonDeleteDatabase.Click += new System.EventHandler(this.ButtonDeleteDatabase_Click);
			// 
			// StatusBarMain
			// 
			this.StatusBarMain.AccessibleDescription = resources.GetString("StatusBarMain.AccessibleDescription");
			this.StatusBarMain.AccessibleName = resources.GetString("StatusBarMain.AccessibleName");
			this.StatusBarMain.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("StatusBarMain.Anchor")));
			this.StatusBarMain.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("StatusBarMain.BackgroundImage")));
			this.StatusBarMain.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("StatusBarMain.Dock")));
			this.StatusBarMain.Enabled = ((bool)(resources.GetObject("StatusBarMain.Enabled")));
			this.StatusBarMain.Font = ((System.Drawing.Font)(resources.GetObject("StatusBarMain.Font")));
			this.StatusBarMain.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("StatusBarMain.ImeMode")));
			this.StatusBarMain.Location = ((System.Drawing.Point)(resources.GetObject("StatusBarMain.Location")));
			this.StatusBarMain.Name = "StatusBarMain";
			this.StatusBarMain.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																							 this.statusBarPanel1});
			this.StatusBarMain.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("StatusBarMain.RightToLeft")));
			this.StatusBarMain.ShowPanels = true;
			this.StatusBarMain.Size = ((System.Drawing.Size)(resources.GetObject("StatusBarMain.Size")));
			this.StatusBarMain.SizingGrip = false;
			this.StatusBarMain.TabIndex = ((int)(resources.GetObject("StatusBarMain.TabIndex")));
			this.StatusBarMain.Text = resources.GetString("StatusBarMain.Text");
			this.ToolTipMain.SetToolTip(this.StatusBarMain, resources.GetString("StatusBarMain.ToolTip"));
			this.StatusBarMain.Visible = ((bool)(resources.GetObject("StatusBarMain.Visible")));
			// 
			// statusBarPanel1
			// 
			this.statusBarPanel1.Alignment = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("statusBarPanel1.Alignment")));
			this.statusBarPanel1.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.statusBarPanel1.Icon = ((System.Drawing.Icon)(resources.GetObject("statusBarPanel1.Icon")));
			this.statusBarPanel1.MinWidth = ((int)(resources.GetObject("statusBarPanel1.MinWidth")));
			this.statusBarPanel1.Text = resources.GetString("statusBarPanel1.Text");
			this.statusBarPanel1.ToolTipText = resources.GetString("statusBarPanel1.ToolTipText");
			this.statusBarPanel1.Width = ((int)(resources.GetObject("statusBarPanel1.Width")));
			// 
			// OpenFileDialogImportConfiguration
			// 
			this.OpenFileDialogImportConfiguration.Filter = resources.GetString("OpenFileDialogImportConfiguration.Filter");
			this.OpenFileDialogImportConfiguration.Title = resources.GetString("OpenFileDialogImportConfiguration.Title");
			// 
			// SaveFileDialogExportConfiguration
			// 
			this.SaveFileDialogExportConfiguration.Filter = resources.GetString("SaveFileDialogExportConfiguration.Filter");
			this.SaveFileDialogExportConfiguration.Title = resources.GetString("SaveFileDialogExportConfiguration.Title");
			// 
			// FormMain
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.StatusBarMain);
			this.Controls.Add(this.ButtonDeleteDatabase);
			this.Controls.Add(this.ButtonExportConfiguration);
			this.Controls.Add(this.ButtonImportConfiguration);
			this.Controls.Add(this.ButtonClose);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.ButtonSettings);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.pictureBox6);
			this.Controls.Add(this.pictureBox3);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.ButtonRestoreDB);
			this.Controls.Add(this.ButtonBackupDB);
			this.Controls.Add(this.ButtonImport);
			this.Controls.Add(this.ExportImportMoneyS3);
			this.Controls.Add(this.ButtonImportMoneyS3);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "FormMain";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.ToolTipMain.SetToolTip(this, resources.GetString("$this.ToolTip"));
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).EndInit();
			this.ResumeLayout(false);

		}
		private System.Windows.Forms.Button ButtonSettings;
		private System.Windows.Forms.Button ButtonImportMoneyS3;
		private System.Windows.Forms.Button ExportImportMoneyS3;
		private System.Windows.Forms.Button ButtonBackupDB;
		private System.Windows.Forms.Button ButtonRestoreDB;
		private System.Windows.Forms.ToolTip ToolTipMain;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.PictureBox pictureBox3;
		private System.Windows.Forms.PictureBox pictureBox6;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Button ButtonClose;
		private System.Windows.Forms.Button ButtonImportConfiguration;
		private System.Windows.Forms.Button ButtonExportConfiguration;
		private System.Windows.Forms.Button ButtonDeleteDatabase;
		private System.Windows.Forms.OpenFileDialog OpenFileDialogImportConfiguration;
		private System.Windows.Forms.SaveFileDialog SaveFileDialogExportConfiguration;
		/// <summary>
		/// StatusBarMain's only panel. Code outside the designer reaches it as Panels[0] to show
		/// progress text.
		/// </summary>
		private System.Windows.Forms.StatusBarPanel statusBarPanel1;
		private System.Windows.Forms.StatusBar StatusBarMain;
		#endregion

		#region Main program - entry point

		/// <summary>
		/// Opens the import wizard. It is declared outside the designer region but is still created
		/// and wired up in InitializeComponent.
		/// </summary>
		private System.Windows.Forms.Button ButtonImport;

		/// <summary>
		/// The single-threaded apartment is required by Windows Forms and by the common file
		/// dialogs this form opens.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			try 
			{
				// An unknown culture name makes CreateSpecificCulture throw. The outer catch then
				// reports it and the program ends without running any mode.
				CultureInfo ci = CultureInfo.CreateSpecificCulture(ASPNetPortal.Functions.GetStringFromAppSettings("culture"));
				Thread.CurrentThread.CurrentCulture = ci;
				Thread.CurrentThread.CurrentUICulture = ci;

				// A mode is chosen only when there is exactly one argument. It is compared in
				// lower case, so the switches ignore case. No arguments, or more than one, fall
				// through to the main form.
				if (args.Length == 1 && args[0].ToLower() == "/moneys3docrm")
				{
					FormMoneyS3Import formMoneyS3Import = new FormMoneyS3Import();
					// AutomaticRun is set before Application.Run gives the form to the message
					// loop, so the form already has the flag when it loads.
					formMoneyS3Import.AutomaticRun = true;
					Application.Run(formMoneyS3Import);
				}
				else if (args.Length == 1 && args[0].ToLower() == "/crmdomoneys3")
				{
					FormMoneyS3Export formMoneyS3Export = new FormMoneyS3Export();
					formMoneyS3Export.AutomaticRun = true;
					Application.Run(formMoneyS3Export);
				}
				else if (args.Length == 1 && args[0].ToLower() == "/variodocrm")
				{
					FormVarioImport formVarioExport = new FormVarioImport();
					formVarioExport.AutomaticRun = true;
					Application.Run(formVarioExport);
				}
				else if (args.Length == 1 && args[0].ToLower() == "/omegafakturace")
				{
					// Console modes show no form. They run their service calls in order on this
					// thread and print the translated start and end messages.
					Console.WriteLine(Language.GetTranslationS("FormMain.SendInvoiceBegin"));
					OmegaServices.ProcessPeriodicalInvoicing();
					Console.WriteLine(Language.GetTranslationS("FormMain.SendInvoiceEnd"));
				}
				else if (args.Length == 1 && args[0].ToLower().IndexOf("/omegaimport") > -1) 
				{
					// Contacts are imported before invoices, and the cache is cleared only after
					// both.
					if (args[0].ToLower() != "/omegaimportfaktury")
					{
						// The branch is chosen by IndexOf, so any argument containing
						// "/omegaimport" enters it. "/omegaimportkontakty" imports contacts and
						// clears the cache. "/omegaimportfaktury" imports invoices only. Any other
						// variant, such as "/omegaimport" alone, runs all three steps.
						Console.WriteLine(Language.GetTranslationS("FormMain.ImportContactBegin"));
						OmegaServices.ImportContacts();
						Console.WriteLine(Language.GetTranslationS("FormMain.ImportContactEnd"));
					}

					if (args[0].ToLower() != "/omegaimportkontakty")
					{
						Console.WriteLine(Language.GetTranslationS("FormMain.ImportInvoiceBegin"));
						OmegaServices.ImportSendInvoices();
						Console.WriteLine(Language.GetTranslationS("FormMain.ImportInvoiceEnd"));
					}

					if (args[0].ToLower() != "/omegaimportfaktury")
					{
						Console.WriteLine(Language.GetTranslationS("FormMain.ClearMemoryBegin"));
						CRMS3Manager.DataLayer.ImporterDataLayer dataLayer = new CRMS3Manager.DataLayer.ImporterDataLayer();
						dataLayer.ClearCRMCache();
						Console.WriteLine(Language.GetTranslationS("FormMain.ClearMemoryEnd"));
					}
				}
				else if (args.Length == 1 && args[0].ToLower().IndexOf("/sisimport") > -1) 
				{
					// AppSettings returns null for a missing key, so sImportManager can be null.
					// Only the contact import receives it.
					string sImportManager = ConfigurationSettings.AppSettings["SIS_ImportManager"];

					// As with the Omega branch, any argument that merely contains "/sisimport"
					// selects this mode.
					Console.WriteLine(Language.GetTranslationS("FormMain.ImportContactFromSISBegin"));
					SIS.Services.ImportServices.ImportContacts(sImportManager);
					Console.WriteLine(Language.GetTranslationS("FormMain.ImportContactFromSISEnd"));

					Console.WriteLine(Language.GetTranslationS("FormMain.ImportProductFromSISBegin"));
					SIS.Services.ImportServices.ImportProducts();
					Console.WriteLine(Language.GetTranslationS("FormMain.ImportProductFromSISEnd"));

					Console.WriteLine(Language.GetTranslationS("FormMain.ClearTempMemoryBegin"));
					// A failure while clearing the cache is written to the console and not
					// rethrown, so the import results stay in place and the run still ends
					// normally.
					try
					{
						CRMS3Manager.DataLayer.ImporterDataLayer dataLayer = new CRMS3Manager.DataLayer.ImporterDataLayer();
						dataLayer.ClearCRMCache();
					}
					catch (Exception ex)
					{
						Console.WriteLine(String.Format(Language.GetTranslationS("FormMain.ClearTempMemoryEndBad"), ex.Message));
					}
					Console.WriteLine(Language.GetTranslationS("FormMain.ClearTempMemoryEndOK"));
				}
				else
				{
					// Application.Run blocks until the main form closes, and then Main returns.
					Application.Run(new FormMain());
				}
			}
			catch (Exception ex)
			{
				// Walks the whole inner-exception chain so the root cause is kept. Owner is null
				// because no form may exist yet.
				StringBuilder sb = new StringBuilder();
				Exception ex1 = ex;
				// Example: an exception with one inner exception yields two Message and StackTrace
				// pairs, outer first, each line ended with "\n".
				while (ex1 != null)
				{
					sb.Append("Message:");
					sb.Append(ex1.Message);
					sb.Append("\n");
					sb.Append("StackTrace:");
					sb.Append(ex1.StackTrace);
					sb.Append("\n");
					ex1 = ex1.InnerException;
				}
				MessageBox.Show(null,sb.ToString(),"Error application will be stopped");
				// The path is relative to the working directory, and File.CreateText overwrites,
				// so only the last failure is kept.
				using (StreamWriter sw = File.CreateText("log.txt")) 
				{
					sw.Write(sb.ToString());
					sw.Close();
				}
			}
		}
		#endregion

		#region Event handlers for controls

		/// <summary>
		/// ShowDialog blocks this handler until the settings form closes.
		/// </summary>
		private void ButtonSettings_Click(object sender, System.EventArgs e)
		{
			FormSettings form = new FormSettings();
			form.ShowDialog();
		}
		
		private void ButtonImportMoneyS3_Click(object sender, System.EventArgs e)
		{
			FormMoneyS3Import form = new FormMoneyS3Import();
			form.ShowDialog();
		}

		private void ExportImportMoneyS3_Click(object sender, System.EventArgs e)
		{
			FormMoneyS3Export form = new FormMoneyS3Export();
			form.ShowDialog();
		}

		/// <summary>
		/// Each click calls ImporterServices.InitializeProperties before the first step is shown.
		/// Example: step one sets NextForm to step two, and step two sets it to null, so the loop
		/// shows step two once and returns.
		/// </summary>
		private void ButtonImport_Click(object sender, System.EventArgs e)
		{
			//
			// Init Import properties
			//
			ImporterServices.InitializeProperties();

			//
			// goto form - select import type 
			//
			FormImportStep1 form = new FormImportStep1();
			// After the first step closes, the loop keeps showing NextForm until a step clears it.
			form.ShowDialog();
			while (NextForm != null) NextForm.ShowDialog();
		}

		private void ButtonBackupDB_Click(object sender, System.EventArgs e)
		{
			//
			// When database is local, backup it !!
			//
			DialogResult result = MessageBox.Show(
				Language.GetTranslationS("FormMain.MessageDbLocal"), 
				Language.GetTranslationS("FormMain.MessageDbLocalTitle"), 
				MessageBoxButtons.YesNo, 
				MessageBoxIcon.Warning);
			// Only Yes starts the backup. It runs on the UI thread, so the window does not respond
			// until it finishes.
			if (result == DialogResult.Yes)
			{
				try
				{
					StatusBarMain.Panels[0].Text = Language.GetTranslationS("FormMain.MessageDbBackuping");
					this.Cursor = Cursors.WaitCursor; 
					// BackupDatabase returns the name that is put into the success message through
					// string.Format.
					string databaseName = DatabaseSettingsServices.BackupDatabase();
					StatusBarMain.Panels[0].Text = string.Empty;
					this.Cursor = Cursors.Default; 
					MessageBox.Show(
						string.Format(Language.GetTranslationS("FormMain.MessageDbBackupOK"), databaseName), 
						Language.GetTranslationS("FormMain.MessageDbBackupOKTitle"), 
						MessageBoxButtons.OK, 
						MessageBoxIcon.Information);
				}
				catch (Exception ex1)
				{
					// The status text and cursor are reset on both the success and failure paths.
					StatusBarMain.Panels[0].Text = string.Empty;
					this.Cursor = Cursors.Default; 
					FormsServices.ShowException(ex1, 
						Language.GetTranslationS("FormMain.MessageDbBackupBadTitle"), 
						Language.GetTranslationS("FormMain.MessageDbBackupBad"));
				}
			}
		}

		/// <summary>
		/// This confirmation uses the "DbNotLocal" texts. Declining returns without opening
		/// FormRestoreDatabase.
		/// </summary>
		private void ButtonRestoreDB_Click(object sender, System.EventArgs e)
		{
			//
			// Confirm database restore
			//
			DialogResult result = MessageBox.Show(
				Language.GetTranslationS("FormMain.DbNotLocal"), 
				Language.GetTranslationS("FormMain.DbNotLocalTitle"), 
				MessageBoxButtons.YesNo, 
				MessageBoxIcon.Warning);
			// The restore form opens only after the user confirms.
			if (result == DialogResult.Yes)
			{
				FormRestoreDatabase form = new FormRestoreDatabase();
				form.ShowDialog();
			}
		}

		/// <summary>
		/// Closing the main form ends Application.Run in Main, which ends the program unless a
		/// foreground worker thread is still running.
		/// </summary>
		private void ButtonClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void ButtonImportConfiguration_Click(object sender, System.EventArgs e)
		{
			//
			// Set apropriate file filter
			//
			OpenFileDialogImportConfiguration.Filter = Language.GetTranslationS("FormMain.FileFilter");

			// The translated filter set just above replaces the filter loaded from resources in
			// InitializeComponent. Cancelling the dialog leaves the cursor and status bar
			// unchanged.
			DialogResult result = OpenFileDialogImportConfiguration.ShowDialog();
			if (result == DialogResult.OK)
			{
				//
				// confirm import settings
				//
				DialogResult result1 = MessageBox.Show(
					string.Format(Language.GetTranslationS("FormMain.ConfirmImport"), OpenFileDialogImportConfiguration.FileName), 
					Language.GetTranslationS("FormMain.ConfirmImportTitle"), 
					MessageBoxButtons.YesNo, 
					MessageBoxIcon.Question);
				if (result1 == DialogResult.Yes)
				{
					//
					// Run import settings in separate thread
					//
					Cursor = Cursors.WaitCursor; 
					StatusBarMain.Panels[0].Text = Language.GetTranslationS("FormMain.ConfigIsImporting");
					// The file name is passed through a static property, so it must be set before
					// the thread starts.
					DatabaseSettingsServices.FromFile = OpenFileDialogImportConfiguration.FileName;
					// A new Thread is a foreground thread by default, so the process stays alive
					// until ImportConfig returns even if the window is closed.
					Thread runThread = new Thread(new ThreadStart(DatabaseSettingsServices.ImportConfig));
					// The wait cursor and status text stay set until OnActionFinish or
					// OnActionError resets them.
					runThread.Start();
				}
			}
		}

		private void ButtonExportConfiguration_Click(object sender, System.EventArgs e)
		{
			//
			// Set apropriate file filter
			//
			SaveFileDialogExportConfiguration.Filter = Language.GetTranslationS("FormMain.FileFilter");

			DialogResult result = SaveFileDialogExportConfiguration.ShowDialog();
			if (result == DialogResult.OK)
			{
				//
				// Run export in separate thread
				//
				Cursor = Cursors.WaitCursor; 
				StatusBarMain.Panels[0].Text = Language.GetTranslationS("FormMain.ExportingConfiguration");
				// As with import, the target path goes through a static property that must be set
				// before the thread starts. There is no extra confirmation, because
				// SaveFileDialog's default OverwritePrompt already asks before replacing a file.
				DatabaseSettingsServices.ToFile = SaveFileDialogExportConfiguration.FileName;
				Thread runThread = new Thread(new ThreadStart(DatabaseSettingsServices.ExportConfig));
				runThread.Start();
			}
		}

		/// <summary>
		/// Raised on the worker thread. When InvokeRequired is true, BeginInvoke posts this same
		/// method with the same arguments to the UI thread and returns at once, so the worker does
		/// not wait. The reposted call then passes the check and updates the controls.
		/// </summary>
		private void DatabaseSettingsServices_OnActionFinish(DatabaseSettingsServices.ETypeOfAction type, string file)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new DatabaseSettingsServices.ActionFinish(this.DatabaseSettingsServices_OnActionFinish), new object[] { type, file });
				return;
			}
			//
			// Action has been finished successfully
			//
			Cursor = Cursors.Default; 
			StatusBarMain.Panels[0].Text = string.Empty;
			// file is the path the action used, and it is inserted into the translated success
			// text.
			switch (type)
			{
				case DatabaseSettingsServices.ETypeOfAction.Export :
					MessageBox.Show(
						string.Format(Language.GetTranslationS("FormMain.ExportOK"), file), 
						Language.GetTranslationS("FormMain.ExportOKTitle"));
					break;
				// Every action other than Export is reported as an import.
				default :
					MessageBox.Show(
						string.Format(Language.GetTranslationS("FormMain.ImportOK"), file), 
						Language.GetTranslationS("FormMain.ImportOKTitle"));
					break;
			}
			
		}

		/// <summary>
		/// Mirrors the finish handler: the same marshalling to the UI thread and the same reset. It
		/// shows the exception through FormsServices with export or import titles.
		/// </summary>
		private void DatabaseSettingsServices_OnActionError(DatabaseSettingsServices.ETypeOfAction type, Exception e)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new DatabaseSettingsServices.ActionError(this.DatabaseSettingsServices_OnActionError), new object[] { type, e });
				return;
			}
			//
			// Action has failed with an exception
			//
			Cursor = Cursors.Default; 
			StatusBarMain.Panels[0].Text = string.Empty;
			// Export gets the export texts, and every other action type gets the import texts.
			switch (type)
			{
				case DatabaseSettingsServices.ETypeOfAction.Export :
					FormsServices.ShowException(e, Language.GetTranslationS("FormMain.ExportBadTitle"), Language.GetTranslationS("FormMain.ExportBad"));
					break;
				default :
					FormsServices.ShowException(e, Language.GetTranslationS("FormMain.ImportBadTitle"), Language.GetTranslationS("FormMain.ImportBad"));
					break;
			}
		}

		private void ButtonDeleteDatabase_Click(object sender, System.EventArgs e)
		{
			//
			// confirm database delete
			//
			DialogResult result1 = MessageBox.Show(
				Language.GetTranslationS("FormMain.ConfirmDbDelete"), 
				Language.GetTranslationS("FormMain.ConfirmDbDeleteTitle"), 
				MessageBoxButtons.YesNo, 
				MessageBoxIcon.Question);
			// The delete runs on the UI thread and starts only after confirmation.
			if (result1 == DialogResult.Yes)
			{
				try 
				{
					Cursor = Cursors.WaitCursor; 
					StatusBarMain.Panels[0].Text = Language.GetTranslationS("FormMain.DeleteDbInProgres");
					// On success the status text is cleared. The catch resets only the cursor
					// before it shows the error.
					DatabaseSettingsServices.DeleteDatabase();
					Cursor = Cursors.Default; 
					StatusBarMain.Panels[0].Text = string.Empty;
				}
				catch (Exception ex1)
				{
					Cursor = Cursors.Default; 
					FormsServices.ShowException(ex1, Language.GetTranslationS("FormMain.DeleteDbBadTitle"), Language.GetTranslationS("FormMain.DeleteDbBad"));
				}
			}
		}
		#endregion
	}
}
