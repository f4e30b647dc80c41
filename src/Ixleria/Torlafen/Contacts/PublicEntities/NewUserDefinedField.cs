/*
 * Creates a user-defined field that is not saved yet, giving it a fresh identifier and a null name
 * and value.
 */
using System;
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
    /// <summary>
    /// Summary description for NewUserDefinedField.
    /// </summary>
    public class NewUserDefinedField : UpdatedUserDefinedField, INewUserDefinedField
    {
        
        public NewUserDefinedField()
        {
            this.name = null;
            this._value = null;
            // Guid.NewGuid gives each new field its own key, which PrimaryKey exposes as text.
            this.id_UDF = Guid.NewGuid();
        }

        #region INewUserDefinedField Members

        public System.Guid Id_UDF
        {
            get{
              return this.id_UDF;
            }
            set
            {
                this.id_UDF = value;
            }
        }
        #endregion

    }
}
