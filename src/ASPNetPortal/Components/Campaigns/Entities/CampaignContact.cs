using System;
using System.Data;
using ASPNetPortal.Components.Campaigns.DataLayer;
using Ixleria.Torlafen.Activities.Shared;

namespace ASPNetPortal.Components.Campaigns.Entities {
	/// <summary>
	/// Business entity type for a contact of a campaign (a row of CAM_Contact).
	/// </summary>
	public class CampaignContact {
		protected int primaryKey, campaignId, stateId, position;
		protected string name, city, street, country, ico, dic, zipCode, titleBefore, titleAfter, firstName, lastName, sex,
			phone, mobilePhone, fax, email, contactNote, campaignNote, source, stateName;
		protected Guid systemId;
		protected bool isIncluded;

		internal CampaignContact(DataRow data)
		{
			// id_Contact, id_Campaign and State must hold ints. DBNull or another type throws
			// InvalidCastException here.
			primaryKey = (int)data["id_Contact"];
			campaignId = (int)data["id_Campaign"];
			stateId = (int)data["State"];
			// A null Position becomes 0 and a null SystemId becomes Guid.Empty, so neither can be
			// told apart from a stored 0 or empty guid.
			position = data["Position"] == DBNull.Value ? 0 : (int)data["Position"];
			// Convert.ToBoolean throws on DBNull, so IsIncluded must not be null.
			isIncluded = Convert.ToBoolean(data["IsIncluded"]);
			systemId = data["SystemId"] == DBNull.Value ? Guid.Empty : (Guid)data["SystemId"];
			name = DbToBusinessTypesConverter.GetNullableString(data, "Name");
			city = DbToBusinessTypesConverter.GetNullableString(data, "City");
			street = DbToBusinessTypesConverter.GetNullableString(data, "Street");
			country = DbToBusinessTypesConverter.GetNullableString(data, "Country");
			ico = DbToBusinessTypesConverter.GetNullableString(data, "ICO");
			dic = DbToBusinessTypesConverter.GetNullableString(data, "DIC");
			zipCode = DbToBusinessTypesConverter.GetNullableString(data, "ZIPCode");
			titleBefore = DbToBusinessTypesConverter.GetNullableString(data, "TitleBefore");
			titleAfter = DbToBusinessTypesConverter.GetNullableString(data, "TitleAfter");
			firstName = DbToBusinessTypesConverter.GetNullableString(data, "FirstName");
			lastName = DbToBusinessTypesConverter.GetNullableString(data, "LastName");
			sex = DbToBusinessTypesConverter.GetNullableString(data, "Sex");
			phone = DbToBusinessTypesConverter.GetNullableString(data, "Phone");
			mobilePhone = DbToBusinessTypesConverter.GetNullableString(data, "MobilePhone");
			fax = DbToBusinessTypesConverter.GetNullableString(data, "Fax");
			email = DbToBusinessTypesConverter.GetNullableString(data, "Email");
			contactNote = DbToBusinessTypesConverter.GetNullableString(data, "ContactNote");
			campaignNote = DbToBusinessTypesConverter.GetNullableString(data, "CampaignNote");
			source = DbToBusinessTypesConverter.GetNullableString(data, "Source");
		}

		// collection factory methods
		protected internal static CampaignContact[] InstancesFromTable(DataTable data)
		{
			// The array keeps the table's row order; an empty table gives an empty array.
			CampaignContact[] contacts = new CampaignContact[data.Rows.Count];
			int i = 0;
			foreach (DataRow row in data.Rows)
				contacts[i++] = new CampaignContact(row);
			return contacts;
		}

		protected internal static CampaignContact[] InstancesFromDataRowArray(DataRow[] data)
		{
			// The array keeps the order of the given rows; an empty array gives an empty array.
			CampaignContact[] contacts = new CampaignContact[data.Length];
			for (int i = 0; i < data.Length; i++)
				contacts[i] = new CampaignContact(data[i]);
			return contacts;
		}

		public int PrimaryKey { get { return primaryKey; } }
		public int CampaignId { get { return campaignId; } }
		public int StateId { get { return stateId; } }
		public int Position { get { return position; } }
		public bool IsIncluded { get { return isIncluded; } }
		/// <summary>
		/// SystemId is the only member that can change after construction.
		/// </summary>
		public Guid SystemId {
			get { return systemId; }
			set { systemId = value; }
		}
		public string Name { get { return name; } }
		public string City { get { return city; } }
		public string Street { get { return street; } }
		public string Country { get { return country; } }
		public string ICO { get { return ico; } }
		public string DIC { get { return dic; } }
		public string ZIPCode { get { return zipCode; } }
		public string TitleBefore { get { return titleBefore; } }
		public string TitleAfter { get { return titleAfter; } }
		public string FirstName { get { return firstName; } }
		public string LastName { get { return lastName; } }
		public string Sex { get { return sex; } }
		public string Phone { get { return phone; } }
		public string MobilePhone { get { return mobilePhone; } }
		public string Fax { get { return fax; } }
		public string Email { get { return email; } }
		public string ContactNote { get { return contactNote; } }
		public string CampaignNote { get { return campaignNote; } }
		public string Source { get { return source; } }

		/// <summary>
		/// The name of the contact's state (from the state list), read once per instance.
		/// </summary>
		public string StateName {
			get {
				// A null name is not kept, so GetStateName is asked again on every read until it
				// returns one.
				if (stateName == null)
					stateName = CampaignContactDataServices.GetStateName(stateId);
				return stateName;
			}
		}
	}

	/// <summary>
	/// The state a contact gets when it comes into a campaign (the report import's name for
	/// CampaignContactStates.Neosloveno).
	/// </summary>
	public enum CampaignContactState : int {
		/// <summary>
		/// Same value as CampaignContactStates.Neosloveno, so a cast to int compares directly with
		/// StateId.
		/// </summary>
		NeedsProcessing = CampaignContactStates.Neosloveno
	}
}
