namespace Ixleria.Torlafen.Contacts.PublicEntities
{
    #region docs
    /// <summary>
    /// Interface for WWW addresses
    /// </summary>
    #endregion
    public interface IWWW
    {
        #region docs
        /// <summary>
        /// Web-site's URL address
        /// </summary>
        #endregion
        string Url { get; set; }
    }
}
