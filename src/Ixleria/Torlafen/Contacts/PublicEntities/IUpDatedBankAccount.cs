using System;
using System.Diagnostics.CodeAnalysis;
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	#region docs
	/// <summary>
	/// Interface for up-dated bank accounts
	/// </summary>
	#endregion
	public interface IUpDatedBankAccount
	{
		#region docs
		/// <summary>
		/// Primary key
		/// </summary>
		#endregion
		Guid Id_BankAccount { get; }

		#region docs
		/// <summary>
		/// Primary key of bank
		/// </summary>
		#endregion
		NullableGuid Id_Bank { get; set; }

		#region docs
		/// <summary>
		/// Numebr of bank account
		/// </summary>
		#endregion
		[SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Number", Justification = "Microsoft guidelines propose allowance of using of this word.")]
		string Number { get; set; }

		#region docs
		/// <summary>
		/// Branch of bank
		/// </summary>
		#endregion
		string Branch { get; set; }

		#region docs
		/// <summary>
		/// Primary key of currency
		/// </summary>
		#endregion
		NullableGuid Id_Currency { get; set; }
	}
}
