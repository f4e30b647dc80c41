using System.Diagnostics.CodeAnalysis;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
    #region docs
    /// <summary>
    /// Interface for all phone instances
    /// </summary>
    #endregion
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix", Justification = "To be as transparent as possible.")]
    public interface IPhone
    {
        #region docs
        /// <summary>
        /// Phone number
        /// </summary>
        #endregion
        string Number { get; set; }
    }
}
