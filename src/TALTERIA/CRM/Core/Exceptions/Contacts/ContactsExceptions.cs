using System;

namespace TALTERIA.CRM.Core.Exceptions.Contacts
{
    /// <summary>
    /// A property of the entity is longer than its column allows.
    /// </summary>
    public class PropertyLengthExceededException : System.ApplicationException
    {
        public PropertyLengthExceededException(string message) : base(message) { }
    }
}
