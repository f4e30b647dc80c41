using System;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	/// <summary>
	/// Bank account of a contact
	/// </summary>
	public interface IBankAccount
	{
		Guid Id_BankAccount { get; }
	}
}
