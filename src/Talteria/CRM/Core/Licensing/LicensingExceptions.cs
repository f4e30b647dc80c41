/*
 * Defines two licensing exceptions, each built from a message and optionally an inner exception;
 * one LicenseException constructor instead looks up its message through the translation service.
 */
using System;

namespace Talteria.CRM.Core.Licensing
{
    public class LicenseNotFoundException : System.ApplicationException
    {
        public LicenseNotFoundException(string message) : base(message) { }
        public LicenseNotFoundException(string message, Exception e) : base(message, e) { }
    }

    /// <summary>
    /// Not derived from LicenseNotFoundException: ErrorPage tests that type last and would overwrite this caption.
    /// </summary>
    public class LicenseException : System.ApplicationException
    {
        /// <summary>
        /// Message is the translated text for one fixed key, fetched each time this constructor
        /// runs, so every instance built here shares that text.
        /// </summary>
        public LicenseException(string subsystemName, bool existSubSystem, bool existSubSystemInUserRules) :
            base(languageSupport.Translate.Instance.GetTranslate("LICENSING_Exceptions_LicenseException"))
        {
        }

        public LicenseException(string message, Exception e) : base(message, e) { }
        public LicenseException(string message) : base(message) { }

    }
}
