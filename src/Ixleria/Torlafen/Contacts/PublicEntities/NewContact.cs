/*
 * Base for contacts being created. The constructor gives each contact a fresh Guid, marks it
 * active with a visible note and an empty user-defined field list, and leaves the other references
 * null. Setters clean their input: Category is length-checked and empties become null, Fax goes
 * through Phone.Normalize, and TerritoryId is kept only for territories that exist.
 */
using System;
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	/// <summary>
	/// Summary description for NewContact.
	/// </summary>
	public abstract class NewContact :INewContact
	{
		protected Guid id_Contact;
		protected NullableGuid id_PrimaryHQ;
		protected INewPhone fax;
		protected string category;
		protected NullableGuid branchId;
		protected string note;
		protected bool isNoteVisible;
		protected INewBankAccount bankAccount;
		protected string id_Manager;
		protected bool isActive;
		protected NullableGuid businessTypeId;
		/// <summary>
		/// The constructor does not set this, so it starts at 0 until TerritoryId is assigned.
		/// </summary>
		protected int territoryId;
		protected INewUserDefinedField[] udfs;

		public NewContact()
		{
			this.bankAccount = null;
			this.branchId = null;
			this.category = null;
			this.fax = null;
			this.id_Contact = Guid.NewGuid();
			this.id_Manager = null;
			this.id_PrimaryHQ =	null;
			this.isActive = true;
			this.note = null;
			this.isNoteVisible = true;
			// Starts as an empty array, not null.
			this.udfs = new NewUserDefinedField[0];
		}

		public Guid Id_Contact
		{
			get
			{
				return id_Contact;
			}
			set
			{
				id_Contact = value;
			}
		}

		public NullableGuid Id_PrimaryHQ
		{
			get
			{
				return id_PrimaryHQ;
			}
			set
			{
				id_PrimaryHQ = value;
			}
		}

		public INewPhone Fax
		{
			get
			{
				return fax;
			}
			set
			{
				fax = (INewPhone) Phone.Normalize(value);
			}
		}

		public string Category
		{
			get
			{
				return category;
			}
			set
			{
				// A value longer than 80 characters is checked before the empty-to-null
				// conversion.
				StringLenVerifier.VerifyStringPropertyMaxLen(value,80,"Category");
				category = StringLenVerifier.EmptyStringToNull(value);
			}
		}

		public NullableGuid BranchId
		{
			get
			{
				return branchId;
			}
			set
			{
				branchId = value;
			}
		}

		/// <summary>
		/// Both the getter and the setter check Territories. For example, assigning 7 when no
		/// territory 7 exists stores -1. The initial 0 reads back as 0 only if a territory 0
		/// exists, and as -1 otherwise.
		/// </summary>
		public int TerritoryId
		{
            get
            {
                if (Territories.ItemWithPrimaryKeyExists(this.territoryId) == true)
                {
                    return this.territoryId;
                }
                else
                {
                    return -1; 
                }
            }
            set
            {
                if (Territories.ItemWithPrimaryKeyExists(value) == true)
                {
                    this.territoryId = value;
                }
                else
                {
                    this.territoryId = -1; 
                }
            }
		}

		public NullableGuid BusinessTypeId
		{
			get
			{
				return businessTypeId;
			}
			set
			{
				businessTypeId = value;
			}
		}

		/// <summary>
		/// Unlike Category, the note gets no length check here.
		/// </summary>
		public string Note
		{
			get
			{
				return note;
			}
			set
			{
				string newValue = value;
				note = StringLenVerifier.EmptyStringToNull(newValue);
			}
		}

		public bool IsNoteVisible
		{
			get
			{
				return isNoteVisible;
			}
			set
			{
				isNoteVisible = value;
			}
		}
		
		public INewBankAccount BankAccount
		{
			get
			{
				return bankAccount;
			}
			set
			{
				bankAccount = value;
			}
		}

		public string Id_Manager
		{
			get
			{
				return id_Manager;
			}
			set
			{
				id_Manager = value;
			}
		}

		public bool IsActive
		{
			get
			{
				return isActive;
			}
			set
			{
				isActive = value;
			}
		}

		public INewUserDefinedField[] UDFs
		{
			get
			{
				return udfs;
			}
			set
			{
				udfs = value;
			}
		}
	}
}
