using System;

namespace Talteria.CRM.Registers.Interfaces
{
	/// <summary>
	/// Marks a register plugin type: its version, its name for users, the countries (ISO 3166
	/// alpha-3 codes) it serves, or IsDefault for the register used for any other country.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public class VersionAttribute : Attribute
	{
		private int m_Version;
		private string m_UserFriendlyName;
		private string[] m_CountryCodes;
		private bool m_IsDefault;

		public VersionAttribute(int version, string userFriendlyName, bool isDefault, params string[] countryCodes)
		{
			m_Version = version;
			m_UserFriendlyName = userFriendlyName;
			m_IsDefault = isDefault;
			m_CountryCodes = countryCodes;
		}

		public int Version
		{
			get { return m_Version; }
		}

		public string UserFriendlyName
		{
			get { return m_UserFriendlyName; }
		}

		public string[] CountryCodes
		{
			get { return m_CountryCodes; }
		}

		public bool IsDefault
		{
			get { return m_IsDefault; }
		}
	}
}
