/*
 * Implements an ASP.NET (ASMX) SOAP web service that lets a client browse firms, persons,
 * activities and business opportunities, either all of them, a search result, or those linked to a
 * clicked item of another kind. The paged lookup methods only pass their arguments on to the
 * contacts or activities services and trace and rethrow any exception. The client can also send an
 * array of DataFilter objects, one per entity kind in the order firms, persons, activities,
 * business opportunities. The private *ByFilter helpers turn that array into data-layer queries
 * for campaign creation and Excel export. SaveState, GetState and ClearState keep each user's
 * latest filter array in a static table shared by all requests.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Services;
using System.Collections;
using System.Xml.XPath;
using System.Web.Services.Protocols;
using System.Web.UI;
using ASPNetPortal;
using Talteria.CRM.Core.Entities;
using Talteria.CRM.Core.Soap;
using Dependencies.Entities;
using Dorledex.Core;
using Talteria.CRM.Core.Services;
using Dependencies.DataLayer;
using Dependencies.Services;
using System.IO;

namespace WebService
{
	/// <summary>
	/// ASMX creates a new instance for each request, so per-user data that must outlive a request
	/// is kept in static members such as Filters.
	/// </summary>
	public class Dependencies : System.Web.Services.WebService
	{
		/// <summary>
		/// Maps the portal user id to the DataFilter[] that user saved last. It is static, so every
		/// request and user shares one table, and entries stay until ClearState removes them or the
		/// application restarts.
		/// </summary>
		private static Hashtable Filters = new Hashtable();

		public Dependencies()
		{
			//CODEGEN: This call is required by the ASP.NET Web Services Designer
			InitializeComponent();
		}

		#region Component Designer generated code
		
		//Required by the Web Services Designer 
		private System.ComponentModel.IContainer components = null;
			
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// InitializeComponent is empty and never assigns components, so only the base disposal
			// runs here.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);		
		}
		
		#endregion

		/// <summary>
		/// Turns one DataFilter into the firm table it describes: all firms for "BindAll", a search
		/// on Param for "SearchBind", or, for "ItemClick", the firms linked to the item whose id is
		/// in Param, chosen by ClickOn. Any other Operation or ClickOn value leaves the result
		/// null.
		/// </summary>
		private DataTable GetFirmsByFilter(DataFilter filter)
		{
			// A filter the client has not initialised gives null instead of a query; ExportData
			// replaces that null with an empty table.
			if (filter.NotInit)
				return null;

			DataTable table = null;
			switch (filter.Operation)
			{
				case "BindAll":
					table = ContactsDataLayer.GetFirms();
					break;
				case "ItemClick":
					// ClickOn names the kind of item that was clicked, so it is never "firms"
					// here. For example, ClickOn "persons" with Param set to a person id returns
					// the firms of that person.
					switch (filter.ClickOn)
					{
						case "persons":
							table = ContactsDataLayer.GetFirmsForPerson(filter.Param);
							break;

						case "activities":
							table = ContactsDataLayer.GetFirmsForActivity(filter.Param);
							break;

						case "businessOpportunities":
							table = ContactsDataLayer.GetFirmsForBusinessOpportunity(filter.Param);
							break;
					}
					break;
				case "SearchBind":
					table = ContactsDataLayer.SearchFirms(filter.Param);
					break;
			}

			return table;
		}

		/// <summary>
		/// Same dispatch as GetFirmsByFilter, but for persons; here ClickOn can be "firms" but not
		/// "persons".
		/// </summary>
		private DataTable GetPersonsByFilter(DataFilter filter)
		{
			if (filter.NotInit)
				return null;

			DataTable table = null;
			switch (filter.Operation)
			{
				case "BindAll":
					table = ContactsDataLayer.GetPersons();
					break;
				case "ItemClick":
					switch (filter.ClickOn)
					{
						case "firms":
							table = ContactsDataLayer.GetPersonsForFirm(filter.Param);
							break;

						case "activities":
							table = ContactsDataLayer.GetPersonsForActivity(filter.Param);
							break;

						case "businessOpportunities":
							table = ContactsDataLayer.GetPersonsForBusinessOpportunity(filter.Param);
							break;
					}
					break;
				case "SearchBind":
					table = ContactsDataLayer.SearchPersons(filter.Param);
					break;
			}

			return table;
		}

		/// <summary>
		/// Same dispatch for activities. No NotInit check is made here, so the result depends only
		/// on Operation, ClickOn and Param.
		/// </summary>
		private DataTable GetActivitiesByFilter(DataFilter filter)
		{
			DataTable table = null;
			switch (filter.Operation)
			{
				case "BindAll":
					table = ActivitiesDataLayer.GetActivities();
					break;
				case "ItemClick":
					switch (filter.ClickOn)
					{
						case "firms":
							table = ActivitiesDataLayer.GetActivitiesForFirm(filter.Param);
							break;

						case "persons":
							table = ActivitiesDataLayer.GetActivitiesForPerson(filter.Param);
							break;

						case "businessOpportunities":
							table = ActivitiesDataLayer.GetActivitiesForBusinessOpportunity(filter.Param);
							break;
					}
					break;
				case "SearchBind":
					table = ActivitiesDataLayer.SearchActivities(filter.Param);
					break;
			}

			return table;
		}

		/// <summary>
		/// Same dispatch for business opportunities, also without a NotInit check. Both the list
		/// and the linked-item queries go through ActivitiesDataLayer.
		/// </summary>
		private DataTable GetBusinessOpportunitiesByFilter(DataFilter filter)
		{
			DataTable table = null;
			switch (filter.Operation)
			{
				case "BindAll":
					table = ActivitiesDataLayer.GetBusinessOpportunities();
					break;
				case "ItemClick":
					switch (filter.ClickOn)
					{
						case "firms":
							table = ActivitiesDataLayer.GetBusinessOpportunitiesForFirm(filter.Param);
							break;

						case "persons":
							table = ActivitiesDataLayer.GetBusinessOpportunitiesForPerson(filter.Param);
							break;

						case "activities":
							table = ActivitiesDataLayer.GetBusinessOpportunitiesForActivity(filter.Param);
							break;
					}
					break;
				case "SearchBind":
					table = ActivitiesDataLayer.SearchBusinessOpportunities(filter.Param);
					break;
			}

			return table;
		}

        /// <summary>
        /// Returns true with no other work, so a client can check that the service answers.
        /// </summary>
        [WebMethod]
        public bool TestWebServices() 
        {         
            return (true)  ;
        }

        [WebMethod]
        [Debugging]
        public void SaveState(DataFilter[] filter)
        {
            try
            {
                // The state is keyed by the current portal user, so each user replaces only their
                // own entry.
                int userId = PortalSecurity.UserId;
                // Writes to the shared Hashtable are serialised on its SyncRoot because requests
                // from different users can run at the same time.
                lock (Filters.SyncRoot)
                {
                    // A repeated save by the same user overwrites the earlier array rather than
                    // adding a second entry.
                    if (Filters.ContainsKey(userId))
                        Filters[userId] = filter;
                    else
                        Filters.Add(userId, filter);
                }
            }
            catch (Exception ex)
            {
                // Every method in this class records the exception in the trace and then rethrows
                // it, so the SOAP caller still receives the error.
                TraceFunctions.AddExceptionToTrace(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Not a web method; server code calls it to read the array that the current user last sent
        /// through SaveState.
        /// </summary>
        public static DataFilter[] GetState()
        {
            try
            {
                // Stays null when the current user has saved nothing or the entry was cleared.
                DataFilter[] filters = null;

                int userId = PortalSecurity.UserId;
                if (Filters.ContainsKey(userId))
                    filters = (DataFilter[])Filters[userId];

                return filters;
            }
            catch (Exception ex)
            {
                TraceFunctions.AddExceptionToTrace(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Removes the current user's saved filters; calling it when there is no entry does
        /// nothing.
        /// </summary>
        public static void ClearState()
        {
            try
            {
                int userId = PortalSecurity.UserId;
                lock (Filters.SyncRoot)
                {
                    if (Filters.ContainsKey(userId))
                        Filters.Remove(userId);
                }
            }
            catch (Exception ex)
            {
                TraceFunctions.AddExceptionToTrace(ex);
                throw ex;
            }
        }

		/// <summary>
		/// Rebuilds the campaign contact list from the client's filters. filter[0] must describe
		/// firms and filter[1] persons; a shorter array throws IndexOutOfRangeException, which is
		/// traced and rethrown.
		/// </summary>
		[WebMethod]
		[Debugging]
		public void CreateCampaign(DataFilter[] filter)
		{
			try
			{
				// The temporary campaign table is cleared first, so the import below replaces the
				// previous contents instead of adding to them.
				ContactsServices.ClearCampaignTempTable();

				DataTable tableFirms =  GetFirmsByFilter(filter[0]);
				DataTable tablePersons =  GetPersonsByFilter(filter[1]);

				// Either table may be null when its filter is NotInit or its Operation is not
				// recognised; the null is passed on unchanged.
				ContactsServices.ImportContactForCampaign(tableFirms, tablePersons);
			}
			catch (Exception ex)
			{
				TraceFunctions.AddExceptionToTrace(ex);
				throw ex;
			}
		}

		/// <summary>
		/// Exports the four filtered lists to an Excel file and returns its URL. filter must hold
		/// at least four elements in the order firms, persons, activities, business opportunities.
		/// </summary>
		[WebMethod]
		[Debugging]
		public string ExportData(DataFilter[] filter)
		{
			try
			{
				DataTable tableFirms =  GetFirmsByFilter(filter[0]);
				DataTable tablePersons =  GetPersonsByFilter(filter[1]);
				DataTable tableActivities =  GetActivitiesByFilter(filter[2]);
				DataTable tableBOs =  GetBusinessOpportunitiesByFilter(filter[3]);

                // Null results are replaced by empty tables, so the DataSet always holds four
                // tables and the workbook always gets the same four tables even when some filters
                // select nothing.
                if (tableFirms == null)
                    tableFirms = new DataTable();

                if (tablePersons == null)
                    tablePersons = new DataTable();

                if (tableActivities == null)
                    tableActivities = new DataTable();

                if (tableBOs == null)
                    tableBOs = new DataTable();

				// These names are set before the copies are made, so each copy keeps its name; the
				// names become the table names the Excel converter sees.
				tableFirms.TableName = "Firmy";
				tablePersons.TableName = "Osoby";
				tableActivities.TableName = "Aktivity";
				tableBOs.TableName = "Obchodní případy";

				DataSet ds = new DataSet();
				// A DataTable can belong to only one DataSet, and ADO.NET throws when a table that
				// is already owned is added; adding copies avoids that for tables the data layer
				// may have created inside a DataSet.
				ds.Tables.Add(tableFirms.Copy());
				ds.Tables.Add(tablePersons.Copy());
				ds.Tables.Add(tableActivities.Copy());
				ds.Tables.Add(tableBOs.Copy());

				FileImage fi = null;
				// 10000 is only the starting capacity; the MemoryStream grows if the workbook is
				// larger.
				using (MemoryStream stream = new MemoryStream(10000))
				{
					ExcelConvertor.ExportDataSetToExcel(ds, stream);
					
					// MemoryStream.ToArray still returns the written bytes after Close, so reading
					// the buffer on the next line works.
					stream.Close();
					// The "N" GUID format gives 32 hex digits without hyphens, so each export gets
					// a new file name under /ExportedFiles/.
					fi = new FileImage(stream.ToArray(), String.Format("/ExportedFiles/Zavislosti_{0:N}.xls", System.Guid.NewGuid()),
						"application/vnd.ms-excel");
				}
				// Save runs after the using block; by then the stream is disposed, but the bytes
				// were already copied into the FileImage.
				fi.Save();
				return fi.HandlerUrl;
			}
			catch (Exception ex)
			{
				TraceFunctions.AddExceptionToTrace(ex);
				throw ex;
			}
		}

		//Firms
        [WebMethod]
        [Debugging]
        public Firm[] GetFirms(string par, int start)
        {
            // The paged lookups below pass id, key and start on to the services unchanged; the par
            // argument of the "all" methods is not passed on.
            try
            {
                return ContactsServices.GetFirms(start);
            }
            catch (Exception ex)
            {
                TraceFunctions.AddExceptionToTrace(ex);
                throw ex;
            }
        }

        [WebMethod]
        [Debugging]
        public Firm[] GetFirmsForPerson(string id, int start)
        {
            try
            {
                return ContactsServices.GetFirmsForPerson(id, start);
            }
            catch (Exception ex)
            {
                TraceFunctions.AddExceptionToTrace(ex);
                throw ex;
            }
        }

        [WebMethod]
        [Debugging]
        public Firm[] GetFirmsForActivity(string id, int start)
        {
            try
            {
                return ContactsServices.GetFirmsForActivity(id, start);
            }
            catch (Exception ex)
            {
                TraceFunctions.AddExceptionToTrace(ex);
                throw ex;
            }
        }

        [WebMethod]
        [Debugging]
        public Firm[] GetFirmsForBusinessOpportunity(string id, int start)
        {
            try
            {
                return ContactsServices.GetFirmsForBusinessOpportunity(id, start);
            }
            catch (Exception ex)
            {
                TraceFunctions.AddExceptionToTrace(ex);
                throw ex;
            }
        }

        [WebMethod]
        [Debugging]
        public Firm[] SearchFirms(string key, int start)
        {
            try
            {
                // The search key arrives URL-encoded and is decoded before the search, so "a%20b"
                // or "a+b" is searched as "a b". The other Search methods do the same.
                key = Server.UrlDecode(key);
                return ContactsServices.SearchFirms(key, start);
            }
            catch (Exception ex)
            {
                TraceFunctions.AddExceptionToTrace(ex);
                throw ex;
            }
        }

        //Persons
        [WebMethod]
        [Debugging]
        public Person[] GetPersons(string par, int start)
        {
            try
            {
                return ContactsServices.GetPersons(start);
            }
            catch (Exception ex)
            {
                TraceFunctions.AddExceptionToTrace(ex);
                throw ex;
            }
        }

        [WebMethod]
        [Debugging]
        public Person[] GetPersonsForFirm(string id, int start)
        {
            try
            {
                return ContactsServices.GetPersonsForFirm(id, start);
            }
            catch (Exception ex)
            {
                TraceFunctions.AddExceptionToTrace(ex);
                throw ex;
            }
        }

        [WebMethod]
        [Debugging]
        public Person[] GetPersonsForActivity(string id, int start)
        {
            try
            {
                return ContactsServices.GetPersonsForActivity(id, start);
            }
            catch (Exception ex)
            {
                TraceFunctions.AddExceptionToTrace(ex);
                throw ex;
            }
        }

        [WebMethod]
        [Debugging]
        public Person[] GetPersonsForBusinessOpportunity(string id, int start)
        {
            try
            {
                return ContactsServices.GetPersonsForBusinessOpportunity(id, start);
            }
            catch (Exception ex)
            {
                TraceFunctions.AddExceptionToTrace(ex);
                throw ex;
            }
        }

        [WebMethod]
        [Debugging]
        public Person[] SearchPersons(string key, int start)
        {
            try
            {
                key = Server.UrlDecode(key);
                return ContactsServices.SearchPersons(key, start);
            }
            catch (Exception ex)
            {
                TraceFunctions.AddExceptionToTrace(ex);
                throw ex;
            }
        }

        //Activities
        [WebMethod]
        [Debugging]
        public Activity[] GetActivities(string par, int start)
        {
            try
            {
                return ActivitiesServices.GetActivities(start);
            }
            catch (Exception ex)
            {
                TraceFunctions.AddExceptionToTrace(ex);
                throw ex;
            }
        }

        [WebMethod]
        [Debugging]
        public Activity[] GetActivitiesForFirm(string id, int start)
        {
            try
            {
                return ActivitiesServices.GetActivitiesForFirm(id, start);
            }
            catch (Exception ex)
            {
                TraceFunctions.AddExceptionToTrace(ex);
                throw ex;
            }
        }

        [WebMethod]
        [Debugging]
        public Activity[] GetActivitiesForPerson(string id, int start)
        {
            try
            {
                return ActivitiesServices.GetActivitiesForPerson(id, start);
            }
            catch (Exception ex)
            {
                TraceFunctions.AddExceptionToTrace(ex);
                throw ex;
            }
        }

        [WebMethod]
        [Debugging]
        public Activity[] GetActivitiesForBusinessOpportunity(string id, int start)
        {
            try
            {
                return ActivitiesServices.GetActivitiesForBusinessOpportunity(id, start);
            }
            catch (Exception ex)
            {
                TraceFunctions.AddExceptionToTrace(ex);
                throw ex;
            }
        }

        [WebMethod]
        [Debugging]
        public Activity[] SearchActivities(string key, int start)
        {
            try
            {
                key = Server.UrlDecode(key);
                return ActivitiesServices.SearchActivities(key, start);
            }
            catch (Exception ex)
            {
                TraceFunctions.AddExceptionToTrace(ex);
                throw ex;
            }
        }

        [WebMethod]
        [Debugging]
        public global::Dependencies.Entities.BusinessOpportunity[] GetBusinessOpportunities(string par, int start)
        {
            try
            {
                // The global:: prefix is needed because inside the class WebService.Dependencies
                // the simple name Dependencies refers to this class, not to the root Dependencies
                // namespace that holds the entity types.
                global::Dependencies.Entities.BusinessOpportunity[] bos = ActivitiesServices.GetBusinessOpportunities(start);
                return bos;
            }
            catch (Exception ex)
            {
                TraceFunctions.AddExceptionToTrace(ex);
                throw ex;
            }
        }

        [WebMethod]
        [Debugging]
        public global::Dependencies.Entities.BusinessOpportunity[] GetBusinessOpportunitiesForFirm(string id, int start)
        {
            try
            {
                global::Dependencies.Entities.BusinessOpportunity[] bos = ActivitiesServices.GetBusinessOpportunitiesForFirm(id, start);
                return bos;
            }
            catch (Exception ex)
            {
                TraceFunctions.AddExceptionToTrace(ex);
                throw ex;
            }
        }

        [WebMethod]
        [Debugging]
        public global::Dependencies.Entities.BusinessOpportunity[] GetBusinessOpportunitiesForPerson(string id, int start)
        {
            try
            {
                global::Dependencies.Entities.BusinessOpportunity[] bos = ActivitiesServices.GetBusinessOpportunitiesForPerson(id, start);
                return bos;
            }
            catch (Exception ex)
            {
                TraceFunctions.AddExceptionToTrace(ex);
                throw ex;
            }
        }

        [WebMethod]
        [Debugging]
        public global::Dependencies.Entities.BusinessOpportunity[] GetBusinessOpportunitiesForActivity(string id, int start)
        {
            try
            {
                global::Dependencies.Entities.BusinessOpportunity[] bos = ActivitiesServices.GetBusinessOpportunitiesForActivity(id, start);
                return bos;
            }
            catch (Exception ex)
            {
                TraceFunctions.AddExceptionToTrace(ex);
                throw ex;
            }
        }

        [WebMethod]
        [Debugging]
        public global::Dependencies.Entities.BusinessOpportunity[] SearchBusinessOpportunities(string key, int start)
        {
            try
            {
                key = Server.UrlDecode(key);
                global::Dependencies.Entities.BusinessOpportunity[] bos = ActivitiesServices.SearchBusinessOpportunities(key, start);
                return bos;
            }
            catch (Exception ex)
            {
                TraceFunctions.AddExceptionToTrace(ex);
                throw ex;
            }
        }
    }

    /// <summary>
    /// Parameter type of SaveState, CreateCampaign and ExportData. It uses public fields so that
    /// the SOAP serializer can read and write it. This class reads only Operation, ClickOn, Param
    /// and NotInit.
    /// </summary>
    public class DataFilter
    {
        public string EntityType;
        /// <summary>
        /// Expected values are "BindAll", "ItemClick" and "SearchBind"; any other value makes the
        /// *ByFilter helpers return null.
        /// </summary>
        public string Operation;
        public string ClickOn;
        /// <summary>
        /// Holds the clicked item's id for "ItemClick" and the search text for "SearchBind"; it is
        /// not used for "BindAll".
        /// </summary>
        public string Param;
        public int From;
        public string FuncName;
        public string SearchKey;
        /// <summary>
        /// Checked only by the firm and person helpers, where true gives a null table.
        /// </summary>
        public bool NotInit;
    }
}
