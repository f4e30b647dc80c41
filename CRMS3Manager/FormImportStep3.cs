using System;
using System.Drawing;
using System.Windows.Forms;
using CRMS3Manager.Services;
using TALTERIA.CRM.CRMManager;

namespace CRMS3Manager
{
	/// <summary>
	/// Import wizard step 3: shows the first rows of the source and its number of columns.
	/// </summary>
	public class FormImportStep3 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Previous and Next set this before Close, so Closing knows the wizard moves on. Any other
		/// close, by button or title bar, leaves it false and ends the whole wizard.
		/// </summary>
		private bool NextStep = false;
		private DataGrid DataGridDemo = new DataGrid();
		private Label LabelFields = new Label();

		public FormImportStep3()
		{
			Text = Language.GetTranslationS("FormImportStep3.Title");
			FormBorderStyle = FormBorderStyle.FixedSingle;
			StartPosition = FormStartPosition.CenterScreen;
			MaximizeBox = false;
			ClientSize = new Size(560, 330);
			LabelFields.SetBounds(10, 10, 540, 20);
			DataGridDemo.SetBounds(10, 35, 540, 250);
			DataGridDemo.ReadOnly = true;
			Controls.Add(LabelFields);
			Controls.Add(DataGridDemo);
			AddButton("FormImportStep3.Previous", 305, new EventHandler(ButtonPrevious_Click));
			Button next = AddButton("FormImportStep3.Next", 390, new EventHandler(ButtonNext_Click));
			AddButton("FormImportStep3.Close", 475, new EventHandler(ButtonClose_Click));
			Closing += new System.ComponentModel.CancelEventHandler(FormImportStep3_Closing);
			try
			{
				LabelFields.Text = string.Format(Language.GetTranslationS("FormImportStep3.NumberOfFields"), ImporterServices.GetNumberOfImportFields());
				// Only the first table of the demo data set is shown.
				DataGridDemo.DataSource = ImporterServices.GetDemoImportData().Tables[0];
			}
			catch (Exception ex)
			{
				// If the field count or the demo rows cannot be read, Next stays disabled so the
				// wizard cannot go past this source. Previous and Close still work.
				next.Enabled = false;
				FormsServices.ShowException(ex, Language.GetTranslationS("FormImportStep3.LoadBadTitle"), Language.GetTranslationS("FormImportStep3.LoadBad"));
			}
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

		private void ButtonPrevious_Click(object sender, EventArgs e)
		{
			NextStep = true;
			FormMain.NextForm = new FormImportStep2();
			Close();
		}

		private void ButtonNext_Click(object sender, EventArgs e)
		{
			NextStep = true;
			FormMain.NextForm = new FormImportStep4();
			Close();
		}

		private void ButtonClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void FormImportStep3_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// A close that is not a step change ends the wizard.
			if (!NextStep)
				FormsServices.ReallyCloseImportWizard();
		}
	}
}
