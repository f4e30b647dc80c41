/*
 * Turns the tables of the dependencies browser into arrays of firms, persons, activities and
 * business opportunities, one page at a time. Each public method gets the whole result set from
 * the data layer and passes it, with the start row, to a private converter. The converter calls
 * Page to cut out at most PageSize rows and builds one entity per row. Nothing is cached between
 * calls, so every call runs its procedure again. ImportContactForCampaign goes the other way and
 * sends row Ids back to the data layer.
 */
using System;
using System.Data;

using Dependencies.DataLayer;
using Dependencies.Entities;

namespace Dependencies.Services
{
	/// <summary>
	/// The lists of the dependencies browser, a page of PageSize rows from the row start on.
	/// </summary>
	public class DependenciesServices
	{
		/// <summary>
		/// Fixed page length, so a caller moves to the next page by adding 50 to start.
		/// </summary>
		public const int PageSize = 50;

		/// <summary>
		/// Copies rows start to start+PageSize-1 into a new array, so the caller indexes them from
		/// zero whatever start was.
		/// </summary>
		protected static DataRow[] Page(DataTable table, int start)
		{
			// A negative start is read as the first row instead of an index before the table.
			if (start < 0) start = 0;
			// Example: with 120 rows, start 100 gives min(50, 20) = 20 rows. Start 130 gives -10,
			// which is clamped to 0, so an empty array comes back instead of an exception.
			int count = Math.Max(0, Math.Min(PageSize, table.Rows.Count - start));
			DataRow[] rows = new DataRow[count];
			for (int i = 0; i < count; i++)
				rows[i] = table.Rows[start + i];
			return rows;
		}
	}

	public class ContactsServices : DependenciesServices
	{
		/// <summary>
		/// Shared by all firm lists: pages the table, then maps each row with the Firm(DataRow)
		/// constructor, which needs the Id, Name, ICO, City and Phone columns.
		/// </summary>
		private static Firm[] Firms(DataTable table, int start)
		{
			DataRow[] rows = Page(table, start);
			Firm[] result = new Firm[rows.Length];
			for (int i = 0; i < rows.Length; i++)
				result[i] = new Firm(rows[i]);
			return result;
		}

		/// <summary>
		/// Same as Firms, but the rows need Id, Name, FirmName, Phone and Email.
		/// </summary>
		private static Person[] Persons(DataTable table, int start)
		{
			DataRow[] rows = Page(table, start);
			Person[] result = new Person[rows.Length];
			for (int i = 0; i < rows.Length; i++)
				result[i] = new Person(rows[i]);
			return result;
		}

		/// <summary>
		/// The id or key goes unchanged to the procedure, and the whole result set is loaded before
		/// paging, so start limits only what is returned, not what is read.
		/// </summary>
		public static Firm[] GetFirms(int start) { return Firms(ContactsDataLayer.GetFirms(), start); }
		public static Firm[] GetFirmsForPerson(string id, int start) { return Firms(ContactsDataLayer.GetFirmsForPerson(id), start); }
		public static Firm[] GetFirmsForActivity(string id, int start) { return Firms(ContactsDataLayer.GetFirmsForActivity(id), start); }
		public static Firm[] GetFirmsForBusinessOpportunity(string id, int start) { return Firms(ContactsDataLayer.GetFirmsForBusinessOpportunity(id), start); }
		public static Firm[] SearchFirms(string key, int start) { return Firms(ContactsDataLayer.SearchFirms(key), start); }

		public static Person[] GetPersons(int start) { return Persons(ContactsDataLayer.GetPersons(), start); }
		public static Person[] GetPersonsForFirm(string id, int start) { return Persons(ContactsDataLayer.GetPersonsForFirm(id), start); }
		public static Person[] GetPersonsForActivity(string id, int start) { return Persons(ContactsDataLayer.GetPersonsForActivity(id), start); }
		public static Person[] GetPersonsForBusinessOpportunity(string id, int start) { return Persons(ContactsDataLayer.GetPersonsForBusinessOpportunity(id), start); }
		public static Person[] SearchPersons(string key, int start) { return Persons(ContactsDataLayer.SearchPersons(key), start); }

		public static void ClearCampaignTempTable()
		{
			ContactsDataLayer.ClearCampaignTempTable();
		}

		/// <summary>
		/// Puts the firms and persons of the tables (either may be null) into the list that the next
		/// campaign import takes.
		/// </summary>
		public static void ImportContactForCampaign(DataTable firms, DataTable persons)
		{
			// Firms are sent before persons. A null table is skipped, and each row costs one
			// procedure call with its Id as text.
			DataTable[] tables = new DataTable[] { firms, persons };
			foreach (DataTable table in tables)
				if (table != null)
					foreach (DataRow row in table.Rows)
						ContactsDataLayer.AddContactForCampaign(row["Id"].ToString());
		}
	}

	public class ActivitiesServices : DependenciesServices
	{
		/// <summary>
		/// The Activity constructor converts Id to an integer and Date to a short date string, or
		/// to an empty string when the column is DBNull.
		/// </summary>
		private static Activity[] Activities(DataTable table, int start)
		{
			DataRow[] rows = Page(table, start);
			Activity[] result = new Activity[rows.Length];
			for (int i = 0; i < rows.Length; i++)
				result[i] = new Activity(rows[i]);
			return result;
		}

		/// <summary>
		/// ExpectedReceipts goes through Convert.ToDecimal, so every row on the page must hold a
		/// number there.
		/// </summary>
		private static BusinessOpportunity[] BusinessOpportunities(DataTable table, int start)
		{
			DataRow[] rows = Page(table, start);
			BusinessOpportunity[] result = new BusinessOpportunity[rows.Length];
			for (int i = 0; i < rows.Length; i++)
				result[i] = new BusinessOpportunity(rows[i]);
			return result;
		}

		/// <summary>
		/// Same pattern as the contact lists: the full table from ActivitiesDataLayer, then one
		/// page of entities.
		/// </summary>
		public static Activity[] GetActivities(int start) { return Activities(ActivitiesDataLayer.GetActivities(), start); }
		public static Activity[] GetActivitiesForFirm(string id, int start) { return Activities(ActivitiesDataLayer.GetActivitiesForFirm(id), start); }
		public static Activity[] GetActivitiesForPerson(string id, int start) { return Activities(ActivitiesDataLayer.GetActivitiesForPerson(id), start); }
		public static Activity[] GetActivitiesForBusinessOpportunity(string id, int start) { return Activities(ActivitiesDataLayer.GetActivitiesForBusinessOpportunity(id), start); }
		public static Activity[] SearchActivities(string key, int start) { return Activities(ActivitiesDataLayer.SearchActivities(key), start); }

		public static BusinessOpportunity[] GetBusinessOpportunities(int start) { return BusinessOpportunities(ActivitiesDataLayer.GetBusinessOpportunities(), start); }
		public static BusinessOpportunity[] GetBusinessOpportunitiesForFirm(string id, int start) { return BusinessOpportunities(ActivitiesDataLayer.GetBusinessOpportunitiesForFirm(id), start); }
		public static BusinessOpportunity[] GetBusinessOpportunitiesForPerson(string id, int start) { return BusinessOpportunities(ActivitiesDataLayer.GetBusinessOpportunitiesForPerson(id), start); }
		public static BusinessOpportunity[] GetBusinessOpportunitiesForActivity(string id, int start) { return BusinessOpportunities(ActivitiesDataLayer.GetBusinessOpportunitiesForActivity(id), start); }
		public static BusinessOpportunity[] SearchBusinessOpportunities(string key, int start) { return BusinessOpportunities(ActivitiesDataLayer.SearchBusinessOpportunities(key), start); }
	}
}
