using System;
using ASPNetPortal;
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	/// <summary>
	/// Serves as direct representation of the corresponding Database table.
	/// Different selects(View etc.) should be handled by different type (and use their attributes would be nice if possible?)
	/// </summary>
	public class UpdatedBankAccount : GeneralBankAccount, IUpDatedBankAccount
	{
		
		
		protected NullableGuid id_Bank;
		protected NullableGuid id_Currency;

		protected internal UpdatedBankAccount()
		{
			this.id_Bank = null;
			this.id_Currency = null;
		}

		/// <summary>
		/// Number is limited to 20 characters and Branch to 50. Empty strings are stored as null.
		/// </summary>
		public string Number
		{
			get
			{
				return number;
			}
			set
			{
				StringLenVerifier.VerifyStringPropertyMaxLen(value, 20,"Number");
				number = StringLenVerifier.EmptyStringToNull(value);
			}
		}

		public string Branch
		{
			get
			{
				return branch;
			}
			set
			{
				StringLenVerifier.VerifyStringPropertyMaxLen(value, 50,"Branch");
				branch = StringLenVerifier.EmptyStringToNull(value);
			}
		}

		public NullableGuid Id_Bank
		{
			get
			{
				return id_Bank;
			}
			set
			{
				id_Bank = value;
			}
		}

		public NullableGuid Id_Currency
		{
			get
			{
				return id_Currency;
			}
			set
			{
				id_Currency = value;
			}
		}

		#region IUpDatedBankAccount Members

        /// <summary>
        /// Reads Id_BankAccount as resolved in this class, so a derived class's new Id_BankAccount
        /// property is not used here.
        /// </summary>
        Guid IUpDatedBankAccount.Id_BankAccount
		{
            get { return this.Id_BankAccount; }
		}

		#endregion
    }	
}
