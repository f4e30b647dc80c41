using System;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
    #region docs
    /// <summary>
    /// ISubordinatedPerson  exist as class of one entity from SalesOnline (works with it)
    /// </summary>
    #endregion
    public interface ISubordinatedPerson
    {
        #region docs
        /// <summary>
        /// Mobile Phone 
        /// </summary>
        #endregion

        string MobilePhone { get; set; }
        #region docs
        /// <summary>
        /// Identificatory of HQ
        /// </summary>
        #endregion
        Guid Id_HQ { get; set; }
        #region docs
        /// <summary>
        /// Identificatory of person
        /// </summary>
        #endregion
        Guid Id_Person { get; set; }
        #region docs
        /// <summary>
        /// Is this HQ primary of person
        /// </summary>
        #endregion
        bool IsPrimaryHQ { get;}
        #region docs
        /// <summary>
        /// HQ name
        /// </summary>
        #endregion
        string HQName { get; }
        #region docs
        /// <summary>
        /// HQ category
        /// </summary>
        #endregion
        string Category { get; }
        #region docs
        /// <summary>
        /// HQ category
        /// </summary>
        #endregion
        string HQCategory { get; }
        #region docs
        /// <summary>
        /// HQ type
        /// </summary>
        #endregion
        byte HQType { get; }
        #region docs
        /// <summary>
        /// HQ name of person
        /// </summary>
        #endregion
        string PersonName { get; }
        #region docs
        /// <summary>
        /// Person category
        /// </summary>
        #endregion
        string PersonCategory { get; }

        #region docs
        /// <summary>
        /// Person is active
        /// </summary>
        #endregion
        bool IsActive { get; set; }
        #region docs
        /// <summary>
        /// Person is deleted
        /// </summary>
        #endregion
        bool IsDeleted { get; set; }
        #region docs
        /// <summary>
        /// HQ is deleted
        /// </summary>
        #endregion
        bool IsHQDeleted { get; set; }
        #region docs
        /// <summary>
        /// Note on person object
        /// </summary>
        #endregion
        string Note { get; set; }
        #region docs
        /// <summary>
        /// Position of person by this HQ
        /// </summary>
        #endregion
        string Position { get; set; }
        #region docs
        /// <summary>
        /// Phone of person on this HQ
        /// </summary>
        #endregion
        string Phone { get; set; }
        #region docs
        /// <summary>
        /// Fax of person on this hq
        /// </summary>
        #endregion
        string Fax { get; set; }
        #region docs
        /// <summary>
        /// Email of person on this HQ
        /// </summary>
        #endregion
        string Email { get; set; }
    }
}
