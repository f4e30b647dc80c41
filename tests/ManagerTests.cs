using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using CRMS3Manager;
using Talteria.CRM.Core.Entities;
using Xunit;

namespace Tests
{
	// Tests that change the whole database run alone, after the tests of the other classes.
	[CollectionDefinition("Whole database", DisableParallelization = true)]
	public class WholeDatabase { }

	// CRMS3Manager: run in an AppDomain of its own (a copy of the program with a config of the
	// test's making), as the program's Main runs it.
	[Collection("Whole database")]
	public class ManagerTests
	{
		static string Site;

		// A copy of the program laid out as the checkout, where the shipped settings point: the program in
		// CRMS3Manager/bin, the Money S3 stand-in in stubs/MoneyS3/bin, the site's config in web/ (web null:
		// the shipped WebFolder); its config has the given settings (key, value, ...).
		static AppDomain Start(string web, params string[] settings)
		{
			string bin = AppDomain.CurrentDomain.BaseDirectory;
			string root = Path.Combine(Path.GetTempPath(), "manager-" + Path.GetRandomFileName());
			string dir = Path.Combine(root, "CRMS3Manager/bin");
			Directory.CreateDirectory(Path.Combine(root, "stubs/MoneyS3/bin"));
			Directory.CreateDirectory(Path.Combine(root, "web"));
			// the program's own MoneyS3 folder (files exchanged with Money S3, logs)
			Directory.CreateDirectory(Path.Combine(dir, "MoneyS3"));
			foreach (string f in Directory.GetFiles(bin))
				File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
			foreach (string f in Directory.GetFiles(Path.Combine(bin, "../../../../stubs/MoneyS3/bin"), "MoneyS3.exe*"))
				File.Copy(f, Path.Combine(root, "stubs/MoneyS3/bin/" + Path.GetFileName(f)));
			// the site's config files as they are (a link stays a link)
			string site = Path.Combine(bin, "../../../../web/");
			Process.Start("cp", "-P " + site + "web.config " + site + "Web.config " + Path.Combine(root, "web")).WaitForExit();
			XmlDocument config = new XmlDocument();
			config.Load(Path.Combine(bin, "CRMS3Manager.exe.config"));
			string[] values = new string[] { "WebFolder", web, "ConnectionString", System.Configuration.ConfigurationManager.AppSettings["ConnectionString"] };
			foreach (string[] pairs in new string[][] { values, settings })
				for (int i = 0; i < pairs.Length; i += 2)
					if (pairs[i + 1] != null)
						((XmlElement)config.SelectSingleNode("//appSettings/add[@key='" + pairs[i] + "']")).SetAttribute("value", pairs[i + 1]);
			config.Save(Path.Combine(dir, "CRMS3Manager.exe.config"));
			AppDomainSetup setup = new AppDomainSetup();
			setup.ApplicationBase = dir;
			setup.ConfigurationFile = Path.Combine(dir, "CRMS3Manager.exe.config");
			return Launch(setup);
		}

		// Starts the program laid out by setup in a domain of its own.
		static AppDomain Launch(AppDomainSetup setup)
		{
			AppDomain domain = AppDomain.CreateDomain("manager", null, setup);
			// a batch mode whose form closes on load: Main sets the culture and the entry assembly
			domain.ExecuteAssembly(Path.Combine(setup.ApplicationBase, "CRMS3Manager.exe"), new string[] { "/variodocrm" });
			return domain;
		}

		// Runs the callback in the program's domain from the program's folder, as the README starts it.
		static void Call(AppDomain domain, CrossAppDomainDelegate callback)
		{
			string cwd = Environment.CurrentDirectory;
			Environment.CurrentDirectory = domain.BaseDirectory;
			try
			{
				domain.DoCallBack(callback);
			}
			finally
			{
				Environment.CurrentDirectory = cwd;
			}
		}

		// The program's Main with the command line argument; gives the texts of the message boxes
		// it showed (an error stops a batch mode with one).
		static string Run(AppDomain domain, string arg)
		{
			domain.SetData("arg", arg);
			Call(domain, new CrossAppDomainDelegate(RunMain));
			return Result(domain);
		}

		static void RunMain()
		{
			Site = "";
			Answered = new ArrayList();
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += new EventHandler(Answer);
			timer.Start();
			Assembly.GetEntryAssembly().EntryPoint.Invoke(null, new object[] { new string[] { (string)AppDomain.CurrentDomain.GetData("arg") } });
			timer.Stop();
		}

		// Answers every message box with Yes (OK boxes close the same way).
		static void AnswerYes(object sender, EventArgs e)
		{
			foreach (Form f in Application.OpenForms)
				if (f.Modal && f.GetType().Name.IndexOf("MessageBox") >= 0)
				{
					f.DialogResult = DialogResult.Yes;
					return;
				}
		}

		static Form Open(string type)
		{
			return (Form)Assembly.GetEntryAssembly().CreateInstance(type);
		}

		static Control Find(Form form, string name)
		{
			return form.Controls.Find(name, true)[0];
		}

		static void ShowMain()
		{
			Form main = Open("CRMS3Manager.FormMain");
			main.Show();
			Application.DoEvents();
			Site = main.Visible + "|" + Find(main, "ButtonSettings").Text + "|" + Find(main, "ButtonSettings").Enabled;
			main.Close();
		}

		[Fact]
		public void MainWindowOpens()
		{
			AppDomain domain = Start(Path.GetTempPath());
			domain.DoCallBack(new CrossAppDomainDelegate(ShowMain));
			Assert.Equal("True|Settings|True", Result(domain));
		}

		static string Result(AppDomain domain)
		{
			domain.DoCallBack(new CrossAppDomainDelegate(Publish));
			return (string)domain.GetData("result");
		}

		static void Publish()
		{
			AppDomain.CurrentDomain.SetData("result", Site);
		}

		static void EditSettings()
		{
			Form settings = Open("CRMS3Manager.FormSettings");
			settings.Show();
			string loaded = Find(settings, "TextBoxConnectionString").Text + "|" + Find(settings, "TextBoxSMTPSever").Text;
			Find(settings, "TextBoxSMTPSever").Text = "mail.test";
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += new EventHandler(AnswerYes);
			timer.Start();
			((Button)Find(settings, "ButtonSave")).PerformClick();
			timer.Stop();
			Site = loaded;
		}

		// The site's config as the shipped WebFolder names it (the site's own file is web.config).
		[Fact]
		public void SettingsLoadAndSaveTheSitesConfig()
		{
			AppDomain domain = Start(null);
			string web = Path.Combine(domain.BaseDirectory, "../../web");
			File.WriteAllText(Path.Combine(web, "License.key"), "key");
			Call(domain, new CrossAppDomainDelegate(EditSettings));
			Assert.Equal("Data Source=127.0.0.1,14330;Initial Catalog=crm;User ID=sa;Password=sa|127.0.0.1", Result(domain));
			XmlDocument doc = new XmlDocument();
			doc.Load(Path.Combine(web, "web.config"));
			Assert.Equal("mail.test", ((XmlElement)doc.SelectSingleNode("//add[@key='MailSmtpServer']")).GetAttribute("value"));
			Assert.Equal("CZE", ((XmlElement)doc.SelectSingleNode("//add[@key='DefaultCountry']")).GetAttribute("value"));
		}

		// The import wizard as FormMain runs it (steps 1 to 5) on the file ("import") of the source ("source", the
		// index in step 1's list), each step's own button pressed.
		static void ImportFile()
		{
			Assembly manager = Assembly.GetEntryAssembly();
			PropertyInfo next = manager.GetType("CRMS3Manager.FormMain").GetProperty("NextForm");
			manager.GetType("CRMS3Manager.Services.ImporterServices").GetMethod("InitializeProperties").Invoke(null, null);
			Form step = Open("CRMS3Manager.FormImportStep1");
			step.Show();
			((ComboBox)Find(step, "ComboBoxDataSource")).SelectedIndex = (int)AppDomain.CurrentDomain.GetData("source");
			Find(step, "TextBoxImportFile").Text = (string)AppDomain.CurrentDomain.GetData("import");
			for (string log = null; step != null; step = (Form)next.GetValue(null, null))
			{
				step.Show();
				if (step.GetType().Name == "FormImportStep5")
				{
					Button(step, "Import").PerformClick();
					foreach (object line in ((ListBox)step.Controls[0]).Items)
						log += line + "|";
					Site = log;
					step.Close();
				}
				else
					Button(step, "Next").PerformClick();
			}
		}

		static Button Button(Form form, string text)
		{
			foreach (Control c in form.Controls.Find("ButtonNext", true))
				return (Button)c;
			foreach (Control c in form.Controls)
				if (c is Button && c.Text.StartsWith(text))
					return (Button)c;
			return null;
		}

		[Fact]
		public void ImportWizardTakesACsvOfContacts()
		{
			string firm = "Firm " + Guid.NewGuid().ToString("N").Substring(0, 8);
			string csv = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".csv");
			File.WriteAllText(csv, "Company,First Name,Last Name\r\n\"" + firm + "\",Jan,Novák\r\n" + firm + ",Eva,Malá\r\n");
			AppDomain domain = Start(Path.GetTempPath());
			domain.SetData("import", csv);
			domain.SetData("source", 0);
			Call(domain, new CrossAppDomainDelegate(ImportFile));
			Assert.Equal("The import finished.|", Result(domain));
			using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationManager.AppSettings["ConnectionString"]))
			{
				System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand("SELECT COUNT(*) FROM Contact WHERE Name = @firm OR Name LIKE 'Novák%' OR Name LIKE 'Malá%'", conn);
				cmd.Parameters.AddWithValue("@firm", firm);
				conn.Open();
				Assert.True((int)cmd.ExecuteScalar() >= 3);
			}
		}

		// An Albertina sheet (.xls, read as the Jet provider reads it); the import then clears the portal's cache:
		// the site's config is touched, so the web server starts the site anew.
		[Fact]
		public void ImportWizardTakesAnExcelSheetOfContactsAndClearsThePortalsCache()
		{
			string count = "SELECT COUNT(*) FROM Contact WHERE Name IN ('Tabulka Albertina s.r.o.', 'Excelová', 'Sešitová')";
			int before = (int)Sql(count);
			AppDomain domain = Start(null);
			string config = Path.Combine(domain.BaseDirectory, "../../web/web.config");
			File.SetLastWriteTime(config, DateTime.Now.AddDays(-1));
			domain.SetData("import", Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../AlbertinaContacts.xls")));
			domain.SetData("source", 1);
			Call(domain, new CrossAppDomainDelegate(ImportFile));
			Assert.Equal("The import finished.|", Result(domain));
			Assert.Equal(before + 3, (int)Sql(count));
			Assert.True(File.GetLastWriteTime(config) > DateTime.Now.AddHours(-1));
		}

		static object Sql(string sql, params object[] values)
		{
			using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationManager.AppSettings["ConnectionString"]))
			{
				System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(sql, conn);
				for (int i = 0; i < values.Length; i++)
					cmd.Parameters.AddWithValue("@p" + i, values[i]);
				conn.Open();
				return cmd.ExecuteScalar();
			}
		}

		static Form Main;
		static ArrayList Answered;
		static bool Restoring;

		// Presses the main window's button as a user does and waits for the given number of
		// message boxes, each answered Yes/OK; a file dialog gets the file typed in, the restore
		// dialog restores the newest backup. Gives the boxes' texts.
		static string Press(AppDomain domain, string button, int answers)
		{
			domain.SetData("button", button);
			domain.SetData("answers", answers);
			Call(domain, new CrossAppDomainDelegate(PressButton));
			return Result(domain);
		}

		static void PressButton()
		{
			if (Main == null)
			{
				Main = Open("CRMS3Manager.FormMain");
				Main.Show();
			}
			Site = "";
			Answered = new ArrayList();
			Restoring = false;
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += new EventHandler(Answer);
			timer.Start();
			((Button)Find(Main, (string)AppDomain.CurrentDomain.GetData("button"))).PerformClick();
			for (int i = 0; i < 1200 && Answered.Count < (int)AppDomain.CurrentDomain.GetData("answers"); i++)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(50);
			}
			timer.Stop();
		}

		static void Answer(object sender, EventArgs e)
		{
			BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
			foreach (Form f in new ArrayList(Application.OpenForms))
				if (f.GetType().Name.IndexOf("MessageBox") >= 0 && !Answered.Contains(f))
				{
					Answered.Add(f);
					Site += f.GetType().GetField("msgbox_text", flags).GetValue(f) + "|";
					Form box = f;
					f.BeginInvoke(new MethodInvoker(delegate { box.DialogResult = DialogResult.Yes; }));
				}
				else if (f is FormRestoreDatabase && Answered.Count == 1 && !Restoring)
				{
					ListBox list = (ListBox)Find(f, "ListBoxBackups");
					for (int i = 0; i < list.Items.Count; i++)
						if (((Backup)list.Items[i]).CreatedDate > ((Backup)list.SelectedItem).CreatedDate)
							list.SelectedIndex = i;
					Restoring = true;
					f.BeginInvoke(new MethodInvoker(((Button)Find(f, "ButtonRestore")).PerformClick));
				}
			if (Main != null)
				foreach (FieldInfo field in Main.GetType().GetFields(flags))
					if (field.GetValue(Main) is FileDialog)
					{
						FileDialog dialog = (FileDialog)field.GetValue(Main);
						Form form = (Form)typeof(CommonDialog).GetField("form", flags).GetValue(dialog);
						if (form != null && form.Visible && typeof(FileDialog).GetField("fileNameComboBox", flags).GetValue(dialog) is ComboBox)
						{
							((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", flags).GetValue(dialog)).Text = (string)AppDomain.CurrentDomain.GetData("file");
							form.BeginInvoke(new MethodInvoker(((Button)typeof(FileDialog).GetField("openSaveButton", flags).GetValue(dialog)).PerformClick));
						}
					}
		}

		[Fact]
		public void BacksUpTheDatabaseAndRestoresTheBackup()
		{
			Sql("DELETE FROM CONFIG WHERE ConfigKey = 'ManagerBackup'");
			Sql("INSERT INTO CONFIG (ConfigKey, ConfigValue) VALUES ('ManagerBackup', 'before')");
			AppDomain domain = Start(Path.GetTempPath());
			Press(domain, "ButtonBackupDB", 2);
			Sql("UPDATE CONFIG SET ConfigValue = 'after' WHERE ConfigKey = 'ManagerBackup'");
			Press(domain, "ButtonRestoreDB", 2);
			Assert.Equal("before", Sql("SELECT ConfigValue FROM CONFIG WHERE ConfigKey = 'ManagerBackup'"));
		}

		// On a database of its own (crm_deltest, loaded from db/*.sql as scripts/services.sh loads crm): the CRM's
		// data goes; the portal's tabs and modules, the users and the settings stay, and the portal starts with them.
		[Fact]
		public void DeletesAllDataButThePortalTheConfigurationAndTheUsers()
		{
			ProcessStartInfo load = new ProcessStartInfo("bash", "-c \"m='mariadb --no-defaults --default-character-set=utf8mb4 -S run/mariadb.sock -uroot'; "
				+ "$m -e 'DROP DATABASE IF EXISTS crm_deltest; CREATE DATABASE crm_deltest CHARACTER SET utf8mb4 COLLATE utf8mb4_unicode_ci' && for f in db/*.sql; do $m crm_deltest < $f || exit 1; done\"");
			load.WorkingDirectory = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
			load.UseShellExecute = false;
			using (Process process = Process.Start(load))
			{
				process.WaitForExit();
				Assert.Equal(0, process.ExitCode);
			}
			string database = System.Configuration.ConfigurationManager.AppSettings["ConnectionString"].Replace("Initial Catalog=crm;", "Initial Catalog=crm_deltest;");
			AppDomain domain = Start(Path.GetTempPath(), "ConnectionString", database);
			Press(domain, "ButtonDeleteDatabase", 1);
			Assert.Equal("0|0", Sql("SELECT COUNT(*) FROM crm_deltest.Contact") + "|" + Sql("SELECT COUNT(*) FROM crm_deltest.Documents"));
			using (WebSite site = new WebSite(true))
			{
				string config = Path.Combine(site.Folder, "web.config");
				File.WriteAllText(config, File.ReadAllText(config).Replace("Initial Catalog=crm;", "Initial Catalog=crm_deltest;"));
				Assert.Contains("<p>Vítejte ve firemním portálu.</p>", site.Get("/ShowTabs.aspx?tabId=-1", "admin").Body);
				// the administrators' tab: the administrator keeps his roles
				Assert.Equal("/ShowTabs.aspx", site.Get("/ShowTabs.aspx?tabId=3", "admin").Url.AbsolutePath);
			}
		}

		[Fact]
		public void ExportsTheConfigurationAndImportsItAgain()
		{
			Sql("DELETE FROM CONFIG WHERE ConfigKey LIKE 'ManagerExport%'");
			Sql("INSERT INTO CONFIG (ConfigKey, ConfigValue) VALUES ('ManagerExport', 'O''Neil <&> \"quoted\"')");
			AppDomain domain = Start(Path.GetTempPath());
			domain.SetData("file", Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml"));
			Press(domain, "ButtonExportConfiguration", 1);
			Sql("UPDATE CONFIG SET ConfigValue = 'after' WHERE ConfigKey = 'ManagerExport'");
			Sql("INSERT INTO CONFIG (ConfigKey, ConfigValue) VALUES ('ManagerExportNew', 'new')");
			Press(domain, "ButtonImportConfiguration", 2);
			Assert.Equal("O'Neil <&> \"quoted\"", Sql("SELECT ConfigValue FROM CONFIG WHERE ConfigKey = 'ManagerExport'"));
			Assert.Null(Sql("SELECT ConfigValue FROM CONFIG WHERE ConfigKey = 'ManagerExportNew'"));
		}

		// A firm with a person in the CRM, both with Money S3 partner codes (the firm's is the code
		// given); gives the person's last name.
		static string FirmWithPerson(Guid firm, string code)
		{
			Guid person = Guid.NewGuid();
			Sql("INSERT INTO Contact (id_Contact, ContactType, Name) VALUES (@p0, 0, @p1)", firm, "Firma " + code);
			Sql("INSERT INTO Contact (id_Contact, ContactType, Name, FirstName, LastName, id_PrimaryHQ) VALUES (@p0, 1, @p1, 'Jana', @p1, @p2)", person, "Nová " + code, firm);
			Sql("INSERT INTO ContactRelation (id_Person, id_HQ) VALUES (@p0, @p1)", person, firm);
			Sql("INSERT INTO UserField (ExternalId, ExternalType, KodPartn) VALUES (@p0, 3, @p1)", firm.ToString(), code);
			Sql("INSERT INTO UserField (ExternalId, ExternalType, KodPartnOsoba) VALUES (@p0, 1, @p1)", person.ToString(), code + "-1");
			return "Nová " + code;
		}

		[Fact]
		public void MoneyS3ExportHandsFirmsAndPersonsToTheAccountingProgram()
		{
			string code = Guid.NewGuid().ToString("N").Substring(0, 8);
			string person = FirmWithPerson(Guid.NewGuid(), code);
			AppDomain domain = Start(Path.GetTempPath(), "ExportYears", DateTime.Now.Year.ToString());
			Assert.Equal("", Run(domain, "/crmdomoneys3"));
			XmlDocument agenda = new XmlDocument();
			agenda.Load(Path.Combine(domain.BaseDirectory, "../../stubs/MoneyS3/bin/Agenda/Agenda.xml"));
			Assert.NotNull(agenda.SelectSingleNode("/MoneyData/SeznamFirem/Firma[Nazev='Firma " + code + "']/Osoba[Prijmeni='" + person + "']"));
		}

		[Fact]
		public void MoneyS3ImportStoresTheAgendasInvoiceForItsFirm()
		{
			Guid firm = Guid.NewGuid();
			string code = Guid.NewGuid().ToString("N").Substring(0, 8), year = DateTime.Now.Year.ToString();
			FirmWithPerson(firm, code);
			AppDomain domain = Start(Path.GetTempPath(), "ImportYears", year);
			Directory.CreateDirectory(Path.Combine(domain.BaseDirectory, "../../stubs/MoneyS3/bin/Agenda"));
			File.WriteAllText(Path.Combine(domain.BaseDirectory, "../../stubs/MoneyS3/bin/Agenda/Agenda.xml"), "<MoneyData><SeznamFaktVyd><FaktVyd><Doklad>" + code + "</Doklad>"
				+ "<Popis>Service</Popis><Vystaveno>" + year + "-03-01</Vystaveno><Splatno>" + year + "-03-15</Splatno><Proplatit>121</Proplatit>"
				+ "<SouhrnDPH><Zaklad22>100</Zaklad22><DPH22>21</DPH22></SouhrnDPH><DodOdb><KodPartn>" + code + "</KodPartn></DodOdb></FaktVyd></SeznamFaktVyd></MoneyData>");
			Assert.Equal("", Run(domain, "/moneys3docrm"));
			Assert.Equal(121m, Sql("SELECT ToBePaid FROM INV_Invoice WHERE id_Contact = @p0 AND Number = @p1", firm, code));
		}

		// The Money S3 import window with no year set, from the program's second start (the first writes the
		// window's log paths into the config): its log in MoneyS3/ names the empty setting, and "Show log" hands
		// that file to the desktop's opener (here an xdg-open of the test's that notes what it got).
		[Fact]
		public void MoneyS3ImportWithoutAYearLogsTheEmptySettingAndShowLogOpensTheLog()
		{
			AppDomain first = Start(Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../web")));
			Call(first, new CrossAppDomainDelegate(OpenMoneyS3Import));
			AppDomain domain = Launch(first.SetupInformation);
			string opener = Path.Combine(domain.BaseDirectory, "xdg-open"), path = Environment.GetEnvironmentVariable("PATH");
			File.WriteAllText(opener, "#!/bin/sh\necho \"$1\" > \"$0.txt\"\n");
			Process.Start("chmod", "+x " + opener).WaitForExit();
			Environment.SetEnvironmentVariable("PATH", domain.BaseDirectory + ":" + path);
			try
			{
				domain.SetData("import", true);
				Call(domain, new CrossAppDomainDelegate(OpenMoneyS3Import));
			}
			finally
			{
				Environment.SetEnvironmentVariable("PATH", path);
			}
			string log = Path.Combine(domain.BaseDirectory, "MoneyS3/LogForUser_Import.txt");
			Assert.Equal("True", Result(domain));
			Assert.Contains("The setting ImportYears in web.config has no value.", File.ReadAllText(log));
			for (int i = 0; i < 100 && !File.Exists(opener + ".txt"); i++)
				System.Threading.Thread.Sleep(100);
			Assert.Equal(log + "\n", File.ReadAllText(opener + ".txt"));
		}

		// Opens the Money S3 import window; with "import" set, presses Import, waits for the run's end and
		// presses "Show log"; notes whether the window is still open.
		static void OpenMoneyS3Import()
		{
			Form import = Open("CRMS3Manager.FormMoneyS3Import");
			import.Show();
			if (AppDomain.CurrentDomain.GetData("import") != null)
			{
				((Button)Find(import, "ButtonImport")).PerformClick();
				FieldInfo thread = import.GetType().GetField("ThreadImport", BindingFlags.NonPublic | BindingFlags.Instance);
				for (int i = 0; i < 600 && thread.GetValue(import) != null; i++)
				{
					Application.DoEvents();
					System.Threading.Thread.Sleep(50);
				}
				((Button)Find(import, "ButtonShowLog")).PerformClick();
			}
			Site = import.Visible.ToString();
			import.Close();
		}

		[Fact]
		public void OmegaImportTakesPartnersAsFirmsWithTheirInvoices()
		{
			int partner = new Random().Next(100000, 999999);
			Sql("INSERT INTO OMEGA_Partner (ID, PartnerFirmaMeno, PartnerDIC, PartnerDICX, PartnerMesto, Poznamka, KontaktneOsoby) VALUES (@p0, @p1, '2020', 'SK2020', 'Bratislava', '', 'p. Novák')", partner, "Omega " + partner);
			Sql("INSERT INTO OMEGA_Faktura (ID, PartnerID, CisloDokladu, DatumVystavenia, DatumSplatnosti, Suma, Uhradene) VALUES (@p0, @p0, 'FV', '2024-02-01', '2024-02-15', 500, 200)", partner);
			AppDomain domain = Start(Path.GetTempPath());
			Assert.Equal("", Run(domain, "/omegaimport"));
			Assert.Equal("2020 / SK2020|300.0000", Sql("SELECT CONCAT(c.DIC, '|', i.ToBePaid) FROM Contact c JOIN OMEGA_Invoice i ON i.IdPartner = c.OmegaId WHERE c.OmegaId = @p0 AND c.Name = @p1", partner, "Omega " + partner));
		}

		[Fact]
		public void OmegaInvoicingMailsADuePeriodicalRequestAndCopiesIt()
		{
			string code = Guid.NewGuid().ToString("N").Substring(0, 8);
			Guid firm = Guid.NewGuid();
			FirmWithPerson(firm, code);
			Sql("INSERT INTO OMEGA_Invoicing (IdFirm, Description, DateOfExposition, DateOfTaxFilling, IdInvoicingType, IdCurrency, IdApplicant, Periodical, PeriodicalIsActive) VALUES (@p0, @p1, '2024-01-01', '2024-01-01', 1, 1, 1, 1, 1)", firm, code);
			Sql("INSERT INTO OMEGA_InvoicingItem (IdInvoicing, Description, IdItemType, IdProductGroup, Amount, IdUnit, UnitPrice, IdTaxRate) SELECT Id, 'Support', 1, 1, 10, 1, 50, 1 FROM OMEGA_Invoicing WHERE Description = @p0", code);
			AppDomain domain = Start(Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../web")));
			Assert.Equal("", Run(domain, "/omegafakturace"));
			// the one-off copy with its item; the periodical request is not due again this month
			Assert.Equal("Support", Sql("SELECT ii.Description FROM OMEGA_Invoicing i JOIN OMEGA_InvoicingItem ii ON ii.IdInvoicing = i.Id WHERE i.Description = @p0 AND i.Periodical = 0", code));
			Assert.Equal("", Run(domain, "/omegafakturace"));
			Assert.Equal(2, Convert.ToInt32(Sql("SELECT COUNT(*) FROM OMEGA_Invoicing WHERE Description = @p0", code)));
		}
	}
}
