using System;
using System.Diagnostics.CodeAnalysis;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
    #region docs
    /// <summary>
    /// Interface for new user-defined fields
    /// </summary>
    #endregion
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Udf", Justification = "Replacioning wouldn't be useful.")]
    public interface INewUserDefinedField
        : IUpDatedUserDefinedField
    {
        #region docs
        /// <summary>
        /// Primary key
        /// </summary>
        #endregion
        Guid Id_UDF { get; set; }
    }
}
