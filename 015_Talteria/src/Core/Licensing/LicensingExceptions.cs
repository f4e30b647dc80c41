using System;

namespace Core.Licensing
{
    public class LicenseNotFoundException : System.ApplicationException
    {
        public LicenseNotFoundException(string message) : base(message) { }
        public LicenseNotFoundException(string message, Exception e) : base(message, e) { }
    }

    /// <summary>
    /// Derives from LicenseNotFoundException, so handlers catching that type also catch this one.
    /// </summary>
    public class LicenseException : LicenseNotFoundException
    {
        /// <summary>
        /// The message always comes from the translation catalogue under one fixed key.
        /// </summary>
        public LicenseException(string subsystemName, bool existSubSystem, bool existSubSystemInUserRules) :
            base(languageSupport.Translate.Instance.GetTranslate("LICENSING_Exceptions_LicenseException"))
        {
        }

        public LicenseException(string message, Exception e) : base(message, e) { }
        public LicenseException(string message) : base(message) { }

    }
}
