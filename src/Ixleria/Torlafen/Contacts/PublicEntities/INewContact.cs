using System;
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	#region docs
	/// <summary>
	/// Interface for new contacts
	/// </summary>
	#endregion
	public interface INewContact
	{
		#region docs
		/// <summary>
		/// Primary key
		/// </summary>
		#endregion
		Guid Id_Contact { get; set; }

		#region docs
		/// <summary>
		/// Primary key of primary HQ
		/// </summary>
		#endregion
        NullableGuid Id_PrimaryHQ { get; set; }

        #region docs
        /// <summary>
        /// Fax address
        /// </summary>
        #endregion
		INewPhone Fax { get; set; }

		#region docs
		/// <summary>
		/// Member of category
		/// </summary>
		#endregion
		string Category { get; set; }

		#region docs
		/// <summary>
		/// Member of territory 
		/// </summary>
		#endregion
		int TerritoryId { get; set; }

		#region docs
		/// <summary>
		/// Note
		/// </summary>
		#endregion
		string Note { get; set; }

		#region docs
		/// <summary>
		/// Login name of manager
		/// </summary>
		#endregion
		string Id_Manager { get; set; }

		#region docs
		/// <summary>
		/// Is contact active?
		/// </summary>
		#endregion
        bool IsActive { get; set; }

		#region docs
		/// <summary>
		/// Is note visible in OnlinePlus?
		/// </summary>
		#endregion
		bool IsNoteVisible { get; set; }

		#region docs
		/// <summary>
		/// User-defined fields
		/// </summary>
		#endregion
		INewUserDefinedField[] UDFs { get; set; }
	}
}
