/*
 * Presents a stored person contact, built from a DataSet that holds contact, address and
 * headquarters tables. Most personal data lives in an inner BasicPerson, and the properties here
 * forward to it. The phone, e-mail and web setters also copy the inner person's current primary
 * value into fields of the Contact base, so both views agree. The office and home addresses and
 * the assigned headquarters are read in the constructors and exposed read-only. The DataSet
 * constructor runs the base constructor first, then fills the flags, the inner person, the
 * addresses and the headquarters, in that order.
 */
using System;
using System.Data;
using Ixleria.Core;
using Ixleria.Torlafen.Contacts.Support;
using ASPNetPortal;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
    /// <summary>
    /// Summary description for Person.
    /// </summary>
    public class Person : Contact, IPerson
    {
        /// <summary>
        /// Both constructors set it, and most properties below read or write through it.
        /// </summary>
        protected IBasicPerson innerPerson;
        protected IAddress officeAddress;
        protected IAddress homeAddress;
        /// <summary>
        /// Headquarters assigned to the person; the parameterless constructor fills three entries.
        /// </summary>
        protected IBasicHeadQuarters[] headQuarters;
        protected bool isTALTERIANewsWanted;
        /// <summary>
        /// Starts false; only the DataSet constructor and the IsAgent setter change it.
        /// </summary>
        protected bool isAgent = false;

        protected internal Person()
        {
            // A null row gives the same inner person that the DataSet constructor builds when it
            // finds no single contact row.
            innerPerson = new BasicPerson(null);
            officeAddress = new Address();
            homeAddress = new Address();
            // Three blank Firm objects fill the slots, so HeadQuarters holds no null entries for a
            // person created this way.
            headQuarters = new IBasicHeadQuarters[3];
            headQuarters[0] = new Firm();
            headQuarters[1] = new Firm();
            headQuarters[2] = new Firm();
            this.isTALTERIANewsWanted = false;
        }

        protected internal Person(DataSet contactDataSet)
            : base(contactDataSet)
        {
            // Set before the row check, so it stays false when the contact table does not hold
            // exactly one row.
            this.isTALTERIANewsWanted = false; 
            DataTable contact = contactDataSet.Tables[ContactsDataTableName];
            DataTable addresses = contactDataSet.Tables[AddresesDataTableName];
            DataTable headquarters = contactDataSet.Tables[HQsAssignedToPersonDataTableName];

            DataRow row = null;
            // Only a table with exactly one row is used; zero rows or several rows leave row null,
            // and the flags below then keep their defaults.
            if (contact.Rows.Count == 1) 
              row = contact.Rows[0];
            if (row != null) {
                this.isTALTERIANewsWanted = Convert.ToBoolean(row["IsTALTERIANewsWanted"]);

                // A DBNull in IsAgent counts as false; otherwise the column's text must parse as a
                // Boolean, so "True" or "false" works.
                this.isAgent = row["IsAgent"] != DBNull.Value && Boolean.Parse(row["IsAgent"].ToString());
            }

            // The inner person is built from the same row, or from null when no single row was
            // found.
            this.innerPerson = new BasicPerson(row);

            //Get personal info
            NullableGuid officeAddrId = (NullableGuid)Functions.GetValueFromDataRow(row, "Id_OfficeAddress", typeof(NullableGuid));
            NullableGuid homeAddrId = (NullableGuid)Functions.GetValueFromDataRow(row, "Id_HomeAddress", typeof(NullableGuid));
            // GetContactAddress gets the whole address table and one id each time, so the office
            // and home addresses are resolved separately from the same rows.
            this.officeAddress = GetContactAddress(addresses, officeAddrId);
            this.homeAddress = GetContactAddress(addresses, homeAddrId);
            // GetHQs builds the headquarters array from the third table; nothing here limits its
            // length to the three slots that the parameterless constructor uses.
            this.headQuarters = GetHQs(headquarters);
        }

        public bool IsAgent
        {
            get { return this.isAgent; }
            set { this.isAgent = value; }
        }  

        #region IPerson Members

        public bool IsTALTERIANewsWanted
        {
            get{ return this.isTALTERIANewsWanted; }
            set{ this.isTALTERIANewsWanted = value; }
        }

        /// <summary>
        /// Read-only; only the constructors set the address.
        /// </summary>
        public IAddress HomeAddress
        {
            get
            {
                return this.homeAddress;
            }
        }

        public IAddress OfficeAddress
        {
            get
            {
                return this.officeAddress;
            }
        }

        /// <summary>
        /// The person's business address (the office one), shown as the firm address.
        /// </summary>
        public override IAddress Address
        {
            get { return this.officeAddress; }
        }

        /// <summary>
        /// Returns the stored array itself, so changes to its elements show up in this object.
        /// </summary>
        public IBasicHeadQuarters[] HeadQuarters
        {
            get
            {
                return this.headQuarters;
            }
        }

        /// <summary>
        /// Sex and the name, title and date properties below only forward to innerPerson and keep
        /// no state of their own.
        /// </summary>
        public BasicPerson.SexTypes Sex
        {
            get
            {
                return this.innerPerson.Sex;
            }
            set
            {
                this.innerPerson.Sex = value;
            }
        }

        public string TitleBefore
        {
            get
            {
                return this.innerPerson.TitleBefore;
            }
            set
            {
                this.innerPerson.TitleBefore = value;
            }
        }

        public string TitleAfter
        {
            get
            {
                return this.innerPerson.TitleAfter;
            }
            set
            {
                this.innerPerson.TitleAfter = value;
            }
        }

        /// <summary>
        /// Read-only here; only SalutationId can be set through this class.
        /// </summary>
        public string Salutation
        {
            get
            {
                return this.innerPerson.Salutation;
            }
        }

        public NullableGuid SalutationId
        {
            get
            {
                return this.innerPerson.SalutationId;
            }
            set
            {
                this.innerPerson.SalutationId = value;
            }
        }

        public NullableGuid TitleAfterId
        {
            get
            {
                return this.innerPerson.TitleAfterId;
            }
            set
            {
                this.innerPerson.TitleAfterId = value;
            }
        }

        public NullableGuid TitleBeforeId
        {
            get
            {
                return this.innerPerson.TitleBeforeId;
            }
            set
            {
                this.innerPerson.TitleBeforeId = value;
            }
        }

        public string FirstName
        {
            get
            {
                return this.innerPerson.FirstName;
            }
            set
            {
                this.innerPerson.FirstName = value;
            }
        }

        /// <summary>
        /// Forwarded to the inner person, like FirstName.
        /// </summary>
        public string NewNameToOrder
        {
          get
          {
            return this.innerPerson.NewNameToOrder;
          }
          set
          {
            this.innerPerson.NewNameToOrder = value;
          }
        }
        
        public string LastName
        {
            get
            {
                return this.innerPerson.LastName;
            }
            set
            {
                this.innerPerson.LastName = value;
            }
        }

        public NullableDateTime BirthDate
        {
            get
            {
                return this.innerPerson.BirthDate;
            }
            set
            {
                this.innerPerson.BirthDate = value;
            }
        }

        public NullableDateTime NameDay
        {
            get
            {
                return this.innerPerson.NameDay;
            }
            set
            {
                this.innerPerson.NameDay = value;
            }
        }

        public string Position
        {
            get
            {
                return this.innerPerson.Position;
            }
            set
            {
                this.innerPerson.Position = value;
            }
        }

        /// <summary>
        /// Writes the phone into the inner person first and then refreshes the inherited
        /// primaryPhone from innerPerson.Phone; the order matters, because reading Phone before the
        /// write would copy the old primary.
        /// </summary>
        public IPrimaryPhone OfficePhone
        {
            get
            {
                return this.innerPerson.OfficePhone;
            }
            set
            {
                this.innerPerson.OfficePhone = value;
                this.primaryPhone = this.innerPerson.Phone;
            }
        }

        public IPrimaryPhone MobilePhone
        {
            get
            {
                return this.innerPerson.MobilePhone;
            }
            set
            {
                this.innerPerson.MobilePhone = value;
                this.primaryPhone = this.innerPerson.Phone;
            }
        }

        public IPrimaryPhone HomePhone
        {
            get
            {
                return this.innerPerson.HomePhone;
            }
            set
            {
                this.innerPerson.HomePhone = value;
                this.primaryPhone = this.innerPerson.Phone;
            }
        }

        /// <summary>
        /// Changing which slot is primary also refreshes primaryPhone, because the primary number
        /// can change even when no number does.
        /// </summary>
        public Phone.PersonPhoneTypes PrimaryPhoneType
        {
            get
            {
                return this.innerPerson.PrimaryPhoneType;
            }
            set
            {
                this.innerPerson.PrimaryPhoneType = value;
                this.primaryPhone = this.innerPerson.Phone;
            }
        }

        public IPrimaryEmail OfficeEmail
        {
            get
            {
                return this.innerPerson.OfficeEmail;
            }
            set
            {
                this.innerPerson.OfficeEmail = value;
                // The e-mail setters follow the phone pattern and copy innerPerson.Email into the
                // inherited primaryEmail after each change.
                this.primaryEmail = this.innerPerson.Email;
            }
        }

        public IPrimaryEmail HomeEmail
        {
            get
            {
                return this.innerPerson.HomeEmail;
            }
            set
            {
                this.innerPerson.HomeEmail = value;
                this.primaryEmail = this.innerPerson.Email;
            }
        }

        public Email.PersonEmailTypes PrimaryEmailType
        {
            get
            {
                return this.innerPerson.PrimaryEmailType;
            }
            set
            {
                this.innerPerson.PrimaryEmailType = value;
                this.primaryEmail = this.innerPerson.Email;
            }
        }

        public IPrimaryWWW OfficeWWW
        {
            get
            {
                return this.innerPerson.OfficeWWW;
            }
            set
            {
                this.innerPerson.OfficeWWW = value;
                // The web setters copy innerPerson.WWW into the inherited primaryURL in the same
                // way.
                this.primaryURL = this.innerPerson.WWW;
            }
        }

        public IPrimaryWWW PersonalWWW
        {
            get
            {
                return this.innerPerson.PersonalWWW;
            }
            set
            {
                this.innerPerson.PersonalWWW = value;
                this.primaryURL = this.innerPerson.WWW;
            }
        }

        public WWW.PersonWWWTypes PrimaryWWWType
        {
            get
            {
                return this.innerPerson.PrimaryWWWType;
            }
            set
            {
                this.innerPerson.PrimaryWWWType = value;
                this.primaryURL = this.innerPerson.WWW;
            }
        }

        #endregion

        #region Object overrides

        /// <summary>
        /// The address ids can only be read here; they come from the inner person, not from the
        /// address objects held above.
        /// </summary>
        public NullableGuid Id_OfficeAddress
        {
            get
            {
                return this.innerPerson.Id_OfficeAddress;
            }
        }

        public NullableGuid Id_HomeAddress
        {
            get
            {
                return this.innerPerson.Id_HomeAddress;
            }
        }

        /// <summary>
        /// Name comes from the inner person, and PersonName returns the same value.
        /// </summary>
        public string Name
        {
            get
            {
                return this.innerPerson.Name;
            }
        }

        public string PersonName
        {
          get
          {
            return this.Name;
          }
        }
        /// <summary>
        /// Forwarded like the other personal data; no primary field needs refreshing.
        /// </summary>
        public bool IsPreferred
        {
            get
            {
                return this.innerPerson.IsPreferred;
            }
            set
            {
                this.innerPerson.IsPreferred = value;
            }
        }
        #endregion

        /// <summary>
        /// Fixed at 1 for every Person, whatever data was loaded.
        /// </summary>
        public override int ExternalType
        {
            get
            {
                return 1;
            }
        }
    }
}
