using System;
using System.Data;
using Ixleria.Core;
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	/// <summary>
	/// Common data of every contact (firm, centre, person), read from one row of the contact
	/// table. Columns a result set does not carry stay empty.
	/// </summary>
	[Serializable]
	public abstract class BasicContact : IBasicContact, IKeyEntity
	{
		protected Guid id_Contact;
		protected NullableGuid id_PrimaryHQ;
		protected string primaryHQName;
		protected string id_Manager;
		protected string category;
		protected string note;
		protected bool isNoteVisible;
		protected bool isActive;
		protected bool isDeleted;
		protected IPhone primaryPhone;
		protected IPhone fax;
		protected IEmail primaryEmail;
		protected IWWW primaryURL;
		protected int territoryId;
		protected string ownerName;
		protected DateTime createdDate;
		protected string modifiedBy;
		protected NullableDateTime modifiedDate;
		protected IAddress address;

		protected BasicContact()
		{
			this.id_Contact = Guid.Empty;
			this.id_PrimaryHQ = NullableGuid.Null;
			this.isNoteVisible = true;
			this.isActive = true;
			this.territoryId = -1;
			this.createdDate = DateTime.MinValue;
			this.modifiedDate = NullableDateTime.Null;
		}

		protected BasicContact(DataRow row)
			: this()
		{
			// A null row leaves the defaults set by the parameterless constructor.
			if (row == null) return;
			// Id_Contact must be present and be a Guid. A missing or NULL column throws here.
			this.id_Contact = new Guid(Field(row, "Id_Contact").ToString());
			this.id_PrimaryHQ = ToNullableGuid(Field(row, "Id_PrimaryHQ"));
			this.primaryHQName = ToText(Field(row, "PrimaryHQName"));
			this.id_Manager = ToText(Field(row, "Id_Manager"));
			this.category = ToText(Field(row, "Category"));
			this.note = ToText(Field(row, "Note"));
			this.isNoteVisible = ToBool(Field(row, "IsNoteVisible"), true);
			this.isActive = ToBool(Field(row, "IsActive"), true);
			this.isDeleted = ToBool(Field(row, "IsDeleted"), false);
			// Empty text counts as absent, so the phone stays null rather than empty. Fax, e-mail
			// and web follow the same rule.
			this.primaryPhone = ToText(Field(row, "Phone")) == null ? null : new Phone(ToText(Field(row, "Phone")));
			this.fax = ToText(Field(row, "Fax")) == null ? null : new Phone(ToText(Field(row, "Fax")));
			this.primaryEmail = ToText(Field(row, "Email")) == null ? null : new Email(ToText(Field(row, "Email")));
			this.primaryURL = ToText(Field(row, "WWW")) == null ? null : new WWW(ToText(Field(row, "WWW")));
			// A missing territory, created date or modified date keeps its default: -1, MinValue
			// or Null.
			if (Field(row, "id_Territory") != null) this.territoryId = Convert.ToInt32(Field(row, "id_Territory"));
			this.ownerName = ToText(Field(row, "OwnerName"));
			if (Field(row, "CreatedDate") != null) this.createdDate = Convert.ToDateTime(Field(row, "CreatedDate"));
			this.modifiedBy = ToText(Field(row, "ModifiedBy"));
			if (Field(row, "ModifiedDate") != null) this.modifiedDate = new NullableDateTime(Convert.ToDateTime(Field(row, "ModifiedDate")));
			// The address is always built, with Guid.Empty when there is no primary address.
			NullableGuid idAddress = ToNullableGuid(Field(row, "id_PrimaryAddress"));
			this.address = new Address(idAddress.IsNull ? Guid.Empty : idAddress.ToGuid(), ToText(Field(row, "ZIPCode")), ToText(Field(row, "City")),
				ToText(Field(row, "Country")), ToNullableGuid(Field(row, "id_Country")), null, ToText(Field(row, "Street")));
		}

		#region Row reading

		/// <summary>
		/// Value of the column, null when the result set lacks it or it is NULL.
		/// </summary>
		protected static object Field(DataRow row, string column)
		{
			// DBNull and a missing column both become null, so callers test only for null.
			if (row == null || !row.Table.Columns.Contains(column) || row[column] is DBNull) return null;
			return row[column];
		}

		protected static string ToText(object value)
		{
			return value == null ? null : StringLenVerifier.EmptyStringToNull(value.ToString());
		}

		protected static NullableGuid ToNullableGuid(object value)
		{
			// Empty text counts as null. Any other text must be a Guid, or it throws
			// FormatException.
			if (value == null || value.ToString().Length == 0) return NullableGuid.Null;
			return new NullableGuid(new Guid(value.ToString()));
		}

		protected static bool ToBool(object value, bool defaultValue)
		{
			if (value == null) return defaultValue;
			// Strings go through bool.Parse, so "True" or "false" is accepted and "1" throws.
			// Numbers go through Convert, where nonzero is true.
			if (value is string) return bool.Parse((string)value);
			return Convert.ToBoolean(value);
		}

		#endregion

		#region IBasicContact Members

		public Guid Id_Contact
		{
			get { return id_Contact; }
		}

		/// <summary>The primary address (as the contact row holds it); its fields are empty when there is none.</summary>
		public virtual IAddress Address
		{
			get { return address; }
		}

		public NullableGuid Id_PrimaryHQ
		{
			get { return id_PrimaryHQ; }
			// Null is stored as NullableGuid.Null.
			set { id_PrimaryHQ = value == null ? NullableGuid.Null : value; }
		}

		public string PrimaryHQName
		{
			get { return primaryHQName; }
		}

		public string Id_Manager
		{
			get { return id_Manager; }
			set { id_Manager = value; }
		}

		public virtual string Category
		{
			get { return category; }
			set
			{
				// At most 80 characters. Empty text is stored as null.
				StringLenVerifier.VerifyStringPropertyMaxLen(value, 80, "Category");
				category = StringLenVerifier.EmptyStringToNull(value);
			}
		}

		public string Note
		{
			get { return note; }
			set { note = StringLenVerifier.EmptyStringToNull(value); }
		}

		public bool IsNoteVisible
		{
			get { return isNoteVisible; }
			set { isNoteVisible = value; }
		}

		public bool IsActive
		{
			get { return isActive; }
			set { isActive = value; }
		}

		public bool IsDeleted
		{
			get { return isDeleted; }
		}

		IPhone IBasicContact.Phone
		{
			get { return primaryPhone; }
		}

		public IPhone Fax
		{
			get { return fax; }
			set { fax = PublicEntities.Phone.Normalize(value); }
		}

		IEmail IBasicContact.Email
		{
			get { return primaryEmail; }
		}

		IWWW IBasicContact.WWW
		{
			get { return primaryURL; }
		}

		public int TerritoryId
		{
			get { return territoryId; }
			set { territoryId = value; }
		}

		public string OwnerName
		{
			get { return ownerName; }
		}

		public DateTime CreatedDate
		{
			get { return createdDate; }
		}

		public string ModifiedBy
		{
			get { return modifiedBy; }
		}

		public NullableDateTime ModifiedDate
		{
			get { return modifiedDate; }
		}

		#endregion

		#region IKeyEntity Members

		public string PrimaryId
		{
			get { return id_Contact.ToString(); }
		}

		public abstract int ExternalType { get; }

		#endregion
	}
}
