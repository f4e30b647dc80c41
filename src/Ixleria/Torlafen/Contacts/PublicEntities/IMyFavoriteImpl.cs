using System;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	#region docs
	/// <summary>
	/// Implementation of IMyFavorite
	/// </summary>
	#endregion
	public interface IMyFavoriteImpl
	{
		#region docs
		/// <summary>
		/// Primary key of referenced contact
		/// </summary>
		#endregion
		Guid id_Contact { get; set; }

		#region docs
		/// <summary>
		/// Name
		/// </summary>
		#endregion
		string Name { get; set; }

		#region docs
		/// <summary>
		/// Is reference private?
		/// </summary>
		#endregion
		bool IsPrivate { get; set; }

		#region docs
		/// <summary>
		/// Date of created reference
		/// </summary>
		#endregion
		DateTime CreatedDate { get; set; }

		#region docs
		/// <summary>
		/// Index
		/// </summary>
		#endregion
		int Order { get; set; }
	}
}
