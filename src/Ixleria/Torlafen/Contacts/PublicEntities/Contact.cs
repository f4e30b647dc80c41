using System;
using System.Collections;
using System.Data;
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	/// <summary>
	/// A contact with its details, built from the result sets of sp_GetContactById (tables named
	/// by the constants below).
	/// </summary>
	[Serializable]
	public abstract class Contact : BasicContact, IContact
	{
		public const string ContactsDataTableName = "Contact";
		public const string PrimaryHQDataTableName = "PrimaryHQ";
		public const string AddresesDataTableName = "Addreses";
		public const string SubOrdinatedPersonsToHQDataTableName = "SubOrdinatedPersonsToHQ";
		public const string HQsAssignedToPersonDataTableName = "HQsAssignedToPerson";
		public const string SubOrdinatedHQsToHQDataTableName = "SubOrdinatedHQsToHQ";

		/// <summary>
		/// Values of the ContactType column.
		/// </summary>
		public enum ContactTypes
		{
			Firm = 0,
			Person = 1,
			Center = 2
		}

		protected IBasicHeadQuarters primaryHQ;
		protected IBankAccount bankAccount;
		protected IUserDefinedField[] udfs = new IUserDefinedField[0];
		protected int importedId;
		protected Territory territory;

		protected Contact()
			: base()
		{
		}

		protected Contact(DataSet contactDataSet)
			: base(SingleRow(contactDataSet.Tables[ContactsDataTableName]))
		{
			DataRow row = SingleRow(contactDataSet.Tables[ContactsDataTableName]);
			if (Field(row, "ImportedId") != null) this.importedId = Convert.ToInt32(Field(row, "ImportedId"));
			DataRow hqRow = SingleRow(contactDataSet.Tables[PrimaryHQDataTableName]);
			if (hqRow != null) this.primaryHQ = CreateBasicHQ(hqRow);
			if (Field(row, "TerritoryName") != null) this.territory = new Territory(this.territoryId, ToText(Field(row, "TerritoryName")));
		}

		/// <summary>The sales territory of the contact; null when it has none.</summary>
		public Territory Territory
		{
			get { return territory; }
		}

		protected static DataRow SingleRow(DataTable table)
		{
			if (table == null || table.Rows.Count != 1) return null;
			return table.Rows[0];
		}

		/// <summary>
		/// The address with the given id from the contact's address table; null when there is none.
		/// </summary>
		protected IAddress GetContactAddress(DataTable addresses, NullableGuid idAddress)
		{
			if (addresses == null || idAddress == null || idAddress.IsNull) return null;
			foreach (DataRow row in addresses.Rows)
				if ((Guid)row["id_Address"] == idAddress.ToGuid())
					return new Address(row);
			return null;
		}

		/// <summary>
		/// Firms and centres of the table as basic entities.
		/// </summary>
		protected IBasicHeadQuarters[] GetHQs(DataTable hqs)
		{
			ArrayList result = new ArrayList();
			if (hqs != null)
				foreach (DataRow row in hqs.Rows)
					result.Add(CreateBasicHQ(row));
			return (IBasicHeadQuarters[])result.ToArray(typeof(IBasicHeadQuarters));
		}

		/// <summary>
		/// The firms among the rows of the table.
		/// </summary>
		protected internal static IBasicFirm[] GetFirms(DataTable hqs)
		{
			return (IBasicFirm[])GetHQsOfType(hqs, ContactTypes.Firm).ToArray(typeof(IBasicFirm));
		}

		/// <summary>
		/// The centres among the rows of the table.
		/// </summary>
		protected internal static IBasicCenter[] GetCenters(DataTable hqs)
		{
			return (IBasicCenter[])GetHQsOfType(hqs, ContactTypes.Center).ToArray(typeof(IBasicCenter));
		}

		private static ArrayList GetHQsOfType(DataTable hqs, ContactTypes type)
		{
			ArrayList result = new ArrayList();
			if (hqs != null)
				foreach (DataRow row in hqs.Rows)
				{
					IBasicHeadQuarters hq = CreateBasicHQ(row);
					if ((type == ContactTypes.Firm) == (hq is BasicFirm))
						result.Add(hq);
				}
			return result;
		}

		/// <summary>
		/// A firm for rows with ContactType 0 (or without the column), a centre otherwise.
		/// </summary>
		protected internal static IBasicHeadQuarters CreateBasicHQ(DataRow row)
		{
			object type = Field(row, "ContactType");
			if (type == null || Convert.ToInt32(type) == (int)ContactTypes.Firm)
				return new BasicFirm(row);
			return new BasicCenter(row);
		}

		#region IContact Members

		public IBasicHeadQuarters PrimaryHQ
		{
			get { return primaryHQ; }
			set
			{
				primaryHQ = value;
				Id_PrimaryHQ = value == null ? NullableGuid.Null : new NullableGuid(value.Id_Contact);
			}
		}

		public IBankAccount BankAccount
		{
			get { return bankAccount; }
		}

		public object Manager
		{
			get { return id_Manager; }
		}

		public object Modifier
		{
			get { return modifiedBy; }
		}

		public object Owner
		{
			get { return ownerName; }
		}

		public IUserDefinedField[] UDFs
		{
			get { return udfs; }
		}

		public int ImportedId
		{
			get { return importedId; }
		}

		#endregion
	}
}
