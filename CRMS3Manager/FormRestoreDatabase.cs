/*
 * Lists the database backups returned by DatabaseSettingsServices.GetBackups and restores the one
 * the user picks. The constructor binds the list so that each entry shows its creation date and
 * carries its file name as the selected value. The Restore handler passes that file name to
 * RestoreDatabase under a wait cursor. It then reports success and closes the form, or shows the
 * exception and leaves the form open. Close simply dismisses the form.
 */
#region Using Directives
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;

using TALTERIA.CRM.CRMManager;

using Talteria.CRM.Core.Services;

using CRMS3Manager.Services;
#endregion

namespace CRMS3Manager
{
	public class FormRestoreDatabase : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox ListBoxBackups;
		private System.Windows.Forms.Button ButtonRestore;
		private System.Windows.Forms.Button ButtonClose;

		private System.ComponentModel.Container components = null;

		public FormRestoreDatabase()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The binding has to come after InitializeComponent, because the list box does not
			// exist before then. It also has to come before the Enabled check below, which counts
			// the bound rows.
			this.ListBoxBackups.DataSource = DatabaseSettingsServices.GetBackups();
			this.ListBoxBackups.DisplayMember = "CreatedDate";
			// SelectedValue yields the FileName of the chosen backup, which is what
			// RestoreDatabase receives. The user only sees CreatedDate.
			this.ListBoxBackups.ValueMember = "FileName";

			// ButtonRestore_Click reads SelectedValue, so the button stays disabled when
			// GetBackups returns no rows and nothing can be selected.
			this.ButtonRestore.Enabled = (this.ListBoxBackups.Items.Count > 0);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, where disposing is
			// true. The base call runs in both cases.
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormRestoreDatabase));
			this.ListBoxBackups = new System.Windows.Forms.ListBox();
			this.ButtonRestore = new System.Windows.Forms.Button();
			this.ButtonClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// ListBoxBackups
			// 
			this.ListBoxBackups.AccessibleDescription = resources.GetString("ListBoxBackups.AccessibleDescription");
			this.ListBoxBackups.AccessibleName = resources.GetString("ListBoxBackups.AccessibleName");
			this.ListBoxBackups.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ListBoxBackups.Anchor")));
			this.ListBoxBackups.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ListBoxBackups.BackgroundImage")));
			this.ListBoxBackups.ColumnWidth = ((int)(resources.GetObject("ListBoxBackups.ColumnWidth")));
			this.ListBoxBackups.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ListBoxBackups.Dock")));
			this.ListBoxBackups.Enabled = ((bool)(resources.GetObject("ListBoxBackups.Enabled")));
			this.ListBoxBackups.Font = ((System.Drawing.Font)(resources.GetObject("ListBoxBackups.Font")));
			this.ListBoxBackups.HorizontalExtent = ((int)(resources.GetObject("ListBoxBackups.HorizontalExtent")));
			this.ListBoxBackups.HorizontalScrollbar = ((bool)(resources.GetObject("ListBoxBackups.HorizontalScrollbar")));
			this.ListBoxBackups.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ListBoxBackups.ImeMode")));
			this.ListBoxBackups.IntegralHeight = ((bool)(resources.GetObject("ListBoxBackups.IntegralHeight")));
			this.ListBoxBackups.ItemHeight = ((int)(resources.GetObject("ListBoxBackups.ItemHeight")));
			this.ListBoxBackups.Location = ((System.Drawing.Point)(resources.GetObject("ListBoxBackups.Location")));
			this.ListBoxBackups.Name = "ListBoxBackups";
			this.ListBoxBackups.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ListBoxBackups.RightToLeft")));
			this.ListBoxBackups.ScrollAlwaysVisible = ((bool)(resources.GetObject("ListBoxBackups.ScrollAlwaysVisible")));
			this.ListBoxBackups.Size = ((System.Drawing.Size)(resources.GetObject("ListBoxBackups.Size")));
			this.ListBoxBackups.TabIndex = ((int)(resources.GetObject("ListBoxBackups.TabIndex")));
			this.ListBoxBackups.Visible = ((bool)(resources.GetObject("ListBoxBackups.Visible")));
			// 
			// ButtonRestore
			// 
			this.ButtonRestore.AccessibleDescription = resources.GetString("ButtonRestore.AccessibleDescription");
			this.ButtonRestore.AccessibleName = resources.GetString("ButtonRestore.AccessibleName");
			this.ButtonRestore.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ButtonRestore.Anchor")));
			this.ButtonRestore.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ButtonRestore.BackgroundImage")));
			this.ButtonRestore.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ButtonRestore.Dock")));
			this.ButtonRestore.Enabled = ((bool)(resources.GetObject("ButtonRestore.Enabled")));
			this.ButtonRestore.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ButtonRestore.FlatStyle")));
			this.ButtonRestore.Font = ((System.Drawing.Font)(resources.GetObject("ButtonRestore.Font")));
			this.ButtonRestore.Image = ((System.Drawing.Image)(resources.GetObject("ButtonRestore.Image")));
			this.ButtonRestore.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonRestore.ImageAlign")));
			this.ButtonRestore.ImageIndex = ((int)(resources.GetObject("ButtonRestore.ImageIndex")));
			this.ButtonRestore.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ButtonRestore.ImeMode")));
			this.ButtonRestore.Location = ((System.Drawing.Point)(resources.GetObject("ButtonRestore.Location")));
			this.ButtonRestore.Name = "ButtonRestore";
			this.ButtonRestore.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ButtonRestore.RightToLeft")));
			this.ButtonRestore.Size = ((System.Drawing.Size)(resources.GetObject("ButtonRestore.Size")));
			this.ButtonRestore.TabIndex = ((int)(resources.GetObject("ButtonRestore.TabIndex")));
			this.ButtonRestore.Text = resources.GetString("ButtonRestore.Text");
			this.ButtonRestore.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonRestore.TextAlign")));
			this.ButtonRestore.Visible = ((bool)(resources.GetObject("ButtonRestore.Visible")));
			this.ButtonRestore.Click += new System.EventHandler(this.ButtonRestore_Click);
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
			// FormRestoreDatabase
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
																		  this.ButtonClose,
																		  this.ButtonRestore,
																		  this.ListBoxBackups});
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "FormRestoreDatabase";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.ResumeLayout(false);

		}
		#endregion

		private void ButtonRestore_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				// The success message and Close run only if RestoreDatabase returns without
				// throwing. Any exception goes to the catch below.
				DatabaseSettingsServices.RestoreDatabase(this.ListBoxBackups.SelectedValue.ToString());
				this.Cursor = Cursors.Default;
				MessageBox.Show(Language.GetTranslationS("FormRestoreDatabase.DbRestoreOK"), Language.GetTranslationS("FormRestoreDatabase.DbRestoreOKTitle"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				this.Close();
			}
			catch(Exception e2)
			{
				// A failed restore skips the cursor reset above, so the wait cursor is cleared
				// here. The dialog stays open for another try.
				this.Cursor = Cursors.Default;
				FormsServices.ShowException(e2, Language.GetTranslationS("FormRestoreDatabase.DbRestoreBadTitle"), Language.GetTranslationS("FormRestoreDatabase.DbRestoreBad"));
			}
		}

		/// <summary>
		/// InitializeComponent sets ControlBox to false, so the title bar has no close box. This
		/// button is the visible way to leave without restoring.
		/// </summary>
		private void ButtonClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
