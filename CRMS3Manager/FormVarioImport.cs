using System;
using System.Drawing;
using System.Windows.Forms;
using TALTERIA.CRM.CRMManager;

namespace CRMS3Manager
{
	/// <summary>
	/// Import from the Vario ERP, started by the command line /variodocrm (AutomaticRun). The code
	/// holds no Vario connector, so the form has nothing to run: it says so and, when started
	/// automatically, closes at once.
	/// </summary>
	public class FormVarioImport : System.Windows.Forms.Form
	{
		private bool _AutomaticRun = false;

		public bool AutomaticRun
		{
			get { return _AutomaticRun; }
			set { _AutomaticRun = value; }
		}

		public FormVarioImport()
		{
			Text = Language.GetTranslationS("FormVarioImport.Title");
			FormBorderStyle = FormBorderStyle.FixedSingle;
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new Size(360, 80);
			Label label = new Label();
			label.Text = Language.GetTranslationS("FormVarioImport.NoConnector");
			label.SetBounds(10, 10, 340, 60);
			Controls.Add(label);
			Load += new EventHandler(FormVarioImport_Load);
		}

		private void FormVarioImport_Load(object sender, EventArgs e)
		{
			if (AutomaticRun)
				Close();
		}
	}
}
