using System;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	/// <summary>
	/// Bank account of a contact.
	/// </summary>
	[Serializable]
	public class GeneralBankAccount : IBankAccount
	{
		protected Guid id_BankAccount;
		protected string number;
		protected string branch;

		protected internal GeneralBankAccount()
		{
			// Every instance gets a fresh id, and with no setter it never changes.
			this.id_BankAccount = Guid.NewGuid();
		}

		public Guid Id_BankAccount
		{
			get { return id_BankAccount; }
		}
	}
}
