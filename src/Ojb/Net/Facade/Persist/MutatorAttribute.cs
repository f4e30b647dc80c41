/*
 * Defines an attribute for methods and properties; its ModifiedFields getter returns the string
 * array held in a private field that starts as null.
 */
using System;

namespace Ojb.Net.Facade.Persist
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
    public sealed class MutatorAttribute: Attribute
    {
        #region Public Interface
        public string[] ModifiedFields
        {
            get
            {
                return _modifiedFields;
            }
        }
        #endregion

        #region Implementation
        private string[] _modifiedFields = null;
        #endregion
    }
}
