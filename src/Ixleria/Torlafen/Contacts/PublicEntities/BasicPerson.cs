/*
 * Represents a person contact built from a DataRow. The base constructor reads the shared columns,
 * CopyOwnMembersFrom fills the person fields, and then the constructor reads IsAgent. Phones,
 * e-mails and web addresses each have fixed slots: office, mobile and home for phones; office and
 * home for e-mails; office and personal for web addresses. For each group, a primary-type field
 * names the primary slot, each slot object carries its own IsPrimary flag, and the inherited
 * primaryPhone, primaryEmail or primaryURL field holds a separate object built from that slot. The
 * slot setters and the primary-type setters edit these three pieces together, and they move the
 * primary role to another filled slot when the primary one is cleared.
 */
using System;
using System.Data;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	#region BasicPerson class
	/// <summary>
	/// A person contact whose loaded state comes from one DataRow. Every column read in
	/// CopyOwnMembersFrom and the constructor must exist in the row's table, except isFirst; a
	/// missing one makes the row access or the explicit check throw.
	/// </summary>
	public class BasicPerson : BasicContact, IBasicPerson
	{
		/// <summary>
		/// Limits enforced by the FirstName, LastName and Position setters. Values copied from the
		/// row do not pass through these checks.
		/// </summary>
		public enum PersonPropertiesMaxLength :int
		{
			FirstNameLength = 50,
			LastNameLength  = 50,
			PositionLength=40
		}
		#region Member variables
		protected SexTypes sex;

		protected string titleBefore;
		protected Support.NullableGuid titleBeforeId;
		protected string titleAfter;
		protected Support.NullableGuid titleAfterId;
		protected string salutation;
		protected Support.NullableGuid salutationId;
		protected string firstName;
		/// <summary>
		/// Raw text of the optional isFirst column, or empty text when the table has no such
		/// column.
		/// </summary>
		protected string newNameToOrder;
		protected string lastName;
		protected Support.NullableDateTime birthDate;
		protected Support.NullableDateTime nameDay;
		protected string position;
		protected IPrimaryEmail officeEmail;
		protected IPrimaryEmail homeEmail;
		protected IPrimaryWWW personalWWW;
		protected IPrimaryWWW officeWWW;
		protected IPrimaryPhone officePhone;
		protected IPrimaryPhone mobilePhone;
		protected IPrimaryPhone homePhone;
		/// <summary>
		/// The address ids are assigned only by the row loader; their properties expose no setter.
		/// </summary>
		protected Support.NullableGuid id_OfficeAddress;
		protected Support.NullableGuid id_HomeAddress;
		protected bool isPrefered;
		/// <summary>
		/// Names which of the three phone slots is primary. The setters below keep it in step with
		/// each slot's IsPrimary flag and with the inherited primaryPhone.
		/// </summary>
		protected Phone.PersonPhoneTypes primaryPhoneType;
		protected Email.PersonEmailTypes primaryEmailType;
		protected WWW.PersonWWWTypes primaryWWWType;
        protected bool isTALTERIANewsWanted;
        /// <summary>
        /// Stays false when the row is null or its IsAgent cell holds DBNull.
        /// </summary>
        protected bool isAgent = false;
		#endregion

		#region Constructor
		/// <summary>
		/// The base constructor runs first, then the person columns are copied. A null row leaves
		/// the person fields at their defaults.
		/// </summary>
		public BasicPerson(DataRow row) : base(row)
        {
			CopyOwnMembersFrom(row);
            // CopyOwnMembersFrom makes its own null check, so a null row produces an empty person
            // instead of failing here.
            if (row == null) return;
            if (row["IsAgent"] != DBNull.Value)
            {
                // bool.Parse needs the text True or False in any letter case. A cell whose text is
                // a number such as 1 throws FormatException here.
                isAgent = bool.Parse(row["IsAgent"].ToString());
            }
            
		}
		#endregion

		#region Protected methods

		/// <summary>
		/// Copies every person column into the fields. Nullable dates and ids become their Null
		/// value when the cell is DBNull or empty text, and the three primary-type columns fall
		/// back to the enum value 0 when empty.
		/// </summary>
		protected void CopyOwnMembersFrom(DataRow row)
		{
			if (row == null) return;
			// For a text cell, Convert.ToDateTime parses the date using the current culture's
			// rules.
			if (row["Born"]==null || row["Born"] is DBNull || Convert.ToString(row["Born"])=="" )
			{
				birthDate = Support.NullableDateTime.Null;
			}
			else
			{
				birthDate = new Support.NullableDateTime(Convert.ToDateTime(row["Born"]));
			}

			firstName = Support.StringLenVerifier.EmptyStringToNull(row["FirstName"].ToString());
			// Unlike every other column here, isFirst is optional. When it is present, a DBNull
			// cell becomes empty text through ToString.
			if(row.Table.Columns.Contains("isFirst"))
				newNameToOrder = row["isFirst"].ToString();
			else
				newNameToOrder = "";
			if (row["Id_HomeAddress"]==null || row["Id_HomeAddress"] is DBNull || row["Id_HomeAddress"].ToString()=="")
			{
				id_HomeAddress = Support.NullableGuid.Null;
			}
			else
			{
				// The Guid is built from the cell's text, so the cell may hold a Guid or its
				// string form; any other text makes new Guid throw FormatException.
				id_HomeAddress = new Support.NullableGuid(new Guid(row["Id_HomeAddress"].ToString()));
			}

			if (row["Id_OfficeAddress"]==null || row["Id_OfficeAddress"] is DBNull || row["Id_OfficeAddress"].ToString()=="")
			{
				id_OfficeAddress = Support.NullableGuid.Null;
			}
			else
			{
				id_OfficeAddress = new Support.NullableGuid(new Guid(row["Id_OfficeAddress"].ToString()));
			}
			// This column is mandatory, and a missing one throws here. The throw happens before
			// LastName and the fields after it are read.
			if(row.Table.Columns.Contains("IsTALTERIANewsWanted"))
				isTALTERIANewsWanted = Convert.ToBoolean(row["IsTALTERIANewsWanted"]);
			else
				throw new Exception("IsTALTERIANewsWanted column not found in specified DataRow.");

			
			lastName = Support.StringLenVerifier.EmptyStringToNull(row["LastName"].ToString());

			if (row["NameDay"]==null || row["NameDay"] is DBNull || row["NameDay"].ToString()=="")
			{
				nameDay = Support.NullableDateTime.Null;
			}
			else
			{
				nameDay = new Support.NullableDateTime(Convert.ToDateTime(row["NameDay"]));
			}

			position = Support.StringLenVerifier.EmptyStringToNull(row["Position"].ToString());

			// The salutation id comes from id_LetterApostroph, while the salutation text comes
			// from the Salutation column.
			if (row["id_LetterApostroph"]==null || row["id_LetterApostroph"] is DBNull || row["id_LetterApostroph"].ToString()=="")
			{
				salutationId = Support.NullableGuid.Null;
			}
			else
			{
				salutationId = new Support.NullableGuid(new Guid(row["id_LetterApostroph"].ToString()));
			}

			salutation = Support.StringLenVerifier.EmptyStringToNull(row["Salutation"].ToString());

			if (row["id_TitleAfter"]==null || row["id_TitleAfter"] is DBNull || row["id_TitleAfter"].ToString()=="")
			{
				titleAfterId = Support.NullableGuid.Null;
			}
			else
			{
				titleAfterId = new Support.NullableGuid(new Guid(row["id_TitleAfter"].ToString()));
			}

			if (row["id_TitleBefore"]==null ||  row["id_TitleBefore"] is DBNull || row["id_TitleBefore"].ToString()=="")
			{
				titleBeforeId = Support.NullableGuid.Null;
			}
			else
			{
				titleBeforeId = new Support.NullableGuid(new Guid(row["id_TitleBefore"].ToString()));
			}

			// DBNull.ToString gives empty text, so a null Sex cell also takes the 0 branch, which
			// is Unknown. Enum.Parse accepts a member name or any number: "2" gives Woman, and "7"
			// gives an unnamed value 7 instead of failing.
			if (row["Sex"].ToString()==null || row["Sex"].ToString()=="")
			{
				sex = (SexTypes)Enum.Parse(typeof(SexTypes),"0");
			}
			else
			{
				sex = (SexTypes)Enum.Parse(typeof(SexTypes),row["Sex"].ToString());
			}

			titleAfter = Support.StringLenVerifier.EmptyStringToNull(row["TitleAfter"].ToString());
			
			// titleBefore is read from the column named Title.
			titleBefore = Support.StringLenVerifier.EmptyStringToNull(row["Title"].ToString());

			// Empty text selects the enum member whose value is 0. Otherwise the stored number or
			// member name is parsed, and an unknown name throws ArgumentException.
			if (row["Email_Pos"].ToString()==null ||row["Email_Pos"].ToString()=="")
			{
				primaryEmailType = (Email.PersonEmailTypes)Enum.Parse(typeof(Email.PersonEmailTypes),"0");
			}
			else
			{
				primaryEmailType = (Email.PersonEmailTypes)Enum.Parse(typeof(Email.PersonEmailTypes),row["Email_Pos"].ToString());
			}

			if (row["Phone_Pos"].ToString()==null ||row["Phone_Pos"].ToString()=="")
			{
				primaryPhoneType = (Phone.PersonPhoneTypes)Enum.Parse(typeof(Phone.PersonPhoneTypes),"0");
			}
			else
			{
				primaryPhoneType = (Phone.PersonPhoneTypes)Enum.Parse(typeof(Phone.PersonPhoneTypes),row["Phone_Pos"].ToString());
			}

			if (row["WWW_Pos"].ToString()==null ||row["WWW_Pos"].ToString()=="")
			{
				primaryWWWType = (WWW.PersonWWWTypes)Enum.Parse(typeof(WWW.PersonWWWTypes),"0");
			}
			else
			{
				primaryWWWType = (WWW.PersonWWWTypes)Enum.Parse(typeof(WWW.PersonWWWTypes),row["WWW_Pos"].ToString());
			}
			
			// isPrefered becomes true only when IsConvertibleToBool accepts the result of Nz and
			// Convert.ToBoolean of that result yields true.
			object preferred = ASPNetPortal.Functions.Nz(row["IsPreferred"], false, false, new object[] { DBNull.Value });
			isPrefered = ASPNetPortal.Functions.IsConvertibleToBool(preferred) && Convert.ToBoolean(preferred);

			// Every slot object is built from its cell text, even empty text. Only the slot named
			// by the parsed primary type gets its flag set; for example, Phone_Pos naming Mobile
			// flags mobilePhone alone. The inherited primaryPhone, primaryEmail and primaryURL
			// fields are not assigned here.
			if (primaryEmailType==Email.PersonEmailTypes.Home)
				homeEmail = new PrimaryEmail(row["HomeEmail"].ToString(), true);
			else
				homeEmail = new PrimaryEmail(row["HomeEmail"].ToString(), false);
			
			if (primaryEmailType==Email.PersonEmailTypes.Office)
				officeEmail = new PrimaryEmail(row["OfficeEmail"].ToString(), true);
			else
				officeEmail = new PrimaryEmail(row["OfficeEmail"].ToString(), false);
			
			if (primaryPhoneType==Phone.PersonPhoneTypes.Home)
				homePhone= new PrimaryPhone(row["HomePhone"].ToString(), true);
			else
				homePhone =  new PrimaryPhone(row["HomePhone"].ToString(), false);
			
			if (primaryPhoneType==Phone.PersonPhoneTypes.Mobile)
				mobilePhone= new PrimaryPhone(row["MobilePhone"].ToString(), true);
			else
				mobilePhone = new PrimaryPhone(row["MobilePhone"].ToString(), false);
			
			if (primaryPhoneType==Phone.PersonPhoneTypes.Office)
				officePhone= new PrimaryPhone(row["OfficePhone"].ToString(), true);
			else
				officePhone= new PrimaryPhone(row["OfficePhone"].ToString(), false);

			if (primaryWWWType==WWW.PersonWWWTypes.Office)
				officeWWW = new PrimaryWWW(row["OfficeWWW"].ToString(), true);
			else
				officeWWW = new PrimaryWWW(row["OfficeWWW"].ToString(), false);

			// The personal web slot reads the HomeWWW column.
			if (primaryWWWType==WWW.PersonWWWTypes.Personal)
				personalWWW= new PrimaryWWW(row["HomeWWW"].ToString(), true);
			else
				personalWWW = new PrimaryWWW(row["HomeWWW"].ToString(), false);

		}
		#endregion

		#region Implementation of IBasicPerson

        public bool IsAgent
        {
            get { return isAgent; }
            set { isAgent = value; }
        }
		public bool IsTALTERIANewsWanted
		{
			get{return isTALTERIANewsWanted;}
			set{isTALTERIANewsWanted = value;}
		}

		public SexTypes Sex
		{
			get{return sex;}
			set{sex = value;}
		}
		public string TitleBefore
		{
			get{return titleBefore;}
			set{titleBefore = value;}
		}
		public Support.NullableGuid TitleBeforeId
		{
			get{return titleBeforeId;}
			set{titleBeforeId = value;}
		}
		public string TitleAfter
		{
			get{return titleAfter;}
			set{titleAfter = value;}
		}
		public Support.NullableGuid TitleAfterId
		{
			get{return titleAfterId;}
			set{titleAfterId = value;}
		}
		/// <summary>
		/// Read-only: the salutation text changes only when the row is reloaded, even though
		/// SalutationId can be set.
		/// </summary>
		public string Salutation
		{
			get{return salutation;}
		}
		public Support.NullableGuid SalutationId
		{
			get{return salutationId;}
			set{salutationId = value;}
		}
		public string FirstName
		{
			get{return firstName;}
			set
			{
				// The length check runs on the raw value before EmptyStringToNull, so the
				// 50-character limit applies to the text exactly as given.
				Support.StringLenVerifier.VerifyStringPropertyMaxLen(value, (int)PersonPropertiesMaxLength.FirstNameLength, "FirstName");
				this.firstName = Support.StringLenVerifier.EmptyStringToNull(value);
			}
		}
		public string NewNameToOrder
		{
			get{return newNameToOrder;}
			set{newNameToOrder = value;}

		}
		public string LastName
		{
			get{return lastName;}
			set
			{
				Support.StringLenVerifier.VerifyStringPropertyMaxLen(value, (int)PersonPropertiesMaxLength.LastNameLength, "LastName");
				this.lastName = Support.StringLenVerifier.EmptyStringToNull(value);
			}
		}
		public Support.NullableDateTime BirthDate
		{
			get{return birthDate;}
			set{birthDate = value;}
		}
		public Support.NullableDateTime NameDay
		{
			get{return nameDay;}
			set{nameDay = value;}
		}
		public string Position
		{
			get{return position;}
			set
			{
				Support.StringLenVerifier.VerifyStringPropertyMaxLen(value, (int)PersonPropertiesMaxLength.PositionLength, "Position");
				this.position = Support.StringLenVerifier.EmptyStringToNull(value);
			}
		}

        /// <summary>
        /// Stores the result of Phone.Normalize, then repairs the primary state. If the office slot
        /// is cleared while it is primary, the role passes to mobile, then home, or else becomes
        /// Unspecified with no primaryPhone. A filled value becomes primary when it arrives flagged
        /// or when no slot is primary yet. An unflagged value arriving while another slot is
        /// primary changes nothing else.
        /// </summary>
        public IPrimaryPhone OfficePhone
		{
			get { return this.officePhone; }
			set
			{
                officePhone = (IPrimaryPhone)Phone.Normalize(value);
				// Example: office is primary and mobile and home are filled. Assigning a value
				// that normalizes to null makes Mobile the type, flags mobilePhone and builds
				// primaryPhone from it.
				if (this.officePhone == null && this.primaryPhoneType == Phone.PersonPhoneTypes.Office)
				{
					if (this.mobilePhone != null)
					{
						this.primaryPhoneType = Phone.PersonPhoneTypes.Mobile;
						((PrimaryPhone)this.mobilePhone).SetIsPrimary(true);
						// primaryPhone receives a new Phone built from the slot, not the slot
						// object itself.
						this.primaryPhone = new Phone(this.mobilePhone);
					}
					else if (this.homePhone != null)
					{
						this.primaryPhoneType = Phone.PersonPhoneTypes.Home;
						((PrimaryPhone)this.homePhone).SetIsPrimary(true);
						this.primaryPhone = new Phone(this.homePhone);
					}
					else
					{
						this.primaryPhoneType = Phone.PersonPhoneTypes.Unspecified;
						this.primaryPhone = null;
					}
				}
				else if (officePhone != null)
				{
					if (this.officePhone.IsPrimary || this.primaryPhoneType == Phone.PersonPhoneTypes.Unspecified)
					{
						this.primaryPhoneType = Phone.PersonPhoneTypes.Office;
						this.primaryPhone = new Phone(this.officePhone);
						// The incoming slot is flagged so that its flag, primaryPhoneType and
						// primaryPhone agree, and the other two slots lose their flags.
						if (!this.officePhone.IsPrimary)
							((PrimaryPhone)this.officePhone).SetIsPrimary(true);
						if (this.mobilePhone != null && this.mobilePhone.IsPrimary)
							((PrimaryPhone)this.mobilePhone).SetIsPrimary(false);
						if (this.homePhone != null && this.homePhone.IsPrimary)
							((PrimaryPhone)this.homePhone).SetIsPrimary(false);
					}
				}
			}
		}
        /// <summary>
        /// Uses the same repair logic as OfficePhone. When the mobile slot is cleared while
        /// primary, the fallback order is office, then home.
        /// </summary>
        public IPrimaryPhone MobilePhone
		{
			get { return this.mobilePhone; }
			set
			{
                mobilePhone = (IPrimaryPhone)Phone.Normalize(value);
				if (this.mobilePhone == null && this.primaryPhoneType == Phone.PersonPhoneTypes.Mobile)
				{
					if (this.officePhone != null)
					{
						this.primaryPhoneType = Phone.PersonPhoneTypes.Office;
						((PrimaryPhone)this.officePhone).SetIsPrimary(true);
						this.primaryPhone = new Phone(this.officePhone);
					}
					else if (this.homePhone != null)
					{
						this.primaryPhoneType = Phone.PersonPhoneTypes.Home;
						((PrimaryPhone)this.homePhone).SetIsPrimary(true);
						this.primaryPhone = new Phone(this.homePhone);
					}
					else
					{
						this.primaryPhoneType = Phone.PersonPhoneTypes.Unspecified;
						this.primaryPhone = null;
					}
				}
				else if (mobilePhone != null)
				{
					if (this.mobilePhone.IsPrimary || this.primaryPhoneType == Phone.PersonPhoneTypes.Unspecified)
					{
						this.primaryPhoneType = Phone.PersonPhoneTypes.Mobile;
						this.primaryPhone = new Phone(this.mobilePhone);
						if (!this.mobilePhone.IsPrimary)
							((PrimaryPhone)this.mobilePhone).SetIsPrimary(true);
						if (this.officePhone != null && this.officePhone.IsPrimary)
							((PrimaryPhone)this.officePhone).SetIsPrimary(false);
						if (this.homePhone != null && this.homePhone.IsPrimary)
							((PrimaryPhone)this.homePhone).SetIsPrimary(false);
					}
				}

			}
		}
        /// <summary>
        /// Same pattern again: a cleared primary home slot falls back to office, then mobile.
        /// </summary>
        public IPrimaryPhone HomePhone
		{
			get { return this.homePhone; }
			set
			{
                homePhone = (IPrimaryPhone)Phone.Normalize(value);
				if (this.homePhone == null && this.primaryPhoneType == Phone.PersonPhoneTypes.Home)
				{
					if (this.officePhone != null)
					{
						this.primaryPhoneType = Phone.PersonPhoneTypes.Office;
						((PrimaryPhone)this.officePhone).SetIsPrimary(true);
						this.primaryPhone = new Phone(this.officePhone);
					}
					else if (this.mobilePhone != null)
					{
						this.primaryPhoneType = Phone.PersonPhoneTypes.Mobile;
						((PrimaryPhone)this.mobilePhone).SetIsPrimary(true);
						this.primaryPhone = new Phone(this.mobilePhone);
					}
					else
					{
						this.primaryPhoneType = Phone.PersonPhoneTypes.Unspecified;
						this.primaryPhone = null;
					}
				}
				else if (homePhone != null)
				{
					if (this.homePhone.IsPrimary || this.primaryPhoneType == Phone.PersonPhoneTypes.Unspecified)
					{
						this.primaryPhoneType = Phone.PersonPhoneTypes.Home;
						this.primaryPhone = new Phone(this.homePhone);
						if (!this.homePhone.IsPrimary)
							((PrimaryPhone)this.homePhone).SetIsPrimary(true);
						if (this.mobilePhone != null && this.mobilePhone.IsPrimary)
							((PrimaryPhone)this.mobilePhone).SetIsPrimary(false);
						if (this.officePhone != null && this.officePhone.IsPrimary)
							((PrimaryPhone)this.officePhone).SetIsPrimary(false);
					}
				}
			}
		}
		/// <summary>
		/// A request for Unspecified picks the first filled slot in the order office, mobile, home.
		/// It stays Unspecified only when all three slots are empty. All slot flags are cleared
		/// before the chosen slot is flagged and used to build primaryPhone.
		/// </summary>
		public Phone.PersonPhoneTypes PrimaryPhoneType
		{
			get { return this.primaryPhoneType; }
			set
			{
				if (value == Phone.PersonPhoneTypes.Unspecified)
				{
					if (this.officePhone != null )
						value = Phone.PersonPhoneTypes.Office;
					else if (this.mobilePhone != null)
						value = Phone.PersonPhoneTypes.Mobile;
					else if (this.homePhone != null)
						value = Phone.PersonPhoneTypes.Home;
				}
				if (this.mobilePhone != null && this.mobilePhone.IsPrimary) ((PrimaryPhone)this.mobilePhone).SetIsPrimary(false);
				if (this.homePhone != null && this.homePhone.IsPrimary) ((PrimaryPhone)this.homePhone).SetIsPrimary(false);
				if (this.officePhone != null && this.officePhone.IsPrimary) ((PrimaryPhone)this.officePhone).SetIsPrimary(false);
				// If the chosen slot is empty, UnableToSetEmptyPhoneAsPrimaryException is thrown
				// after the flags were already cleared, and primaryPhoneType keeps its old value.
				switch (value)
				{
					case Phone.PersonPhoneTypes.Office:
						if (officePhone != null)
						{
							if (!officePhone.IsPrimary)
							{
								this.primaryPhone = new Phone(officePhone);
								((PrimaryPhone)officePhone).SetIsPrimary(true);
							}
						}
						else
							throw new UnableToSetEmptyPhoneAsPrimaryException();
						break;
					case Phone.PersonPhoneTypes.Mobile:
						if (mobilePhone != null)
						{
							if (!mobilePhone.IsPrimary)
							{
								this.primaryPhone = new Phone(mobilePhone);
								((PrimaryPhone)mobilePhone).SetIsPrimary(true);
							}
						}
						else
							throw new UnableToSetEmptyPhoneAsPrimaryException();
						break;
					case Phone.PersonPhoneTypes.Home:
						if (homePhone != null)
						{
							if (!homePhone.IsPrimary)
							{
                                this.primaryPhone = new Phone(homePhone);
								((PrimaryPhone)homePhone).SetIsPrimary(true);
							}
						}
						else
							throw new UnableToSetEmptyPhoneAsPrimaryException();
						break;
					// Reached only when all three slots are null, because any filled slot replaced
					// Unspecified above.
					case Phone.PersonPhoneTypes.Unspecified:
						this.primaryPhone = null;
						break;
				}
				// Assigned last, so the type changes only when no exception was thrown.
				this.primaryPhoneType = value;
            
			}
		}

        /// <summary>
        /// Two-slot version of the phone logic. A cleared primary office e-mail hands the role to
        /// home, or else the type becomes Unspecified and primaryEmail is cleared. A filled value
        /// becomes primary when it arrives flagged or when no e-mail is primary.
        /// </summary>
        public IPrimaryEmail OfficeEmail
		{
			get { return this.officeEmail; }
			set
			{
                officeEmail = (IPrimaryEmail)Email.Normalize(value);
				if (this.officeEmail == null && this.primaryEmailType == Email.PersonEmailTypes.Office)
				{
					if (this.homeEmail != null)
					{
						this.primaryEmailType = Email.PersonEmailTypes.Home;
						((PrimaryEmail)this.homeEmail).SetIsPrimary(true);
						this.primaryEmail = new Email(this.homeEmail);
					}
					else
					{
						this.primaryEmailType = Email.PersonEmailTypes.Unspecified;
						this.primaryEmail = null;
					}
				}
				else if (officeEmail != null)
				{
					if (this.officeEmail.IsPrimary || this.primaryEmailType == Email.PersonEmailTypes.Unspecified)
					{
						this.primaryEmailType = Email.PersonEmailTypes.Office;
						this.primaryEmail = new Email(this.officeEmail);
						if (!this.officeEmail.IsPrimary)
							((PrimaryEmail)this.officeEmail).SetIsPrimary(true);
						if (this.homeEmail != null && this.homeEmail.IsPrimary)
							((PrimaryEmail)this.homeEmail).SetIsPrimary(false);
					}
				}
			}
		}
        /// <summary>
        /// Mirror of OfficeEmail: when the home e-mail is cleared while primary, office is the
        /// fallback.
        /// </summary>
        public IPrimaryEmail HomeEmail
		{
			get { return this.homeEmail; }
			set
			{
                homeEmail = (IPrimaryEmail)Email.Normalize(value);
				if (this.homeEmail == null && this.primaryEmailType == Email.PersonEmailTypes.Home)
				{
					if (this.officeEmail != null)
					{
						this.primaryEmailType = Email.PersonEmailTypes.Office;
						((PrimaryEmail)this.officeEmail).SetIsPrimary(true);
						this.primaryEmail = new Email(this.officeEmail);
					}
					else
					{
						this.primaryEmailType = Email.PersonEmailTypes.Unspecified;
						this.primaryEmail = null;
					}
				}
				else if (homeEmail != null)
				{
					if (this.homeEmail.IsPrimary || this.primaryEmailType == Email.PersonEmailTypes.Unspecified)
					{
						this.primaryEmailType = Email.PersonEmailTypes.Home;
						this.primaryEmail = new Email(this.homeEmail);
						if (!this.homeEmail.IsPrimary)
							((PrimaryEmail)this.homeEmail).SetIsPrimary(true);
						if (this.officeEmail != null && this.officeEmail.IsPrimary)
							((PrimaryEmail)this.officeEmail).SetIsPrimary(false);
					}
				}
			}
		}
		/// <summary>
		/// Unspecified is replaced by office, then home, when those slots are filled. If the chosen
		/// slot is empty, UnableToSetEmptyEmailAsPrimaryException is thrown after both flags were
		/// cleared, leaving primaryEmailType unchanged.
		/// </summary>
		public Email.PersonEmailTypes PrimaryEmailType
		{
			get { return this.primaryEmailType; }
			set
			{
				if (value == Email.PersonEmailTypes.Unspecified)
				{
					if (officeEmail != null )
						value = Email.PersonEmailTypes.Office;
					else if (homeEmail != null)
						value = Email.PersonEmailTypes.Home;
				}
				if (this.officeEmail != null && this.officeEmail.IsPrimary) ((PrimaryEmail)this.officeEmail).SetIsPrimary(false);
				if (this.homeEmail != null && this.homeEmail.IsPrimary) ((PrimaryEmail)this.homeEmail).SetIsPrimary(false);
				switch (value)
				{
					case Email.PersonEmailTypes.Office:
						if (officeEmail != null)
						{
							if (!officeEmail.IsPrimary)
							{
								this.primaryEmail = new Email(officeEmail);
								((PrimaryEmail)officeEmail).SetIsPrimary(true);
							}
						}
						else
							throw new UnableToSetEmptyEmailAsPrimaryException();
						break;
					case Email.PersonEmailTypes.Home:
						if (homeEmail != null)
						{
							if (!homeEmail.IsPrimary)
							{
								this.primaryEmail = new Email(homeEmail);
								((PrimaryEmail)homeEmail).SetIsPrimary(true);
							}
						}
						else
							throw new UnableToSetEmptyEmailAsPrimaryException();
						break;
					case Email.PersonEmailTypes.Unspecified:
						// Because any filled slot replaced Unspecified above, this case runs only
						// with both slots null.
						if (this.homeEmail != null || this.officeEmail != null) return;
						this.primaryEmail = null;
						break;
				}
				this.primaryEmailType = value;
            
			}
		}

        /// <summary>
        /// Same two-slot logic for web addresses. When the office address is cleared while primary,
        /// the personal address takes over the primary role.
        /// </summary>
        public IPrimaryWWW OfficeWWW
		{
			get { return this.officeWWW; }
			set
			{
                officeWWW = (IPrimaryWWW)WWW.Normalize(value);
				if (this.officeWWW == null && this.primaryWWWType == WWW.PersonWWWTypes.Office)
				{
					if (this.personalWWW != null)
					{
						this.primaryWWWType = WWW.PersonWWWTypes.Personal;
						((PrimaryWWW)this.personalWWW).SetIsPrimary(true);
						this.primaryURL = new WWW(this.personalWWW);
					}
					else
					{
						this.primaryWWWType = WWW.PersonWWWTypes.Unspecified;
						this.primaryURL = null;
					}
				}
				else if (officeWWW != null)
				{
					if (this.officeWWW.IsPrimary || this.primaryWWWType == WWW.PersonWWWTypes.Unspecified)
					{
						this.primaryWWWType = WWW.PersonWWWTypes.Office;
						this.primaryURL = new WWW(this.officeWWW);
						if (!this.officeWWW.IsPrimary)
							((PrimaryWWW)this.officeWWW).SetIsPrimary(true);
						if (this.personalWWW != null && this.personalWWW.IsPrimary)
							((PrimaryWWW)this.personalWWW).SetIsPrimary(false);
					}
				}
			}
		}
        public IPrimaryWWW PersonalWWW
		{
			get { return this.personalWWW; }
			set
			{
                personalWWW = (IPrimaryWWW)WWW.Normalize(value);
				// Unlike the other slot setters, this one drops a personal address whose Url is
				// blank after trimming to null before the primary repair. That lets the office
				// address take over the primary role.
				if(this.personalWWW != null && this.personalWWW.Url.Trim() == "")
				{
					this.personalWWW = null;
				}
				if (this.personalWWW == null && this.primaryWWWType == WWW.PersonWWWTypes.Personal)
				{
					if (this.officeWWW != null)
					{
						this.primaryWWWType = WWW.PersonWWWTypes.Office;
						((PrimaryWWW)this.officeWWW).SetIsPrimary(true);
						this.primaryURL = new WWW(this.officeWWW);
					}
					else
					{
						this.primaryWWWType = WWW.PersonWWWTypes.Unspecified;
						this.primaryURL = null;
					}
				}
				else if (personalWWW != null)
				{
					if (this.personalWWW.IsPrimary || this.primaryWWWType == WWW.PersonWWWTypes.Unspecified)
					{
						this.primaryWWWType = WWW.PersonWWWTypes.Personal;
						this.primaryURL = new WWW(this.personalWWW);
						if (!this.personalWWW.IsPrimary)
							((PrimaryWWW)this.personalWWW).SetIsPrimary(true);
						if (this.officeWWW != null && this.officeWWW.IsPrimary)
							((PrimaryWWW)this.officeWWW).SetIsPrimary(false);
					}
				}
			}
		}
		/// <summary>
		/// Works like PrimaryEmailType, with Unspecified becoming office, then personal. Here the
		/// slot is flagged before primaryURL is rebuilt, the reverse of the order in the phone and
		/// e-mail setters.
		/// </summary>
		public WWW.PersonWWWTypes PrimaryWWWType
		{
			get { return this.primaryWWWType; }
			set
			{
				if (value == WWW.PersonWWWTypes.Unspecified)
				{
					if (officeWWW != null )
						value = WWW.PersonWWWTypes.Office;
					else if (personalWWW != null)
						value = WWW.PersonWWWTypes.Personal;
				}
				if (this.officeWWW != null && this.officeWWW.IsPrimary) ((PrimaryWWW)this.officeWWW).SetIsPrimary(false);
				if (this.personalWWW != null && this.personalWWW.IsPrimary) ((PrimaryWWW)this.personalWWW).SetIsPrimary(false);
				switch (value)
				{
					case WWW.PersonWWWTypes.Office:
						if (officeWWW != null)
						{
							if (!officeWWW.IsPrimary)
							{
								((PrimaryWWW)officeWWW).SetIsPrimary(true);
								this.primaryURL = new WWW(officeWWW);
							}
						}
						else
							throw new UnableToSetEmptyWWWAsPrimaryException();
						break;
					case WWW.PersonWWWTypes.Personal:
						if (personalWWW != null)
						{
							if (!personalWWW.IsPrimary)
							{
								((PrimaryWWW)personalWWW).SetIsPrimary(true);
								this.primaryURL = new WWW(personalWWW);
							}
						}
						else
							throw new UnableToSetEmptyWWWAsPrimaryException();
						break;
					case WWW.PersonWWWTypes.Unspecified:
						if (this.officeWWW != null || this.personalWWW != null) return;
						this.primaryURL = null;
						break;
				}
				this.primaryWWWType = value;
            
			}
		}
    
        public Support.NullableGuid Id_OfficeAddress
		{
			get{return id_OfficeAddress;}
		}
		public Support.NullableGuid Id_HomeAddress
		{
			get{return id_HomeAddress;}
		}
		/// <summary>
		/// Composed on every read by Business.Persons.ComposeName with the LastNameFirstName
		/// composition; nothing is cached.
		/// </summary>
		public string Name
		{
			get
			{
				return Business.Persons.ComposeName(this, Business.Persons.CompositionType.LastNameFirstName);
			}

		}
		public bool IsPreferred
		{
			get{return isPrefered;}
			set {isPrefered = value;}
		}
		/// <summary>
		/// Returns the same value as Name.
		/// </summary>
		public string PersonName
		{
			get{return this.Name;}
		}
		#endregion

		#region Overridden
		/// <summary>
		/// Overrides the base property with a fixed value of 1 for every person.
		/// </summary>
		public override int ExternalType
		{
			get{return 1;}
		}
		#endregion

		#region Public enums
		/// <summary>
		/// Unknown, value 0, is what the row loader picks when the Sex cell is empty or DBNull.
		/// </summary>
		public enum SexTypes
		{
			Unknown = 0,
			Man     = 1,
			Woman   = 2
		}
		#endregion
	}
	#endregion // End of BasicPerson class
}
