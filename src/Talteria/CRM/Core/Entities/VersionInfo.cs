namespace Talteria.CRM.Core.Entities
{
	/// <summary>
	/// The version and the full name of the installed application, as the Outlook add-in reads them
	/// from the web service.
	/// </summary>
	public class VersionInfo
	{
		public string Version;
		public string ApplicationFullName;

		public VersionInfo()
		{
		}

		public VersionInfo(System.Version version, string applicationFullName)
		{
			this.Version = version.ToString();
			this.ApplicationFullName = applicationFullName;
		}
	}
}
