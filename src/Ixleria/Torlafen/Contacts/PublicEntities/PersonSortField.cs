namespace Ixleria.Torlafen.Contacts.PublicEntities
{
    #region docs
    /// <summary>
    /// Enumeration of person sort field
    /// </summary>
    #endregion
    public enum PersonSortField
    {
        #region docs
        /// <summary>
        /// Not sorted
        /// </summary>
        #endregion
        NotSort = 0,
        #region docs
        /// <summary>
        /// Last Name
        /// </summary>
        #endregion
        LastName = 1,
        #region docs
        /// <summary>
        /// City
        /// </summary>
        #endregion
        City = 2
    }
}
