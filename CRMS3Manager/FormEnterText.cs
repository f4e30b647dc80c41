using System;
using System.Drawing;
using System.Windows.Forms;
using TALTERIA.CRM.CRMManager;

namespace CRMS3Manager
{
	/// <summary>
	/// Asks for a fixed text to map onto a CRM column (import wizard step 4). The answer goes to
	/// the owner's EnterTextResult; closing without OK counts as cancel.
	/// </summary>
	public class FormEnterText : System.Windows.Forms.Form
	{
		private FormImportStep4 _Owner;
		private TextBox TextBoxText = new TextBox();

		public FormEnterText(FormImportStep4 owner)
		{
			_Owner = owner;
			_Owner.EnterTextResult = new EnterTextResult(true, string.Empty);
			Text = Language.GetTranslationS("FormEnterText.Title");
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = MinimizeBox = false;
			ClientSize = new Size(320, 75);
			TextBoxText.SetBounds(10, 10, 300, 20);
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(150, 42, 75, 25);
			ok.Click += new EventHandler(ButtonOK_Click);
			Button cancel = new Button();
			cancel.Text = Language.GetTranslationS("FormEnterText.Cancel");
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(235, 42, 75, 25);
			Controls.AddRange(new Control[] { TextBoxText, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
		}

		private void ButtonOK_Click(object sender, EventArgs e)
		{
			_Owner.EnterTextResult = new EnterTextResult(false, TextBoxText.Text);
		}
	}
}
