namespace Ixleria.Torlafen.Contacts.PublicEntities
{
    #region docs
    /// <summary>
    /// Enumeration with www search category
    /// </summary>
    #endregion
    public enum WWWTab
    {
        #region docs
        /// <summary>
        /// Exact
        /// </summary>
        #endregion
        Exact = 1, 
        #region docs
        /// <summary>
        /// WWW
        /// </summary>
        #endregion
        WWW = 2,
        #region docs
        /// <summary>
        /// Unspecified
        /// </summary>
        #endregion
        Unspecified = 0
    }
}
