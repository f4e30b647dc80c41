/*
 * Collects the data for a person that is being created and exposes it through INewPerson. The
 * constructor sets most optional values to null, the sex to Unknown and the three primary-contact
 * types to Unspecified, so unset data reads as absent. The name and position setters check length
 * through StringLenVerifier before storing. Most phone, e-mail, web and address setters pass the
 * value through the matching Normalize method, so a contact without usable content is stored as
 * null. No setter depends on another, so the properties can be filled in any order.
 */
using System;
using Ixleria.Torlafen.Contacts.Support;
using ASPNetPortal;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
    /// <summary>
    /// Summary description for NewPerson.
    /// </summary>
    public class NewPerson : NewContact, INewPerson
    {
        /// <summary>
        /// isAgent, titleBefore and titleAfter are not set by the constructor, so they start at
        /// false and null.
        /// </summary>
        protected bool isAgent;
        protected bool isTALTERIANewsWanted;
        protected BasicPerson.SexTypes sex;
        protected NullableGuid titleBeforeId;
        protected NullableGuid titleAfterId;
        protected string titleBefore;
        protected string titleAfter;
        protected NullableGuid salutationId;
        protected string firstName;
        protected string lastName;
        protected NullableDateTime birthDate;
        protected NullableDateTime nameDay;
        protected string position;
        protected INewPhone officePhone;
        protected INewPhone mobilePhone;
        protected INewPhone homePhone;
        protected INewEmail officeEmail;
        protected INewEmail homeEmail;
        protected INewWWW officeWWW;
        protected INewWWW personalWWW;
        protected INewAddress officeAddress;
        protected INewAddress homeAddress;
        protected bool isPreferred;
        /// <summary>
        /// Keys of the superior headquarters; it starts as an empty array, so callers can loop over
        /// it without a null check until a setter replaces it.
        /// </summary>
        protected Guid[] superiorHQsPrimaryKeys;
        /// <summary>
        /// Names one of the per-slot phone fields; it is stored on its own and is not checked
        /// against which slots are filled.
        /// </summary>
        protected Phone.PersonPhoneTypes primaryPhoneType;
        protected Email.PersonEmailTypes primaryEmailType;
        protected WWW.PersonWWWTypes primaryWWWType;

        public NewPerson()
        {
            this.birthDate = null;
            this.firstName = null;
            this.homeAddress = null;
            this.homeEmail = null;
            this.homePhone = null;
            this.isPreferred = false;
            this.lastName = null;
            this.mobilePhone = null;
            this.nameDay = null;
            this.officeAddress = null;
            this.officeEmail = null;
            this.officeWWW = null;
            this.personalWWW = null;
            this.position = null;
            this.salutationId = null;
            this.sex = BasicPerson.SexTypes.Unknown;
            // An empty array rather than null, so the getter returns null only if a caller sets
            // null.
            this.superiorHQsPrimaryKeys = new Guid[0];
            this.titleAfterId = null;
            this.titleBeforeId = null;
            // All three primary types start as Unspecified, which the enums also name None and
            // Unchanged.
            this.primaryWWWType = WWW.PersonWWWTypes.Unspecified;
            this.primaryPhoneType = Phone.PersonPhoneTypes.Unspecified;
            this.primaryEmailType = Email.PersonEmailTypes.Unspecified;
            this.isTALTERIANewsWanted = false;
        }

        #region INewPerson Members

        public bool IsAgent
        {
          get{return this.isAgent;}
          set{this.isAgent = value;}
        }  

        /// <summary>
        /// A plain flag like IsAgent; it stays false unless set.
        /// </summary>
        public bool IsTALTERIANewsWanted
        {
            get{ return this.isTALTERIANewsWanted; }
            set{ this.isTALTERIANewsWanted = value; }
        }

        public BasicPerson.SexTypes Sex
        {
            get
            {
                return this.sex;
            }
            set
            {
                this.sex = value;
            }
        }

        public NullableGuid TitleBeforeId
        {
            get
            {
                return this.titleBeforeId;
            }
            set
            {
                this.titleBeforeId = value;
            }
        }

        public NullableGuid TitleAfterId
        {
            get
            {
                return this.titleAfterId;
            }
            set
            {
                this.titleAfterId = value;
            }
        }

        public string TitleBefore
        {
            get
            {
                return this.titleBefore;
            }
            set
            {
                this.titleBefore = value;
            }
        }

        public string TitleAfter
        {
            get
            {
                return this.titleAfter;
            }
            set
            {
                this.titleAfter = value;
            }
        }

        public NullableGuid SalutationId
        {
            get
            {
                return this.salutationId;
            }
            set
            {
                this.salutationId = value;
            }
        }

        public string FirstName
        {
            get
            {
                return this.firstName;
            }
            set
            {
                // The length is checked first, against 50 characters; if that check throws, the
                // field keeps its previous value because the assignment comes after it.
                StringLenVerifier.VerifyStringPropertyMaxLen(value, 50, "FirstName");
                // The getter returns what EmptyStringToNull produced, which need not be the exact
                // string that was passed in.
                this.firstName = StringLenVerifier.EmptyStringToNull(value);
            }
        }

        public string LastName
        {
            get
            {
                return this.lastName;
            }
            set
            {
                // Same 50-character limit and same order of steps as FirstName.
                StringLenVerifier.VerifyStringPropertyMaxLen(value, 50, "LastName");
                this.lastName = StringLenVerifier.EmptyStringToNull(value);
            }
        }

        public NullableDateTime BirthDate
        {
            get
            {
                return this.birthDate;
            }
            set
            {
                this.birthDate = value;
            }
        }

        public NullableDateTime NameDay
        {
            get
            {
                return this.nameDay;
            }
            set
            {
                this.nameDay = value;
            }
        }

        public string Position
        {
            get
            {
                return this.position;
            }
            set
            {
                // Position has a tighter limit of 40 characters.
                StringLenVerifier.VerifyStringPropertyMaxLen(value, 40, "Position");
                this.position = StringLenVerifier.EmptyStringToNull(value);
            }
        }

        public INewPhone OfficePhone
        {
            get
            {
                return this.officePhone;
            }
            set
            {
                // Phone.Normalize returns null for a null phone or one whose Number is null or
                // only whitespace; for example, a phone with Number "  " is stored as null, while
                // one with "12 34" is kept as the same instance.
                this.officePhone = (INewPhone) Phone.Normalize(value);
            }
        }

        public INewPhone MobilePhone
        {
            get
            {
                return (INewPhone) Phone.Normalize(this.mobilePhone);
            }
            set
            {
                this.mobilePhone = value;
            }
        }

        public INewPhone HomePhone
        {
            get
            {
                return this.homePhone;
            }
            set
            {
                // Same normalization as OfficePhone.
                this.homePhone = (INewPhone) Phone.Normalize(value);
            }
        }

        /// <summary>
        /// Stored as given; nothing here ties it to which phone properties are filled.
        /// </summary>
        public Phone.PersonPhoneTypes PrimaryPhoneType
        {
            get
            {
                return this.primaryPhoneType;
            }
            set
            {
                this.primaryPhoneType = value;
            }
        }

        public INewEmail OfficeEmail
        {
            get
            {
                return this.officeEmail;
            }
            set
            {
                // Email.Normalize decides whether the e-mail is kept, and its result is cast back
                // to INewEmail.
                this.officeEmail = (INewEmail) Email.Normalize(value);
            }
        }

        public INewEmail HomeEmail
        {
            get
            {
                return this.homeEmail;
            }
            set
            {
                this.homeEmail = (INewEmail) Email.Normalize(value);
            }
        }

        public Email.PersonEmailTypes PrimaryEmailType
        {
            get
            {
                return this.primaryEmailType;
            }
            set
            {
                this.primaryEmailType = value;
            }
        }

        public INewWWW OfficeWWW
        {
            get
            {
                return this.officeWWW;
            }
            set
            {
                this.officeWWW = (INewWWW) WWW.Normalize(value);
            }
        }

        public INewWWW PersonalWWW
        {
            get
            {
                return this.personalWWW;
            }
            set
            {
                this.personalWWW = (INewWWW) WWW.Normalize(value);
            }
        }

        public WWW.PersonWWWTypes PrimaryWWWType
        {
            get
            {
                return this.primaryWWWType;
            }
            set
            {
                this.primaryWWWType = value;
            }
        }

        public INewAddress OfficeAddress
        {
            get
            {
                return this.officeAddress;
            }
            set
            {
                // Address.Normalize decides what is stored, and the cast expects it to return an
                // INewAddress or null.
                this.officeAddress = (INewAddress) Address.Normalize(value);
            }
        }

        public INewAddress HomeAddress
        {
            get
            {
                return this.homeAddress;
            }
            set
            {
                this.homeAddress = (INewAddress) Address.Normalize(value);
            }
        }

        /// <summary>
        /// IsPreferred starts false and has no checks.
        /// </summary>
        public bool IsPreferred
        {
            get
            {
                return this.isPreferred;
            }
            set
            {
                this.isPreferred = value;
            }
        }

        /// <summary>
        /// The setter stores the array reference as given, null included, replacing the empty
        /// default.
        /// </summary>
        public Guid[] SuperiorHQsPrimaryKeys
        {
            get
            {
                return this.superiorHQsPrimaryKeys;
            }
            set
            {
                this.superiorHQsPrimaryKeys = value;
            }
        }

        #endregion
    }
}
