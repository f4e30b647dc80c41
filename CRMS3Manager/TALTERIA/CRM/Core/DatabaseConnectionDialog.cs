using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using TALTERIA.CRM.CRMManager;

namespace TALTERIA.CRM.Core
{
	/// <summary>
	/// Edits the SQL Server connection of a DatabaseConnection: server, database, login or
	/// integrated security. OK writes the edited string back into Connection.
	/// </summary>
	public class DatabaseConnectionDialog : Form
	{
		private DatabaseConnection _Connection;
		private TextBox TextBoxServer = new TextBox();
		private TextBox TextBoxDatabase = new TextBox();
		private TextBox TextBoxUser = new TextBox();
		private TextBox TextBoxPassword = new TextBox();
		private CheckBox CheckBoxIntegrated = new CheckBox();

		public DatabaseConnectionDialog()
		{
			Text = Language.GetTranslationS("DatabaseConnectionDialog.Title");
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = MinimizeBox = false;
			ClientSize = new Size(360, 190);
			AddRow(0, "DatabaseConnectionDialog.Server", TextBoxServer);
			AddRow(1, "DatabaseConnectionDialog.Database", TextBoxDatabase);
			AddRow(2, "DatabaseConnectionDialog.User", TextBoxUser);
			AddRow(3, "DatabaseConnectionDialog.Password", TextBoxPassword);
			TextBoxPassword.PasswordChar = '*';
			CheckBoxIntegrated.Text = Language.GetTranslationS("DatabaseConnectionDialog.Integrated");
			CheckBoxIntegrated.SetBounds(120, 120, 230, 20);
			CheckBoxIntegrated.CheckedChanged += new EventHandler(CheckBoxIntegrated_CheckedChanged);
			Controls.Add(CheckBoxIntegrated);
			Button ok = new Button();
			ok.Text = "OK";
			// Through DialogResult the dialog closes after the Click handler below has written the
			// string.
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(190, 155, 75, 25);
			ok.Click += new EventHandler(ButtonOK_Click);
			Button cancel = new Button();
			cancel.Text = Language.GetTranslationS("DatabaseConnectionDialog.Cancel");
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(275, 155, 75, 25);
			Controls.Add(ok);
			Controls.Add(cancel);
			AcceptButton = ok;
			CancelButton = cancel;
		}

		private void AddRow(int row, string key, TextBox box)
		{
			Label label = new Label();
			label.Text = Language.GetTranslationS(key);
			// Rows are 27 pixels apart; the label sits 3 pixels below its box (row 3: box at 91,
			// label at 94).
			label.SetBounds(10, 13 + row * 27, 105, 20);
			box.SetBounds(120, 10 + row * 27, 230, 20);
			Controls.Add(label);
			Controls.Add(box);
		}

		public DatabaseConnection Connection
		{
			get { return _Connection; }
			set
			{
				// This must be set before the dialog is shown, because OK reads _Connection again.
				_Connection = value;
				SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(value.GetConnectionString());
				TextBoxServer.Text = builder.DataSource;
				TextBoxDatabase.Text = builder.InitialCatalog;
				TextBoxUser.Text = builder.UserID;
				TextBoxPassword.Text = builder.Password;
				// The login boxes start enabled, matching the unchecked default. A checked value
				// raises CheckedChanged, which disables them.
				CheckBoxIntegrated.Checked = builder.IntegratedSecurity;
			}
		}

		private void CheckBoxIntegrated_CheckedChanged(object sender, EventArgs e)
		{
			TextBoxUser.Enabled = TextBoxPassword.Enabled = !CheckBoxIntegrated.Checked;
		}

		private void ButtonOK_Click(object sender, EventArgs e)
		{
			// Building from the current string keeps every keyword the dialog does not show.
			SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(_Connection.GetConnectionString());
			builder.DataSource = TextBoxServer.Text.Trim();
			builder.InitialCatalog = TextBoxDatabase.Text.Trim();
			builder.IntegratedSecurity = CheckBoxIntegrated.Checked;
			if (CheckBoxIntegrated.Checked)
			{
				// With integrated security the login keywords are removed, not just emptied, so no
				// old user or password stays in the string.
				builder.Remove("User ID");
				builder.Remove("Password");
			}
			else
			{
				builder.UserID = TextBoxUser.Text.Trim();
				// The password is not trimmed, since spaces can be part of it.
				builder.Password = TextBoxPassword.Text;
			}
			_Connection.SetConnectionString(builder.ConnectionString);
		}
	}
}
