namespace Talteria.CRM.Core.Licensing
{
	using System;
	using System.ComponentModel;
	using Talteria.CRM.Core.Localization;

	/// <summary>
	/// Gives PortalBase (through LicenseManager) the licence of the key stored in the database:
	/// refuses when no key is stored, when the key does not decrypt and when it has expired.
	/// </summary>
	public class LicenseProvider : System.ComponentModel.LicenseProvider
	{
		public override System.ComponentModel.License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			string key = LicenseKeyServices.LicenseKey;
			if (key == null || key.Length == 0)
			{
				if (allowExceptions)
					throw new LicenseNotFoundException(Translator.ReturnLocString("LICENSING_LicenseProvider_LicenseException1"));
				return null;
			}

			License license = new License(this, key);
			// The same test as the About page: a licence expiring now has already expired.
			if (license.ExpireDate <= DateTime.Now)
			{
				if (allowExceptions)
					throw new LicenseException(Translator.ReturnLocString("LICENSING_LicenseProvider_LicenseException2"));
				return null;
			}
			return license;
		}
	}
}
