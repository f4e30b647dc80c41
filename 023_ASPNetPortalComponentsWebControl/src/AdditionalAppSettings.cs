using System;

namespace ASPNetPortal.Components
{
	/// <summary>
	/// Settings of the web controls read from the appSettings of web.config: the onmouseover and
	/// onmouseout scripts of the buttons, the mail domain of the users' logins and the attributes
	/// of the e-mail links.
	/// </summary>
	public class AdditionalAppSettings
	{
		public static string OnMouseOverColorForButton
		{
			get { return Get("OnMouseOverColorForButton"); }
		}

		public static string OnMouseOutColorForButton
		{
			get { return Get("OnMouseOutColorForButton"); }
		}

		public static string MailDomain
		{
			get { return Get("MailDomain"); }
		}

		public static string HrefEmailStyle
		{
			get { return Get("HrefEmailStyle"); }
		}

		private static string Get(string key)
		{
			string value = Core.ExtendedConfigurationSettings.AppSettings[key];
			return value == null ? string.Empty : value;
		}
	}
}
