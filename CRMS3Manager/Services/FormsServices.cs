using System;
using System.Diagnostics;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;
using TALTERIA.CRM.Core;
using TALTERIA.CRM.CRMManager;

namespace CRMS3Manager.Services
{
	/// <summary>
	/// Helpers shared by the forms: error dialogs, the connection string builder, the end of the
	/// import wizard, the user's login and the log viewer.
	/// </summary>
	public class FormsServices
	{
		public static string UserLogin
		{
			get { return WindowsIdentity.GetCurrent().Name; }
		}

		public static void ShowException(Exception ex, string title, string msg)
		{
			StringBuilder sb = new StringBuilder(msg);
			for (Exception e = ex; e != null; e = e.InnerException)
				sb.Append("\n\n").Append(e.Message);
			MessageBox.Show(sb.ToString(), title, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public static void BuildConnectionString(TextBox textBox)
		{
			DatabaseConnectionDialog dialog = new DatabaseConnectionDialog();
			DatabaseConnection conn = new DatabaseConnection();
			conn.SetConnectionString(textBox.Text);
			dialog.Connection = conn;
			if (dialog.ShowDialog(textBox.FindForm()) == DialogResult.OK)
				textBox.Text = dialog.Connection.GetConnectionString();
			dialog.Close();
		}

		/// <summary>
		/// Closing a wizard step without Next/Previous ends the wizard loop of FormMain.
		/// </summary>
		public static void ReallyCloseImportWizard()
		{
			FormMain.NextForm = null;
		}

		public static void ShowLogFile(string path)
		{
			if (!System.IO.File.Exists(path))
			{
				MessageBox.Show(path, Language.GetTranslationS("FormSettings.NoFileFound"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// Windows opens a document in its associated viewer; Mono would run the file itself, so
			// there the desktop's opener (xdg-open) gets it.
			if (Type.GetType("Mono.Runtime") != null)
				Process.Start("xdg-open", "\"" + path + "\"");
			else
				Process.Start(path);
		}
	}
}
