using System.Diagnostics.CodeAnalysis;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
    #region docs
    /// <summary>
    /// Interface for all phone instances as phone with information if it is primary
    /// </summary>
    #endregion
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix", Justification = "To be as transparent as possible.")]
    public interface IPrimaryPhone : IPhone
    {
        #region docs
        /// <summary>
        /// Is phone number primary?
        /// </summary>
        #endregion
        bool IsPrimary { get; }
    }
}
