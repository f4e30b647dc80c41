using System.Configuration;

namespace ASPNetPortal.Components
{
	/// <summary>
	/// Settings of the look of buttons and e-mail links and the mail domain, read from the
	/// appSettings of the same names (empty when not set).
	/// </summary>
	public class AdditionalAppSettings
	{
		private static string Get(string name)
		{
			return "" + ConfigurationSettings.AppSettings[name];
		}

		/// <summary>Script of a button's onmouseover.</summary>
		public static string OnMouseOverColorForButton
		{
			get { return Get("OnMouseOverColorForButton"); }
		}

		/// <summary>Script of a button's onmouseout.</summary>
		public static string OnMouseOutColorForButton
		{
			get { return Get("OnMouseOutColorForButton"); }
		}

		/// <summary>Domain of the users' mail addresses.</summary>
		public static string MailDomain
		{
			get { return Get("MailDomain"); }
		}

		/// <summary>Style of the mailto links.</summary>
		public static string HrefEmailStyle
		{
			get { return Get("HrefEmailStyle"); }
		}
	}
}
