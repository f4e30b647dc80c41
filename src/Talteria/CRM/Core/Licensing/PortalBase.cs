/*
 * Checks a license when a portal object is built and keeps the License it gets back. Disposing the
 * object or finalizing it disposes that license.
 */
using System;
using System.ComponentModel;
namespace Talteria.CRM.Core.Licensing
{

	[LicenseProvider(typeof(Talteria.CRM.Core.Licensing.LicenseProvider))]
	public class PortalBase: IDisposable
	{
		#region LicenseProvider Constructors

		/// <summary>
		/// Walks up from the runtime type to the nearest class carrying LicenseProviderAttribute.
		/// Subclasses without the attribute resolve to PortalBase.
		/// </summary>
		private Type FindFirstLicensedType()
		{
			Type type = this.GetType();

			while ((type != typeof(object))
				&& (type.GetCustomAttributes(typeof(LicenseProviderAttribute), false).Length == 0))
			{
				type = type.BaseType;
			}
			return type;
		}
		#endregion

		#region Properties	

		private Talteria.CRM.Core.Licensing.License license = null;
		public Talteria.CRM.Core.Licensing.License License
		{
			get { return license; }
		}	
		#endregion

		#region Constructors											   

		public PortalBase(): base()
		{
			
			Type type = null;
			Object license = null;
			try
			{
				type = FindFirstLicensedType();
				license = LicenseManager.Validate(type, this);
				this.license = (License) license;
			}
			catch (Exception ex)
			{
				// Any failure, including the cast, becomes a LicenseException with a localized
				// message.
				throw new LicenseException(Localization.Translator.ReturnLocString("LICENSING_Modules"), ex);
			}
		}
		#endregion
		
		#region IDisposable Members
		public void Dispose()
		{
			if(license != null)
			{
				license.Dispose();
				// Clearing the field makes a later Dispose, such as from the finalizer, do
				// nothing.
				license = null;
			}
		}

		~PortalBase() 
		{
			this.Dispose();
		}

		#endregion
	}
}
