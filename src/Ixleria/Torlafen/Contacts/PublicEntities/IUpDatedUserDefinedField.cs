using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
    #region docs
    /// <summary>
    /// Interface for new and not saved user-defined fields
    /// </summary>
    #endregion
    public interface IUpDatedUserDefinedField
        : IUserDefinedField
    {
        #region docs
        /// <summary>
        /// Name
        /// </summary>
        #endregion
        string Name { get; set; }

        #region docs
        /// <summary>
        /// Value
        /// </summary>
        #endregion
        object Value { get; set; }
    }
}
