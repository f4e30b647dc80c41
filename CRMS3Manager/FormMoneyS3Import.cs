/*
 * A dialog runs an import on a background thread and shows its progress in per-entity progress
 * bars, a year label and a one-panel status bar. The constructor points two file log appenders at
 * files in the assembly's MoneyS3 folder and restores the checkboxes from saved settings; checkbox
 * changes push flags into MainClass's static fields. ButtonImport_Click starts MainClass.RunImport
 * on a new thread, and its progress events are passed to the UI thread by mc_OnGetProcessInfo. The
 * same button stops a run with abort and join. A non-null ThreadImport marks a running import;
 * NullThread clears it and may close the form, and closing stops any run and then saves the
 * checkbox states.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;

using TALTERIA.CRM.CRMManager;

using Dorledex.MoneyS3.Entities;
using Dorledex.MoneyS3.Services;

using ImportService;

using ASPNetPortal;

using Talteria.CRM.Core.Localization;


namespace CRMS3Manager
{
	/// <summary>
	/// Summary description for FormMoneyS3Import.
	/// </summary>
	public class FormMoneyS3Import : System.Windows.Forms.Form
	{
		/// <summary>
		/// The only record of a running import: set just before Start and cleared by NullThread. It
		/// is read and written only on the UI thread, because progress events are marshalled there
		/// before they touch it.
		/// </summary>
		private System.Threading.Thread ThreadImport;
		/// <summary>
		/// The four translated strings are fetched once per form instance and swapped onto
		/// ButtonImport as it switches between its start and stop roles.
		/// </summary>
		readonly string ImportButton = Language.GetTranslationS("FormMoneyS3Import.Import");
		readonly string StopButton = Language.GetTranslationS("FormMoneyS3Import.Stop");
		readonly string ImportButtonToolTip = Language.GetTranslationS("FormMoneyS3Import.StartImportS3");
		readonly string StopButtonToolTip = Language.GetTranslationS("FormMoneyS3Import.StopImportS3");
		/// <summary>
		/// Overwritten from CheckBoxFinishClose at each start and cleared by a manual stop. While
		/// it is true, NullThread closes the form when a run ends.
		/// </summary>
		bool _FinishClose = false;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button ButtonImport;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.StatusBar StatusBarImport;
		private System.Windows.Forms.CheckBox CheckBoxRunMoneyS3;
		private System.Windows.Forms.Button ButtonShowLog;
		private System.Windows.Forms.ToolTip ToolTipImport;
		private System.Windows.Forms.StatusBarPanel StatusBarPanel;
		private System.Windows.Forms.ProgressBar ProgressBarMoneyS3;
		private System.Windows.Forms.ProgressBar ProgressBarSendOrder;
		private System.Windows.Forms.ProgressBar ProgressBarContact;
		private System.Windows.Forms.ProgressBar ProgressBarIncomingInvoice;
		private System.Windows.Forms.ProgressBar ProgressBarSendInvoice;
		private System.Windows.Forms.ProgressBar ProgressBarIncomingOrder;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.ProgressBar ProgressBarAddressKey;
		private System.Windows.Forms.ProgressBar ProgressBarActivity;
		private System.Windows.Forms.CheckBox CheckBoxRunSendOrder;
		private System.Windows.Forms.CheckBox CheckBoxRunIncomingOrder;
		private System.Windows.Forms.CheckBox CheckBoxRunSendInvoice;
		private System.Windows.Forms.CheckBox CheckBoxRunIncomingInvoice;
		private System.Windows.Forms.CheckBox CheckBoxRunContact;
		private System.Windows.Forms.CheckBox CheckBoxRunActivity;
		private System.Windows.Forms.CheckBox CheckBoxRunAddressKey;
		private System.Windows.Forms.CheckBox CheckBoxFinishClose;
		private System.Windows.Forms.Button ButtonClose;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label LabelYear;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// When set before the form loads, the Load handler starts the import at once and
		/// NullThread closes the form when that run ends or fails.
		/// </summary>
		bool _AutomaticRun = false;
		public bool FinishClose {
			get {return _FinishClose;}
			set {_FinishClose = value;}
		}
		public bool AutomaticRun {
			get {return _AutomaticRun;}
			set {_AutomaticRun = value;}
		}
		string LogFile {
			get {
				Assembly assembly = Assembly.GetExecutingAssembly();
				// Recomputed on every access from the running assembly's folder, in its MoneyS3
				// subfolder.
				return Path.Combine(Path.Combine(Path.GetDirectoryName(assembly.Location), "MoneyS3"), "LogForUser_Import.txt");
			}
		}
		/// <summary>
		/// Built the same way as LogFile, in the same folder, and recomputed on every access.
		/// </summary>
		string LogFileDeveloper {
			get {
				Assembly assembly = Assembly.GetExecutingAssembly();
				return Path.Combine(Path.Combine(Path.GetDirectoryName(assembly.Location), "MoneyS3"), "LogForDeveloper_Import.txt");
			}
		}
		string WebFolder {
			get {
				return Functions.GetStringFromAppSettings("WebFolder");
			}
		}

		/// <summary>
		/// By Load, the constructor has already applied the saved checkbox states, so the MainClass
		/// flags are in place before an automatic run starts its thread.
		/// </summary>
		private void FormMoneyS3Import_Load(object sender, System.EventArgs e)
		{
			if (AutomaticRun)
				ButtonImport_Click(null, null);
		}
		public FormMoneyS3Import()
		{
			InitializeComponent();
			// The constructor and SaveSettings each create their own settings instance and read or
			// write it by key.
			ExtendedConfigurationSettings appsettings = new ExtendedConfigurationSettings();
			// The log paths are passed to the appender settings with every backslash doubled.
			appsettings.WriteAppender("FileAppenderForUser", LogFile.Replace(@"\", @"\\"));
			appsettings.WriteAppender("FileAppenderForDeveloper", LogFileDeveloper.Replace(@"\", @"\\"));
			// This runs after InitializeComponent, so the translated text and tooltip replace the
			// designer resource values.
			this.ButtonImport.Text = ImportButton;
			this.ToolTipImport.SetToolTip(this.ButtonImport,ImportButtonToolTip);
			// InitializeComponent has already wired CheckedChanged on the eight run boxes, so
			// these assignments can reach CheckBoxRun_CheckedChanged. CheckBoxFinishClose has no
			// such handler and only feeds FinishClose when a run starts.
			this.CheckBoxRunMoneyS3.Checked = appsettings["RunMoneyS3"] != null ? bool.Parse(appsettings["RunMoneyS3"]) : true;
			this.CheckBoxRunAddressKey.Checked = appsettings["RunAddressKey"] != null ? bool.Parse(appsettings["RunAddressKey"]) : true;
			this.CheckBoxRunActivity.Checked = appsettings["RunActivity"] != null ? bool.Parse(appsettings["RunActivity"]) : true;
			this.CheckBoxRunContact.Checked = appsettings["RunContact"] != null ? bool.Parse(appsettings["RunContact"]) : true;
			this.CheckBoxRunIncomingInvoice.Checked = appsettings["RunIncomingInvoice"] != null ? bool.Parse(appsettings["RunIncomingInvoice"]) : true;
			this.CheckBoxRunSendInvoice.Checked = appsettings["RunSendInvoice"] != null ? bool.Parse(appsettings["RunSendInvoice"]) : true;
			this.CheckBoxRunIncomingOrder.Checked = appsettings["RunIncomingOrder"] != null ? bool.Parse(appsettings["RunIncomingOrder"]) : true;
			this.CheckBoxRunSendOrder.Checked = appsettings["RunSendOrder"] != null ? bool.Parse(appsettings["RunSendOrder"]) : true;
			// The designer leaves this box unchecked, so a missing key turns it on.
			this.CheckBoxFinishClose.Checked = appsettings["ImportFinishClose"] != null ? bool.Parse(appsettings["ImportFinishClose"]) : true;
		}
		/// <summary>
		/// This also runs when NullThread or ButtonClose calls Close, so the checkbox states are
		/// saved on every close. The close itself is never cancelled here.
		/// </summary>
		private void FormMoneyS3Import_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The import is stopped before the settings are saved.
			StopThread();
			SaveSettings();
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
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormMoneyS3Import));
			this.ProgressBarMoneyS3 = new System.Windows.Forms.ProgressBar();
			this.ButtonImport = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.ProgressBarSendOrder = new System.Windows.Forms.ProgressBar();
			this.StatusBarImport = new System.Windows.Forms.StatusBar();
			this.StatusBarPanel = new System.Windows.Forms.StatusBarPanel();
			this.ProgressBarContact = new System.Windows.Forms.ProgressBar();
			this.ProgressBarIncomingInvoice = new System.Windows.Forms.ProgressBar();
			this.ProgressBarSendInvoice = new System.Windows.Forms.ProgressBar();
			this.ProgressBarIncomingOrder = new System.Windows.Forms.ProgressBar();
			this.CheckBoxRunMoneyS3 = new System.Windows.Forms.CheckBox();
			this.ButtonShowLog = new System.Windows.Forms.Button();
			this.ToolTipImport = new System.Windows.Forms.ToolTip(this.components);
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.ProgressBarAddressKey = new System.Windows.Forms.ProgressBar();
			this.ProgressBarActivity = new System.Windows.Forms.ProgressBar();
			this.CheckBoxRunSendOrder = new System.Windows.Forms.CheckBox();
			this.CheckBoxRunIncomingOrder = new System.Windows.Forms.CheckBox();
			this.CheckBoxRunSendInvoice = new System.Windows.Forms.CheckBox();
			this.CheckBoxRunIncomingInvoice = new System.Windows.Forms.CheckBox();
			this.CheckBoxRunContact = new System.Windows.Forms.CheckBox();
			this.CheckBoxRunActivity = new System.Windows.Forms.CheckBox();
			this.CheckBoxRunAddressKey = new System.Windows.Forms.CheckBox();
			this.CheckBoxFinishClose = new System.Windows.Forms.CheckBox();
			this.ButtonClose = new System.Windows.Forms.Button();
			this.label9 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.LabelYear = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.StatusBarPanel)).BeginInit();
			this.SuspendLayout();
			// 
			// ProgressBarMoneyS3
			// 
			this.ProgressBarMoneyS3.AccessibleDescription = resources.GetString("ProgressBarMoneyS3.AccessibleDescription");
			this.ProgressBarMoneyS3.AccessibleName = resources.GetString("ProgressBarMoneyS3.AccessibleName");
			this.ProgressBarMoneyS3.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ProgressBarMoneyS3.Anchor")));
			this.ProgressBarMoneyS3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ProgressBarMoneyS3.BackgroundImage")));
			this.ProgressBarMoneyS3.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ProgressBarMoneyS3.Dock")));
			this.ProgressBarMoneyS3.Enabled = ((bool)(resources.GetObject("ProgressBarMoneyS3.Enabled")));
			this.ProgressBarMoneyS3.Font = ((System.Drawing.Font)(resources.GetObject("ProgressBarMoneyS3.Font")));
			this.ProgressBarMoneyS3.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ProgressBarMoneyS3.ImeMode")));
			this.ProgressBarMoneyS3.Location = ((System.Drawing.Point)(resources.GetObject("ProgressBarMoneyS3.Location")));
			this.ProgressBarMoneyS3.Name = "ProgressBarMoneyS3";
			this.ProgressBarMoneyS3.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ProgressBarMoneyS3.RightToLeft")));
			this.ProgressBarMoneyS3.Size = ((System.Drawing.Size)(resources.GetObject("ProgressBarMoneyS3.Size")));
			this.ProgressBarMoneyS3.TabIndex = ((int)(resources.GetObject("ProgressBarMoneyS3.TabIndex")));
			this.ProgressBarMoneyS3.Text = resources.GetString("ProgressBarMoneyS3.Text");
			this.ToolTipImport.SetToolTip(this.ProgressBarMoneyS3, resources.GetString("ProgressBarMoneyS3.ToolTip"));
			this.ProgressBarMoneyS3.Visible = ((bool)(resources.GetObject("ProgressBarMoneyS3.Visible")));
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
			this.ToolTipImport.SetToolTip(this.ButtonImport, resources.GetString("ButtonImport.ToolTip"));
			this.ButtonImport.Visible = ((bool)(resources.GetObject("ButtonImport.Visible")));
			this.ButtonImport.Click += new System.EventHandler(this.ButtonImport_Click);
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
			this.ToolTipImport.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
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
			this.ToolTipImport.SetToolTip(this.label2, resources.GetString("label2.ToolTip"));
			this.label2.Visible = ((bool)(resources.GetObject("label2.Visible")));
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
			this.ToolTipImport.SetToolTip(this.label3, resources.GetString("label3.ToolTip"));
			this.label3.Visible = ((bool)(resources.GetObject("label3.Visible")));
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
			this.ToolTipImport.SetToolTip(this.label4, resources.GetString("label4.ToolTip"));
			this.label4.Visible = ((bool)(resources.GetObject("label4.Visible")));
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
			this.ToolTipImport.SetToolTip(this.label5, resources.GetString("label5.ToolTip"));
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
			this.ToolTipImport.SetToolTip(this.label6, resources.GetString("label6.ToolTip"));
			this.label6.Visible = ((bool)(resources.GetObject("label6.Visible")));
			// 
			// ProgressBarSendOrder
			// 
			this.ProgressBarSendOrder.AccessibleDescription = resources.GetString("ProgressBarSendOrder.AccessibleDescription");
			this.ProgressBarSendOrder.AccessibleName = resources.GetString("ProgressBarSendOrder.AccessibleName");
			this.ProgressBarSendOrder.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ProgressBarSendOrder.Anchor")));
			this.ProgressBarSendOrder.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ProgressBarSendOrder.BackgroundImage")));
			this.ProgressBarSendOrder.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ProgressBarSendOrder.Dock")));
			this.ProgressBarSendOrder.Enabled = ((bool)(resources.GetObject("ProgressBarSendOrder.Enabled")));
			this.ProgressBarSendOrder.Font = ((System.Drawing.Font)(resources.GetObject("ProgressBarSendOrder.Font")));
			this.ProgressBarSendOrder.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ProgressBarSendOrder.ImeMode")));
			this.ProgressBarSendOrder.Location = ((System.Drawing.Point)(resources.GetObject("ProgressBarSendOrder.Location")));
			this.ProgressBarSendOrder.Name = "ProgressBarSendOrder";
			this.ProgressBarSendOrder.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ProgressBarSendOrder.RightToLeft")));
			this.ProgressBarSendOrder.Size = ((System.Drawing.Size)(resources.GetObject("ProgressBarSendOrder.Size")));
			this.ProgressBarSendOrder.TabIndex = ((int)(resources.GetObject("ProgressBarSendOrder.TabIndex")));
			this.ProgressBarSendOrder.Text = resources.GetString("ProgressBarSendOrder.Text");
			this.ToolTipImport.SetToolTip(this.ProgressBarSendOrder, resources.GetString("ProgressBarSendOrder.ToolTip"));
			this.ProgressBarSendOrder.Visible = ((bool)(resources.GetObject("ProgressBarSendOrder.Visible")));
			// 
			// StatusBarImport
			// 
			this.StatusBarImport.AccessibleDescription = resources.GetString("StatusBarImport.AccessibleDescription");
			this.StatusBarImport.AccessibleName = resources.GetString("StatusBarImport.AccessibleName");
			this.StatusBarImport.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("StatusBarImport.Anchor")));
			this.StatusBarImport.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("StatusBarImport.BackgroundImage")));
			this.StatusBarImport.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("StatusBarImport.Dock")));
			this.StatusBarImport.Enabled = ((bool)(resources.GetObject("StatusBarImport.Enabled")));
			this.StatusBarImport.Font = ((System.Drawing.Font)(resources.GetObject("StatusBarImport.Font")));
			this.StatusBarImport.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("StatusBarImport.ImeMode")));
			this.StatusBarImport.Location = ((System.Drawing.Point)(resources.GetObject("StatusBarImport.Location")));
			this.StatusBarImport.Name = "StatusBarImport";
			this.StatusBarImport.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																								this.StatusBarPanel});
			this.StatusBarImport.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("StatusBarImport.RightToLeft")));
			this.StatusBarImport.ShowPanels = true;
			this.StatusBarImport.Size = ((System.Drawing.Size)(resources.GetObject("StatusBarImport.Size")));
			this.StatusBarImport.SizingGrip = false;
			this.StatusBarImport.TabIndex = ((int)(resources.GetObject("StatusBarImport.TabIndex")));
			this.StatusBarImport.Text = resources.GetString("StatusBarImport.Text");
			this.ToolTipImport.SetToolTip(this.StatusBarImport, resources.GetString("StatusBarImport.ToolTip"));
			this.StatusBarImport.Visible = ((bool)(resources.GetObject("StatusBarImport.Visible")));
			// 
			// StatusBarPanel
			// 
			this.StatusBarPanel.Alignment = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("StatusBarPanel.Alignment")));
			this.StatusBarPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.StatusBarPanel.Icon = ((System.Drawing.Icon)(resources.GetObject("StatusBarPanel.Icon")));
			this.StatusBarPanel.MinWidth = ((int)(resources.GetObject("StatusBarPanel.MinWidth")));
			this.StatusBarPanel.Text = resources.GetString("StatusBarPanel.Text");
			this.StatusBarPanel.ToolTipText = resources.GetString("StatusBarPanel.ToolTipText");
			this.StatusBarPanel.Width = ((int)(resources.GetObject("StatusBarPanel.Width")));
			// 
			// ProgressBarContact
			// 
			this.ProgressBarContact.AccessibleDescription = resources.GetString("ProgressBarContact.AccessibleDescription");
			this.ProgressBarContact.AccessibleName = resources.GetString("ProgressBarContact.AccessibleName");
			this.ProgressBarContact.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ProgressBarContact.Anchor")));
			this.ProgressBarContact.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ProgressBarContact.BackgroundImage")));
			this.ProgressBarContact.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ProgressBarContact.Dock")));
			this.ProgressBarContact.Enabled = ((bool)(resources.GetObject("ProgressBarContact.Enabled")));
			this.ProgressBarContact.Font = ((System.Drawing.Font)(resources.GetObject("ProgressBarContact.Font")));
			this.ProgressBarContact.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ProgressBarContact.ImeMode")));
			this.ProgressBarContact.Location = ((System.Drawing.Point)(resources.GetObject("ProgressBarContact.Location")));
			this.ProgressBarContact.Name = "ProgressBarContact";
			this.ProgressBarContact.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ProgressBarContact.RightToLeft")));
			this.ProgressBarContact.Size = ((System.Drawing.Size)(resources.GetObject("ProgressBarContact.Size")));
			this.ProgressBarContact.TabIndex = ((int)(resources.GetObject("ProgressBarContact.TabIndex")));
			this.ProgressBarContact.Text = resources.GetString("ProgressBarContact.Text");
			this.ToolTipImport.SetToolTip(this.ProgressBarContact, resources.GetString("ProgressBarContact.ToolTip"));
			this.ProgressBarContact.Visible = ((bool)(resources.GetObject("ProgressBarContact.Visible")));
			// 
			// ProgressBarIncomingInvoice
			// 
			this.ProgressBarIncomingInvoice.AccessibleDescription = resources.GetString("ProgressBarIncomingInvoice.AccessibleDescription");
			this.ProgressBarIncomingInvoice.AccessibleName = resources.GetString("ProgressBarIncomingInvoice.AccessibleName");
			this.ProgressBarIncomingInvoice.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ProgressBarIncomingInvoice.Anchor")));
			this.ProgressBarIncomingInvoice.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ProgressBarIncomingInvoice.BackgroundImage")));
			this.ProgressBarIncomingInvoice.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ProgressBarIncomingInvoice.Dock")));
			this.ProgressBarIncomingInvoice.Enabled = ((bool)(resources.GetObject("ProgressBarIncomingInvoice.Enabled")));
			this.ProgressBarIncomingInvoice.Font = ((System.Drawing.Font)(resources.GetObject("ProgressBarIncomingInvoice.Font")));
			this.ProgressBarIncomingInvoice.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ProgressBarIncomingInvoice.ImeMode")));
			this.ProgressBarIncomingInvoice.Location = ((System.Drawing.Point)(resources.GetObject("ProgressBarIncomingInvoice.Location")));
			this.ProgressBarIncomingInvoice.Name = "ProgressBarIncomingInvoice";
			this.ProgressBarIncomingInvoice.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ProgressBarIncomingInvoice.RightToLeft")));
			this.ProgressBarIncomingInvoice.Size = ((System.Drawing.Size)(resources.GetObject("ProgressBarIncomingInvoice.Size")));
			this.ProgressBarIncomingInvoice.TabIndex = ((int)(resources.GetObject("ProgressBarIncomingInvoice.TabIndex")));
			this.ProgressBarIncomingInvoice.Text = resources.GetString("ProgressBarIncomingInvoice.Text");
			this.ToolTipImport.SetToolTip(this.ProgressBarIncomingInvoice, resources.GetString("ProgressBarIncomingInvoice.ToolTip"));
			this.ProgressBarIncomingInvoice.Visible = ((bool)(resources.GetObject("ProgressBarIncomingInvoice.Visible")));
			// 
			// ProgressBarSendInvoice
			// 
			this.ProgressBarSendInvoice.AccessibleDescription = resources.GetString("ProgressBarSendInvoice.AccessibleDescription");
			this.ProgressBarSendInvoice.AccessibleName = resources.GetString("ProgressBarSendInvoice.AccessibleName");
			this.ProgressBarSendInvoice.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ProgressBarSendInvoice.Anchor")));
			this.ProgressBarSendInvoice.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ProgressBarSendInvoice.BackgroundImage")));
			this.ProgressBarSendInvoice.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ProgressBarSendInvoice.Dock")));
			this.ProgressBarSendInvoice.Enabled = ((bool)(resources.GetObject("ProgressBarSendInvoice.Enabled")));
			this.ProgressBarSendInvoice.Font = ((System.Drawing.Font)(resources.GetObject("ProgressBarSendInvoice.Font")));
			this.ProgressBarSendInvoice.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ProgressBarSendInvoice.ImeMode")));
			this.ProgressBarSendInvoice.Location = ((System.Drawing.Point)(resources.GetObject("ProgressBarSendInvoice.Location")));
			this.ProgressBarSendInvoice.Name = "ProgressBarSendInvoice";
			this.ProgressBarSendInvoice.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ProgressBarSendInvoice.RightToLeft")));
			this.ProgressBarSendInvoice.Size = ((System.Drawing.Size)(resources.GetObject("ProgressBarSendInvoice.Size")));
			this.ProgressBarSendInvoice.TabIndex = ((int)(resources.GetObject("ProgressBarSendInvoice.TabIndex")));
			this.ProgressBarSendInvoice.Text = resources.GetString("ProgressBarSendInvoice.Text");
			this.ToolTipImport.SetToolTip(this.ProgressBarSendInvoice, resources.GetString("ProgressBarSendInvoice.ToolTip"));
			this.ProgressBarSendInvoice.Visible = ((bool)(resources.GetObject("ProgressBarSendInvoice.Visible")));
			// 
			// ProgressBarIncomingOrder
			// 
			this.ProgressBarIncomingOrder.AccessibleDescription = resources.GetString("ProgressBarIncomingOrder.AccessibleDescription");
			this.ProgressBarIncomingOrder.AccessibleName = resources.GetString("ProgressBarIncomingOrder.AccessibleName");
			this.ProgressBarIncomingOrder.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ProgressBarIncomingOrder.Anchor")));
			this.ProgressBarIncomingOrder.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ProgressBarIncomingOrder.BackgroundImage")));
			this.ProgressBarIncomingOrder.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ProgressBarIncomingOrder.Dock")));
			this.ProgressBarIncomingOrder.Enabled = ((bool)(resources.GetObject("ProgressBarIncomingOrder.Enabled")));
			this.ProgressBarIncomingOrder.Font = ((System.Drawing.Font)(resources.GetObject("ProgressBarIncomingOrder.Font")));
			this.ProgressBarIncomingOrder.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ProgressBarIncomingOrder.ImeMode")));
			this.ProgressBarIncomingOrder.Location = ((System.Drawing.Point)(resources.GetObject("ProgressBarIncomingOrder.Location")));
			this.ProgressBarIncomingOrder.Name = "ProgressBarIncomingOrder";
			this.ProgressBarIncomingOrder.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ProgressBarIncomingOrder.RightToLeft")));
			this.ProgressBarIncomingOrder.Size = ((System.Drawing.Size)(resources.GetObject("ProgressBarIncomingOrder.Size")));
			this.ProgressBarIncomingOrder.TabIndex = ((int)(resources.GetObject("ProgressBarIncomingOrder.TabIndex")));
			this.ProgressBarIncomingOrder.Text = resources.GetString("ProgressBarIncomingOrder.Text");
			this.ToolTipImport.SetToolTip(this.ProgressBarIncomingOrder, resources.GetString("ProgressBarIncomingOrder.ToolTip"));
			this.ProgressBarIncomingOrder.Visible = ((bool)(resources.GetObject("ProgressBarIncomingOrder.Visible")));
			// 
			// CheckBoxRunMoneyS3
			// 
			this.CheckBoxRunMoneyS3.AccessibleDescription = resources.GetString("CheckBoxRunMoneyS3.AccessibleDescription");
			this.CheckBoxRunMoneyS3.AccessibleName = resources.GetString("CheckBoxRunMoneyS3.AccessibleName");
			this.CheckBoxRunMoneyS3.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckBoxRunMoneyS3.Anchor")));
			this.CheckBoxRunMoneyS3.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CheckBoxRunMoneyS3.Appearance")));
			this.CheckBoxRunMoneyS3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckBoxRunMoneyS3.BackgroundImage")));
			this.CheckBoxRunMoneyS3.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxRunMoneyS3.CheckAlign")));
			this.CheckBoxRunMoneyS3.Checked = true;
			this.CheckBoxRunMoneyS3.CheckState = System.Windows.Forms.CheckState.Checked;
			this.CheckBoxRunMoneyS3.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckBoxRunMoneyS3.Dock")));
			this.CheckBoxRunMoneyS3.Enabled = ((bool)(resources.GetObject("CheckBoxRunMoneyS3.Enabled")));
			this.CheckBoxRunMoneyS3.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CheckBoxRunMoneyS3.FlatStyle")));
			this.CheckBoxRunMoneyS3.Font = ((System.Drawing.Font)(resources.GetObject("CheckBoxRunMoneyS3.Font")));
			this.CheckBoxRunMoneyS3.Image = ((System.Drawing.Image)(resources.GetObject("CheckBoxRunMoneyS3.Image")));
			this.CheckBoxRunMoneyS3.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxRunMoneyS3.ImageAlign")));
			this.CheckBoxRunMoneyS3.ImageIndex = ((int)(resources.GetObject("CheckBoxRunMoneyS3.ImageIndex")));
			this.CheckBoxRunMoneyS3.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckBoxRunMoneyS3.ImeMode")));
			this.CheckBoxRunMoneyS3.Location = ((System.Drawing.Point)(resources.GetObject("CheckBoxRunMoneyS3.Location")));
			this.CheckBoxRunMoneyS3.Name = "CheckBoxRunMoneyS3";
			this.CheckBoxRunMoneyS3.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckBoxRunMoneyS3.RightToLeft")));
			this.CheckBoxRunMoneyS3.Size = ((System.Drawing.Size)(resources.GetObject("CheckBoxRunMoneyS3.Size")));
			this.CheckBoxRunMoneyS3.TabIndex = ((int)(resources.GetObject("CheckBoxRunMoneyS3.TabIndex")));
			this.CheckBoxRunMoneyS3.TabStop = false;
			this.CheckBoxRunMoneyS3.Text = resources.GetString("CheckBoxRunMoneyS3.Text");
			this.CheckBoxRunMoneyS3.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxRunMoneyS3.TextAlign")));
			this.ToolTipImport.SetToolTip(this.CheckBoxRunMoneyS3, resources.GetString("CheckBoxRunMoneyS3.ToolTip"));
			this.CheckBoxRunMoneyS3.Visible = ((bool)(resources.GetObject("CheckBoxRunMoneyS3.Visible")));
			this.CheckBoxRunMoneyS3.CheckedChanged += new System.EventHandler(this.CheckBoxRun_CheckedChanged);
			// 
			// ButtonShowLog
			// 
			this.ButtonShowLog.AccessibleDescription = resources.GetString("ButtonShowLog.AccessibleDescription");
			this.ButtonShowLog.AccessibleName = resources.GetString("ButtonShowLog.AccessibleName");
			this.ButtonShowLog.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ButtonShowLog.Anchor")));
			this.ButtonShowLog.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ButtonShowLog.BackgroundImage")));
			this.ButtonShowLog.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ButtonShowLog.Dock")));
			this.ButtonShowLog.Enabled = ((bool)(resources.GetObject("ButtonShowLog.Enabled")));
			this.ButtonShowLog.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ButtonShowLog.FlatStyle")));
			this.ButtonShowLog.Font = ((System.Drawing.Font)(resources.GetObject("ButtonShowLog.Font")));
			this.ButtonShowLog.Image = ((System.Drawing.Image)(resources.GetObject("ButtonShowLog.Image")));
			this.ButtonShowLog.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonShowLog.ImageAlign")));
			this.ButtonShowLog.ImageIndex = ((int)(resources.GetObject("ButtonShowLog.ImageIndex")));
			this.ButtonShowLog.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ButtonShowLog.ImeMode")));
			this.ButtonShowLog.Location = ((System.Drawing.Point)(resources.GetObject("ButtonShowLog.Location")));
			this.ButtonShowLog.Name = "ButtonShowLog";
			this.ButtonShowLog.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ButtonShowLog.RightToLeft")));
			this.ButtonShowLog.Size = ((System.Drawing.Size)(resources.GetObject("ButtonShowLog.Size")));
			this.ButtonShowLog.TabIndex = ((int)(resources.GetObject("ButtonShowLog.TabIndex")));
			this.ButtonShowLog.Text = resources.GetString("ButtonShowLog.Text");
			this.ButtonShowLog.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonShowLog.TextAlign")));
			this.ToolTipImport.SetToolTip(this.ButtonShowLog, resources.GetString("ButtonShowLog.ToolTip"));
			this.ButtonShowLog.Visible = ((bool)(resources.GetObject("ButtonShowLog.Visible")));
			this.ButtonShowLog.Click += new System.EventHandler(this.ButtonShowLog_Click);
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
			this.ToolTipImport.SetToolTip(this.label7, resources.GetString("label7.ToolTip"));
			this.label7.Visible = ((bool)(resources.GetObject("label7.Visible")));
			// 
			// label8
			// 
			this.label8.AccessibleDescription = resources.GetString("label8.AccessibleDescription");
			this.label8.AccessibleName = resources.GetString("label8.AccessibleName");
			this.label8.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label8.Anchor")));
			this.label8.AutoSize = ((bool)(resources.GetObject("label8.AutoSize")));
			this.label8.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label8.Dock")));
			this.label8.Enabled = ((bool)(resources.GetObject("label8.Enabled")));
			this.label8.Font = ((System.Drawing.Font)(resources.GetObject("label8.Font")));
			this.label8.Image = ((System.Drawing.Image)(resources.GetObject("label8.Image")));
			this.label8.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label8.ImageAlign")));
			this.label8.ImageIndex = ((int)(resources.GetObject("label8.ImageIndex")));
			this.label8.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label8.ImeMode")));
			this.label8.Location = ((System.Drawing.Point)(resources.GetObject("label8.Location")));
			this.label8.Name = "label8";
			this.label8.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label8.RightToLeft")));
			this.label8.Size = ((System.Drawing.Size)(resources.GetObject("label8.Size")));
			this.label8.TabIndex = ((int)(resources.GetObject("label8.TabIndex")));
			this.label8.Text = resources.GetString("label8.Text");
			this.label8.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label8.TextAlign")));
			this.ToolTipImport.SetToolTip(this.label8, resources.GetString("label8.ToolTip"));
			this.label8.Visible = ((bool)(resources.GetObject("label8.Visible")));
			// 
			// ProgressBarAddressKey
			// 
			this.ProgressBarAddressKey.AccessibleDescription = resources.GetString("ProgressBarAddressKey.AccessibleDescription");
			this.ProgressBarAddressKey.AccessibleName = resources.GetString("ProgressBarAddressKey.AccessibleName");
			this.ProgressBarAddressKey.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ProgressBarAddressKey.Anchor")));
			this.ProgressBarAddressKey.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ProgressBarAddressKey.BackgroundImage")));
			this.ProgressBarAddressKey.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ProgressBarAddressKey.Dock")));
			this.ProgressBarAddressKey.Enabled = ((bool)(resources.GetObject("ProgressBarAddressKey.Enabled")));
			this.ProgressBarAddressKey.Font = ((System.Drawing.Font)(resources.GetObject("ProgressBarAddressKey.Font")));
			this.ProgressBarAddressKey.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ProgressBarAddressKey.ImeMode")));
			this.ProgressBarAddressKey.Location = ((System.Drawing.Point)(resources.GetObject("ProgressBarAddressKey.Location")));
			this.ProgressBarAddressKey.Name = "ProgressBarAddressKey";
			this.ProgressBarAddressKey.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ProgressBarAddressKey.RightToLeft")));
			this.ProgressBarAddressKey.Size = ((System.Drawing.Size)(resources.GetObject("ProgressBarAddressKey.Size")));
			this.ProgressBarAddressKey.TabIndex = ((int)(resources.GetObject("ProgressBarAddressKey.TabIndex")));
			this.ProgressBarAddressKey.Text = resources.GetString("ProgressBarAddressKey.Text");
			this.ToolTipImport.SetToolTip(this.ProgressBarAddressKey, resources.GetString("ProgressBarAddressKey.ToolTip"));
			this.ProgressBarAddressKey.Visible = ((bool)(resources.GetObject("ProgressBarAddressKey.Visible")));
			// 
			// ProgressBarActivity
			// 
			this.ProgressBarActivity.AccessibleDescription = resources.GetString("ProgressBarActivity.AccessibleDescription");
			this.ProgressBarActivity.AccessibleName = resources.GetString("ProgressBarActivity.AccessibleName");
			this.ProgressBarActivity.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ProgressBarActivity.Anchor")));
			this.ProgressBarActivity.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ProgressBarActivity.BackgroundImage")));
			this.ProgressBarActivity.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ProgressBarActivity.Dock")));
			this.ProgressBarActivity.Enabled = ((bool)(resources.GetObject("ProgressBarActivity.Enabled")));
			this.ProgressBarActivity.Font = ((System.Drawing.Font)(resources.GetObject("ProgressBarActivity.Font")));
			this.ProgressBarActivity.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ProgressBarActivity.ImeMode")));
			this.ProgressBarActivity.Location = ((System.Drawing.Point)(resources.GetObject("ProgressBarActivity.Location")));
			this.ProgressBarActivity.Name = "ProgressBarActivity";
			this.ProgressBarActivity.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ProgressBarActivity.RightToLeft")));
			this.ProgressBarActivity.Size = ((System.Drawing.Size)(resources.GetObject("ProgressBarActivity.Size")));
			this.ProgressBarActivity.TabIndex = ((int)(resources.GetObject("ProgressBarActivity.TabIndex")));
			this.ProgressBarActivity.Text = resources.GetString("ProgressBarActivity.Text");
			this.ToolTipImport.SetToolTip(this.ProgressBarActivity, resources.GetString("ProgressBarActivity.ToolTip"));
			this.ProgressBarActivity.Visible = ((bool)(resources.GetObject("ProgressBarActivity.Visible")));
			// 
			// CheckBoxRunSendOrder
			// 
			this.CheckBoxRunSendOrder.AccessibleDescription = resources.GetString("CheckBoxRunSendOrder.AccessibleDescription");
			this.CheckBoxRunSendOrder.AccessibleName = resources.GetString("CheckBoxRunSendOrder.AccessibleName");
			this.CheckBoxRunSendOrder.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckBoxRunSendOrder.Anchor")));
			this.CheckBoxRunSendOrder.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CheckBoxRunSendOrder.Appearance")));
			this.CheckBoxRunSendOrder.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckBoxRunSendOrder.BackgroundImage")));
			this.CheckBoxRunSendOrder.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxRunSendOrder.CheckAlign")));
			this.CheckBoxRunSendOrder.Checked = true;
			this.CheckBoxRunSendOrder.CheckState = System.Windows.Forms.CheckState.Checked;
			this.CheckBoxRunSendOrder.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckBoxRunSendOrder.Dock")));
			this.CheckBoxRunSendOrder.Enabled = ((bool)(resources.GetObject("CheckBoxRunSendOrder.Enabled")));
			this.CheckBoxRunSendOrder.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CheckBoxRunSendOrder.FlatStyle")));
			this.CheckBoxRunSendOrder.Font = ((System.Drawing.Font)(resources.GetObject("CheckBoxRunSendOrder.Font")));
			this.CheckBoxRunSendOrder.Image = ((System.Drawing.Image)(resources.GetObject("CheckBoxRunSendOrder.Image")));
			this.CheckBoxRunSendOrder.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxRunSendOrder.ImageAlign")));
			this.CheckBoxRunSendOrder.ImageIndex = ((int)(resources.GetObject("CheckBoxRunSendOrder.ImageIndex")));
			this.CheckBoxRunSendOrder.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckBoxRunSendOrder.ImeMode")));
			this.CheckBoxRunSendOrder.Location = ((System.Drawing.Point)(resources.GetObject("CheckBoxRunSendOrder.Location")));
			this.CheckBoxRunSendOrder.Name = "CheckBoxRunSendOrder";
			this.CheckBoxRunSendOrder.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckBoxRunSendOrder.RightToLeft")));
			this.CheckBoxRunSendOrder.Size = ((System.Drawing.Size)(resources.GetObject("CheckBoxRunSendOrder.Size")));
			this.CheckBoxRunSendOrder.TabIndex = ((int)(resources.GetObject("CheckBoxRunSendOrder.TabIndex")));
			this.CheckBoxRunSendOrder.TabStop = false;
			this.CheckBoxRunSendOrder.Text = resources.GetString("CheckBoxRunSendOrder.Text");
			this.CheckBoxRunSendOrder.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxRunSendOrder.TextAlign")));
			this.ToolTipImport.SetToolTip(this.CheckBoxRunSendOrder, resources.GetString("CheckBoxRunSendOrder.ToolTip"));
			this.CheckBoxRunSendOrder.Visible = ((bool)(resources.GetObject("CheckBoxRunSendOrder.Visible")));
			this.CheckBoxRunSendOrder.CheckedChanged += new System.EventHandler(this.CheckBoxRun_CheckedChanged);
			// 
			// CheckBoxRunIncomingOrder
			// 
			this.CheckBoxRunIncomingOrder.AccessibleDescription = resources.GetString("CheckBoxRunIncomingOrder.AccessibleDescription");
			this.CheckBoxRunIncomingOrder.AccessibleName = resources.GetString("CheckBoxRunIncomingOrder.AccessibleName");
			this.CheckBoxRunIncomingOrder.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckBoxRunIncomingOrder.Anchor")));
			this.CheckBoxRunIncomingOrder.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CheckBoxRunIncomingOrder.Appearance")));
			this.CheckBoxRunIncomingOrder.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckBoxRunIncomingOrder.BackgroundImage")));
			this.CheckBoxRunIncomingOrder.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxRunIncomingOrder.CheckAlign")));
			this.CheckBoxRunIncomingOrder.Checked = true;
			this.CheckBoxRunIncomingOrder.CheckState = System.Windows.Forms.CheckState.Checked;
			this.CheckBoxRunIncomingOrder.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckBoxRunIncomingOrder.Dock")));
			this.CheckBoxRunIncomingOrder.Enabled = ((bool)(resources.GetObject("CheckBoxRunIncomingOrder.Enabled")));
			this.CheckBoxRunIncomingOrder.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CheckBoxRunIncomingOrder.FlatStyle")));
			this.CheckBoxRunIncomingOrder.Font = ((System.Drawing.Font)(resources.GetObject("CheckBoxRunIncomingOrder.Font")));
			this.CheckBoxRunIncomingOrder.Image = ((System.Drawing.Image)(resources.GetObject("CheckBoxRunIncomingOrder.Image")));
			this.CheckBoxRunIncomingOrder.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxRunIncomingOrder.ImageAlign")));
			this.CheckBoxRunIncomingOrder.ImageIndex = ((int)(resources.GetObject("CheckBoxRunIncomingOrder.ImageIndex")));
			this.CheckBoxRunIncomingOrder.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckBoxRunIncomingOrder.ImeMode")));
			this.CheckBoxRunIncomingOrder.Location = ((System.Drawing.Point)(resources.GetObject("CheckBoxRunIncomingOrder.Location")));
			this.CheckBoxRunIncomingOrder.Name = "CheckBoxRunIncomingOrder";
			this.CheckBoxRunIncomingOrder.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckBoxRunIncomingOrder.RightToLeft")));
			this.CheckBoxRunIncomingOrder.Size = ((System.Drawing.Size)(resources.GetObject("CheckBoxRunIncomingOrder.Size")));
			this.CheckBoxRunIncomingOrder.TabIndex = ((int)(resources.GetObject("CheckBoxRunIncomingOrder.TabIndex")));
			this.CheckBoxRunIncomingOrder.TabStop = false;
			this.CheckBoxRunIncomingOrder.Text = resources.GetString("CheckBoxRunIncomingOrder.Text");
			this.CheckBoxRunIncomingOrder.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxRunIncomingOrder.TextAlign")));
			this.ToolTipImport.SetToolTip(this.CheckBoxRunIncomingOrder, resources.GetString("CheckBoxRunIncomingOrder.ToolTip"));
			this.CheckBoxRunIncomingOrder.Visible = ((bool)(resources.GetObject("CheckBoxRunIncomingOrder.Visible")));
			this.CheckBoxRunIncomingOrder.CheckedChanged += new System.EventHandler(this.CheckBoxRun_CheckedChanged);
			// 
			// CheckBoxRunSendInvoice
			// 
			this.CheckBoxRunSendInvoice.AccessibleDescription = resources.GetString("CheckBoxRunSendInvoice.AccessibleDescription");
			this.CheckBoxRunSendInvoice.AccessibleName = resources.GetString("CheckBoxRunSendInvoice.AccessibleName");
			this.CheckBoxRunSendInvoice.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckBoxRunSendInvoice.Anchor")));
			this.CheckBoxRunSendInvoice.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CheckBoxRunSendInvoice.Appearance")));
			this.CheckBoxRunSendInvoice.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckBoxRunSendInvoice.BackgroundImage")));
			this.CheckBoxRunSendInvoice.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxRunSendInvoice.CheckAlign")));
			this.CheckBoxRunSendInvoice.Checked = true;
			this.CheckBoxRunSendInvoice.CheckState = System.Windows.Forms.CheckState.Checked;
			this.CheckBoxRunSendInvoice.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckBoxRunSendInvoice.Dock")));
			this.CheckBoxRunSendInvoice.Enabled = ((bool)(resources.GetObject("CheckBoxRunSendInvoice.Enabled")));
			this.CheckBoxRunSendInvoice.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CheckBoxRunSendInvoice.FlatStyle")));
			this.CheckBoxRunSendInvoice.Font = ((System.Drawing.Font)(resources.GetObject("CheckBoxRunSendInvoice.Font")));
			this.CheckBoxRunSendInvoice.Image = ((System.Drawing.Image)(resources.GetObject("CheckBoxRunSendInvoice.Image")));
			this.CheckBoxRunSendInvoice.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxRunSendInvoice.ImageAlign")));
			this.CheckBoxRunSendInvoice.ImageIndex = ((int)(resources.GetObject("CheckBoxRunSendInvoice.ImageIndex")));
			this.CheckBoxRunSendInvoice.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckBoxRunSendInvoice.ImeMode")));
			this.CheckBoxRunSendInvoice.Location = ((System.Drawing.Point)(resources.GetObject("CheckBoxRunSendInvoice.Location")));
			this.CheckBoxRunSendInvoice.Name = "CheckBoxRunSendInvoice";
			this.CheckBoxRunSendInvoice.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckBoxRunSendInvoice.RightToLeft")));
			this.CheckBoxRunSendInvoice.Size = ((System.Drawing.Size)(resources.GetObject("CheckBoxRunSendInvoice.Size")));
			this.CheckBoxRunSendInvoice.TabIndex = ((int)(resources.GetObject("CheckBoxRunSendInvoice.TabIndex")));
			this.CheckBoxRunSendInvoice.TabStop = false;
			this.CheckBoxRunSendInvoice.Text = resources.GetString("CheckBoxRunSendInvoice.Text");
			this.CheckBoxRunSendInvoice.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxRunSendInvoice.TextAlign")));
			this.ToolTipImport.SetToolTip(this.CheckBoxRunSendInvoice, resources.GetString("CheckBoxRunSendInvoice.ToolTip"));
			this.CheckBoxRunSendInvoice.Visible = ((bool)(resources.GetObject("CheckBoxRunSendInvoice.Visible")));
			this.CheckBoxRunSendInvoice.CheckedChanged += new System.EventHandler(this.CheckBoxRun_CheckedChanged);
			// 
			// CheckBoxRunIncomingInvoice
			// 
			this.CheckBoxRunIncomingInvoice.AccessibleDescription = resources.GetString("CheckBoxRunIncomingInvoice.AccessibleDescription");
			this.CheckBoxRunIncomingInvoice.AccessibleName = resources.GetString("CheckBoxRunIncomingInvoice.AccessibleName");
			this.CheckBoxRunIncomingInvoice.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckBoxRunIncomingInvoice.Anchor")));
			this.CheckBoxRunIncomingInvoice.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CheckBoxRunIncomingInvoice.Appearance")));
			this.CheckBoxRunIncomingInvoice.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckBoxRunIncomingInvoice.BackgroundImage")));
			this.CheckBoxRunIncomingInvoice.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxRunIncomingInvoice.CheckAlign")));
			this.CheckBoxRunIncomingInvoice.Checked = true;
			this.CheckBoxRunIncomingInvoice.CheckState = System.Windows.Forms.CheckState.Checked;
			this.CheckBoxRunIncomingInvoice.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckBoxRunIncomingInvoice.Dock")));
			this.CheckBoxRunIncomingInvoice.Enabled = ((bool)(resources.GetObject("CheckBoxRunIncomingInvoice.Enabled")));
			this.CheckBoxRunIncomingInvoice.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CheckBoxRunIncomingInvoice.FlatStyle")));
			this.CheckBoxRunIncomingInvoice.Font = ((System.Drawing.Font)(resources.GetObject("CheckBoxRunIncomingInvoice.Font")));
			this.CheckBoxRunIncomingInvoice.Image = ((System.Drawing.Image)(resources.GetObject("CheckBoxRunIncomingInvoice.Image")));
			this.CheckBoxRunIncomingInvoice.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxRunIncomingInvoice.ImageAlign")));
			this.CheckBoxRunIncomingInvoice.ImageIndex = ((int)(resources.GetObject("CheckBoxRunIncomingInvoice.ImageIndex")));
			this.CheckBoxRunIncomingInvoice.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckBoxRunIncomingInvoice.ImeMode")));
			this.CheckBoxRunIncomingInvoice.Location = ((System.Drawing.Point)(resources.GetObject("CheckBoxRunIncomingInvoice.Location")));
			this.CheckBoxRunIncomingInvoice.Name = "CheckBoxRunIncomingInvoice";
			this.CheckBoxRunIncomingInvoice.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckBoxRunIncomingInvoice.RightToLeft")));
			this.CheckBoxRunIncomingInvoice.Size = ((System.Drawing.Size)(resources.GetObject("CheckBoxRunIncomingInvoice.Size")));
			this.CheckBoxRunIncomingInvoice.TabIndex = ((int)(resources.GetObject("CheckBoxRunIncomingInvoice.TabIndex")));
			this.CheckBoxRunIncomingInvoice.TabStop = false;
			this.CheckBoxRunIncomingInvoice.Text = resources.GetString("CheckBoxRunIncomingInvoice.Text");
			this.CheckBoxRunIncomingInvoice.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxRunIncomingInvoice.TextAlign")));
			this.ToolTipImport.SetToolTip(this.CheckBoxRunIncomingInvoice, resources.GetString("CheckBoxRunIncomingInvoice.ToolTip"));
			this.CheckBoxRunIncomingInvoice.Visible = ((bool)(resources.GetObject("CheckBoxRunIncomingInvoice.Visible")));
			this.CheckBoxRunIncomingInvoice.CheckedChanged += new System.EventHandler(this.CheckBoxRun_CheckedChanged);
			// 
			// CheckBoxRunContact
			// 
			this.CheckBoxRunContact.AccessibleDescription = resources.GetString("CheckBoxRunContact.AccessibleDescription");
			this.CheckBoxRunContact.AccessibleName = resources.GetString("CheckBoxRunContact.AccessibleName");
			this.CheckBoxRunContact.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckBoxRunContact.Anchor")));
			this.CheckBoxRunContact.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CheckBoxRunContact.Appearance")));
			this.CheckBoxRunContact.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckBoxRunContact.BackgroundImage")));
			this.CheckBoxRunContact.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxRunContact.CheckAlign")));
			this.CheckBoxRunContact.Checked = true;
			this.CheckBoxRunContact.CheckState = System.Windows.Forms.CheckState.Checked;
			this.CheckBoxRunContact.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckBoxRunContact.Dock")));
			this.CheckBoxRunContact.Enabled = ((bool)(resources.GetObject("CheckBoxRunContact.Enabled")));
			this.CheckBoxRunContact.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CheckBoxRunContact.FlatStyle")));
			this.CheckBoxRunContact.Font = ((System.Drawing.Font)(resources.GetObject("CheckBoxRunContact.Font")));
			this.CheckBoxRunContact.Image = ((System.Drawing.Image)(resources.GetObject("CheckBoxRunContact.Image")));
			this.CheckBoxRunContact.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxRunContact.ImageAlign")));
			this.CheckBoxRunContact.ImageIndex = ((int)(resources.GetObject("CheckBoxRunContact.ImageIndex")));
			this.CheckBoxRunContact.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckBoxRunContact.ImeMode")));
			this.CheckBoxRunContact.Location = ((System.Drawing.Point)(resources.GetObject("CheckBoxRunContact.Location")));
			this.CheckBoxRunContact.Name = "CheckBoxRunContact";
			this.CheckBoxRunContact.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckBoxRunContact.RightToLeft")));
			this.CheckBoxRunContact.Size = ((System.Drawing.Size)(resources.GetObject("CheckBoxRunContact.Size")));
			this.CheckBoxRunContact.TabIndex = ((int)(resources.GetObject("CheckBoxRunContact.TabIndex")));
			this.CheckBoxRunContact.TabStop = false;
			this.CheckBoxRunContact.Text = resources.GetString("CheckBoxRunContact.Text");
			this.CheckBoxRunContact.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxRunContact.TextAlign")));
			this.ToolTipImport.SetToolTip(this.CheckBoxRunContact, resources.GetString("CheckBoxRunContact.ToolTip"));
			this.CheckBoxRunContact.Visible = ((bool)(resources.GetObject("CheckBoxRunContact.Visible")));
			this.CheckBoxRunContact.CheckedChanged += new System.EventHandler(this.CheckBoxRun_CheckedChanged);
			// 
			// CheckBoxRunActivity
			// 
			this.CheckBoxRunActivity.AccessibleDescription = resources.GetString("CheckBoxRunActivity.AccessibleDescription");
			this.CheckBoxRunActivity.AccessibleName = resources.GetString("CheckBoxRunActivity.AccessibleName");
			this.CheckBoxRunActivity.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckBoxRunActivity.Anchor")));
			this.CheckBoxRunActivity.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CheckBoxRunActivity.Appearance")));
			this.CheckBoxRunActivity.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckBoxRunActivity.BackgroundImage")));
			this.CheckBoxRunActivity.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxRunActivity.CheckAlign")));
			this.CheckBoxRunActivity.Checked = true;
			this.CheckBoxRunActivity.CheckState = System.Windows.Forms.CheckState.Checked;
			this.CheckBoxRunActivity.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckBoxRunActivity.Dock")));
			this.CheckBoxRunActivity.Enabled = ((bool)(resources.GetObject("CheckBoxRunActivity.Enabled")));
			this.CheckBoxRunActivity.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CheckBoxRunActivity.FlatStyle")));
			this.CheckBoxRunActivity.Font = ((System.Drawing.Font)(resources.GetObject("CheckBoxRunActivity.Font")));
			this.CheckBoxRunActivity.Image = ((System.Drawing.Image)(resources.GetObject("CheckBoxRunActivity.Image")));
			this.CheckBoxRunActivity.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxRunActivity.ImageAlign")));
			this.CheckBoxRunActivity.ImageIndex = ((int)(resources.GetObject("CheckBoxRunActivity.ImageIndex")));
			this.CheckBoxRunActivity.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckBoxRunActivity.ImeMode")));
			this.CheckBoxRunActivity.Location = ((System.Drawing.Point)(resources.GetObject("CheckBoxRunActivity.Location")));
			this.CheckBoxRunActivity.Name = "CheckBoxRunActivity";
			this.CheckBoxRunActivity.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckBoxRunActivity.RightToLeft")));
			this.CheckBoxRunActivity.Size = ((System.Drawing.Size)(resources.GetObject("CheckBoxRunActivity.Size")));
			this.CheckBoxRunActivity.TabIndex = ((int)(resources.GetObject("CheckBoxRunActivity.TabIndex")));
			this.CheckBoxRunActivity.TabStop = false;
			this.CheckBoxRunActivity.Text = resources.GetString("CheckBoxRunActivity.Text");
			this.CheckBoxRunActivity.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxRunActivity.TextAlign")));
			this.ToolTipImport.SetToolTip(this.CheckBoxRunActivity, resources.GetString("CheckBoxRunActivity.ToolTip"));
			this.CheckBoxRunActivity.Visible = ((bool)(resources.GetObject("CheckBoxRunActivity.Visible")));
			this.CheckBoxRunActivity.CheckedChanged += new System.EventHandler(this.CheckBoxRun_CheckedChanged);
			// 
			// CheckBoxRunAddressKey
			// 
			this.CheckBoxRunAddressKey.AccessibleDescription = resources.GetString("CheckBoxRunAddressKey.AccessibleDescription");
			this.CheckBoxRunAddressKey.AccessibleName = resources.GetString("CheckBoxRunAddressKey.AccessibleName");
			this.CheckBoxRunAddressKey.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckBoxRunAddressKey.Anchor")));
			this.CheckBoxRunAddressKey.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CheckBoxRunAddressKey.Appearance")));
			this.CheckBoxRunAddressKey.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckBoxRunAddressKey.BackgroundImage")));
			this.CheckBoxRunAddressKey.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxRunAddressKey.CheckAlign")));
			this.CheckBoxRunAddressKey.Checked = true;
			this.CheckBoxRunAddressKey.CheckState = System.Windows.Forms.CheckState.Checked;
			this.CheckBoxRunAddressKey.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckBoxRunAddressKey.Dock")));
			this.CheckBoxRunAddressKey.Enabled = ((bool)(resources.GetObject("CheckBoxRunAddressKey.Enabled")));
			this.CheckBoxRunAddressKey.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CheckBoxRunAddressKey.FlatStyle")));
			this.CheckBoxRunAddressKey.Font = ((System.Drawing.Font)(resources.GetObject("CheckBoxRunAddressKey.Font")));
			this.CheckBoxRunAddressKey.Image = ((System.Drawing.Image)(resources.GetObject("CheckBoxRunAddressKey.Image")));
			this.CheckBoxRunAddressKey.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxRunAddressKey.ImageAlign")));
			this.CheckBoxRunAddressKey.ImageIndex = ((int)(resources.GetObject("CheckBoxRunAddressKey.ImageIndex")));
			this.CheckBoxRunAddressKey.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckBoxRunAddressKey.ImeMode")));
			this.CheckBoxRunAddressKey.Location = ((System.Drawing.Point)(resources.GetObject("CheckBoxRunAddressKey.Location")));
			this.CheckBoxRunAddressKey.Name = "CheckBoxRunAddressKey";
			this.CheckBoxRunAddressKey.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckBoxRunAddressKey.RightToLeft")));
			this.CheckBoxRunAddressKey.Size = ((System.Drawing.Size)(resources.GetObject("CheckBoxRunAddressKey.Size")));
			this.CheckBoxRunAddressKey.TabIndex = ((int)(resources.GetObject("CheckBoxRunAddressKey.TabIndex")));
			this.CheckBoxRunAddressKey.TabStop = false;
			this.CheckBoxRunAddressKey.Text = resources.GetString("CheckBoxRunAddressKey.Text");
			this.CheckBoxRunAddressKey.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxRunAddressKey.TextAlign")));
			this.ToolTipImport.SetToolTip(this.CheckBoxRunAddressKey, resources.GetString("CheckBoxRunAddressKey.ToolTip"));
			this.CheckBoxRunAddressKey.Visible = ((bool)(resources.GetObject("CheckBoxRunAddressKey.Visible")));
			this.CheckBoxRunAddressKey.CheckedChanged += new System.EventHandler(this.CheckBoxRun_CheckedChanged);
			// 
			// CheckBoxFinishClose
			// 
			this.CheckBoxFinishClose.AccessibleDescription = resources.GetString("CheckBoxFinishClose.AccessibleDescription");
			this.CheckBoxFinishClose.AccessibleName = resources.GetString("CheckBoxFinishClose.AccessibleName");
			this.CheckBoxFinishClose.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckBoxFinishClose.Anchor")));
			this.CheckBoxFinishClose.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CheckBoxFinishClose.Appearance")));
			this.CheckBoxFinishClose.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckBoxFinishClose.BackgroundImage")));
			this.CheckBoxFinishClose.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxFinishClose.CheckAlign")));
			this.CheckBoxFinishClose.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckBoxFinishClose.Dock")));
			this.CheckBoxFinishClose.Enabled = ((bool)(resources.GetObject("CheckBoxFinishClose.Enabled")));
			this.CheckBoxFinishClose.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CheckBoxFinishClose.FlatStyle")));
			this.CheckBoxFinishClose.Font = ((System.Drawing.Font)(resources.GetObject("CheckBoxFinishClose.Font")));
			this.CheckBoxFinishClose.Image = ((System.Drawing.Image)(resources.GetObject("CheckBoxFinishClose.Image")));
			this.CheckBoxFinishClose.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxFinishClose.ImageAlign")));
			this.CheckBoxFinishClose.ImageIndex = ((int)(resources.GetObject("CheckBoxFinishClose.ImageIndex")));
			this.CheckBoxFinishClose.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckBoxFinishClose.ImeMode")));
			this.CheckBoxFinishClose.Location = ((System.Drawing.Point)(resources.GetObject("CheckBoxFinishClose.Location")));
			this.CheckBoxFinishClose.Name = "CheckBoxFinishClose";
			this.CheckBoxFinishClose.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckBoxFinishClose.RightToLeft")));
			this.CheckBoxFinishClose.Size = ((System.Drawing.Size)(resources.GetObject("CheckBoxFinishClose.Size")));
			this.CheckBoxFinishClose.TabIndex = ((int)(resources.GetObject("CheckBoxFinishClose.TabIndex")));
			this.CheckBoxFinishClose.TabStop = false;
			this.CheckBoxFinishClose.Text = resources.GetString("CheckBoxFinishClose.Text");
			this.CheckBoxFinishClose.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxFinishClose.TextAlign")));
			this.ToolTipImport.SetToolTip(this.CheckBoxFinishClose, resources.GetString("CheckBoxFinishClose.ToolTip"));
			this.CheckBoxFinishClose.Visible = ((bool)(resources.GetObject("CheckBoxFinishClose.Visible")));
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
			this.ToolTipImport.SetToolTip(this.ButtonClose, resources.GetString("ButtonClose.ToolTip"));
			this.ButtonClose.Visible = ((bool)(resources.GetObject("ButtonClose.Visible")));
			this.ButtonClose.Click += new System.EventHandler(this.ButtonClose_Click);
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
			this.ToolTipImport.SetToolTip(this.label9, resources.GetString("label9.ToolTip"));
			this.label9.Visible = ((bool)(resources.GetObject("label9.Visible")));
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
			this.ToolTipImport.SetToolTip(this.label10, resources.GetString("label10.ToolTip"));
			this.label10.Visible = ((bool)(resources.GetObject("label10.Visible")));
			// 
			// LabelYear
			// 
			this.LabelYear.AccessibleDescription = resources.GetString("LabelYear.AccessibleDescription");
			this.LabelYear.AccessibleName = resources.GetString("LabelYear.AccessibleName");
			this.LabelYear.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelYear.Anchor")));
			this.LabelYear.AutoSize = ((bool)(resources.GetObject("LabelYear.AutoSize")));
			this.LabelYear.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelYear.Dock")));
			this.LabelYear.Enabled = ((bool)(resources.GetObject("LabelYear.Enabled")));
			this.LabelYear.Font = ((System.Drawing.Font)(resources.GetObject("LabelYear.Font")));
			this.LabelYear.Image = ((System.Drawing.Image)(resources.GetObject("LabelYear.Image")));
			this.LabelYear.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelYear.ImageAlign")));
			this.LabelYear.ImageIndex = ((int)(resources.GetObject("LabelYear.ImageIndex")));
			this.LabelYear.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelYear.ImeMode")));
			this.LabelYear.Location = ((System.Drawing.Point)(resources.GetObject("LabelYear.Location")));
			this.LabelYear.Name = "LabelYear";
			this.LabelYear.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelYear.RightToLeft")));
			this.LabelYear.Size = ((System.Drawing.Size)(resources.GetObject("LabelYear.Size")));
			this.LabelYear.TabIndex = ((int)(resources.GetObject("LabelYear.TabIndex")));
			this.LabelYear.Text = resources.GetString("LabelYear.Text");
			this.LabelYear.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelYear.TextAlign")));
			this.ToolTipImport.SetToolTip(this.LabelYear, resources.GetString("LabelYear.ToolTip"));
			this.LabelYear.Visible = ((bool)(resources.GetObject("LabelYear.Visible")));
			// 
			// FormMoneyS3Import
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
			this.Controls.Add(this.LabelYear);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.ButtonClose);
			this.Controls.Add(this.CheckBoxFinishClose);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.CheckBoxRunAddressKey);
			this.Controls.Add(this.CheckBoxRunActivity);
			this.Controls.Add(this.CheckBoxRunContact);
			this.Controls.Add(this.CheckBoxRunIncomingInvoice);
			this.Controls.Add(this.CheckBoxRunSendInvoice);
			this.Controls.Add(this.CheckBoxRunIncomingOrder);
			this.Controls.Add(this.CheckBoxRunSendOrder);
			this.Controls.Add(this.CheckBoxRunMoneyS3);
			this.Controls.Add(this.ProgressBarActivity);
			this.Controls.Add(this.ProgressBarAddressKey);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.ButtonShowLog);
			this.Controls.Add(this.ProgressBarIncomingOrder);
			this.Controls.Add(this.ProgressBarSendInvoice);
			this.Controls.Add(this.ProgressBarIncomingInvoice);
			this.Controls.Add(this.ProgressBarContact);
			this.Controls.Add(this.StatusBarImport);
			this.Controls.Add(this.ProgressBarSendOrder);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.ButtonImport);
			this.Controls.Add(this.ProgressBarMoneyS3);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "FormMoneyS3Import";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.ToolTipImport.SetToolTip(this, resources.GetString("$this.ToolTip"));
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FormMoneyS3Import_Closing);
			this.Load += new System.EventHandler(this.FormMoneyS3Import_Load);
			((System.ComponentModel.ISupportInitialize)(this.StatusBarPanel)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Clears the reference before any Close, so the Closing handler's StopThread finds no
		/// thread and returns at once instead of stopping it a second time. The form closes itself
		/// only for an automatic run or when "close when finished" was taken at start.
		/// </summary>
		private void NullThread() {
			ThreadImport = null;
			// Restores the default cursor, undoing the AppStarting cursor set when the import
			// began.
			this.Cursor = Cursors.Default;
			if (AutomaticRun || FinishClose)
				Close();
		}

		/// <summary>
		/// Does nothing when no import is running, so it can be called on every close.
		/// </summary>
		private void StopThread() {
			if (ThreadImport != null) {
				SetStatusBar(Language.GetTranslationS("FormMoneyS3Import.ImportBeingStop"));
				// Join blocks the UI thread until the aborted import has really ended, so the
				// final status and button reset come after it.
				ThreadImport.Abort();
				// Abort raises a ThreadAbortException in the import thread. Join then waits for
				// that thread to unwind before the button is reset.
				ThreadImport.Join();
				SetStatusBar(Language.GetTranslationS("FormMoneyS3Import.ImportStopByUser"));
				this.ButtonImport.Text = ImportButton;
				this.ToolTipImport.SetToolTip(this.ButtonImport,this.ImportButtonToolTip);
				NullThread();
			}
		}
		private void SetStatusBar(string text) {
			// The status bar has a single panel; all status text goes there.
			StatusBarImport.Panels[0].Text = text;
		}
		/// <summary>
		/// Called when a run starts and again on each Year event. It leaves each bar's Minimum and
		/// Maximum unchanged.
		/// </summary>
		private void ProgressBarToZero() {
			this.ProgressBarMoneyS3.Value = 0;
			this.ProgressBarAddressKey.Value = 0;
			this.ProgressBarActivity.Value = 0;
			this.ProgressBarContact.Value = 0;
			this.ProgressBarIncomingInvoice.Value = 0;
			this.ProgressBarSendInvoice.Value = 0;
			this.ProgressBarIncomingOrder.Value = 0;
			this.ProgressBarSendOrder.Value = 0;
		}
		/// <summary>
		/// Stores each of the nine checkbox states under the same key the constructor reads.
		/// </summary>
		private void SaveSettings() {
			ExtendedConfigurationSettings appsettings = new ExtendedConfigurationSettings();
			// Stored through bool.ToString as "True"/"False", which bool.Parse in the constructor
			// reads back.
			appsettings["RunMoneyS3"] = this.CheckBoxRunMoneyS3.Checked.ToString();
			appsettings["RunAddressKey"] = this.CheckBoxRunAddressKey.Checked.ToString();
			appsettings["RunActivity"] = this.CheckBoxRunActivity.Checked.ToString();
			appsettings["RunContact"] = this.CheckBoxRunContact.Checked.ToString();
			appsettings["RunIncomingInvoice"] = this.CheckBoxRunIncomingInvoice.Checked.ToString();
			appsettings["RunSendInvoice"] = this.CheckBoxRunSendInvoice.Checked.ToString();
			appsettings["RunIncomingOrder"] = this.CheckBoxRunIncomingOrder.Checked.ToString();
			appsettings["RunSendOrder"] = this.CheckBoxRunSendOrder.Checked.ToString();
			appsettings["ImportFinishClose"] = this.CheckBoxFinishClose.Checked.ToString();
		}
		/// <summary>
		/// Doubles as Stop while an import thread exists. It is called with null arguments from
		/// Load for an automatic run.
		/// </summary>
		public void ButtonImport_Click(object sender, EventArgs e) {
			// A non-null thread means an import is running, so the click acts as Stop instead of
			// Start.
			if (ThreadImport != null) {
				// Both flags are cleared before stopping, because NullThread closes the form if
				// either is set. A manual stop therefore leaves the dialog open.
				AutomaticRun = false;
				FinishClose = false;
				StopThread();
			}
			else {
				// The cursor and button change first, so the dialog shows a run as started even
				// before the thread's first event arrives.
				this.Cursor = Cursors.AppStarting;
				ProgressBarToZero();
				this.ButtonImport.Text = StopButton;
				this.ToolTipImport.SetToolTip(this.ButtonImport,this.StopButtonToolTip);
				// A new MainClass is created for each run. Its Run* flags are static fields and
				// were set earlier by the checkbox handler.
				MainClass mc = new MainClass(new TALTERIA.CRM.CRMManager.Language());
				// Subscribed before the thread starts so the first progress events are not missed.
				mc.OnGetProcessInfo += new MainClass.GetProcessInfo(mc_OnGetProcessInfo);
				// RunImport runs on the new thread. The form keeps no other reference to mc; it
				// hears from mc only through the progress event.
				ThreadStart ts = new ThreadStart(mc.RunImport);
				ThreadImport = new Thread(ts);
				ThreadImport.Name = "Import";
				// The checkbox is read once at start, so changing it during a run has no effect on
				// closing.
				FinishClose = CheckBoxFinishClose.Checked;
				ThreadImport.Start();
			}
		}
		private void mc_OnGetProcessInfo(object sender, ProcessInfo pi) {
			// Events come from the import thread; they are queued to the UI thread without
			// waiting, so a UI thread joined in StopThread cannot block the import thread.
			if (this.InvokeRequired) {
				// The marshalled call comes back into this method on the UI thread with the same
				// arguments. There InvokeRequired is false, so it goes on to the switch.
				this.BeginInvoke(new MainClass.GetProcessInfo(mc_OnGetProcessInfo), new object[] {sender, pi});
				return;
			}
			// An EntityType not listed below leaves pr null and entityType empty. Its status text
			// then has no entity prefix and no bar moves.
			ProgressBar pr = null;
			string entityType = string.Empty;
			// Maps the entity to its translated display name and its bar. For example, Contact
			// selects the contact name and ProgressBarContact.
			switch (pi.EntityType) {
				case ProcessInfo.EntityTypes.None:
					// The whole-import entity has no progress bar, so pr stays null.
					entityType = Language.GetTranslationS("FormMoneyS3Import.EntityImport");
					pr = null;
					break;
				case ProcessInfo.EntityTypes.MoneyS3:
					entityType = Language.GetTranslationS("FormMoneyS3Import.EntityMoneyS3");
					pr = ProgressBarMoneyS3;
					break;
				case ProcessInfo.EntityTypes.AddressKey:
					entityType = Language.GetTranslationS("FormMoneyS3Import.EntityAddressKey");
					pr = ProgressBarAddressKey;
					break;
				case ProcessInfo.EntityTypes.Activity:
					entityType = Language.GetTranslationS("FormMoneyS3Import.EntityActivity");
					// Setting Checked raises CheckedChanged only when the value differs from the
					// designer's true. So only boxes loaded as false push their value into
					// MainClass here. A missing key means true. bool.Parse accepts only
					// "True"/"False" (any case) and throws otherwise.
					pr = ProgressBarActivity;
					break;
				case ProcessInfo.EntityTypes.Contact:
					entityType = Language.GetTranslationS("FormMoneyS3Import.EntityContact");
					pr = ProgressBarContact;
					break;
				case ProcessInfo.EntityTypes.IncomingInvoice:
					entityType = Language.GetTranslationS("FormMoneyS3Import.EntityIncomingInvoice");
					pr = ProgressBarIncomingInvoice;
					break;
				case ProcessInfo.EntityTypes.SendInvoice:
					entityType = Language.GetTranslationS("FormMoneyS3Import.EntitySendInvoice");
					pr = ProgressBarSendInvoice;
					break;
				case ProcessInfo.EntityTypes.IncomingOrder:
					entityType = Language.GetTranslationS("FormMoneyS3Import.EntityIncomingOrder");
					pr = ProgressBarIncomingOrder;
					break;
				case ProcessInfo.EntityTypes.SendOrder:
					entityType = Language.GetTranslationS("FormMoneyS3Import.EntitySendOrder");
					pr = ProgressBarSendOrder;
					break;
			}
			// A non-empty message is shown as is and the switch below is skipped. The one
			// exception is Year, whose message carries the text for LabelYear.
			if (pi.Message != string.Empty && pi.InfoType != ProcessInfo.InfoTypes.Year)
				SetStatusBar(pi.Message);
			else
				switch (pi.InfoType) {
					case ProcessInfo.InfoTypes.Year:
						// Each new year restarts all bars from zero, so they show progress within
						// the current year only.
						ProgressBarToZero();
						this.LabelYear.Text = pi.Message;
						// Year events reuse the "was started" text with the entity name. The year
						// itself appears only in LabelYear.
						SetStatusBar(entityType+Language.GetTranslationS("FormMoneyS3Import.WasStarted"));
						break;
					case ProcessInfo.InfoTypes.Start:
						SetStatusBar(entityType+Language.GetTranslationS("FormMoneyS3Import.WasStarted"));
						break;
					case ProcessInfo.InfoTypes.Finish:
						// For example, Finish with entity Contact shows the contact name plus the
						// finished text and leaves the thread running.
						SetStatusBar(entityType+Language.GetTranslationS("FormMoneyS3Import.WasFinished"));
						// Only a Finish with no entity type means the whole import has ended.
						// Per-entity Finish events just update the status text.
						if (pi.EntityType == ProcessInfo.EntityTypes.None) {
							// The year label is cleared and the button is returned to Import
							// before NullThread, which may close the form for automatic or
							// close-on-finish runs.
							this.LabelYear.Text = string.Empty; 
							this.ButtonImport.Text = ImportButton;
							this.ToolTipImport.SetToolTip(this.ButtonImport,this.ImportButtonToolTip);
							NullThread();
						}
						break;
					case ProcessInfo.InfoTypes.Process:
						// The entity name, with its first letter lowered, and the done count are
						// placed into the translated sentence.
						SetStatusBar(string.Format(Language.GetTranslationS("FormMoneyS3Import.Processing"),Dorledex.MoneyS3.Services.Services.FirstLetterToLower(entityType),pi.Done));
						break;
					case ProcessInfo.InfoTypes.Error:
						// An error without an entity type ends the whole run. An entity error only
						// reports and lets the import go on.
						if (pi.EntityType == ProcessInfo.EntityTypes.None) {
							// The button is reset the same way as at a normal finish. NullThread
							// may close the form here as well.
							SetStatusBar(Language.GetTranslationS("FormMoneyS3Import.ImportError"));
							this.ButtonImport.Text = ImportButton;
							this.ToolTipImport.SetToolTip(this.ButtonImport,this.ImportButtonToolTip);
							NullThread();
						}	
						else
							SetStatusBar(entityType+Language.GetTranslationS("FormMoneyS3Import.EndWithError"));
						break;
				}
			// Runs for every event, including those whose message went straight to the status bar.
			// pi.Done must lie within the bar's Minimum..Maximum, or setting Value throws.
			if (pr != null) 
				pr.Value = pi.Done;
		}
		private void ButtonShowLog_Click(object sender, EventArgs e)
		{
			// Opens the same user log path that the constructor gave to the FileAppenderForUser
			// appender.
			Services.FormsServices.ShowLogFile(LogFile);
		}
		private void CheckBoxRun_CheckedChanged(object sender, System.EventArgs e)
		{
			// Dispatches on the control's Name string, so renaming a checkbox silently stops its
			// flag from being set. The MainClass flags are static, shared by every import started
			// afterwards.
			CheckBox cb = sender as CheckBox;
			// A sender that is not a CheckBox, or a name not listed below, changes no flag.
			// CheckBoxFinishClose never reaches this handler.
			if (cb!=null)
				switch (cb.Name) {
					case "CheckBoxRunMoneyS3":
						MainClass.RunMoneyS3 = cb.Checked;
						break;
					case "CheckBoxRunAddressKey":
						MainClass.RunAddressKey = cb.Checked;
						break;
					case "CheckBoxRunActivity":
						MainClass.RunActivity = cb.Checked;
						break;
					case "CheckBoxRunContact":
						MainClass.RunContact = cb.Checked;
						break;
					case "CheckBoxRunIncomingInvoice":
						MainClass.RunIncomingInvoice = cb.Checked;
						break;
					case "CheckBoxRunSendInvoice":
						MainClass.RunSendInvoice = cb.Checked;
						break;
					case "CheckBoxRunIncomingOrder":
						MainClass.RunIncomingOrder = cb.Checked;
						break;
					case "CheckBoxRunSendOrder":
						MainClass.RunSendOrder = cb.Checked;
						break;
				}
		}

		private void ButtonClose_Click(object sender, System.EventArgs e)
		{
			// Goes through the Closing handler, which stops a running import before it saves the
			// settings.
			Close();
		}

	}
}
