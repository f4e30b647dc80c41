using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
    #region docs
    /// <summary>
    /// Interface for new addresses
    /// </summary>
    #endregion
    public interface INewAddress
        : IUpDatedAddress
    {
        #region docs
        /// <summary>
        /// Primary key
        /// </summary>
        #endregion
        System.Guid Id_Address { get; set; }
    }
}
