using System;
using System.Collections;
using System.Data;
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	/// <summary>
	/// A firm or centre with its addresses, centres and persons.
	/// </summary>
	[Serializable]
	public abstract class HeadQuarters : Contact, IHeadQuarters
	{
		protected string _ICO;
		protected string _DIC;
		protected string name;
		protected string businessName;
		protected NullableGuid id_ResidencyAddress = NullableGuid.Null;
		protected NullableGuid id_OfficeAddress = NullableGuid.Null;
		protected IAddress residencyAddress;
		protected IAddress officeAddress;
		protected IBasicCenter[] centers = new IBasicCenter[0];
		protected IBasicPerson[] persons = new IBasicPerson[0];

		/// <summary>
		/// Without a data set, both addresses start as fresh Address objects rather than null, so
		/// InvoiceAddress then returns the residency one.
		/// </summary>
		protected HeadQuarters()
			: base()
		{
			officeAddress = new Address();
			residencyAddress = new Address();
		}

		protected HeadQuarters(DataSet contactDataSet)
			: base(contactDataSet)
		{
			DataRow row = SingleRow(contactDataSet.Tables[ContactsDataTableName]);
			BasicHeadQuarters.ReadHQ(this, row);
			// The address lookups below need these ids from the same row to be read first.
			id_ResidencyAddress = ToNullableGuid(Field(row, "Id_ResidencyAddress"));
			id_OfficeAddress = ToNullableGuid(Field(row, "Id_OfficeAddress"));
			DataTable addresses = contactDataSet.Tables[AddresesDataTableName];
			residencyAddress = GetContactAddress(addresses, id_ResidencyAddress);
			officeAddress = GetContactAddress(addresses, id_OfficeAddress);
			centers = GetCenters(contactDataSet.Tables[SubOrdinatedHQsToHQDataTableName]);
			ArrayList list = new ArrayList();
			DataTable personsTable = contactDataSet.Tables[SubOrdinatedPersonsToHQDataTableName];
			// A data set without the persons table yields an empty array, never null.
			if (personsTable != null)
				foreach (DataRow personRow in personsTable.Rows)
					list.Add(new BasicPerson(personRow));
			// ToArray with the interface type gives a typed IBasicPerson[] instead of object[].
			persons = (IBasicPerson[])list.ToArray(typeof(IBasicPerson));
		}

		#region IBasicHeadQuarters Members

		public string ICO
		{
			get { return _ICO; }
			set
			{
				// Limit of 20 characters, checked before the value is stored.
				StringLenVerifier.VerifyStringPropertyMaxLen(value, 20, "ICO");
				_ICO = StringLenVerifier.EmptyStringToNull(value);
			}
		}

		public string DIC
		{
			get { return _DIC; }
			set
			{
				StringLenVerifier.VerifyStringPropertyMaxLen(value, 20, "DIC");
				_DIC = StringLenVerifier.EmptyStringToNull(value);
			}
		}

		public string Name
		{
			get { return name; }
			set
			{
				StringLenVerifier.VerifyStringPropertyMaxLen(value, 80, "Name");
				name = StringLenVerifier.EmptyStringToNull(value);
			}
		}

		public string BusinessName
		{
			get { return businessName; }
			set
			{
				StringLenVerifier.VerifyStringPropertyMaxLen(value, 80, "BusinessName");
				businessName = StringLenVerifier.EmptyStringToNull(value);
			}
		}

		public IPhone Phone
		{
			get { return primaryPhone; }
			// The type is reached through PublicEntities because inside this class Phone names the
			// property; the same holds for Email and WWW below.
			set { primaryPhone = PublicEntities.Phone.Normalize(value); }
		}

		public IEmail Email
		{
			get { return primaryEmail; }
			set { primaryEmail = PublicEntities.Email.Normalize(value); }
		}

		public IWWW WWW
		{
			get { return primaryURL; }
			set { primaryURL = PublicEntities.WWW.Normalize(value); }
		}

		public NullableGuid Id_ResidencyAddress
		{
			get { return id_ResidencyAddress; }
		}

		public NullableGuid Id_OfficeAddress
		{
			get { return id_OfficeAddress; }
		}

		#endregion

		#region IHeadQuarters Members

		public IAddress ResidencyAddress
		{
			get { return residencyAddress; }
		}

		public IAddress OfficeAddress
		{
			get { return officeAddress; }
		}

		/// <summary>
		/// Invoices go to the residency address, or to the office address when there is none.
		/// </summary>
		public IAddress InvoiceAddress
		{
			// Only a null residency address falls back; an empty Address object still wins.
			get { return residencyAddress != null ? residencyAddress : officeAddress; }
		}

		public IBasicCenter[] Centers
		{
			get { return centers; }
		}

		public IBasicPerson[] Persons
		{
			get { return persons; }
		}

		/// <summary>
		/// The subordinate firms and centres.
		/// </summary>
		public virtual IBasicHeadQuarters[] HQs
		{
			// Returns the same centers array, not a copy. Seen as an array of the base interface,
			// it throws ArrayTypeMismatchException if a non-centre element is stored into it.
			get { return centers; }
		}

		#endregion
	}
}
