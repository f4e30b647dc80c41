using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
    #region docs
    /// <summary>
    /// Interface for new and not saved addresses
    /// </summary>
    #endregion
    public interface IUpDatedAddress
        : IAddress
    {
        #region docs
        /// <summary>
        /// Street address
        /// </summary>
        #endregion
        string Street { get; set; }

        #region docs
        /// <summary>
        /// Zip code
        /// </summary>
        #endregion
        string ZIPCode { get; set; }

        #region docs
        /// <summary>
        /// City
        /// </summary>
        #endregion
        string City { get; set; }

        #region docs
        /// <summary>
        /// Primary key of primary country
        /// </summary>
        #endregion
        NullableGuid CountryId { get; set; }

        #region docs
        /// <summary>
        /// Note to address
        /// </summary>
        #endregion
        string Note { get; set; }
    }
}
