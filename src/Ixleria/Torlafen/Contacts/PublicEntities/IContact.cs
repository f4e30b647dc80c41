using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	#region docs
	/// <summary>
	/// Interface of basic entity
	/// </summary>
	#endregion
	public interface IContact
        : IBasicContact
	{
		#region docs
		/// <summary>
		/// Primary HQ 
		/// </summary>
		#endregion
        IBasicHeadQuarters PrimaryHQ { get; set; }

        #region docs
        /// <summary>
        /// Bank account
        /// </summary>
        #endregion
        IBankAccount BankAccount { get; }

        #region docs
        /// <summary>
        /// Manager of contact
        /// </summary>
        #endregion
		object Manager { get; }

        #region docs
        /// <summary>
        /// Last person, who modified this contact
        /// </summary>
        #endregion
        object Modifier { get; }

        #region docs
        /// <summary>
        /// Owner of contact
        /// </summary>
        #endregion
		object Owner { get; }

        #region docs
        /// <summary>
        /// User-defined fields
        /// </summary>
        #endregion
		IUserDefinedField[] UDFs { get; }

        #region docs
        /// <summary>
        /// Id of contact (of primary key) from old system TALTERIA
        /// </summary>
        #endregion
        int ImportedId { get; }
	}
}
