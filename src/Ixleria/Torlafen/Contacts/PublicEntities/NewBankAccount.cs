/*
 * A bank account to be inserted. It starts with a fresh Guid id and a null number, branch, bank
 * and currency, and its id can be replaced.
 */
using System;
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{

	public class NewBankAccount : UpdatedBankAccount , INewBankAccount
	{
		public NewBankAccount()
		{
			this.branch = null;
			this.id_Bank = null;
			this.id_BankAccount = Guid.NewGuid();
			this.id_Currency = null;
			this.number = null;
		}

		public Guid Id_BankAccount
		{
			get
			{
				return id_BankAccount;
			}
			set
			{
				id_BankAccount = value;
			}
		}
	}
	
}
