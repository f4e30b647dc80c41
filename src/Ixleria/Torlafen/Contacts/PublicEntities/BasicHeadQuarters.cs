using System;
using System.Data;
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	/// <summary>
	/// Basic data of a firm or centre, read from one contact row.
	/// </summary>
	[Serializable]
	public abstract class BasicHeadQuarters : BasicContact, IBasicHeadQuarters
	{
		protected string _ICO;
		protected string _DIC;
		protected string name;
		protected string businessName;
		protected NullableGuid id_ResidencyAddress = NullableGuid.Null;
		protected NullableGuid id_OfficeAddress = NullableGuid.Null;

		protected BasicHeadQuarters()
			: base()
		{
		}

		protected BasicHeadQuarters(DataRow row)
			: base(row)
		{
			// ReadHQ goes through the setters, so their length checks and empty-to-null apply to
			// row values too.
			ReadHQ(this, row);
			// The address ids have no setters and are read straight into the fields.
			id_ResidencyAddress = ToNullableGuid(Field(row, "Id_ResidencyAddress"));
			id_OfficeAddress = ToNullableGuid(Field(row, "Id_OfficeAddress"));
		}

		/// <summary>
		/// Reads the columns of a firm or centre into the entity.
		/// </summary>
		protected internal static void ReadHQ(IBasicHeadQuarters hq, DataRow row)
		{
			if (row == null) return;
			hq.ICO = ToText(Field(row, "ICO"));
			hq.DIC = ToText(Field(row, "DIC"));
			hq.Name = ToText(Field(row, "Name"));
			hq.BusinessName = ToText(Field(row, "BusinessName"));
		}

		public string ICO
		{
			get { return _ICO; }
			set
			{
				// At most 20 characters. Empty text is stored as null.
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
			// Shares its field with IBasicContact.Phone; values pass through Phone.Normalize on
			// set.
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
	}
}
