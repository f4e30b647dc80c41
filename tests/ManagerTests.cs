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
	}
}
