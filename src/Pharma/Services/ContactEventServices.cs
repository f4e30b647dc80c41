/*
 * Imports contact requests from a spreadsheet into the CRM. Each row is parsed, matched to an
 * existing person and firm or used to create them, and its request text becomes an event. The
 * static constructor runs first. It makes sure the required event activity types exist and fills
 * actTypeTable, which maps each accepted request text to a type id and a short text;
 * GetActivityTypeAndTextFromString reads that table for both the import and the pre-check.
 * TestForExistingEvents repeats the import's row parsing without creating contacts or events and
 * stops at the first row whose event already exists, so it can run before ImportEventsFromExcel.
 * Both methods call CheckExcelColumns before touching any row.
 */
using System;
using System.Collections;
using System.Data;

using Ixleria.Torlafen.Contacts.Services;
using Ixleria.Torlafen.Contacts.PublicEntities;
using Ixleria.Torlafen.Contacts.Support;
using Pharma.DataLayer;

using Ixleria.Torlafen.Activities.Entities;
using Ixleria.Torlafen.Activities.Services;

namespace Pharma.Services
{
	public class ContactEventServices
	{
		#region Structure for list of event type names and converted text
		/// <summary>
		/// Immutable pair of an activity type primary key and the short text stored with events of
		/// that type; these are the values held in actTypeTable.
		/// </summary>
		private class EventTypeText
		{
			private int m_ActId;
			private string m_ActText;

			public EventTypeText(int actId, string actText)
			{
				m_ActId = actId;
				m_ActText = actText;
			}

			public int Act_Id
			{
				get { return m_ActId; }
			}
			public string ActText
			{
				get { return m_ActText; }
			}
		}
		#endregion Structure for list of event type names and converted text

		#region Events Type Mapping
		/// <summary>
		/// Keyed by the exact request text from the TextPozadavku column and filled once by the
		/// static constructor. Lookups use the default string comparison, so a text that differs in
		/// case, spacing or a trailing separator finds nothing.
		/// </summary>
		private static System.Collections.Hashtable actTypeTable;
        public static ASPNetPortal.Components._ _ = new ASPNetPortal.Components._();
		/// <summary>
		/// Runs once, before the first use of the class. If anything here throws, including
		/// creating a missing type, the runtime raises a TypeInitializationException, and every
		/// later use of the class in the same application domain fails as well.
		/// </summary>
		static ContactEventServices()
		{
			Ixleria.Torlafen.Activities.Entities.IActivityType[] list = Ixleria.Torlafen.Activities.Services.ActivityTypeServices.ListAllEventActivityTypes();
			Hashtable types = new Hashtable();	// hashtable types - key is name / value is id
			for (int i = 0; i < list.Length; i++)
			{
				// If several existing event types share a name, the last one is kept.
				types[list[i].Name] = list[i].PrimaryKey;
			}

			// these types should exist
			string[] arr = { "žádost o zaslání: leták Nutridrink",
							 "žádost o zaslání: letáky tubefeeding",
							 "žádost o zaslání: leták Fortimel",
							 "žádost o zaslání: leták Diasip",
							 "žádost o zaslání: PEG brožura",
							 "žádost o zaslání: onko brožura",
							 "žádost o zaslání: leták Cubitan",
							 "žádost o zaslání: vzorek Nutridrink"
						   };

			// making sure the types exist, when not - create's them
			for (int i = 0; i < arr.Length; i++)
			{
				IActivityType foundElem = null;
				// Equals is an exact, case-sensitive comparison, so a type whose name differs only
				// in case counts as missing and a new type is created.
				for (int j = 0; j < list.Length; j++)
				{
					if (list[j].Name.Equals(arr[i]))
						foundElem = list[j];
				}

				if (foundElem == null)
				{
					ActivityType.PropertyBehaviour exclusion = ActivityType.PropertyBehaviour.Optional;
					// The follow-up type reuses the numeric value of the Event kind through a
					// cast.
					ActivityType.FollowUpTypes followUp = (ActivityType.FollowUpTypes)Activity.Kinds.Event;
					Activity.Kinds kind = Activity.Kinds.Event;
					ActivityType act = new ActivityType("/ico_other.gif", arr[i], arr[i], kind, true, exclusion, exclusion, exclusion, exclusion, true, true, followUp, string.Empty, 0, 0, false, null, null, null, null, null);
					act = Ixleria.Torlafen.Activities.Services.ActivityTypeServices.CreateActivityType(act) as ActivityType;	// create new type
					// Stored under the name returned by the service, because the mapping below
					// looks types up by the entries of arr; Hashtable.Add throws if the key is
					// already present.
					types.Add(act.Name, act.PrimaryKey);	// put it to the hashtable
				}
			}

			#region List of event-text combinations to convert
			actTypeTable = new Hashtable();
			// Several spreadsheet texts share one type. For example, the two entries using arr[0]
			// differ only in their last segment, and the last three entries reuse arr[7], arr[5]
			// and arr[4].
			try
			{
				// The (int) cast unboxes the id. When a name is not a key, the indexer returns
				// null and unboxing it throws NullReferenceException, which the catch below turns
				// into a configuration error.
				actTypeTable.Add("Žádost / Zaslat materiály / Nutridrink / ", new EventTypeText((int)types[arr[0]], "leták Nutridrink"));
				actTypeTable.Add("Žádost / Zaslat materiály / Sondová výživa / Leták", new EventTypeText((int)types[arr[1]], "tubefeeding"));
				actTypeTable.Add("Žádost / Zaslat materiály / Fortimel / leták", new EventTypeText((int)types[arr[2]], "leták Fortimel"));
				actTypeTable.Add("Žádost / Zaslat materiály / Nutridrink / Leták", new EventTypeText((int)types[arr[0]], "leták Nutridrink"));
				actTypeTable.Add("Žádost / Zaslat materiály / Diasip / Leták", new EventTypeText((int)types[arr[3]], "leták Diasip"));
				actTypeTable.Add("Žádost / Zaslat materiály / PEG brožura / ", new EventTypeText((int)types[arr[4]], "PEG brožura"));
				actTypeTable.Add("Žádost / Zaslat materiály / Onko brožura / ", new EventTypeText((int)types[arr[5]], "onko brožura"));
				actTypeTable.Add("Žádost / Zaslat materiály / Cubitan / Leták", new EventTypeText((int)types[arr[6]], "leták Cubitan"));
				actTypeTable.Add("Nutridrink s čokoládovou příchutí 1ks ZDARMA (každý může získat pouze 1 ks Nutridrinku)", new EventTypeText((int)types[arr[7]], "vzorek Nutridrink"));
				actTypeTable.Add("Výživa pří nádorovém onemocnění (Praktická příručka pro pacienty)", new EventTypeText((int)types[arr[5]], "onko brožura"));
				actTypeTable.Add("Jak pečovat o PEG a výživovou sondu", new EventTypeText((int)types[arr[4]], "PEG brožura"));
			}
			catch (NullReferenceException e)
			{
				// The original exception is kept as InnerException.
				throw new Exception("V CRM nejsou zadány správné typy událostí pro import.", e);
			}
			#endregion List of event-text combinations to convert
		}
		#endregion Events Type Mapping

		/// <summary>
		/// Reads the spreadsheet, checks its columns, then handles the rows in order. For each row
		/// it parses values with defaults, finds or creates the firm, finds or creates the person,
		/// and adds the event if the row has request text. An exception on any row, such as an
		/// unknown request text, ends the import at that row, and CreateImport runs only after
		/// every row has succeeded.
		/// </summary>
		public static void ImportEventsFromExcel(string excelFileName)
		{
			DataTable dt = null;
			dt = ContactEventDataLayer.GetEventsWithContactsFromExcel(excelFileName);

			// Maps the spreadsheet source code to a resource id. Only codes 1 and 3 are looked up;
			// any other code returns a null entry, which Convert.ToInt32 turns into 0 for
			// id_Source.
			Hashtable sourceIds = new Hashtable();
			sourceIds.Add(1, ContactEventDataLayer.GetResourceIdByName("infolinka"));
			sourceIds.Add(3, ContactEventDataLayer.GetResourceIdByName("web"));

			// Every event created below is recorded under this portal user.
			int createdBy = ASPNetPortal.PortalSecurity.UserId;

			// Fails before any row is processed if a required column is absent.
			CheckExcelColumns(dt.Columns);

			foreach (DataRow dr in dt.Rows)
			{
				#region Import vars
				// Convert.ToString turns an empty cell (DBNull) into an empty string, and the
				// emptiness checks below rely on that.
				string pFirstName = Convert.ToString(dr["Jméno"]);
				string pLastName = Convert.ToString(dr["Příjmení"]);
				string pUC = Convert.ToString(dr["UC"]);
				string pTitleBefore = Convert.ToString(dr["TitulPred"]);
				string pTitleAfter = Convert.ToString(dr["TitulZa"]);

				string pStreet = Convert.ToString(dr["Ulice"]);
				string pCity = Convert.ToString(dr["Město"]);
				string pZip = Convert.ToString(dr["PSČ"]);
				string pCountry = Convert.ToString(dr["Země"]);

				bool pMedical;
				// Each typed column falls back to a default when conversion fails, including for
				// empty cells. The defaults are: false for flags, the current time for the date, 0
				// pieces, finished, source 3 and no newsletter.
				try
				{
					pMedical = Convert.ToBoolean(dr["Odborná"]);
				}
				catch
				{
					pMedical = false; //ak sa hodnota nepodari konvertovat do boolean
				}

				string pHomePhone = Convert.ToString(dr["TelOsobni"]);
				string pOfficePhone = Convert.ToString(dr["TelFiremni"]);
				string pMobile = Convert.ToString(dr["Mobil"]);
				string pEmail = Convert.ToString(dr["Email"]);

				string fExternalId = Convert.ToString(dr["IDFirma"]);
				string fName = Convert.ToString(dr["Firma"]);
				string fDepartment = Convert.ToString(dr["Oddělení"]);

				string fStreet = Convert.ToString(dr["FirmaUlice"]);
				string fCity = Convert.ToString(dr["FirmaMesto"]);
				string fZip = Convert.ToString(dr["FirmaPSC"]);
				string fCountry = Convert.ToString(dr["FirmaZeme"]);

				DateTime eventDate;
				try
				{
					eventDate = Convert.ToDateTime(dr["Datum"]);
				}
				catch
				{
					eventDate = DateTime.Now; //ak sa hodnota nepodari konvertovat do datetime
				}

				string eventText = Convert.ToString(dr["TextPozadavku"]);

				int eventNum;
				try
				{
					eventNum = Convert.ToInt32(dr["PocetKs"]);
				}
				catch
				{
					eventNum = 0; //ak sa hodnota nepodari konvertovat do int
				}

				bool eventFinished;
				try
				{
					eventFinished = Convert.ToBoolean(dr["Vyrizeno"]);
				}
				catch
				{
					eventFinished = true; //ak sa hodnota nepodari konvertovat do boolean
				}

				int idSource;
				try
				{
					idSource = Convert.ToInt32(dr["Zdroj"]);
				}
				catch
				{
					idSource = 3; //ak sa hodnota nepodari konvertovat do int
				}

				bool personNewsletter;
				try
				{
					personNewsletter = Convert.ToBoolean(dr["Newsletter"]);
				}
				catch
				{
					personNewsletter = false; //ak sa hodnota nepodari konvertovat do boolean
				}

				string note = Convert.ToString(dr["Poznamka"]);
				#endregion Import vars

				#region setting of missing values
				// kontrola poli
				if (pFirstName == string.Empty && pLastName == string.Empty
					&& fStreet == string.Empty && fCity == string.Empty
					&& pStreet != string.Empty && pCity != string.Empty)
				{
					// A row with no person name and no firm address borrows the personal address
					// for the firm. This only matters if the row also names a firm, because the
					// firm address is used only when a firm is created.
					fStreet = pStreet;
					fCity = pCity;
					fZip = pZip;
					fCountry = pCountry;
				}

				//kontrola existencie kontaktu (len pre osoby)
				Guid id_Person = ContactEventDataLayer.FindPerson(pFirstName, pLastName, pEmail, pUC, idSource);

				Guid id_Firm = Guid.Empty;
				// Example: idSource 2 has no entry in sourceIds, so id_Source becomes 0.
				int id_Source = Convert.ToInt32(sourceIds[idSource]);
				#endregion setting of missing values

				if (fName != string.Empty) // firma
				{
					// ak firma neexistuje, založení
					id_Firm = ContactEventDataLayer.FindFirm(fName); // vráti prázdny guid ak firma neexistuje

					// Firms are matched by name only. An existing firm is reused unchanged; its
					// address, external id and created date are set only when the firm is created
					// here.
					if (id_Firm == Guid.Empty)
					{
						NewFirm firm = new NewFirm();
						firm.Name = fName;
						firm.Category = fName;

						id_Firm = Ixleria.Torlafen.Contacts.Services.Contacts.CreateContact(firm, null, null, Ixleria.Torlafen.Contacts.PublicEntities.Address.Type.Working, 0, false);

						Ixleria.Torlafen.Contacts.Services.Contacts.UpdateContactExternalId(id_Firm, fExternalId);	// save external id

						NullableGuid fCountryID = GetCountryIdByISOCode(fCountry);

						Addresses.CreateAddressForContact(fStreet, fZip, fCity, fCountryID, string.Empty, Ixleria.Torlafen.Contacts.PublicEntities.Address.Type.Working, id_Firm, true);

						// Sets the contact's created date to the event date instead of the import
						// time.
						ContactEventDataLayer.UpdateContactCreatedDate(id_Firm, eventDate);
					}
				}

				// An existing person is left unchanged. A new person is created only when at least
				// one name part is present, so a firm-only row creates no person and its event
				// goes to the firm alone.
				if (id_Person == Guid.Empty) // osoba
				{
					if (pFirstName != string.Empty || pLastName != string.Empty)
					{
						NullableGuid id_TitleBefore = NullableGuid.Null;
						NullableGuid id_TitleAfter = NullableGuid.Null;
						// The title text is stored on the person either way; the title id is set
						// only when the lookup returns a non-null value.
						if (pTitleBefore != string.Empty)
							id_TitleBefore = LookUpTable.GetTitleID(pTitleBefore, LookUpTable.GetAllTitlesBefore());
						if (pTitleAfter != string.Empty) 
							id_TitleAfter = LookUpTable.GetTitleID(pTitleAfter, LookUpTable.GetAllTitlesAfter());

						NewPerson person = new NewPerson();
						person.FirstName = pFirstName;
						person.LastName = pLastName;
						if (!id_TitleBefore.IsNull)
							person.TitleBeforeId = id_TitleBefore;
						person.TitleBefore = pTitleBefore;
						if (!id_TitleAfter.IsNull)
							person.TitleAfterId = id_TitleAfter;
						person.TitleAfter = pTitleAfter;
						person.HomePhone = new NewPhone(pHomePhone);
						person.OfficePhone = new NewPhone(pOfficePhone);
						person.MobilePhone = new NewPhone(pMobile);
						person.HomeEmail = new NewEmail(pEmail);
						person.Note = note;

						// Links the person to the firm found or created for this row, if there is
						// one.
						if (id_Firm != System.Guid.Empty)
							person.Id_PrimaryHQ = new NullableGuid(id_Firm);

						id_Person = Ixleria.Torlafen.Contacts.Services.Contacts.CreateContact(person, null, null, Ixleria.Torlafen.Contacts.PublicEntities.Address.Type.Residential, 0, false);

						// Title rows are inserted only after the person exists, because they need
						// its id.
						if (!id_TitleBefore.IsNull)
							Ixleria.Torlafen.Contacts.Services.TitlesServices.InsertTitleForPerson(id_Person, id_TitleBefore.ToGuid(), 0, 0);
						if (!id_TitleAfter.IsNull)
							Ixleria.Torlafen.Contacts.Services.TitlesServices.InsertTitleForPerson(id_Person, id_TitleAfter.ToGuid(), 1, 0);

						ContactEventDataLayer.UpdateContactCreatedDate(id_Person, eventDate);

						//---------UserFields---------
						Boolean vent = pMedical;

						Boolean mailingList = personNewsletter;

						// Example: a source resource id of 12 gives "12;", and an unmatched source
						// gives "0;".
						string inTheBounds = id_Source.ToString() + ";";		// typ kontaktu 	1;

						string laborSec = "S;";

						ContactEventDataLayer.InsertPersonUserFields(id_Person, vent, mailingList, inTheBounds, laborSec);

						Ixleria.Torlafen.Contacts.Services.Contacts.UpdateContactExternalId(id_Person, pUC);	// save external id

						NullableGuid pCountryID = GetCountryIdByISOCode(pCountry);
						// An empty or unknown country code resolves to the default country, so the
						// address always gets a country id.
						Addresses.CreateAddressForContact(pStreet, pZip, pCity, pCountryID, string.Empty, Ixleria.Torlafen.Contacts.PublicEntities.Address.Type.Residential, id_Person, true);
					}
				}

				// pridanie udalosti, ak nejaka je
				if (eventText != string.Empty)
				{
					// The event is added only when the row resolved to a person or a firm; a row
					// with text but no name and no firm name is skipped without error.
					if (id_Person != Guid.Empty || id_Firm != Guid.Empty)
						AddNewEventToContact(id_Person, id_Firm, pFirstName, pLastName, fName, eventDate, eventText, eventNum, eventFinished, createdBy);
				}
			}
			// Called once after the loop, even when the spreadsheet has no rows.
			ContactEventDataLayer.CreateImport(createdBy);
		}

		/// <summary>
		/// Dry run of the import that uses the same parsing and lookups but creates nothing. It
		/// returns false, with message describing the first row whose event already exists on its
		/// person or firm (same created date and type), or true if there is none. An unknown
		/// request text throws instead. Rows whose person and firm are not found have nothing to
		/// compare, so they pass.
		/// </summary>
		public static Boolean TestForExistingEvents(string excelFileName, out string message)
		{
			message = string.Empty;

			DataTable dt = null;
			dt = ContactEventDataLayer.GetEventsWithContactsFromExcel(excelFileName);

			CheckExcelColumns(dt.Columns);

			foreach (DataRow dr in dt.Rows)
			{
				#region import vars
				string pFirstName = Convert.ToString(dr["Jméno"]);
				string pLastName = Convert.ToString(dr["Příjmení"]);
				string pUC = Convert.ToString(dr["UC"]);
				string pTitleBefore = Convert.ToString(dr["TitulPred"]);
				string pTitleAfter = Convert.ToString(dr["TitulZa"]);

				string pStreet = Convert.ToString(dr["Ulice"]);
				string pCity = Convert.ToString(dr["Město"]);
				string pZip = Convert.ToString(dr["PSČ"]);
				string pCountry = Convert.ToString(dr["Země"]);

				bool pMedical;
				try
				{
					pMedical = Convert.ToBoolean(dr["Odborná"]);
				}
				catch
				{
					pMedical = false; //ak sa hodnota nepodari konvertovat do boolean
				}

				string pHomePhone = Convert.ToString(dr["TelOsobni"]);
				string pOfficePhone = Convert.ToString(dr["TelFiremni"]);
				string pMobile = Convert.ToString(dr["Mobil"]);
				string pEmail = Convert.ToString(dr["Email"]);

				string fExternalId = Convert.ToString(dr["IDFirma"]);
				string fName = Convert.ToString(dr["Firma"]);
				string fDepartment = Convert.ToString(dr["Oddělení"]);

				string fStreet = Convert.ToString(dr["FirmaUlice"]);
				string fCity = Convert.ToString(dr["FirmaMesto"]);
				string fZip = Convert.ToString(dr["FirmaPSC"]);
				string fCountry = Convert.ToString(dr["FirmaZeme"]);

				DateTime eventDate;
				try
				{
					eventDate = Convert.ToDateTime(dr["Datum"]);
				}
				catch
				{
					eventDate = DateTime.Now; //ak sa hodnota nepodari konvertovat do datetime
				}

				string eventText = Convert.ToString(dr["TextPozadavku"]);

				int eventNum;
				try
				{
					eventNum = Convert.ToInt32(dr["PocetKs"]);
				}
				catch
				{
					eventNum = 0; //ak sa hodnota nepodari konvertovat do int
				}

				bool eventFinished;
				try
				{
					eventFinished = Convert.ToBoolean(dr["Vyrizeno"]);
				}
				catch
				{
					eventFinished = true; //ak sa hodnota nepodari konvertovat do boolean
				}

				int idSource;
				try
				{
					idSource = Convert.ToInt32(dr["Zdroj"]);
				}
				catch
				{
					idSource = 3; //ak sa hodnota nepodari konvertovat do int
				}

				bool personNewsletter;
				try
				{
					personNewsletter = Convert.ToBoolean(dr["Newsletter"]);
				}
				catch
				{
					personNewsletter = false; //ak sa hodnota nepodari konvertovat do boolean
				}

				string note = Convert.ToString(dr["Poznamka"]);
                #endregion import vars

                #region setting of missing values
                // kontrola poli
				if (pFirstName == string.Empty && pLastName == string.Empty
					&& fStreet == string.Empty && fCity == string.Empty
					&& pStreet != string.Empty && pCity != string.Empty)
				{
					fStreet = pStreet;
					fCity = pCity;
					fZip = pZip;
					fCountry = pCountry;
				}

				//kontrola existencie kontaktu (len pre osoby)
				Guid id_Person = ContactEventDataLayer.FindPerson(pFirstName, pLastName, pEmail, pUC, idSource);

				Guid id_Firm = Guid.Empty;

                #endregion setting of missing values

                if (fName != string.Empty) // firma
					id_Firm = ContactEventDataLayer.FindFirm(fName); // vráti prázdny guid ak firma neexistuje

				// Stays 0 only for rows without text, and the check below skips those rows.
				int eventType = 0;
				string eventTypeText;
				if (eventText != string.Empty)
					GetActivityTypeAndTextFromString(eventText, out eventType, out eventTypeText);

				if (eventText != string.Empty)
					if (id_Person != Guid.Empty || id_Firm != Guid.Empty)
					{

						// The person is checked before the firm, so a row that matches on both
						// reports the person.
						if (id_Person != Guid.Empty)
						{
							IActivity[] eventList = ActivityServices.ListActivitiesWithContactPerson(id_Person);

							// A match needs CreatedDate to equal the event date exactly, together
							// with the same type id.
							for (int i = 0; i < eventList.Length; i++)
								if (eventList[i].CreatedDate.Equals(eventDate) && eventList[i].ActivityTypeId == eventType)
								{
									message = string.Format("{0} {1} {2}, {3} {4}, {5} {6}"
											, _["PHARMA_ContactEventServices_PersonLabel"]
											, pFirstName
											, pLastName
											, _["PHARMA_ContactEventServices_DateLabel"]
											, eventDate.ToString()
											, _["PHARMA_ContactEventServices_TextLabel"]
											, eventText);
									return false;
								}
						}

						if(id_Firm != Guid.Empty)
						{
							IActivity[] eventList = ActivityServices.ListActivitiesWithCustomer(id_Firm);

							for (int i = 0; i < eventList.Length; i++)
								if (eventList[i].CreatedDate.Equals(eventDate) && eventList[i].ActivityTypeId == eventType)
								{
									message = string.Format("{0} {1}, {2} {3}, {4} {5}"
											, _["PHARMA_ContactEventServices_FirmLabel"]
											, fName
											, _["PHARMA_ContactEventServices_DateLabel"]
											, eventDate.ToString()
											, _["PHARMA_ContactEventServices_TextLabel"]
											, eventText);
									return false;
								}
						}
					}
			}

			return true;
		}

		/// <summary>
		/// Checks presence only: extra columns are ignored, and the first name in this list that is
		/// missing is included in the exception text.
		/// </summary>
		public static void CheckExcelColumns(DataColumnCollection columns)
		{
			string[] expectedColumns = { "Jméno",
										 "Příjmení",
										 "UC",
										 "TitulPred",
										 "TitulZa",
										 "Ulice",
										 "Město",
										 "PSČ",
										 "Země",
										 "Odborná",
										 "TelOsobni",
										 "TelFiremni",
										 "Mobil",
										 "Email",
										 "IDFirma",
										 "Firma",
										 "Oddělení",
										 "FirmaUlice",
										 "FirmaMesto",
										 "FirmaPSC",
										 "FirmaZeme",
										 "Datum",
										 "TextPozadavku",
										 "PocetKs",
										 "Vyrizeno",
										 "Zdroj",
										 "Newsletter",
										 "Poznamka" };
			for (int i = 0; i < expectedColumns.Length; i++)
				if (!columns.Contains(expectedColumns[i]))
					throw new Exception(_["PHARMA_ContactEventServices_Alert21"] + expectedColumns[i] + ". " + _["PHARMA_ContactEventServices_Alert22"]);
		}

		/// <summary>
		/// Resolves the type first, so an unknown text throws before any activities are read. The
		/// event is created only if neither the person's nor the firm's activities contain one with
		/// the same created date and type. Either id may be Guid.Empty to skip that side, and both
		/// ids are passed to CreateEvent.
		/// </summary>
		public static void AddNewEventToContact(Guid id_Person, Guid id_Firm, string firstName, string lastName, string firmName
												, DateTime eventDate, string eventText, int eventNum, bool completed, int userId)
		{
			int eventType;
			string eventTypeText;
			GetActivityTypeAndTextFromString(eventText, out eventType, out eventTypeText);

			bool isNew = true;

			if (id_Person != Guid.Empty)
			{
				IActivity[] eventList = ActivityServices.ListActivitiesWithContactPerson(id_Person);

				for (int i = 0; i < eventList.Length; i++)
					if (eventList[i].CreatedDate.Equals(eventDate) && eventList[i].ActivityTypeId == eventType)
						isNew = false;
			}
			if (id_Firm != Guid.Empty)
			{
				IActivity[] eventList = ActivityServices.ListActivitiesWithCustomer(id_Firm);

				for (int i = 0; i < eventList.Length; i++)
					if (eventList[i].CreatedDate.Equals(eventDate) && eventList[i].ActivityTypeId == eventType)
						isNew = false;
			}

			if (isNew)	// when is not found, create new
				ContactEventDataLayer.CreateEvent(id_Person, id_Firm, eventDate, eventType, eventTypeText, eventNum, completed, userId);
		}

		public static NullableGuid GetCountryIdByISOCode(string ISOCode)
		{
			global::Contacts.PublicEntities.Country getCountry = null;

			// Example: an empty code skips the lookup, and an unknown code returns null; both
			// cases fall through to the default country.
			if(ISOCode != string.Empty)
				getCountry = CountryServices.GetCountryByISOCODE(ISOCode);
			if (getCountry == null)
				getCountry = CountryServices.GetDefaultCountry();

			return new NullableGuid(getCountry.CountryId);
		}

		public static void GetActivityTypeAndTextFromString(string text, out int actTypeId, out string actText)
		{
			// The as cast gives null both for a missing key and for a value of another type;
			// either way the text is reported as unknown.
			EventTypeText eventTypeAndText = actTypeTable[text] as EventTypeText;
			if (eventTypeAndText == null)
				throw new Exception(_["PHARMA_ContactEventServices_Alert1"] + text);
			actTypeId = eventTypeAndText.Act_Id;
			actText = eventTypeAndText.ActText;
		}
	}
}
