using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace Tests
{
	// 009 CRMS3Manager: run in an AppDomain of its own (a copy of the program with a config of the
	// test's making), as the program's Main runs it.
	public class ManagerTests
	{
		static string Site;

		static AppDomain Start(string web)
		{
			string bin = AppDomain.CurrentDomain.BaseDirectory;
			string dir = Path.Combine(Path.GetTempPath(), "manager-" + Path.GetRandomFileName());
			Directory.CreateDirectory(dir);
			foreach (string f in Directory.GetFiles(bin))
				File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
			XmlDocument config = new XmlDocument();
			config.Load(Path.Combine(bin, "CRMS3Manager.exe.config"));
			((XmlElement)config.SelectSingleNode("//appSettings/add[@key='WebFolder']")).SetAttribute("value", web);
			((XmlElement)config.SelectSingleNode("//appSettings/add[@key='ConnectionString']")).SetAttribute("value", System.Configuration.ConfigurationManager.AppSettings["ConnectionString"]);
			config.Save(Path.Combine(dir, "CRMS3Manager.exe.config"));
			AppDomainSetup setup = new AppDomainSetup();
			setup.ApplicationBase = dir;
			setup.ConfigurationFile = Path.Combine(dir, "CRMS3Manager.exe.config");
			AppDomain domain = AppDomain.CreateDomain("manager", null, setup);
			// a batch mode whose form closes on load: Main sets the culture and the entry assembly
			domain.ExecuteAssembly(Path.Combine(dir, "CRMS3Manager.exe"), new string[] { "/variodocrm" });
			return domain;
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

		[Fact]
		public void SettingsLoadAndSaveTheWebConfig()
		{
			string web = Path.Combine(Path.GetTempPath(), "web-" + Path.GetRandomFileName());
			Directory.CreateDirectory(web);
			File.WriteAllText(Path.Combine(web, "Web.config"), "<?xml version=\"1.0\"?><configuration><appSettings>"
				+ "<add key=\"ConnectionString\" value=\"Data Source=db.test\" /><add key=\"MailSmtpServer\" value=\"smtp.test\" />"
				+ "<add key=\"DefaultCountry\" value=\"SVK\" /><add key=\"Customization\" value=\"SK\" /></appSettings></configuration>");
			File.WriteAllText(Path.Combine(web, "License.key"), "key");
			AppDomain domain = Start(web);
			domain.DoCallBack(new CrossAppDomainDelegate(EditSettings));
			Assert.Equal("Data Source=db.test|smtp.test", Result(domain));
			XmlDocument doc = new XmlDocument();
			doc.Load(Path.Combine(web, "Web.config"));
			Assert.Equal("mail.test", ((XmlElement)doc.SelectSingleNode("//add[@key='MailSmtpServer']")).GetAttribute("value"));
			Assert.Equal("SVK", ((XmlElement)doc.SelectSingleNode("//add[@key='DefaultCountry']")).GetAttribute("value"));
			Assert.Equal(web, ((XmlElement)doc.SelectSingleNode("//add[@key='WebFolder']")).GetAttribute("value"));
		}
	
		static string CsvFile;

		// The import wizard as FormMain runs it (steps 1 to 5), each step's own button pressed.
		static void ImportCsv()
		{
			Assembly manager = Assembly.GetEntryAssembly();
			PropertyInfo next = manager.GetType("CRMS3Manager.FormMain").GetProperty("NextForm");
			manager.GetType("CRMS3Manager.Services.ImporterServices").GetMethod("InitializeProperties").Invoke(null, null);
			Form step = Open("CRMS3Manager.FormImportStep1");
			step.Show();
			Find(step, "TextBoxImportFile").Text = CsvFile;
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
			CsvFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".csv");
			File.WriteAllText(CsvFile, "Company,First Name,Last Name\r\n\"" + firm + "\",Jan,Novák\r\n" + firm + ",Eva,Malá\r\n");
			AppDomain domain = Start(Path.GetTempPath());
			domain.SetData("csv", CsvFile);
			domain.DoCallBack(new CrossAppDomainDelegate(SetCsv));
			domain.DoCallBack(new CrossAppDomainDelegate(ImportCsv));
			Assert.Equal("The import finished.|", Result(domain));
			using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationManager.AppSettings["ConnectionString"]))
			{
				System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand("SELECT COUNT(*) FROM Contact WHERE Name = @firm OR Name LIKE 'Novák%' OR Name LIKE 'Malá%'", conn);
				cmd.Parameters.AddWithValue("@firm", firm);
				conn.Open();
				Assert.True((int)cmd.ExecuteScalar() >= 3);
			}
		}

		static void SetCsv()
		{
			CsvFile = (string)AppDomain.CurrentDomain.GetData("csv");
		}
	}
}
