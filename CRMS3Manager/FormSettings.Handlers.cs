/*
 * Event handlers and helpers for a settings form. It edits values in a Web.config inside a chosen
 * web folder, values in the default settings store opened without a path, and paths and command
 * lines for the Money S3 program. Loading reads the web folder from the default store, fills the
 * database, SMTP and combo fields from that folder's Web.config, then fills the Money S3 fields.
 * The Test methods show or hide a warning picture box with a tooltip for each input, and
 * TestWebFolder also enables or disables the database and SMTP fields. Saving writes to Web.config
 * only when the file exists, always writes the default store, then closes the form.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Web.Mail;
using Talteria.CRM.Core.Licensing;
using TALTERIA.CRM.Core;
using TALTERIA.CRM.CRMManager;

namespace CRMS3Manager
{
	public partial class FormSettings : System.Windows.Forms.Form
    {
        private void ButtonBuildConnectionString_Click(object sender, System.EventArgs e)
        {
            CRMS3Manager.Services.FormsServices.BuildConnectionString(TextBoxConnectionString);
        }

        private void ButtonBuildConnectionStringReports_Click(object sender, System.EventArgs e)
        {
            CRMS3Manager.Services.FormsServices.BuildConnectionString(TextBoxConnectionStringReports);
        }

        private void FormSettings_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// Re-evaluates the SMTP warning and the Send button on every keystroke, so the button is
        /// only usable while a server name is present.
        /// </summary>
        private void TextBoxSMTPSever_TextChanged(object sender, EventArgs e)
        {
            InitSendSettings();
        }

        /// <summary>
        /// Mails the configuration and log files to the developer address through the SMTP server
        /// typed on the form. A missing Web.config or licence file each triggers a Yes/No prompt:
        /// No aborts the whole send, and Yes sends without that attachment. The other files are
        /// attached only if they exist, with no prompt.
        /// </summary>
        private void ButtonSendSettings_Click(object sender, System.EventArgs e)
        {
            bool WebConfigExits = true;
            bool LicenceExists = true;
            DialogResult Dr;

            if (File.Exists(WebConfigPath) == false)
            {
                Dr = MessageBox.Show(Language.GetTranslationS("FormSettings.NoWebConfig"), Language.GetTranslationS("FormSettings.NoWebConfigTitle"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (Dr == DialogResult.No)
                    return;
                WebConfigExits = false;
            }

            if (File.Exists(LicenseKeyPath) == false)
            {
                Dr = MessageBox.Show(Language.GetTranslationS("FormSettings.NoLicenceFile"), Language.GetTranslationS("FormSettings.NoLicenceFileTitle"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (Dr == DialogResult.No)
                    return;
                LicenceExists = false;
            }

            // The wait cursor is reset both in the catch block and after it, so it is already
            // cleared before the error dialog appears.
            Cursor = Cursors.WaitCursor;

            MailMessage Message = new MailMessage();

            Message.From = AdministratorMail;
            Message.To = DeveloperMail;
            Message.BodyFormat = MailFormat.Text;
            // The body is empty, so this encoding only affects the subject line.
            Message.BodyEncoding = System.Text.Encoding.GetEncoding("windows-1250");
            // The subject is a translated format string with the current user login filled into
            // its placeholder.
            Message.Subject = String.Format(Language.GetTranslationS("FormSettings.MailSubject"), CRMS3Manager.Services.FormsServices.UserLogin);
            Message.Body = string.Empty;

            if (WebConfigExits)
                Message.Attachments.Add(new MailAttachment(WebConfigPath));

            if (LicenceExists)
                Message.Attachments.Add(new MailAttachment(LicenseKeyPath));

            if (File.Exists(LogForDeveloperPath))
                Message.Attachments.Add(new MailAttachment(LogForDeveloperPath));

            if (File.Exists(LogForDeveloperExportPath))
                Message.Attachments.Add(new MailAttachment(LogForDeveloperExportPath));

            if (File.Exists(LogWebServicePath))
                Message.Attachments.Add(new MailAttachment(LogWebServicePath));

            if (File.Exists(ApplicationConfigPath))
                Message.Attachments.Add(new MailAttachment(ApplicationConfigPath));

            // SmtpMail.SmtpServer is a static setting, so this value also applies to any later
            // SmtpMail.Send in the process.
            System.Web.Mail.SmtpMail.SmtpServer = TextBoxSMTPSever.Text.Trim();
            try
            {
                System.Web.Mail.SmtpMail.Send(Message);
                MessageBox.Show(Language.GetTranslationS("FormSettings.MailSentOK"), Language.GetTranslationS("FormSettings.MailSentOKTitle"));
            }
            catch (Exception Ex)
            {
                Cursor = Cursors.Default;
                CRMS3Manager.Services.FormsServices.ShowException(Ex, Language.GetTranslationS("FormSettings.MailSentBadTitle"), Language.GetTranslationS("FormSettings.MailSentBad"));
            }

            Cursor = Cursors.Default;
        }

        /// <summary>
        /// The export and import connection boxes mirror the main connection string, so any change
        /// here, including one made by code, is copied into both.
        /// </summary>
        private void TextBoxConnectionString_TextChanged(object sender, EventArgs e)
        {
            TextBoxConnectionStringExport.Text = TextBoxConnectionString.Text;
            TextBoxConnectionStringImport.Text = TextBoxConnectionString.Text;
        }

        /// <summary>
        /// The else belongs to the inner if. With an empty text box, the dialog keeps whatever
        /// SelectedPath it had before. A non-existent path clears it, and an existing folder
        /// preselects it.
        /// </summary>
        private void ButtonWebFolderSelect_Click(object sender, System.EventArgs e)
        {
            if (TextBoxWebFolder.Text.Trim().Length > 0)
                if (Directory.Exists(TextBoxWebFolder.Text.Trim()))
                    FolderBrowserDialogWebFolder.SelectedPath = TextBoxWebFolder.Text.Trim();
                else
                    FolderBrowserDialogWebFolder.SelectedPath = string.Empty;

            DialogResult Dr = FolderBrowserDialogWebFolder.ShowDialog();

            if (Dr == DialogResult.OK)
            {
                TextBoxWebFolder.Text = FolderBrowserDialogWebFolder.SelectedPath;
                // The Leave handler is called directly because choosing in the dialog does not
                // move focus out of the box. This validates the new folder at once and, if it is
                // valid, reloads the Web.config values.
                TextBoxWebFolder_Leave(null, null);
            }
        }

        private void TextBoxWebFolder_Leave(object sender, EventArgs e)
        {
            TestWebFolder();
        }

        /// <summary>
        /// Uses the same preselect logic as the web folder button: an existing folder is
        /// preselected, a missing one clears the path, and an empty box leaves the previous path
        /// untouched.
        /// </summary>
        private void ButtonPathToAgenda_Click(object sender, System.EventArgs e)
        {
            if (TextBoxPathToAgenda.Text.Trim().Length > 0)
                if (Directory.Exists(TextBoxPathToAgenda.Text.Trim()))
                    FolderBrowserDialogPathToAgenda.SelectedPath = TextBoxPathToAgenda.Text.Trim();
                else
                    FolderBrowserDialogPathToAgenda.SelectedPath = string.Empty;

            DialogResult Dr = FolderBrowserDialogPathToAgenda.ShowDialog();

            if (Dr == DialogResult.OK)
            {
                TextBoxPathToAgenda.Text = FolderBrowserDialogPathToAgenda.SelectedPath;
                TextBoxPathToAgenda_Leave(null, null);
            }
        }

        private void TextBoxPathToAgenda_Leave(object sender, EventArgs e)
        {
            TestPathToAgenda();
        }

        /// <summary>
        /// Preselects the current file only if it exists, then limits the dialog to executables by
        /// default. After OK, it runs the same check as leaving the text box.
        /// </summary>
        private void ButtonMoneyS3Folder_Click(object sender, EventArgs e)
        {
            if (TextBoxMoneyS3.Text.Trim().Length > 0)
                if (File.Exists(TextBoxMoneyS3.Text.Trim()))
                    OpenFileDialogMoneyS3.FileName = TextBoxMoneyS3.Text.Trim();
                else
                    OpenFileDialogMoneyS3.FileName = string.Empty;

            OpenFileDialogMoneyS3.Filter = "Programs (*.exe)|*.exe|All files (*.*)|*.*";

            DialogResult Dr = OpenFileDialogMoneyS3.ShowDialog();

            if (Dr == DialogResult.OK)
            {
                TextBoxMoneyS3.Text = OpenFileDialogMoneyS3.FileName;
                TextBoxMoneyS3_Leave(null, null);
            }
        }

        private void TextBoxMoneyS3_Leave(object sender, EventArgs e)
        {
            TestMoneyS3();
        }

        private void ButtonConnectionString_Click(object sender, System.EventArgs e)
        {
            TestConnection(TextBoxConnectionString);
        }

        private void ButtonConnectionStringReports_Click(object sender, System.EventArgs e)
        {
            TestConnectionOleDb(TextBoxConnectionStringReports);
        }

        private void ButtonTestWebURL_Click(object sender, EventArgs e)
        {
            TestWebURL();
        }

        /// <summary>
        /// Keeps the read-only copy of the Money S3 path in step with the editable box.
        /// </summary>
        private void TextBoxMoneyS3_TextChanged(object sender, EventArgs e)
        {
            TextBoxMoneyS3Static.Text = TextBoxMoneyS3.Text;
        }

        private void ButtonCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Saving happens only after confirmation. SaveAll closes the form itself, so a confirmed
        /// save always ends the dialog.
        /// </summary>
        private void ButtonSave_Click(object sender, System.EventArgs e)
        {
            DialogResult Dr = MessageBox.Show(Language.GetTranslationS("FormSettings.SaveReally"), Language.GetTranslationS("FormSettings.SaveReallytITitle"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (Dr == DialogResult.Yes)
                SaveAll();
        }

        /// <summary>
        /// Returns the user's Yes/No choice about closing. The caller decides what to do with it.
        /// </summary>
        private DialogResult ReallyClose()
        {
            DialogResult Dr = MessageBox.Show(Language.GetTranslationS("FormSettings.CloseReally"), Language.GetTranslationS("FormSettings.CloseReallyTitle"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            return Dr;
        }

        /// <summary>
        /// If Web.config is missing, the user can cancel, which returns without closing. Otherwise
        /// the web and other settings are skipped and only the Money S3 settings are written. If
        /// Web.config exists, its values are written first, then the Money S3 settings. Any
        /// exception is reported, and Close still runs afterwards.
        /// </summary>
        private void SaveAll()
        {
            try
            {
                if (File.Exists(WebConfigPath) == false)
                {
                    DialogResult Dr = MessageBox.Show(Language.GetTranslationS("FormSettings.NoWebConfigNoSave"), Language.GetTranslationS("FormSettings.NoWebConfigNoSaveTitle"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (Dr == DialogResult.No)
                        return;
                }
                else
                {
                    SaveWebSettings();
                    SaveOtherSettings();
                }

                SaveMoneyS3Settings();
            }
            catch (Exception Ex)
            {
                CRMS3Manager.Services.FormsServices.ShowException(Ex, Language.GetTranslationS("FormSettings.ConfigSaveBadTitle"), Language.GetTranslationS("FormSettings.ConfigSaveBad"));
            }

            Close();
        }

        /// <summary>
        /// Assigns values through the ExtendedConfigurationSettings indexer. The method makes no
        /// explicit save call after the assignments.
        /// </summary>
        private void SaveWebSettings()
        {
            ExtendedConfigurationSettings ConfigFile = new ExtendedConfigurationSettings(WebConfigPath);
            ConfigFile["WebFolder"] = TextBoxWebFolder.Text.Trim();

            ConfigFile["ConnectionString"] = TextBoxConnectionString.Text.Trim();
            // The view-state store uses the same connection string as the main one. No separate
            // field exists for it.
            ConfigFile["ServerSideViewStateConnectionString"] = TextBoxConnectionString.Text.Trim();
            ConfigFile["ReportsConnectionString"] = TextBoxConnectionStringReports.Text.Trim();
            ConfigFile["MailSmtpServer"] = TextBoxSMTPSever.Text.Trim();

            // The web folder is also stored in the default settings store. LoadWebSettings(true)
            // reads it from there on the next load to find this Web.config.
            ConfigFile = new ExtendedConfigurationSettings();
            ConfigFile["WebFolder"] = TextBoxWebFolder.Text.Trim();
        }

        /// <summary>
        /// Writes to the default settings store. It runs even when Web.config is missing, and it
        /// always ends by asking the user to restart.
        /// </summary>
        private void SaveMoneyS3Settings()
        {
            ExtendedConfigurationSettings ConfigFile = new ExtendedConfigurationSettings();
            ConfigFile["MoneyS3Application"] = TextBoxMoneyS3.Text.Trim();
            // The import arguments box is stored under ExportMoneyCallLine and the export box
            // under ImportMoneyCallLine. LoadMoneyS3Settings reads them back with the same crossed
            // keys, so values round-trip into the same boxes.
            ConfigFile["ExportMoneyCallLine"] = TextBoxCommandLineArgumentsImport.Text.Trim();
            ConfigFile["PathToAgenda"] = TextBoxPathToAgenda.Text.Trim();
            ConfigFile["ImportYears"] = TextBoxImportYears.Text.Trim();
            ConfigFile["ExportYears"] = TextBoxExportYears.Text.Trim();
            ConfigFile["WebURL"] = TextBoxWebURL.Text.Trim();
            ConfigFile["ImportMoneyCallLine"] = TextBoxCommandLineArgumentsExport.Text.Trim();
            // The connection string is stored here as well as in Web.config, so both stores carry
            // the same value after a save.
            ConfigFile["ConnectionString"] = TextBoxConnectionString.Text.Trim();
            ConfigFile.WriteAppender("FileAppenderForUser", LogForUserPath.Replace(@"\", @"\\"));
            ConfigFile.WriteAppender("FileAppenderForDeveloper", LogForDeveloperPath.Replace(@"\", @"\\"));
            MessageBox.Show(Language.GetTranslationS("FormSettings.ShouldRestart"), Language.GetTranslationS("FormSettings.ShouldRestartTitle"), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Needs an item selected in both combo boxes. A null SelectedValue makes ToString throw,
        /// and that exception is reported by SaveAll's handler. It runs after SaveWebSettings, so
        /// the web values are assigned by then.
        /// </summary>
        private void SaveOtherSettings()
        {
            ExtendedConfigurationSettings ConfigFile = new ExtendedConfigurationSettings(WebConfigPath);
            ConfigFile["DefaultCountry"] = ComboBoxDefaultCountry.SelectedValue.ToString();
            ConfigFile["Customization"] = comboBoxCurrency.SelectedValue.ToString();
        }

        /// <summary>
        /// If either step throws, the error is shown and the form keeps whatever fields were filled
        /// before the failure.
        /// </summary>
        private void LoadAllSettings()
        {
            try
            {
                LoadWebSettings(true);
                LoadMoneyS3Settings();
            }
            catch (Exception Ex)
            {
                CRMS3Manager.Services.FormsServices.ShowException(Ex, Language.GetTranslationS("FormSettings.LoadConfigBadTitle"), Language.GetTranslationS("FormSettings.LoadConfigBad"));
            }
        }

        /// <summary>
        /// With fromConfig true, the folder comes from the default settings store; with false, it
        /// comes from the text box. Inside this method the local WebConfigPath hides the class
        /// member of the same name. When the combined Web.config path does not exist, the database,
        /// SMTP and combo fields keep their current values.
        /// </summary>
        private void LoadWebSettings(bool fromConfig)
        {
            string WebFolder = string.Empty;
            ExtendedConfigurationSettings ConfigFile = new ExtendedConfigurationSettings();

            if (fromConfig)
                WebFolder = ConfigFile["WebFolder"];
            else
                WebFolder = TextBoxWebFolder.Text;

            string WebConfigPath = Path.Combine(WebFolder, "Web.config");
            TextBoxWebFolder.Text = WebFolder;

            if (WebConfigPath != null && File.Exists(WebConfigPath))
            {
                ConfigFile = new ExtendedConfigurationSettings(WebConfigPath);
                TextBoxConnectionString.Text = ConfigFile["ConnectionString"];
                TextBoxConnectionStringReports.Text = ConfigFile["ReportsConnectionString"];
                TextBoxSMTPSever.Text = ConfigFile["MailSmtpServer"];
                // The combo boxes must already be bound by BindCountries and BindCurrency for
                // these values to match an item. The true/false result is ignored.
                TrySelectComboItem(ComboBoxDefaultCountry, ConfigFile["DefaultCountry"]);
                TrySelectComboItem(comboBoxCurrency, ConfigFile["Customization"]);
            }
        }

        private void LoadMoneyS3Settings()
        {
            ExtendedConfigurationSettings ConfigFile = new ExtendedConfigurationSettings();
            TextBoxMoneyS3.Text = ConfigFile["MoneyS3Application"];
            TextBoxCommandLineArgumentsImport.Text = ConfigFile["ExportMoneyCallLine"];
            TextBoxPathToAgenda.Text = ConfigFile["PathToAgenda"];
            TextBoxImportYears.Text = ConfigFile["ImportYears"];
            TextBoxExportYears.Text = ConfigFile["ExportYears"];
            TextBoxWebURL.Text = ConfigFile["WebURL"];
            TextBoxCommandLineArgumentsExport.Text = ConfigFile["ImportMoneyCallLine"];
        }

        /// <summary>
        /// Requests the URL with the current Windows credentials. A non-OK status is turned into an
        /// exception so it follows the same warning path as network errors. GetResponse itself
        /// throws WebException for error statuses such as 404 or 500.
        /// </summary>
        private void TestWebURL()
        {
            HttpWebResponse WebResponse = null;
            try
            {
                Cursor = Cursors.WaitCursor;
                HttpWebRequest WebRequest = (HttpWebRequest)HttpWebRequest.Create(TextBoxWebURL.Text);
                WebRequest.Credentials = CredentialCache.DefaultCredentials;
                WebResponse = (HttpWebResponse)WebRequest.GetResponse();

                if (WebResponse.StatusCode == HttpStatusCode.OK)
                {
                    ToolTipSettings.SetToolTip(PictureBoxWebURL, string.Empty);
                    PictureBoxWebURL.Visible = false;
                }
                else
                    throw new Exception(Language.GetTranslationS("FormSettings.ReturnedStatusCode") + WebResponse.StatusCode.ToString());

                MessageBox.Show(Language.GetTranslationS("FormSettings.TestWebOK"), Language.GetTranslationS("FormSettings.TestWebTitle"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception Ex)
            {
                ToolTipSettings.SetToolTip(PictureBoxWebURL, Language.GetTranslationS("FormSettings.TestWebBadToolTip"));
                PictureBoxWebURL.Visible = true;
                CRMS3Manager.Services.FormsServices.ShowException(Ex, Language.GetTranslationS("FormSettings.TestWebBadTitle"), Language.GetTranslationS("FormSettings.TestWebBad"));
            }
            finally
            {
                // The response is closed in finally so the connection is released whether or not
                // the status check threw.
                if (WebResponse != null)
                    WebResponse.Close();

                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Opens a SqlConnection just to prove the string works. Success restores the text box
        /// background and hides the warning; failure shows the warning with a tooltip and reports
        /// the exception.
        /// </summary>
        private void TestConnection(TextBox textBox)
        {
            Cursor = Cursors.WaitCursor;
            SqlConnection Conn = null;

            try
            {
                Conn = new SqlConnection(textBox.Text.Trim());
                Conn.Open();
                textBox.BackColor = SystemColors.Window;
                ToolTipSettings.SetToolTip(PictureBoxConnectionString, string.Empty);
                PictureBoxConnectionString.Visible = false;
                MessageBox.Show(Language.GetTranslationS("FormSettings.DbConnectTestOK"), Language.GetTranslationS("FormSettings.DbConnectTestOKTitle"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception Ex)
            {
                ToolTipSettings.SetToolTip(PictureBoxConnectionString, Language.GetTranslationS("FormSettings.DbConnectTestBadTooltip"));  
                PictureBoxConnectionString.Visible = true;
                CRMS3Manager.Services.FormsServices.ShowException(Ex, Language.GetTranslationS("FormSettings.DbConnectTestBadTitle"), Language.GetTranslationS("FormSettings.DbConnectTestBad"));
            }
            finally
            {
                // The connection is closed only if Open succeeded. A failed constructor or Open
                // leaves Conn null or not open.
                if (Conn != null)
                    if (Conn.State == ConnectionState.Open)
                        Conn.Close();

                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Uses the same open-and-report pattern as TestConnection, but with OleDb for the reports
        /// string. Unlike the SQL test, it does not touch the text box background.
        /// </summary>
        private void TestConnectionOleDb(TextBox textBox)
        {
            Cursor = Cursors.WaitCursor;
            OleDbConnection Conn = null;

            try
            {
                Conn = new OleDbConnection(textBox.Text.Trim());
                Conn.Open();
                PictureBoxConnectionStringReports.Visible = false;	
                ToolTipSettings.SetToolTip(PictureBoxConnectionStringReports, string.Empty);
                MessageBox.Show(Language.GetTranslationS("FormSettings.DbConnectOleTestOK"), Language.GetTranslationS("FormSettings.DbConnectOleTestOKTitle"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception Ex)
            {
                ToolTipSettings.SetToolTip(PictureBoxConnectionStringReports, Language.GetTranslationS("FormSettings.DbConnectOleTestBadTooltip"));
                PictureBoxConnectionStringReports.Visible = true;
                CRMS3Manager.Services.FormsServices.ShowException(Ex, Language.GetTranslationS("FormSettings.DbConnectOleTestBadTitle"), Language.GetTranslationS("FormSettings.DbConnectOleTestBad"));
            }
            finally
            {
                if (Conn != null)
                    if (Conn.State == ConnectionState.Open)
                        Conn.Close();

                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Checks both Web.config and the licence file. If both exist, the Web.config values are
        /// reloaded from the folder in the text box and the fields are enabled. If Web.config is
        /// missing, that message wins even when the licence is also missing, and the fields are
        /// disabled. If only the licence is missing, the licence message is shown and the fields
        /// are disabled.
        /// </summary>
        private void TestWebFolder()
        {
            Cursor = Cursors.WaitCursor;

            if (File.Exists(WebConfigPath) && File.Exists(LicenseKeyPath))
            {
                ToolTipSettings.SetToolTip(PictureBoxWebFolder, string.Empty);
                LoadWebSettings(false);
                PictureBoxWebFolder.Visible = false;
                SetFormEnabled(true);
            }
            else if (File.Exists(WebConfigPath) == false)
            {
                ToolTipSettings.SetToolTip(PictureBoxWebFolder, Language.GetTranslationS("FormSettings.NoWebConfigInFolder"));  
                PictureBoxWebFolder.Visible = true;
                SetFormEnabled(false);
            }
            else if (File.Exists(LicenseKeyPath) == false)
            {
                ToolTipSettings.SetToolTip(PictureBoxWebFolder, Language.GetTranslationS("FormSettings.NoLicenceFileInFolder"));  
                PictureBoxWebFolder.Visible = true;
                SetFormEnabled(false);
            }

            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Only checks that the folder exists. The warning icon and tooltip reflect the result, and
        /// nothing is loaded or saved.
        /// </summary>
        private void TestPathToAgenda()
        {
            Cursor = Cursors.WaitCursor;
            if (Directory.Exists(TextBoxPathToAgenda.Text.Trim()))
            {
                ToolTipSettings.SetToolTip(PictureBoxPathToAgenda, string.Empty);
                PictureBoxPathToAgenda.Visible = false;
            }
            else
            {
                ToolTipSettings.SetToolTip(PictureBoxPathToAgenda, Language.GetTranslationS("FormSettings.NoFolderFound"));  
                PictureBoxPathToAgenda.Visible = true;
            }

            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Checks only that the file exists, not that it is the Money S3 program or an executable.
        /// </summary>
        private void TestMoneyS3()
        {
            Cursor = Cursors.WaitCursor;
            if (File.Exists(TextBoxMoneyS3.Text.Trim()))
            {
                ToolTipSettings.SetToolTip(PictureBoxMoneyS3, string.Empty);
                PictureBoxMoneyS3.Visible = false;
            }
            else
            {
                ToolTipSettings.SetToolTip(PictureBoxMoneyS3, Language.GetTranslationS("FormSettings.NoFileFound"));
                PictureBoxMoneyS3.Visible = true;
            }

            Cursor = Cursors.Default;
        }

        /// <summary>
        /// A grey Control background marks the disabled fields and Window restores the normal look.
        /// The test buttons are disabled along with the boxes.
        /// </summary>
        private void SetFormEnabled(bool val)
        {
            TextBoxConnectionString.Enabled = val;
            TextBoxConnectionStringReports.Enabled = val;
            TextBoxSMTPSever.Enabled = val;
            ButtonConnectionString.Enabled = val;
            ButtonConnectionStringReports.Enabled = val;

            if (val == false)
            {
                TextBoxConnectionString.BackColor = SystemColors.Control;
                TextBoxConnectionStringReports.BackColor = SystemColors.Control;
                TextBoxSMTPSever.BackColor = SystemColors.Control;
            }
            else
            {
                TextBoxConnectionString.BackColor = SystemColors.Window;
                TextBoxConnectionStringReports.BackColor = SystemColors.Window;
                TextBoxSMTPSever.BackColor = SystemColors.Window;
            }
        }

        /// <summary>
        /// An empty or whitespace-only server name disables sending and shows the warning icon with
        /// a prompt tooltip.
        /// </summary>
        private void InitSendSettings()
        {
            if (TextBoxSMTPSever.Text.Trim().Length == 0)
            {
                ButtonSendSettings.Enabled = false;
                PictureBoxSMTPSever.Visible = true;
                ToolTipSettings.SetToolTip(PictureBoxSMTPSever, Language.GetTranslationS("FormSettings.EnterSMTP"));
            }
            else
            {
                ButtonSendSettings.Enabled = true;
                PictureBoxSMTPSever.Visible = false;
                ToolTipSettings.SetToolTip(PictureBoxSMTPSever, string.Empty);
            }
        }

        /// <summary>
        /// Binds the countries returned for the true filter. Each item shows the Name column and
        /// uses ISOCODE3 as its value, which is what SaveOtherSettings stores as DefaultCountry.
        /// The DropDownList style stops free text, so only listed codes can be chosen.
        /// </summary>
        private void BindCountries()
        {
            DataTable dt = Ixleria.Torlafen.Contacts.Services.CountryServices.GetCountries(Ixleria.Torlafen.Contacts.Support.NullableBool.True);
            ComboBoxDefaultCountry.DataSource = dt;
            ComboBoxDefaultCountry.DisplayMember = "Name";
            ComboBoxDefaultCountry.ValueMember = "ISOCODE3";
            ComboBoxDefaultCountry.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        /// <summary>
        /// Builds a one-column table with the name of every License.EnumCustomization member. The
        /// name serves as both display and value, so Customization is saved and matched as a name.
        /// </summary>
        private void BindCurrency()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Value", typeof(string));

            // Each enum value is cast to Int32, then its number is parsed back into the enum to
            // get the name. For example, a member with value 2 gives "2", which parses back to
            // that member and adds its name as a row.
            foreach (Int32 valueInt in Enum.GetValues(typeof(License.EnumCustomization)))
            {
                License.EnumCustomization value = (License.EnumCustomization)Enum.Parse(typeof(License.EnumCustomization), valueInt.ToString());
                dt.Rows.Add(value.ToString());
            }

            comboBoxCurrency.DataSource = dt;
            comboBoxCurrency.DisplayMember = "Value";
            comboBoxCurrency.ValueMember = "Value";
            comboBoxCurrency.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        /// <summary>
        /// Returns false only if assigning SelectedValue throws. It does not report whether a
        /// matching item was found.
        /// </summary>
        private bool TrySelectComboItem(ComboBox combo, string value)
        {
            try
            {
                combo.SelectedValue = value;
                return true;
            }
            catch(Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Starts the connection dialog from the current reports string. The text box is
        /// overwritten with the dialog's connection string whichever way the dialog was closed.
        /// </summary>
        private void btnSelectConnectionStringReports_Click(object sender, EventArgs e)
        {
            DatabaseConnectionDialog dialog = new DatabaseConnectionDialog();
            DatabaseConnection conn = new DatabaseConnection();
            conn.SetConnectionString(TextBoxConnectionStringReports.Text);
            dialog.Connection = conn;
            dialog.ShowDialog(this);
            TextBoxConnectionStringReports.Text = dialog.Connection.GetConnectionString();
            dialog.Close();
        }

        /// <summary>
        /// Uses the same dialog flow for the main connection string. Setting the text fires
        /// TextBoxConnectionString_TextChanged, which copies the result into the export and import
        /// boxes.
        /// </summary>
        private void btnSelectConnectionString_Click(object sender, EventArgs e)
        {
            DatabaseConnectionDialog dialog = new DatabaseConnectionDialog();
            DatabaseConnection conn = new DatabaseConnection();
            conn.SetConnectionString(TextBoxConnectionString.Text);
            dialog.Connection = conn;
            dialog.ShowDialog(this);
            TextBoxConnectionString.Text = dialog.Connection.GetConnectionString();
            dialog.Close();
        }
    }
}
