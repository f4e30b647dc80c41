/*
 * Makes the name and value of a user-defined field writable, and rejects a name that
 * EmptyStringToNull turns into null.
 */
using System;
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
    /// <summary>
    /// Summary description for UpdatedUserDefinedField.
    /// </summary>
    public class UpdatedUserDefinedField : UserDefinedField, IUpDatedUserDefinedField
    {
                
        protected internal UpdatedUserDefinedField()
        {
        }

        #region IUpDatedUserDefinedField Members

        /// <summary>
        /// Hides the read-only Name of UserDefinedField; both read the same name field, so a
        /// reference of either type sees the new value.
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                string tmp = StringLenVerifier.EmptyStringToNull(value);
                // A null result throws a plain Exception and leaves the old name in place.
                if (tmp == null)
                    throw new System.Exception();
                this.name = tmp;
            }
        }

        public object Value
        {
            get
            {                
                return this._value;
            }
            set
            {
                this._value = value;
            }
        }

        #endregion
    }
}
