using System.Diagnostics;
using System.IO;
using System.Xml;
using Xunit;

namespace Tests
{
	// Setup, run by its command line on a web config of the test's own making.
	public class SetupTests
	{
		/// <summary>
		/// Every setting starts as "old" so the test can tell which ones setup rewrote. The
		/// unknown-culture test compares the file against this exact string.
		/// </summary>
		const string Config = "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings>"
			+ "<add key=\"ConnectionString\" value=\"old\" /><add key=\"WebFolder\" value=\"old\" />"
			+ "<add key=\"LanguageDirectory\" value=\"old\" /><add key=\"Customization\" value=\"old\" />"
			+ "<add key=\"MailSmtpServer\" value=\"old\" /><add key=\"OlapConnectionString\" value=\"old\" />"
			+ "</appSettings><system.web><globalization culture=\"en-US\" /></system.web></configuration>";

		/// <summary>
		/// Each call makes its own randomly named folder, so no two tests share a web.config. Setup
		/// is expected to point LanguageDirectory at the Languages folder made here.
		/// </summary>
		static string MakeSite()
		{
			string dir = Path.Combine(Path.GetTempPath(), "setup-" + Path.GetRandomFileName());
			Directory.CreateDirectory(Path.Combine(dir, "Languages"));
			Directory.CreateDirectory(Path.Combine(dir, "Offers"));
			File.WriteAllText(Path.Combine(dir, "web.config"), Config);
			return dir;
		}

		static int RunSetup(string configFile, string culture)
		{
			string exe = typeof(Setup.Program).Assembly.Location;
			// The argument order is config file, connection string, culture, then cz, CZ, the SMTP
			// server and "Reports". Quoting keeps the connection string, which contains a space,
			// as one argument.
			ProcessStartInfo info = new ProcessStartInfo("mono", string.Format(
				"\"{0}\" \"{1}\" \"Data Source=127.0.0.1\" {2} cz CZ smtp.local \"Reports\"", exe, configFile, culture));
			info.UseShellExecute = false;
			using (Process process = Process.Start(info))
			{
				process.WaitForExit();
				return process.ExitCode;
			}
		}

		static string Setting(XmlDocument doc, string key)
		{
			return ((XmlElement)doc.SelectSingleNode("/configuration/appSettings/add[@key='" + key + "']")).GetAttribute("value");
		}

		[Fact]
		public void WritesTheInstallChoicesIntoTheWebConfig()
		{
			string dir = MakeSite();
			string file = Path.Combine(dir, "web.config");
			Assert.Equal(0, RunSetup(file, "cs-CZ"));
			XmlDocument doc = new XmlDocument();
			doc.Load(file);
			Assert.Equal("Data Source=127.0.0.1", Setting(doc, "ConnectionString"));
			Assert.Equal(Path.Combine(dir, "Languages"), Setting(doc, "LanguageDirectory"));
			Assert.Equal(dir, Setting(doc, "WebFolder"));
			Assert.Equal("cz", Setting(doc, "Customization"));
			Assert.Equal("smtp.local", Setting(doc, "MailSmtpServer"));
			Assert.Equal("", Setting(doc, "OlapConnectionString"));
			// Passing CZ must not add a DefaultCountry key.
			Assert.Null(doc.SelectSingleNode("/configuration/appSettings/add[@key='DefaultCountry']"));
			XmlElement glob = (XmlElement)doc.SelectSingleNode("/configuration/system.web/globalization");
			Assert.Equal("windows-1250", glob.GetAttribute("requestEncoding"));
			Assert.Equal("cs-CZ", glob.GetAttribute("uiCulture"));
		}

		[Fact]
		public void UnknownCultureExitsOneAndLeavesTheFile()
		{
			string dir = MakeSite();
			string file = Path.Combine(dir, "web.config");
			Assert.Equal(1, RunSetup(file, "de-DE"));
			// An unknown culture must exit with 1 and leave the file byte for byte as written.
			Assert.Equal(Config, File.ReadAllText(file));
		}
	}
}
