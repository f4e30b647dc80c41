/*
 * Serves as a static layer between callers and CampaignContactDataServices for campaign contacts.
 * Most methods write a Trace message under the className category, pass their arguments unchanged
 * to the matching data-layer method, and turn the returned DataRow, DataRow array or DataTable
 * into CampaignContact objects. The count methods, the state-type lists and the include, remove
 * and state-change calls return the data layer's result, or nothing, without wrapping it. The
 * class holds no state, so its calls may come in any order.
 */
using System.Data;
using System.Diagnostics;

using ASPNetPortal.Components.Campaigns.DataLayer;
using ASPNetPortal.Components.Campaigns.Entities;

namespace ASPNetPortal.Components.Campaigns.Services
{	
    public class CampaignContactServices
    {

		#region Private Fields

		/// <summary>
		/// Used as the category of every Trace.Write call in this class, so trace output can be
		/// filtered by the full type name.
		/// </summary>
		private const string className = "ASPNetPortal.Components.Campaigns.Services.CampaignContactServices";

		#endregion

		
        #region GetNumberOfXXXXXInCampaign

         /// <summary>
         /// Each count method passes the campaign id unchanged and returns the data layer's integer
         /// as is, without tracing; what each count covers is decided in the data layer.
         /// </summary>
         public static int GetNumberOfNeoslovenoInCampaign(int id)
        {
            return CampaignContactDataServices.GetNumberOfNeoslovenoInCampaign(id);
        }

        public static int GetNumberOfJizNekontaktovatInCampaign(int id)
        {
            return CampaignContactDataServices.GetNumberOfJizNekontaktovatInCampaign(id);
        }

        public static int GetNumberOfKontaktovatPozdejiInCampaign(int id)
        {
            return CampaignContactDataServices.GetNumberOfKontaktovatPozdejiInCampaign(id);
        }

        public static int GetNumberOfZpracovanoInCampaign(int id)
        {
            return CampaignContactDataServices.GetNumberOfZpracovanoInCampaign(id);
        }

        public static int GetNumberOfOpenStatesInCampaign(int id)
        {
            return CampaignContactDataServices.GetNumberOfOpenStatesInCampaign(id);
        }

        public static int GetNumberOfClosedStatesInCampaign(int id)
        {
            return CampaignContactDataServices.GetNumberOfClosedStatesInCampaign(id);
        }

        public static int GetNumberOfContactsInCampaign(int id)
        {
            return CampaignContactDataServices.GetNumberOfContactsInCampaign(id);
        }
        #endregion


        #region GetCampaignContactByPrimaryKey


        public static CampaignContact GetCampaignContactByPrimaryKey(int campaignContactId)
		{
			Trace.Write("Processing the GetCampaignContactByPrimaryKey(" + campaignContactId + ") service.", className);

			// retrieves CampaignContact from the data source using the data services
			DataRow row = CampaignContactDataServices.GetCampaignContactByPrimaryKey(campaignContactId);

			// Builds the entity from whatever row the data layer returned for this id.
			CampaignContact campaignContact = new CampaignContact(row);

			// return the CampaignContact
			return campaignContact;
		}

		#endregion
		#region CreateCampaignContact

		public static CampaignContact CreateCampaignContact(CampaignContact createdCampaignContact)
		{
			Trace.Write("Processing the CreateCampaignContact() service.", className);

			// The result is rebuilt from the row the data layer returns, not from the argument, so
			// callers should use the returned object rather than the one they passed in.
			DataRow row = CampaignContactDataServices.CreateCampaignContact(createdCampaignContact);

			return new CampaignContact(row);
		}

		#endregion
		#region UpdateCampaignContact

		/// <summary>
		/// Updates a CampaignContact in the database.
		/// </summary>
		/// <param name="updatedCampaignContact">The CampaignContact that should be updated.</param>
		/// <returns>The updated CampaignContact.</returns>
		public static CampaignContact UpdateCampaignContact(CampaignContact updatedCampaignContact)
		{
			Trace.Write("Processing the UpdateCampaignContact() service.", className);

            DataRow row = CampaignContactDataServices.UpdateCampaignContact(updatedCampaignContact);

			// As with creation, the returned entity comes from the data layer's row, not from the
			// object passed in.
			return new CampaignContact(row);
		}

		#endregion



		#region ListCampaignContactsByEventId

		public static CampaignContact[] ListCampaignContactsByEventId(int CampaignId, int EventId)
		{
			Trace.Write("Processing the ListCampaignContactsByEventId() service.", className);

			// Both ids go to the data layer as given, and CampaignContact.InstancesFromTable turns
			// the resulting table into an array.
			DataTable table = CampaignContactDataServices.ListCampaignContactsByEventId(CampaignId, EventId);

			return CampaignContact.InstancesFromTable(table);
		}

		#endregion
		#region ListCampaignContactsInState

		/// <summary>
		/// Retrieves all CampaignContacts in state from the database.
		/// </summary>
		/// <returns>A collection of CampaignContacts</returns>
		public static CampaignContact[] ListCampaignContactsInState(int campaignId, int state, int included)
		{
			Trace.Write("Processing the ListCampaignContactsInState() service.", className);

			// The included value is passed through as an int; its meaning is decided by the data
			// layer.
			DataTable table = CampaignContactDataServices.ListCampaignContactsInState(campaignId, state, included);

			return CampaignContact.InstancesFromTable(table);
		}

		public static CampaignContact[] ListCampaignContactsInStates(int campaignId, int[] state, int included)
		{
			Trace.Write("Processing the ListCampaignContactsInStates() service.", className);

			// Unlike the single-state list, the data layer returns a DataRow array here, so it is
			// converted with InstancesFromDataRowArray instead of InstancesFromTable.
			DataRow[] rows = CampaignContactDataServices.ListCampaignContactsInStates(campaignId, state, included);

			return CampaignContact.InstancesFromDataRowArray(rows);
		}

		public static CampaignContact GetNextCampaignContactInList(int campaignId, int state, int included, int position)
		{
			Trace.Write("Processing the GetNextCampaignContactInList() service.", className);

			// Takes the same campaign, state and included filters as ListCampaignContactsInState,
			// plus a position, and hands all of them to the data layer unchanged.
			DataRow row 
                = CampaignContactDataServices.GetNextCampaignContactInList(
                        campaignId, 
                        state, 
                        included, 
                        position);

            // A null row means the data layer found no next contact, so null is returned instead
            // of an entity and callers must check for it.
            if ( row == null )
                return null;

            return new CampaignContact(row);
		}

		public static CampaignContact GetPreviousCampaignContactInList(int campaignId, int state, int included, int position)
		{
			Trace.Write("Processing the GetPreviousCampaignContactInList() service.", className);

			DataRow row 
                = CampaignContactDataServices.GetPreviousCampaignContactInList(
                        campaignId, 
                        state, 
                        included, 
                        position);

            // Same rule as the next-contact lookup: no row gives null rather than an exception.
            if ( row == null )
                return null;

            return new CampaignContact(row);
		}

		#endregion

		public static void IncludeContactsInCampaign(int campaignId, int[] includedContacts)
		{
			Trace.Write("Processing the IncludeContactsInCampaign() service.", className);
			
			// The id array goes to the data layer unchanged, and nothing is returned to show what
			// was added.
			CampaignContactDataServices.IncludeContactsInCampaign(campaignId, includedContacts);
		}

		public static void RemoveContactsFromCampaign(int campaignId, int[] removedContacts)
		{
			Trace.Write("Processing the RemoveContactsFromCampaign() service.", className);
			
			CampaignContactDataServices.RemoveContactsFromCampaign(campaignId, removedContacts);
		}

		public static void ChangeCampaignContactState(int campaignContactId, int state)
		{
			Trace.Write("Processing the ChangeCampaignContactState() service.", className);
			
			// Acts on a single contact by its own id, not by campaign id.
			CampaignContactDataServices.ChangeCampaignContactState(campaignContactId, state);
		}

		public static DataTable GetStateTypeList()
		{
			// Returns the data layer's table directly, without tracing or entity mapping; this
			// list uses the Active query, and the detail variant below uses its own Active query.
			return CampaignContactDataServices.GetStateTypeListActive();
		}

		public static DataTable GetStateTypeListForDetail()
		{
			return CampaignContactDataServices.GetStateTypeListActiveForDetail();
		}
    }
}
