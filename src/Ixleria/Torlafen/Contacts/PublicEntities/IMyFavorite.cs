using System;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	#region docs
	/// <summary>
	/// Entity that represents reference to some contact in system
	/// </summary>
	#endregion
	public interface IMyFavorite
	{
		#region docs
		/// <summary>
		/// Basic information about contact
		/// </summary>
		#endregion
		IBasicContact Contact { get; set; }

		#region docs
		/// <summary>
		/// Name of contact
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
		/// Index of reference in references list
		/// </summary>
		#endregion
		int Order { get; set; }
	}
}
