using System;
using System.Drawing;
using System.Windows.Forms;
using CRMS3Manager.Entities;
using CRMS3Manager.Services;
using TALTERIA.CRM.CRMManager;

namespace CRMS3Manager
{
	/// <summary>
	/// Import wizard step 5: runs the import and lists its messages. It is the last step, so
	/// closing it ends the wizard.
	/// </summary>
	public class FormImportStep5 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Only Previous sets this. Closing after an import, or without one, ends the wizard.
		/// </summary>
		private bool NextStep = false;
		private ListBox ListBoxLog = new ListBox();
		private Button ButtonImport;
		private Button ButtonPrevious;

		public FormImportStep5()
		{
			Text = Language.GetTranslationS("FormImportStep5.Title");
			FormBorderStyle = FormBorderStyle.FixedSingle;
			StartPosition = FormStartPosition.CenterScreen;
			MaximizeBox = false;
			ClientSize = new Size(560, 330);
			ListBoxLog.SetBounds(10, 10, 540, 275);
			ListBoxLog.HorizontalScrollbar = true;
			Controls.Add(ListBoxLog);
			ButtonPrevious = AddButton("FormImportStep5.Previous", 305, new EventHandler(ButtonPrevious_Click));
			ButtonImport = AddButton("FormImportStep5.Import", 390, new EventHandler(ButtonImport_Click));
			AddButton("FormImportStep5.Close", 475, new EventHandler(ButtonClose_Click));
			Closing += new System.ComponentModel.CancelEventHandler(FormImportStep5_Closing);
		}

		private Button AddButton(string key, int left, EventHandler click)
		{
			Button button = new Button();
			button.Text = Language.GetTranslationS(key);
			button.SetBounds(left, 295, 75, 25);
			button.Click += click;
			Controls.Add(button);
			return button;
		}

		private void ButtonImport_Click(object sender, EventArgs e)
		{
			// Import and Previous are never enabled again on this form, so only Close is left
			// after an import has started.
			ButtonImport.Enabled = ButtonPrevious.Enabled = false;
			Cursor = Cursors.WaitCursor;
			ImporterServices services = new ImporterServices();
			services.MyImporterDataLayer.OnProcessInfo += new DataLayer.ImporterDataLayer.ProcessInfoHandler(DataLayer_OnProcessInfo);
			// The cursor is reset only after ImportData has returned.
			services.ImportData();
			Cursor = Cursors.Default;
		}

		private void DataLayer_OnProcessInfo(object sender, ProcessInfo info)
		{
			string text = info.Message;
			// The exception text is added after a colon, as in "message: exception message".
			if (info.Exception != null)
				text += ": " + info.Exception.Message;
			ListBoxLog.Items.Add(text);
			// Update repaints the list straight away, so each message shows while the import call
			// still holds the form's thread.
			ListBoxLog.Update();
		}

		private void ButtonPrevious_Click(object sender, EventArgs e)
		{
			NextStep = true;
			FormMain.NextForm = new FormImportStep4();
			Close();
		}

		private void ButtonClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void FormImportStep5_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (!NextStep)
				FormsServices.ReallyCloseImportWizard();
		}
	}
}
