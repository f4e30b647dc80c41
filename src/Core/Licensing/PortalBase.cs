/*
 * Validates a license for the runtime type when an instance is constructed, and releases it on
 * dispose or finalization. The constructor walks up from the concrete type to the nearest class
 * declaring LicenseProviderAttribute, and validates that type through LicenseManager with this
 * instance. It stores the returned License, or rethrows any failure as a translated
 * LicenseException. Dispose and the finalizer share that stored license.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Security.Permissions;

namespace Core.Licensing
{
	#region PortalBase
    [LicenseProviderAttribute(typeof(LicenseProvider))]
    public class PortalBase : System.IDisposable
    {
        #region Methods

        private Type FindFirstLicensedType()
        {
            Type type = GetType();

            // Inherit is false, so only attributes declared on each class itself count. PortalBase
            // declares one, so a subclass without its own attribute resolves to PortalBase.
            while (type != typeof(object) &&
                ((MemberInfo)type).GetCustomAttributes(typeof(LicenseProviderAttribute), false).Length == 0)
            {
                type = type.BaseType;
            }

            return type;
        }

        #endregion

        #region Properties

        public License License
        {
            get
            {
                return license;
            }
        }

        private License license = null;

        #endregion

        #region Construction

		/// <summary>
		/// Class constructor.
		/// </summary>
        public PortalBase()
        {
            Type licensedType = null;
            object licenseo = null;

            try
            {
                licensedType = FindFirstLicensedType();
                licenseo = LicenseManager.Validate(licensedType, this);
                license = (License)licenseo;
            }
            catch (Exception ex)
            {
                // The original exception is kept as the inner exception.
                throw new LicenseException(languageSupport.Translate.Instance.GetTranslate("LICENSING_Modules"), ex);
            }
        }

		/// <summary>
		/// Method to dispose and cleanup object.
		/// </summary>
        public void Dispose()
        {
            if (license != null)
            {
                license.Dispose();
                // Clearing the field makes later Dispose calls, including the finalizer's after an
                // explicit Dispose, skip the release.
                license = null;
            }
        }

		/// <summary>
		/// Class destructor.
		/// </summary>
        ~PortalBase()
        {
			Dispose();			
		}

        #endregion
    }
	#endregion
}
