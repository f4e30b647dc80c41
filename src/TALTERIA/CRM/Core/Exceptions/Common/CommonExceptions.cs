using System;

namespace TALTERIA.CRM.Core.Exceptions.Common
{
    /// <summary>
    /// A setting of the configuration is missing or wrong.
    /// </summary>
    public class CRMConfigException : System.ApplicationException
    {
        public CRMConfigException(string message) : base(message) { }
        public CRMConfigException(string message, Exception e) : base(message, e) { }
    }

    /// <summary>
    /// The default e-mail template of the user could not be found.
    /// </summary>
    public class DefaultEmailTemplateNotCreatedException : System.ApplicationException
    {
        public DefaultEmailTemplateNotCreatedException(string message) : base(message) { }
    }

    /// <summary>
    /// The user has no access to the subsystem.
    /// </summary>
    public class SubsystemAccessDeniedException : System.ApplicationException
    {
        public SubsystemAccessDeniedException(string message) : base(message) { }
    }

    /// <summary>
    /// The user has no access to the CRM.
    /// </summary>
    public class CrmAccessDeniedException : System.ApplicationException
    {
        public CrmAccessDeniedException(string message) : base(message) { }
    }
}
