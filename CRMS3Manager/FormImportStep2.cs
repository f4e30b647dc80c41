/*
 * Wizard step where the user enters the import connection string. The string lives in
 * ImporterServices.ImportConnectionString: it is loaded from there when the form is built and
 * written back on every edit. Test and Next are enabled only while the trimmed text is non-empty.
 * Next and Previous set NextStep, put the following form in FormMain.NextForm and close this one.
 * Any other close leaves NextStep false, which makes the Closing handler call
 * FormsServices.ReallyCloseImportWizard.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using CRMS3Manager;
using TALTERIA.CRM.CRMManager;
using CRMS3Manager.Services;


namespace CRMS3Manager
{
	/// <summary>
	/// Summary description for FormImportStep2.
	/// </summary>
	public class FormImportStep2 : System.Windows.Forms.Form
	{

		/// <summary>
		/// True when the form closes to move between steps rather than to abandon the wizard; the
		/// Closing handler reads it.
		/// </summary>
		public bool NextStep
		{
			get { return _NextStep; }
			set { _NextStep = value; }
		}

        #region GUI code

        private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox TextBoxConnectionString;
		private System.Windows.Forms.Button ButtonBuildConnectionString;
		private System.Windows.Forms.Button ButtonNext;
		private System.Windows.Forms.Button ButtonPrevious;
		private System.Windows.Forms.Button ButtonTest;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button ButtonClose;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private bool _NextStep = false;

		#endregion GUI code

		public FormImportStep2()
		{
			InitializeComponent();
			// The Init calls below read this text, so it must be set first.
			TextBoxConnectionString.Text = ImporterServices.ImportConnectionString;
			InitTestButton();
			InitNextButton();
		}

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

		/// <summary>
		/// Runs on every close, including the Close button.
		/// </summary>
		private void FormImportStep2_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
			if (!this.NextStep)
				FormsServices.ReallyCloseImportWizard();
		}
		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormImportStep2));
            this.label1 = new System.Windows.Forms.Label();
            this.TextBoxConnectionString = new System.Windows.Forms.TextBox();
            this.ButtonBuildConnectionString = new System.Windows.Forms.Button();
            this.ButtonNext = new System.Windows.Forms.Button();
            this.ButtonPrevious = new System.Windows.Forms.Button();
            this.ButtonTest = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ButtonClose = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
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
            // TextBoxConnectionString
            // 
            this.TextBoxConnectionString.AccessibleDescription = resources.GetString("TextBoxConnectionString.AccessibleDescription");
            this.TextBoxConnectionString.AccessibleName = resources.GetString("TextBoxConnectionString.AccessibleName");
            this.TextBoxConnectionString.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("TextBoxConnectionString.Anchor")));
            this.TextBoxConnectionString.AutoSize = ((bool)(resources.GetObject("TextBoxConnectionString.AutoSize")));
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
            this.TextBoxConnectionString.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("TextBoxConnectionString.RightToLeft")));
            this.TextBoxConnectionString.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("TextBoxConnectionString.ScrollBars")));
            this.TextBoxConnectionString.Size = ((System.Drawing.Size)(resources.GetObject("TextBoxConnectionString.Size")));
            this.TextBoxConnectionString.TabIndex = ((int)(resources.GetObject("TextBoxConnectionString.TabIndex")));
            this.TextBoxConnectionString.Text = resources.GetString("TextBoxConnectionString.Text");
            this.TextBoxConnectionString.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("TextBoxConnectionString.TextAlign")));
            this.TextBoxConnectionString.Visible = ((bool)(resources.GetObject("TextBoxConnectionString.Visible")));
            this.TextBoxConnectionString.WordWrap = ((bool)(resources.GetObject("TextBoxConnectionString.WordWrap")));
            this.TextBoxConnectionString.TextChanged += new System.EventHandler(this.TextBoxConnectionString_TextChanged);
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
            this.ButtonBuildConnectionString.Visible = ((bool)(resources.GetObject("ButtonBuildConnectionString.Visible")));
            this.ButtonBuildConnectionString.Click += new System.EventHandler(this.ButtonBuildConnectionString_Click);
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
            // ButtonPrevious
            // 
            this.ButtonPrevious.AccessibleDescription = resources.GetString("ButtonPrevious.AccessibleDescription");
            this.ButtonPrevious.AccessibleName = resources.GetString("ButtonPrevious.AccessibleName");
            this.ButtonPrevious.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ButtonPrevious.Anchor")));
            this.ButtonPrevious.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ButtonPrevious.BackgroundImage")));
            this.ButtonPrevious.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ButtonPrevious.Dock")));
            this.ButtonPrevious.Enabled = ((bool)(resources.GetObject("ButtonPrevious.Enabled")));
            this.ButtonPrevious.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ButtonPrevious.FlatStyle")));
            this.ButtonPrevious.Font = ((System.Drawing.Font)(resources.GetObject("ButtonPrevious.Font")));
            this.ButtonPrevious.Image = ((System.Drawing.Image)(resources.GetObject("ButtonPrevious.Image")));
            this.ButtonPrevious.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonPrevious.ImageAlign")));
            this.ButtonPrevious.ImageIndex = ((int)(resources.GetObject("ButtonPrevious.ImageIndex")));
            this.ButtonPrevious.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ButtonPrevious.ImeMode")));
            this.ButtonPrevious.Location = ((System.Drawing.Point)(resources.GetObject("ButtonPrevious.Location")));
            this.ButtonPrevious.Name = "ButtonPrevious";
            this.ButtonPrevious.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ButtonPrevious.RightToLeft")));
            this.ButtonPrevious.Size = ((System.Drawing.Size)(resources.GetObject("ButtonPrevious.Size")));
            this.ButtonPrevious.TabIndex = ((int)(resources.GetObject("ButtonPrevious.TabIndex")));
            this.ButtonPrevious.Text = resources.GetString("ButtonPrevious.Text");
            this.ButtonPrevious.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonPrevious.TextAlign")));
            this.ButtonPrevious.Visible = ((bool)(resources.GetObject("ButtonPrevious.Visible")));
            this.ButtonPrevious.Click += new System.EventHandler(this.ButtonPrevious_Click);
            // 
            // ButtonTest
            // 
            this.ButtonTest.AccessibleDescription = resources.GetString("ButtonTest.AccessibleDescription");
            this.ButtonTest.AccessibleName = resources.GetString("ButtonTest.AccessibleName");
            this.ButtonTest.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ButtonTest.Anchor")));
            this.ButtonTest.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ButtonTest.BackgroundImage")));
            this.ButtonTest.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ButtonTest.Dock")));
            this.ButtonTest.Enabled = ((bool)(resources.GetObject("ButtonTest.Enabled")));
            this.ButtonTest.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ButtonTest.FlatStyle")));
            this.ButtonTest.Font = ((System.Drawing.Font)(resources.GetObject("ButtonTest.Font")));
            this.ButtonTest.Image = ((System.Drawing.Image)(resources.GetObject("ButtonTest.Image")));
            this.ButtonTest.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonTest.ImageAlign")));
            this.ButtonTest.ImageIndex = ((int)(resources.GetObject("ButtonTest.ImageIndex")));
            this.ButtonTest.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ButtonTest.ImeMode")));
            this.ButtonTest.Location = ((System.Drawing.Point)(resources.GetObject("ButtonTest.Location")));
            this.ButtonTest.Name = "ButtonTest";
            this.ButtonTest.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ButtonTest.RightToLeft")));
            this.ButtonTest.Size = ((System.Drawing.Size)(resources.GetObject("ButtonTest.Size")));
            this.ButtonTest.TabIndex = ((int)(resources.GetObject("ButtonTest.TabIndex")));
            this.ButtonTest.Text = resources.GetString("ButtonTest.Text");
            this.ButtonTest.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonTest.TextAlign")));
            this.ButtonTest.Visible = ((bool)(resources.GetObject("ButtonTest.Visible")));
            this.ButtonTest.Click += new System.EventHandler(this.ButtonTest_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.AccessibleDescription = resources.GetString("groupBox1.AccessibleDescription");
            this.groupBox1.AccessibleName = resources.GetString("groupBox1.AccessibleName");
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBox1.Anchor")));
            this.groupBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBox1.BackgroundImage")));
            this.groupBox1.Controls.Add(this.TextBoxConnectionString);
            this.groupBox1.Controls.Add(this.ButtonTest);
            this.groupBox1.Controls.Add(this.ButtonBuildConnectionString);
            this.groupBox1.Controls.Add(this.label1);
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
            // FormImportStep2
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
            this.Controls.Add(this.ButtonClose);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.ButtonPrevious);
            this.Controls.Add(this.ButtonNext);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "FormImportStep2";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FormImportStep2_Closing);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		private void ButtonClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void ButtonBuildConnectionString_Click(object sender, System.EventArgs e)
		{
			FormsServices.BuildConnectionString(this.TextBoxConnectionString);
		}

		private void ButtonNext_Click(object sender, System.EventArgs e)
		{
			// Must be set before Close, or the Closing handler would end the whole wizard.
			NextStep = true;
			FormMain.NextForm = new FormImportStep3();
			this.Close();
		}

		private void ButtonPrevious_Click(object sender, System.EventArgs e)
		{
			NextStep = true;
			FormMain.NextForm = new FormImportStep1();
			this.Close();
		}

		private void ButtonTest_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			try
			{
				// Tests the shared ImportConnectionString, which TextChanged keeps equal to the
				// box's text.
				ImporterServices.TestImportConnection();
				MessageBox.Show(Language.GetTranslationS("FormImportStep2.TestOK"), Language.GetTranslationS("FormImportStep2.TestOKTitle"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch(Exception err)
			{
				FormsServices.ShowException(err, Language.GetTranslationS("FormImportStep2.TestBadTitle"), Language.GetTranslationS("FormImportStep2.TestBad"));
			}
			// Reached on success and on failure, since the catch takes every exception.
			this.Cursor = Cursors.Default;
		}

		private void TextBoxConnectionString_TextChanged(object sender, System.EventArgs e)
		{
			ImporterServices.ImportConnectionString = TextBoxConnectionString.Text;
			InitTestButton();
			InitNextButton();
		}

		private void InitTestButton()
		{
			// Whitespace-only text counts as empty; for example "   " trims to length 0 and
			// disables Test.
			if (TextBoxConnectionString.Text.Trim().Length == 0)
				ButtonTest.Enabled = false;
			else
				ButtonTest.Enabled = true;
		}

		private void InitNextButton()
		{
			if (TextBoxConnectionString.Text.Trim().Length == 0)
				ButtonNext.Enabled = false;
			else
				ButtonNext.Enabled = true;
		}
	}
}
