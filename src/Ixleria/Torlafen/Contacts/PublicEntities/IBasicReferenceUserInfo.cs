using System;
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	#region docs
	/// <summary>
	/// Reference to some another contact with information about its creation, modification and deletion
	/// </summary>
	#endregion
	public interface IBasicReferenceUserInfo
		: IBasicReference
	{
		#region docs
		/// <summary>
		/// Login name of owner
		/// </summary>
		#endregion
		string Owner { get; }

		#region docs
		/// <summary>
		/// Date of created reference
		/// </summary>
		#endregion
		DateTime CreatedDate { get; }

		#region docs
		/// <summary>
		/// Last person, who modified this reference
		/// </summary>
		#endregion
		string ModifiedBy { get; }

		#region docs
		/// <summary>
		/// Date of last modification
		/// </summary>
		#endregion
		NullableDateTime ModifiedDate { get; }

		#region docs
		/// <summary>
		/// Person, who deleted this reference
		/// </summary>
		#endregion
		string DeletedBy { get; }

		#region docs
		/// <summary>
		/// Date of deletion
		/// </summary>
		#endregion
		NullableDateTime DeletedDate { get; }
	}
}
