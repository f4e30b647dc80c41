namespace Ixleria.Torlafen.Contacts.Services
{
    #region docs
    /// <summary>
    /// Enumeration of titles position
    /// </summary>
    #endregion
    public enum TitlesPositionEnum
    {
        #region docs
        /// <summary>
        /// Before
        /// </summary>
        #endregion
        Before = 0,
        #region docs
        /// <summary>
        /// After
        /// </summary>
        #endregion
        After = 1
    }
}
