/*
 * Read-only view of a user-defined field: its identifier, its name and a value of any type, set by
 * the constructor from within the assembly or by subclasses.
 */
using System;
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
    /// <summary>
    /// Summary description for UserDefinedField.
    /// </summary>
    public class UserDefinedField : IUserDefinedField
    {
        protected Guid id_UDF;
        protected string name;
        protected object _value;

        protected internal UserDefinedField(Guid udfId, string udfName, object udfValue)
        {
            this._value = udfValue;
            this.id_UDF = udfId;
            this.name = udfName;
        }
        
        /// <summary>
        /// Leaves all fields at their defaults; NewUserDefinedField fills them in its own
        /// constructor.
        /// </summary>
        public UserDefinedField()
        {
        }

        #region IUserDefinedField Members

        /// <summary>
        /// The identifier as Guid text, in the default hyphenated form of 32 digits.
        /// </summary>
        public string PrimaryKey
        {
            get { return id_UDF.ToString(); }
        }

        public System.Guid Id_UDF
        {
            get
            {
                return this.id_UDF;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
        }

        public object Value
        {
            get
            {
                
                return this._value;
            }
        }

        #endregion
    }
}
