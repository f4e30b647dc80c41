using System;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	#region docs
	/// <summary>
	/// Interface of basic entity
	/// </summary>
	#endregion
	public interface INewBankAccount : IUpDatedBankAccount
	{
		#region docs
		/// <summary>
		/// Primary key
		/// </summary>
		#endregion
		Guid Id_BankAccount { get; set; }
	}
}
