using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Talteria.CRM.Core.Licensing;
using Xunit;

namespace Tests
{
	// The licence check: LicenseValidator by its command line, and the portal's PortalBase with the key store.
	public class LicenceTests
	{
		static int RunValidator(string keyFile)
		{
			// the copy beside the tests (the assembly itself may be shadow-copied away from Dorledex.dll)
			string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LicenseValidator.exe");
			ProcessStartInfo info = new ProcessStartInfo("mono", string.Format("\"{0}\" \"{1}\"", exe, keyFile));
			info.UseShellExecute = false;
			using (Process process = Process.Start(info))
			{
				process.WaitForExit();
				return process.ExitCode;
			}
		}

		[Fact]
		public void ValidatorExitsFiveForAMissingFile()
		{
			Assert.Equal(5, RunValidator(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())));
		}

		[Fact]
		public void ValidatorExitsOneForTextThatIsNoKey()
		{
			string file = Path.GetTempFileName();
			string text = Convert.ToBase64String(Encoding.UTF8.GetBytes(new string('k', 200)));
			File.WriteAllText(file, text.Substring(0, 100) + "\r\n" + text.Substring(100));
			Assert.Equal(1, RunValidator(file));
		}

		// Needs the database behind the SQL Server stand-in (a fresh one stores no key).
		[Fact]
		public void PortalRefusesWhenNoKeyIsStored()
		{
			LicenseKeyServices.ClearCache();
			LicenseException error = Assert.Throws<LicenseException>(delegate { new PortalBase(); });
			Assert.IsType<LicenseNotFoundException>(error.InnerException);
		}
	}
}
