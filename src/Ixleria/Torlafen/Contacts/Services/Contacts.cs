using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using ASPNetPortal;
using ASPNetPortal.Components.Contacts.DataLayer;
using Ixleria.Torlafen.Contacts.DataLayer;
using Ixleria.Torlafen.Contacts.PublicEntities;
using Ixleria.Torlafen.Contacts.Support;
using Search = Ixleria.Torlafen.Contacts.PublicEntities.Search;

namespace Ixleria.Torlafen.Contacts.Services
{
	/// <summary>
	/// Services of the contacts library: reads, searches, creates and changes firms, centres and
	/// persons through ContactsDB and AddressesDB.
	/// </summary>
	public class Contacts
	{
		public Contacts()
		{
		}

		#region Reading

		/// <summary>
		/// The contact with all its details (a Person, Firm or Center); null when there is none.
		/// </summary>
		public static IContact GetContactById(Guid idContact)
		{
			return ContactFromDataSet(ContactsDB.GetContactById(idContact));
		}

		public static IContact GetContactByExternalId(string externalId)
		{
			return ContactFromDataSet(ContactsDB.GetContactByExternalId(externalId));
		}

		public static IPerson GetPersonById(Guid idContact)
		{
			return GetContactById(idContact) as IPerson;
		}

		public static IFirm GetFirmById(Guid idContact)
		{
			return GetContactById(idContact) as IFirm;
		}

		/// <summary>
		/// The firm or centre with its details; with onlyUndeleted a deleted one gives null.
		/// </summary>
		public static IHeadQuarters GetFirmById(Guid idContact, bool onlyUndeleted)
		{
			IHeadQuarters hq = GetHeadquartersById(idContact);
			return hq != null && onlyUndeleted && hq.IsDeleted ? null : hq;
		}

		public static IHeadQuarters GetHeadquartersById(Guid idContact)
		{
			return GetContactById(idContact) as IHeadQuarters;
		}

		/// <summary>
		/// The basic data of the contact (a BasicPerson, BasicFirm or BasicCenter); null when there is none.
		/// </summary>
		public static IBasicContact GetBasicContactByPrimaryKey(Guid idContact)
		{
			DataSet ds = ContactsDB.GetBasicContactByPrimaryKey(idContact);
			if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) return null;
			return BasicContactFromRow(ds.Tables[0].Rows[0]);
		}

		public static IBasicPerson GetBasicPersonById(Guid idContact)
		{
			return GetBasicContactByPrimaryKey(idContact) as IBasicPerson;
		}

		public static IBasicFirm GetBasicFirmByPrimaryKey(Guid idContact)
		{
			return GetBasicContactByPrimaryKey(idContact) as IBasicFirm;
		}

		/// <summary>
		/// The person's link to the firm or centre with its data; null when they are not linked.
		/// </summary>
		public static ISubordinatedPerson GetSuperiorHQForPersonWithData(Guid idPerson, Guid idHQ)
		{
			using (SqlConnection conn = Connections.Portal)
			{
				DataRow row = ContactsDB.GetSuperiorHQForPersonWithData(conn, null, idPerson, idHQ);
				return row == null ? null : new SubordinatedPerson(row);
			}
		}

		/// <summary>
		/// The firms to be exported to the accounting program, with their details.
		/// </summary>
		public static IHeadQuarters[] GetFirmsToExport()
		{
			ArrayList result = new ArrayList();
			DataTable firms = ContactsDB.GetFirmsToExport();
			if (firms != null)
				foreach (DataRow row in firms.Rows)
				{
					IHeadQuarters hq = GetHeadquartersById((Guid)row["id_Contact"]);
					if (hq != null) result.Add(hq);
				}
			return (IHeadQuarters[])result.ToArray(typeof(IHeadQuarters));
		}

		private static IContact ContactFromDataSet(DataSet ds)
		{
			DataTable contact = ds.Tables[Contact.ContactsDataTableName];
			if (contact == null || contact.Rows.Count != 1) return null;
			switch ((Contact.ContactTypes)Convert.ToInt32(contact.Rows[0]["ContactType"]))
			{
				case Contact.ContactTypes.Person:
					return new Person(ds);
				case Contact.ContactTypes.Center:
					return new Center(ds);
				default:
					return new Firm(ds);
			}
		}

		private static IBasicContactWithName BasicContactFromRow(DataRow row)
		{
			if (Convert.ToInt32(row["ContactType"]) == (int)Contact.ContactTypes.Person)
				return new BasicPerson(row);
			return Contact.CreateBasicHQ(row);
		}

		#endregion

		#region Searching

		public static IBasicContactWithName[] FindContactsByExample(IBasicContactSearchExample example, Search.Type searchType, ISearchInfo searchInfo)
		{
			DataTable found = FindContactsByExampleDataSet(example, searchType, searchInfo, null).Tables[0];
			return (IBasicContactWithName[])ToEntities(found, searchInfo).ToArray(typeof(IBasicContactWithName));
		}

		/// <summary>
		/// Rows of the contacts like the example (the columns of the contact table).
		/// </summary>
		public static DataSet FindContactsByExampleDataSet(IBasicContactSearchExample example, Search.Type searchType, ISearchInfo searchInfo, Guid[] excludedContacts)
		{
			return Find(example, searchType, example.Type, excludedContacts, null);
		}

		public static IBasicHeadQuarters[] FindHQsByExample(IBasicHQSearchExample example, Search.Type searchType, ISearchInfo searchInfo)
		{
			return FindHQsByExample(example, searchType, searchInfo, null);
		}

		public static IBasicHeadQuarters[] FindHQsByExample(IBasicHQSearchExample example, Search.Type searchType, ISearchInfo searchInfo, Guid[] excludedContacts)
		{
			int[] types = new int[] { (int)Contact.ContactTypes.Firm, (int)Contact.ContactTypes.Center };
			DataTable found = Find(example, searchType, types, excludedContacts, null).Tables[0];
			return (IBasicHeadQuarters[])ToEntities(found, searchInfo).ToArray(typeof(IBasicHeadQuarters));
		}

		public static IBasicFirm[] FindFirmsByExample(IBasicFirmSearchExample example, Search.Type searchType, ISearchInfo searchInfo)
		{
			return FindFirmsByExample(example, searchType, searchInfo, null);
		}

		public static IBasicFirm[] FindFirmsByExample(IBasicFirmSearchExample example, Search.Type searchType, ISearchInfo searchInfo, Guid[] excludedContacts)
		{
			int[] types = new int[] { (int)Contact.ContactTypes.Firm };
			DataTable found = Find(example, searchType, types, excludedContacts, null).Tables[0];
			return (IBasicFirm[])ToEntities(found, searchInfo).ToArray(typeof(IBasicFirm));
		}

		public static IBasicPerson[] FindPersonsByExample(IBasicPersonSearchExample example, Search.Type searchType, ISearchInfo searchInfo)
		{
			return FindPersonsByExample(example, searchType, searchInfo, null, null);
		}

		/// <summary>
		/// Persons like the example; firmId (text of a guid) keeps only the persons of that firm.
		/// </summary>
		public static IBasicPerson[] FindPersonsByExample(IBasicPersonSearchExample example, Search.Type searchType, ISearchInfo searchInfo, Guid[] excludedContacts, string firmId)
		{
			int[] types = new int[] { (int)Contact.ContactTypes.Person };
			DataTable found = Find(example, searchType, types, excludedContacts, firmId).Tables[0];
			return (IBasicPerson[])ToEntities(found, searchInfo).ToArray(typeof(IBasicPerson));
		}

		/// <summary>
		/// Runs sp_GetDataForBasicEntitiesByExample with a condition made of the filled fields of the
		/// example. The values become SQL literals (quotes doubled), as the procedure takes its
		/// condition as text.
		/// </summary>
		private static DataSet Find(IBasicContactSearchExample example, Search.Type searchType, int[] contactTypes, Guid[] excludedContacts, string firmId)
		{
			ArrayList parts = new ArrayList();
			AddTextCondition(parts, "Name", example.Name, searchType);
			AddTextCondition(parts, "Email", example.EmailAddress, searchType);
			if (example.OmegaId != 0)
				parts.Add("OmegaId = " + example.OmegaId);
			if (example is IBasicHQSearchExample)
			{
				AddTextCondition(parts, "ICO", ((IBasicHQSearchExample)example).ICO, searchType);
				AddTextCondition(parts, "Category", ((IBasicHQSearchExample)example).Category, searchType);
			}
			if (example is IBasicPersonSearchExample)
			{
				AddTextCondition(parts, "FirstName", ((IBasicPersonSearchExample)example).FirstName, searchType);
				AddTextCondition(parts, "LastName", ((IBasicPersonSearchExample)example).LastName, searchType);
			}
			string join = (searchType == Search.Type.And || searchType == Search.Type.Exact || searchType == Search.Type.ExactMatch) ? " AND " : " OR ";
			string condition = parts.Count == 0 ? "1 = 1" : "(" + String.Join(join, (string[])parts.ToArray(typeof(string))) + ")";
			if (example.IsDeleted != null && !example.IsDeleted.IsNull)
				condition += " AND IsDeleted = " + (example.IsDeleted._Bool ? "1" : "0");
			if (contactTypes != null && contactTypes.Length > 0)
			{
				string[] types = new string[contactTypes.Length];
				for (int i = 0; i < contactTypes.Length; i++)
					types[i] = contactTypes[i].ToString();
				condition += " AND ContactType IN (" + String.Join(", ", types) + ")";
			}
			if (excludedContacts != null && excludedContacts.Length > 0)
			{
				string[] ids = new string[excludedContacts.Length];
				for (int i = 0; i < excludedContacts.Length; i++)
					ids[i] = "'" + excludedContacts[i].ToString() + "'";
				condition += " AND id_Contact NOT IN (" + String.Join(", ", ids) + ")";
			}
			return new ContactsDB().GetDataForBasicEntitiesByExample(condition, firmId);
		}

		private static void AddTextCondition(ArrayList parts, string column, string value, Search.Type searchType)
		{
			if (value == null || value.Length == 0) return;
			string literal = value.Replace("'", "''");
			switch (searchType)
			{
				case Search.Type.ExactMatch:
					parts.Add(column + " = N'" + literal + "'");
					break;
				// Exact's callers hand the value escaped for LIKE (FilterSearchedText)
				case Search.Type.Exact:
				case Search.Type.LIKE:
					parts.Add(column + " LIKE N'" + literal + "'");
					break;
				case Search.Type.StartsExactly:
					parts.Add(column + " LIKE N'" + literal + "%'");
					break;
				default:
					parts.Add(column + " LIKE N'%" + literal + "%'");
					break;
			}
		}

		/// <summary>
		/// The rows as basic entities; with a search info, only its page of them (all when
		/// ResultSetSize is 0), and Count tells how many were found.
		/// </summary>
		private static ArrayList ToEntities(DataTable found, ISearchInfo searchInfo)
		{
			int start = 0;
			int end = found.Rows.Count;
			if (searchInfo != null)
			{
				searchInfo.Count = found.Rows.Count;
				start = Math.Max(searchInfo.StartPosition, 0);
				if (searchInfo.ResultSetSize > 0) end = Math.Min(end, start + searchInfo.ResultSetSize);
			}
			ArrayList result = new ArrayList();
			for (int i = start; i < end; i++)
				result.Add(BasicContactFromRow(found.Rows[i]));
			return result;
		}

		#endregion

		#region Creating and changing

		/// <summary>
		/// Creates the firm, centre or person with its addresses in one transaction. The primary
		/// address is the office one, or the second one (residency of a firm, home of a person)
		/// when primaryAddressType names it or there is no office address.
		/// </summary>
		public static Guid CreateContact(INewContact newContact, IAddress officeAddress, IAddress secondAddress, Address.Type primaryAddressType, int moduleId, bool checkDuplicity)
		{
			using (SqlConnection conn = Connections.Portal)
			{
				conn.Open();
				SqlTransaction tra = conn.BeginTransaction();
				try
				{
					Guid id = CreateContact(conn, tra, newContact, officeAddress, secondAddress, primaryAddressType, moduleId, NullableGuid.Null, checkDuplicity);
					tra.Commit();
					return id;
				}
				catch
				{
					tra.Rollback();
					throw;
				}
			}
		}

		/// <summary>
		/// Creates the contact on the caller's connection and transaction; forcedId, when given, is
		/// the id of the new contact.
		/// </summary>
		/// <summary>
		/// The person web service's form: the kind of the contact comes with the new contact itself.
		/// </summary>
		public static Guid CreateContact(INewContact newContact, IAddress officeAddress, IAddress secondAddress, Address.Type primaryAddressType, Contact.ContactTypes contactType, bool checkDuplicity)
		{
			return CreateContact(newContact, officeAddress, secondAddress, primaryAddressType, -1, checkDuplicity);
		}

		public static Guid CreateContact(SqlConnection conn, SqlTransaction tra, INewContact newContact, IAddress officeAddress, IAddress secondAddress, Address.Type primaryAddressType, int moduleId, NullableGuid forcedId, bool checkDuplicity)
		{
			if (checkDuplicity)
			{
				IBasicContact[] duplicates = DefaultDuplicityChecker.Instance.Check(newContact, officeAddress, secondAddress, primaryAddressType);
				if (duplicates != null && duplicates.Length > 0)
					throw new ContactNotCreatedException("The contact already exists.");
			}
			ContactsDB db = new ContactsDB();
			Guid id;
			Address.Type secondType = Address.Type.Residency;
			string fax = newContact.Fax == null ? null : newContact.Fax.Number;
			if (newContact is INewPerson)
			{
				INewPerson p = (INewPerson)newContact;
				secondType = Address.Type.Home;
				string name = ((p.LastName == null ? "" : p.LastName) + " " + (p.FirstName == null ? "" : p.FirstName)).Trim();
				id = db.CreatePerson(conn, tra, p.Id_PrimaryHQ, fax, p.Category, p.TerritoryId, p.Note, p.Id_Manager, p.IsActive,
					p.PrimaryPhoneType, p.PrimaryEmailType, p.PrimaryWWWType, p.Sex, p.TitleBeforeId, p.TitleAfterId, p.SalutationId,
					p.FirstName, p.LastName, name, p.BirthDate, p.NameDay, p.Position,
					Number(p.OfficePhone), Number(p.HomePhone), Number(p.MobilePhone), Text(p.OfficeEmail), Text(p.HomeEmail),
					Text(p.OfficeWWW), Text(p.PersonalWWW), p.IsPreferred,
					Number(PrimaryPhone(p)), Text(PrimaryEmail(p)), Text(PrimaryWWW(p)),
					moduleId, p.IsNoteVisible, forcedId, p.IsTALTERIANewsWanted, p.IsAgent, p.TitleBefore, p.TitleAfter);
				if (p.SuperiorHQsPrimaryKeys != null)
					foreach (Guid idHQ in p.SuperiorHQsPrimaryKeys)
						if (p.Id_PrimaryHQ == null || p.Id_PrimaryHQ.IsNull || p.Id_PrimaryHQ.ToGuid() != idHQ)
							db.CreateSubordPersonRelationship(conn, tra, id, idHQ);
			}
			else
			{
				INewHeadQuarters hq = (INewHeadQuarters)newContact;
				if (newContact is INewFirm)
					id = db.CreateFirm(conn, tra, hq.Id_PrimaryHQ, fax, hq.Category, hq.TerritoryId, hq.Note, hq.Id_Manager, hq.IsActive,
						hq.ICO, hq.DIC, Number(hq.Phone), Text(hq.Email), Text(hq.WWW), hq.Name, hq.BusinessName, hq.IsNoteVisible, moduleId, forcedId);
				else
					id = db.CreateCenter(conn.State == ConnectionState.Open ? Connections.Portal : conn, hq.Id_PrimaryHQ, fax, hq.Category, hq.TerritoryId,
						hq.Note, hq.Id_Manager, hq.IsActive, hq.ICO, hq.DIC, Number(hq.Phone), Text(hq.Email), Text(hq.WWW), hq.Name,
						hq.IsNoteVisible, moduleId, forcedId);
				if (hq.SubOrdinatePersonsPrimaryKeys != null)
					foreach (Guid idPerson in hq.SubOrdinatePersonsPrimaryKeys)
						db.CreateSubordPersonRelationship(conn, tra, idPerson, id);
			}
			SaveAddresses(conn, tra, id, officeAddress, secondAddress, secondType, primaryAddressType, NullableGuid.Null, NullableGuid.Null);
			return id;
		}

		/// <summary>
		/// Saves the changed contact and its addresses in one transaction: a new address
		/// (INewAddress) is added, a known one updated, and a null one removed.
		/// </summary>
		public static void UpdateContact(IContact contact, IAddress officeAddress, IAddress secondAddress, Address.Type primaryAddressType, bool checkDuplicity)
		{
			if (checkDuplicity)
			{
				IBasicContact[] duplicates = DefaultDuplicityChecker.Instance.Check(contact, officeAddress, secondAddress, primaryAddressType);
				if (duplicates != null)
					foreach (IBasicContact duplicate in duplicates)
						if (duplicate.Id_Contact != contact.Id_Contact)
							throw new ContactNotCreatedException("The contact already exists.");
			}
			string fax = contact.Fax == null ? null : contact.Fax.Number;
			using (SqlConnection conn = Connections.Portal)
			{
				conn.Open();
				SqlTransaction tra = conn.BeginTransaction();
				try
				{
					if (contact is IPerson)
					{
						IPerson p = (IPerson)contact;
						ContactsDB.UpdatePerson(conn, tra, p.Id_Contact, p.Id_PrimaryHQ, fax, p.Category, p.TerritoryId, p.Note,
							p.Id_Manager == null ? string.Empty : p.Id_Manager, p.IsActive, Number(p.Phone), Text(p.Email), Text(p.WWW), p.Name, (int)p.Sex,
							p.TitleBeforeId, p.TitleAfterId, p.SalutationId, p.FirstName, p.LastName, p.BirthDate, p.NameDay, p.Position,
							Number(p.OfficePhone), Number(p.HomePhone), Number(p.MobilePhone), Text(p.OfficeEmail), Text(p.HomeEmail),
							Text(p.OfficeWWW), Text(p.PersonalWWW), p.PrimaryEmailType, p.PrimaryPhoneType, p.PrimaryWWWType,
							p.IsNoteVisible, p.IsTALTERIANewsWanted, p.IsAgent, p.TitleBefore, p.TitleAfter);
						SaveAddresses(conn, tra, p.Id_Contact, officeAddress, secondAddress, Address.Type.Home, primaryAddressType, p.Id_OfficeAddress, p.Id_HomeAddress);
					}
					else
					{
						IHeadQuarters hq = (IHeadQuarters)contact;
						ContactsDB.UpdateFirms(conn, tra, hq.Id_Contact, hq.Id_PrimaryHQ, fax, hq.Category, hq.TerritoryId, hq.Note,
							hq.Id_Manager == null ? string.Empty : hq.Id_Manager, hq.IsActive, hq.ICO, hq.DIC, Number(hq.Phone), Text(hq.Email), Text(hq.WWW),
							hq.Name, hq.BusinessName, hq.IsNoteVisible);
						SaveAddresses(conn, tra, hq.Id_Contact, officeAddress, secondAddress, Address.Type.Residency, primaryAddressType, hq.Id_OfficeAddress, hq.Id_ResidencyAddress);
					}
					tra.Commit();
				}
				catch
				{
					tra.Rollback();
					throw;
				}
			}
		}

		private static void SaveAddresses(SqlConnection conn, SqlTransaction tra, Guid idContact, IAddress officeAddress, IAddress secondAddress,
			Address.Type secondType, Address.Type primaryAddressType, NullableGuid idOffice, NullableGuid idSecond)
		{
			officeAddress = Address.Normalize(officeAddress);
			secondAddress = Address.Normalize(secondAddress);
			bool secondIsPrimary = officeAddress == null || primaryAddressType == Address.Type.Residency || primaryAddressType == Address.Type.Home;
			SaveAddress(conn, tra, idContact, officeAddress, Address.Type.Office, !secondIsPrimary, idOffice);
			SaveAddress(conn, tra, idContact, secondAddress, secondType, secondIsPrimary, idSecond);
		}

		private static void SaveAddress(SqlConnection conn, SqlTransaction tra, Guid idContact, IAddress address, Address.Type type, bool isPrimary, NullableGuid idExisting)
		{
			AddressesDB db = new AddressesDB();
			if (address == null)
			{
				if (idExisting != null && !idExisting.IsNull)
					db.DeleteAddressForContact(conn, tra, idContact, type, idExisting.ToGuid());
			}
			else if (address is INewAddress || idExisting == null || idExisting.IsNull)
				db.CreateAddressForContact(conn, tra, address.Street, address.ZIPCode, address.City, address.CountryId, address.Note, type, idContact, isPrimary);
			else
				db.UpdateAddressForContact(conn, tra, address.Id_Address, address.Street, address.ZIPCode, address.City, address.CountryId, address.Note, idContact);
		}

		private static IPhone PrimaryPhone(INewPerson p)
		{
			if (p.PrimaryPhoneType == Phone.PersonPhoneTypes.Mobile) return p.MobilePhone;
			if (p.PrimaryPhoneType == Phone.PersonPhoneTypes.Home) return p.HomePhone;
			return p.OfficePhone != null ? p.OfficePhone : (p.MobilePhone != null ? p.MobilePhone : p.HomePhone);
		}

		private static IEmail PrimaryEmail(INewPerson p)
		{
			if (p.PrimaryEmailType == Email.PersonEmailTypes.Home) return p.HomeEmail;
			return p.OfficeEmail != null ? p.OfficeEmail : p.HomeEmail;
		}

		private static IWWW PrimaryWWW(INewPerson p)
		{
			if (p.PrimaryWWWType == WWW.PersonWWWTypes.Personal) return p.PersonalWWW;
			return p.OfficeWWW != null ? p.OfficeWWW : p.PersonalWWW;
		}

		private static string Number(IPhone phone)
		{
			return phone == null ? null : phone.Number;
		}

		private static string Text(IEmail email)
		{
			return email == null ? null : email.Address;
		}

		private static string Text(IWWW www)
		{
			return www == null ? null : www.Url;
		}

		public static void UpdateContactExternalId(Guid idContact, string externalId)
		{
			new ContactsDB().UpdateContactExternalId(idContact, externalId);
		}

		/// <summary>
		/// Marks the contact deleted, or with purge removes it from the database.
		/// </summary>
		public static void DeleteContact(Guid idContact, bool purge)
		{
			if (purge)
				ContactsDB.PurgeSingle(idContact);
			else
				new ContactsDB().DeleteContact(idContact);
		}

		/// <summary>
		/// Removes the contact (one left half-made by a wizard) from the database.
		/// </summary>
		public static void PurgeSelected(Guid idContact)
		{
			ContactsDB.PurgeSingle(idContact);
		}

		public static void RefreshContact(Guid idContact, NullableGuid idFirm)
		{
			new ContactsDB().RefreshContact(idContact, idFirm);
		}

		/// <summary>
		/// Sets (or with NullableGuid.Null clears) the primary firm of the contact; with
		/// createRelationship the person is also linked to that firm.
		/// </summary>
		public static void SetPrimaryHQForContact(Guid idContact, NullableGuid idPrimaryHQ, bool createRelationship)
		{
			ContactsDB db = new ContactsDB();
			db.SetPrimaryHQForContact(idContact, idPrimaryHQ);
			if (createRelationship && idPrimaryHQ != null && !idPrimaryHQ.IsNull)
				db.CreateSubordPersonRelationship(idContact, idPrimaryHQ.ToGuid());
		}

		public static void AssignPersonsToHQ(IBasicPerson[] persons, IHeadQuarters hq)
		{
			ContactsDB db = new ContactsDB();
			foreach (IBasicPerson person in persons)
				db.CreateSubordPersonRelationship(person.Id_Contact, hq.Id_Contact);
		}

		public static void AssignHQsToPerson(IBasicHeadQuarters[] hqs, IPerson person)
		{
			ContactsDB db = new ContactsDB();
			foreach (IBasicHeadQuarters hq in hqs)
				db.CreateSubordPersonRelationship(person.Id_Contact, hq.Id_Contact);
		}

		/// <summary>
		/// Unlinks the persons from the firm (centre). A person whose primary firm it is stays
		/// linked unless removePrimaryHQ, which also clears that primary firm; false when any stayed.
		/// </summary>
		public static bool RemovePersonsFromHQ(IBasicPerson[] persons, IBasicHeadQuarters hq, bool removePrimaryHQ)
		{
			ContactsDB db = new ContactsDB();
			bool allRemoved = true;
			foreach (IBasicPerson person in persons)
			{
				bool isPrimary = person.Id_PrimaryHQ != null && !person.Id_PrimaryHQ.IsNull && person.Id_PrimaryHQ.ToGuid() == hq.Id_Contact;
				if (isPrimary && !removePrimaryHQ)
				{
					allRemoved = false;
					continue;
				}
				if (isPrimary)
					db.SetPrimaryHQForContact(person.Id_Contact, NullableGuid.Null);
				db.DeleteSubordPersonRelationship(person.Id_Contact, hq.Id_Contact);
			}
			return allRemoved;
		}

		/// <summary>
		/// Unlinks the firms (centres) from the firm above them: they lose their primary firm.
		/// </summary>
		public static void RemoveHQsFromFirm(IBasicHeadQuarters[] hqs)
		{
			ContactsDB db = new ContactsDB();
			foreach (IBasicHeadQuarters hq in hqs)
				db.SetPrimaryHQForContact(hq.Id_Contact, NullableGuid.Null);
		}

		/// <summary>
		/// Forgets the cached lookup data (territories).
		/// </summary>
		public static void ClearCache()
		{
			Territories.Clear();
		}

		#endregion
	}
}
