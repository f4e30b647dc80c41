/*
 * Settings form for the manager application. The constructor builds the controls, removes two tabs
 * when accounting is disabled, fills the country and currency lists, loads the stored settings,
 * runs the folder and path checks, and prepares the send-settings feature. The private properties
 * derive file locations (license key, logs, Web.config) from the web folder text box on every
 * read, so they follow whatever the user has typed at that moment. Mail addresses are read from
 * application settings on every access. The application config path comes from
 * ExtendedConfigurationSettings and does not depend on the web folder.
 */
using ASPNetPortal;
using Contacts;
using Core;
using System;
using System.ComponentModel;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Windows.Forms;
using System.Xml;
using Xml = System.Xml;

namespace CRMS3Manager
{
	/// <summary>
	/// Summary description for FormSettings.
	/// </summary>
	public partial class FormSettings : System.Windows.Forms.Form
	{
		#region System And Intermediate ...

		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage TabPageWeb;
		private System.Windows.Forms.TabPage TabPageImportMoneyS3;
		private System.Windows.Forms.TabPage TabPageExportMoneyS3;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button ButtonWebFolderSelect;
		private System.Windows.Forms.TextBox TextBoxWebFolder;
		private System.Windows.Forms.FolderBrowserDialog FolderBrowserDialogWebFolder;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox TextBoxConnectionString;
		private System.Windows.Forms.Button ButtonConnectionString;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox TextBoxSMTPSever;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Button ButtonMoneyS3Folder;
		private System.Windows.Forms.OpenFileDialog OpenFileDialogImportFile;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.TextBox TextBoxCommandLineArgumentsImport;
		private System.Windows.Forms.TextBox TextBoxCommandLineArgumentsExport;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Button ButtonSave;
		private System.Windows.Forms.Button ButtonCancel;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.TextBox TextBoxPathToAgenda;
		private System.Windows.Forms.Button ButtonPathToAgenda;
		private System.Windows.Forms.FolderBrowserDialog FolderBrowserDialogPathToAgenda;
		private System.Windows.Forms.Button ButtonTestWebURL;
		private System.Windows.Forms.TextBox TextBoxWebURL;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.TextBox TextBoxConnectionStringReports;
		private System.Windows.Forms.Button ButtonConnectionStringReports;
		private System.Windows.Forms.OpenFileDialog OpenFileDialogMoneyS3;
		private System.Windows.Forms.TextBox TextBoxMoneyS3;
		private System.Windows.Forms.TextBox TextBoxMoneyS3Static;
		private System.Windows.Forms.OpenFileDialog OpenFileDialogExportFile;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.TextBox TextBoxConnectionStringImport;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.TextBox TextBoxConnectionStringExport;
		private System.Windows.Forms.ToolTip ToolTipSettings;
		private System.Windows.Forms.Button ButtonSendSettings;
		private System.Windows.Forms.PictureBox PictureBoxWebFolder;
		private System.Windows.Forms.PictureBox PictureBoxConnectionString;
		private System.Windows.Forms.PictureBox PictureBoxConnectionStringReports;
		private System.Windows.Forms.PictureBox PictureBoxSMTPSever;
		private System.Windows.Forms.PictureBox PictureBoxMoneyS3;
		private System.Windows.Forms.PictureBox PictureBoxPathToAgenda;
		private System.Windows.Forms.PictureBox PictureBoxWebURL;
		private System.Windows.Forms.Button ButtonBuildConnectionString;
		private System.Windows.Forms.Button ButtonBuildConnectionStringReports;
		private System.Windows.Forms.TextBox TextBoxImportYears;
		private System.Windows.Forms.TextBox TextBoxExportYears;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button btnSelectConnectionString;
		private System.Windows.Forms.TabPage tabOthers;
		private System.Windows.Forms.Label LabelDefaultCountry;
		private System.Windows.Forms.ComboBox ComboBoxDefaultCountry;
		private System.Windows.Forms.Label labelCurrency;
		private System.Windows.Forms.ComboBox comboBoxCurrency;
        private IContainer components;

		public FormSettings()
		{

			InitializeComponent();

            // After the first RemoveAt(1), the page that was at index 2 shifts down to index 1, so
            // the two calls remove the pages originally at indexes 1 and 2. The control must hold
            // at least three pages here, or the second call throws ArgumentOutOfRangeException.
            if (ASPNetPortal.Functions.GetBooleanFromAppSettings("DisableAccounting"))
            {
                this.tabControl1.TabPages.RemoveAt(1);
                this.tabControl1.TabPages.RemoveAt(1);
            }

			// The country and currency lists are bound before LoadAllSettings runs, so anything
			// LoadAllSettings does with those combo boxes finds them already filled.
			BindCountries();
			BindCurrency();

			LoadAllSettings();

			// These checks run only after the settings are loaded, so the text boxes they can read
			// already hold the stored values.
			TestWebFolder();
			TestMoneyS3();
			TestPathToAgenda();
			
			TestMoneyS3();

			InitSendSettings();
		}

		/// <summary>
		/// Standard dispose pattern: the designer container is released only on an explicit dispose
		/// (disposing is true), while the base form is disposed in either case.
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

		#endregion

        // -------------------------------------------------------------------------------------- //

		#region Global Section ...

        private string DeveloperMail
        {
            get
            {
                // Nothing is cached, so a change to the application settings is picked up on the
                // next read.
                return ASPNetPortal.Functions.GetStringFromAppSettings("DeveloperMail");
            }
        }

        private string AdministratorMail
        {
            get
            {
                return ASPNetPortal.Functions.GetStringFromAppSettings("AdministratorMail");
            }
        }
		
		private string LicenseKeyPath
		{
            get
            {
                // The web folder text is trimmed before combining, e.g. " C:\Web " becomes
                // "C:\Web\License.key". If the box is empty, Path.Combine returns the bare
                // relative name "License.key".
                string strFilePath = System.IO.Path.Combine(((Control)this.TextBoxWebFolder).Text.Trim(), "License.key");
                return strFilePath;
            }
		}
		private string LogForDeveloperExportPath
		{
            get
            {
                // Like the license path, an empty web folder gives the relative name
                // "LogForDeveloper_Export.txt", which resolves against the current working
                // directory.
                return System.IO.Path.Combine(this.TextBoxWebFolder.Text.Trim(), "LogForDeveloper_Export.txt");
            }
		}
		private string LogWebServicePath
		{
            get
            {
                return System.IO.Path.Combine(this.TextBoxWebFolder.Text.Trim(), "LogWebService.txt");
            }
		}
        
        /// <summary>
        /// Unlike the neighbouring paths, this one ignores the web folder text box entirely.
        /// </summary>
        private string ApplicationConfigPath
		{
            get
            {
                return ExtendedConfigurationSettings.getConfigMyFilePath();
            }
		}
		private string WebConfigPath
		{
            get
            {
                // The Web.config location is recomputed from the text box on each access, so
                // editing the folder changes which file later reads or writes target.
                return System.IO.Path.Combine(this.TextBoxWebFolder.Text.Trim(), "Web.config");
            }
		}

		private string LogForUserPath
		{
			get
			{
				string strWebPath = this.TextBoxWebFolder.Text.Trim();
                // Unlike the license, export log, web service log and Web.config paths, this one
                // returns an empty string for a blank folder instead of a bare relative file name.
                // Callers can therefore test for emptiness to detect that no folder is set.
                if (strWebPath != null && strWebPath.Length > 0)
                {
                    return System.IO.Path.Combine(strWebPath, "LogForUser.txt");
                }
                else return string.Empty;
			}
		}
        
        private string LogForDeveloperPath
		{
			get
			{
				string strWebPath = this.TextBoxWebFolder.Text.Trim();
                // Same blank-folder rule as LogForUserPath: "  " trims to empty and yields
                // string.Empty, while "D:\Site" yields "D:\Site\LogForDeveloper.txt".
                if (strWebPath != null && strWebPath.Length > 0)
                {
                    return System.IO.Path.Combine(strWebPath, "LogForDeveloper.txt");
                }
                else return string.Empty;
			}
		}

		#endregion
	}
}
