/*
 * Reads and writes activity type data through stored procedures, using connection, command and
 * adapter helpers inherited from DataLayerService. The two scalar lookups open and close their own
 * connection and return a fallback value (empty string or -1) when the procedure yields no value.
 * The table and row methods trace their work and wrap any SystemException in a DataLayerException.
 * Create and update share FillAdapterWithActivityTypeData, which loads every entity field onto the
 * adapter's select command before Fill runs the procedure and the first returned row is handed
 * back.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;

using Ixleria.Torlafen.Activities.Entities;
using Ixleria.Torlafen.Activities.Shared;

using Talteria.CRM.Core.DataLayer;
using Talteria.CRM.Core.Entities;
using Talteria.CRM.Core.Shared;


namespace Ixleria.Torlafen.Activities.DataLayer
{
	/// <summary>
	/// Contains the data services for the <see cref="ActivityType"/> entity.
	/// </summary>
	public class ActivityTypeDataServices : DataLayerService
	{
		#region Constants
		/// <summary>
		/// Used as the category of every Trace.Write call in this class.
		/// </summary>
		private const string className = "Ixleria.Torlafen.Activities.DataLayer.ActivityTypeDataServices";
		#endregion

		#region Public Routines
		public static string GetActivityTypeNameById(int id)
		{
			string activityName = string.Empty;
			SqlConnection conn;
			SqlCommand comm;
			// The helper hands back the connection and command as out values; the connection is
			// opened explicitly below, not by the helper call here.
			GetConnectionAndCommandForStoredProcedure("proc_ACT_GetActivityTypeNameById", out conn, out comm);
			SqlParameter paramActivityId = comm.Parameters.Add(new SqlParameter("@Id", SqlDbType.Int));
			paramActivityId.Value = id;
			try
			{
				conn.Open();
				object returnValue = comm.ExecuteScalar();
				// ExecuteScalar gives null when the procedure returns no rows and DBNull when the
				// first column is NULL; both leave the empty-string default.
				if(returnValue != null && returnValue != System.DBNull.Value)
				{
					activityName = returnValue.ToString();
				}
			}
			finally
			{
				// The finally closes the connection even when ExecuteScalar throws; unlike the
				// traced methods below, errors here propagate unwrapped.
				conn.Close();
			}
			return (activityName);

		}
		/// <summary>
		/// Looks up the type id for a category text and kind via
		/// proc_ACT_GetActivityTypeIdForCategory; -1 is returned when no id is found.
		/// </summary>
		public static int GetActivityTypeIdForCategory(string categories, Activity.Kinds kind)
		{
			int activityTypeId = -1;
			SqlConnection conn;
			SqlCommand comm;
			GetConnectionAndCommandForStoredProcedure("proc_ACT_GetActivityTypeIdForCategory", out conn, out comm);
			SqlParameter paramCategoryName = comm.Parameters.Add(
				new SqlParameter(
				"@Category", SqlDbType.NVarChar, 500));

			// A null category is sent as DBNull, since a parameter whose Value is null is not
			// passed to the procedure at all.
			paramCategoryName.Value = (categories != null) ? categories : (object)DBNull.Value;
			// The kind enum is sent as its int value.
			comm.Parameters.Add(new SqlParameter("@Kind", SqlDbType.Int)).Value = (int)kind;
			try
			{
				conn.Open();
				object returnValue = comm.ExecuteScalar();
				if(returnValue != null && returnValue != System.DBNull.Value)
				{
					// The value is parsed from its string form, so a numeric result of any type
					// works, e.g. 7 becomes "7" and then 7; non-numeric text raises
					// FormatException.
					activityTypeId = Int32.Parse(returnValue.ToString());
				}
			}
			finally
			{
				// Closes the connection whether or not the call succeeded; an exception still
				// leaves the method without the -1 fallback.
				conn.Close();
			}
			return (activityTypeId);

		}
		
		/// <summary>
		/// Returns all ActivityType entities.
		/// </summary>
		public static DataTable GetAllActivityTypes()
		{
			// Any SystemException raised while loading is rethrown wrapped in a
			// DataLayerException.
			try {
				Trace.Write("Processing the GetAllActivityTypes() data service.", className);

				SqlConnection conn;
				SqlDataAdapter adapter;
				// The adapter returned here has its select command bound to the connection; Fill
				// opens that connection itself if it is closed.
				GetConnectionAndAdapterForStoredProcedure("proc_ACT_GetAllActivityTypes", out conn, out adapter);
		
				// Fill the dataset with the records returned by issuing the query.
				DataSet ds = new DataSet();
				adapter.Fill(ds);
				conn.Close();

				// Reports the row count of the first result table, the same table that is
				// returned.
				Trace.Write("Returned resultset contains " + ds.Tables[0].Rows.Count + " items.", className);
				return ds.Tables[0];

			} catch (SystemException ex) {
				throw new DataLayerException(ex);
			}
		}
		
		/// <summary>
		/// Inserts the activity type into the data source.
		/// </summary>
		/// <returns>The created activity type row (newly generated primary key is present).</returns>
		public static DataRow CreateActivityType(IActivityType createdActivityTypeData)
		{
			// Sends the new type's fields to proc_ACT_InsertActivityType and returns the first row
			// it selects back, which carries the generated key.
			try {
				Trace.Write("Processing the CreateActivityType() data service.", className);

				SqlConnection conn;
				SqlDataAdapter adapter;
				GetConnectionAndAdapterForStoredProcedure("proc_ACT_InsertActivityType", out conn, out adapter);

				// The parameters must be on the select command before Fill runs the procedure.
				FillAdapterWithActivityTypeData(createdActivityTypeData, adapter);
		
				// Fill the dataset with the records returned by issuing the query.
				DataSet ds = new DataSet();
				adapter.Fill(ds);
				conn.Close();

				// Check the results.
				DataTable dt = ds.Tables[0];
				if(dt == null || dt.Rows.Count == 0)
				{
					// No key exists yet for a failed insert, so -1 is passed as the id.
					throw new ActivityTypeNotFoundException(-1);
				}


				// Only the first row is returned; any further rows are ignored.
				return dt.Rows[0];

			} catch (SystemException ex) {
				throw new DataLayerException(ex);
			}
		}
		
		/// <summary>
		/// Updates the activity type row in the data source.
		/// </summary>
		/// <returns>The updated activity type row.</returns>
		public static DataRow UpDateActivityType(IActivityType updatedActivityTypeData)
		{
			try {
				Trace.Write("Processing the UpDateActivityType() data service.", className);

				SqlConnection conn;
				SqlDataAdapter adapter;
				// Same flow as creation but against proc_ACT_UpDateActivityType, with the key
				// passed as an extra parameter.
				GetConnectionAndAdapterForStoredProcedure("proc_ACT_UpDateActivityType", out conn, out adapter);
		
                FillAdapterWithActivityTypeData(updatedActivityTypeData, adapter);
                // Added after the shared fields; for a stored-procedure command SqlClient binds
                // parameters by name, so their order does not matter.
                SqlParameter parameter = new SqlParameter("@ActivityTypeId", SqlDbType.Int);
                parameter.Value = updatedActivityTypeData.PrimaryKey;
                adapter.SelectCommand.Parameters.Add(parameter);
				

				// Fill the dataset with the records returned by issuing the query.
				DataSet ds = new DataSet();
				adapter.Fill(ds);
				conn.Close();

				// Check the results.
				DataTable dt = ds.Tables[0];
				if(dt == null || dt.Rows.Count == 0)
				{
					// An empty result means no row matched, and the exception carries the key that
					// was looked up.
					throw new ActivityTypeNotFoundException(updatedActivityTypeData.PrimaryKey);
				}


				return dt.Rows[0];

			} catch (SystemException ex) {
				throw new DataLayerException(ex);
			}
		}
		
		/// <summary>
		/// Deletes a row from the data source.
		/// </summary>
		public static void DeleteActivityType(int primaryKey)
		{
			try
			{
				// The key is included in the trace message so the deleted id is visible in the
				// trace.
				Trace.Write("Processing the DeleteActivityType(" + primaryKey + ") data service.", className);

				SqlConnection conn;
				SqlCommand comm;
				GetConnectionAndCommandForStoredProcedure("proc_ACT_DeleteActivityType", out conn, out comm);

				// Set up the required parameter(s).
				SqlParameter pPrimaryKey = new SqlParameter("@IdActivityType", SqlDbType.Int);
				pPrimaryKey.Value = primaryKey;
				comm.Parameters.Add(pPrimaryKey);

				// The inner finally closes the connection even when the delete fails; the outer
				// catch then wraps a SystemException in a DataLayerException.
				try
				{
					conn.Open();
					int rowsAffected = comm.ExecuteNonQuery();
				}
				finally
				{
					conn.Close();
				}
			} catch (SystemException ex) {
				throw new DataLayerException(ex);
			}
		}

		#endregion

		#region Helper Routines

        /// <summary>
        /// Adds one named parameter per activity type field to the adapter's select command: fixed
        /// fields always, optional ones only when they carry a value. Each call adds new
        /// parameters, so calling it twice on one adapter would give duplicate names.
        /// </summary>
        public static void FillAdapterWithActivityTypeData(IActivityType activityType, SqlDataAdapter adapter)
        {
            // Iconpath
            SqlParameter parameterIconPath = new SqlParameter("@IconPath", SqlDbType.NVarChar, 1024);
            parameterIconPath.Value = activityType.IconPath;
            adapter.SelectCommand.Parameters.Add(parameterIconPath);
            // Name
            SqlParameter parameterName = new SqlParameter("@Name", SqlDbType.NVarChar, 256);
            parameterName.Value = activityType.Name;
            adapter.SelectCommand.Parameters.Add(parameterName);
            // Description
            SqlParameter parameterDescription = new SqlParameter("@Description", SqlDbType.NVarChar, 2048);
            // The description goes through the shared business-to-database converter instead of
            // being assigned directly as the name and icon path are.
            parameterDescription.Value = BusinessToDatabaseTypesConverter.GetStringValue(activityType.Description);
            adapter.SelectCommand.Parameters.Add(parameterDescription);
            // ActivityKind
            SqlParameter parameterActivityKind = new SqlParameter("@ActivityKind", SqlDbType.TinyInt);
            // The kind enum is cast to byte to fit the TinyInt parameter.
            parameterActivityKind.Value = (byte)activityType.ActivityKind;
            adapter.SelectCommand.Parameters.Add(parameterActivityKind);
            // CanModifyHistory
            SqlParameter parameterCanModifyHistory = new SqlParameter("@CanModifyHistory", SqlDbType.Bit);
            parameterCanModifyHistory.Value = activityType.CanModifyHistory;
            adapter.SelectCommand.Parameters.Add(parameterCanModifyHistory);
            // ShowStartDate
            SqlParameter parameterShowStartDate = new SqlParameter("@ShowStartDate", SqlDbType.TinyInt);
            // ShowStartDate and the three relation values below are assigned as they are to
            // TinyInt parameters, without the byte cast used for the enums.
            parameterShowStartDate.Value = activityType.ShowStartDate;
            adapter.SelectCommand.Parameters.Add(parameterShowStartDate);
            // CustomerRelation
            SqlParameter parameterCustomerRelation = new SqlParameter("@CustomerRelation", SqlDbType.TinyInt);
            parameterCustomerRelation.Value = activityType.CustomerRelation;
            adapter.SelectCommand.Parameters.Add(parameterCustomerRelation);
            // BusinessOpportunityRelation
            SqlParameter parameterBusinessOpportunityRelation = new SqlParameter("@BusinessOpportunityRelation", SqlDbType.TinyInt);
            parameterBusinessOpportunityRelation.Value = activityType.BusinessOpportunityRelation;
            adapter.SelectCommand.Parameters.Add(parameterBusinessOpportunityRelation);
            // ContactsRelation
            SqlParameter parameterContactsRelation = new SqlParameter("@ContactsRelation", SqlDbType.TinyInt);
            parameterContactsRelation.Value = activityType.ContactsRelation;
            adapter.SelectCommand.Parameters.Add(parameterContactsRelation);

            // IsActive
            SqlParameter parameterIsActive = new SqlParameter("@IsActive", SqlDbType.Bit);
            parameterIsActive.Value = activityType.IsActive;
            adapter.SelectCommand.Parameters.Add(parameterIsActive);
            // IsStandardActivity
            SqlParameter parameterIsStandard = new SqlParameter("@IsStandard", SqlDbType.Bit);
            parameterIsStandard.Value = activityType.IsStandard;
            adapter.SelectCommand.Parameters.Add(parameterIsStandard);
            // FollowUpType
            SqlParameter parameterFollowUpType = new SqlParameter("@FollowUpType", SqlDbType.TinyInt);
            // Like ActivityKind, the follow-up type enum is cast to byte for its TinyInt
            // parameter.
            parameterFollowUpType.Value = (byte)activityType.FollowUpType;
            adapter.SelectCommand.Parameters.Add(parameterFollowUpType);
            // FollowUpActivityType
            SqlParameter parameterFollowUpActivityType = new SqlParameter("@IdFollowUpActivityType", SqlDbType.Int);
            // The follow-up activity id goes through the shared converter, like the description.
            parameterFollowUpActivityType.Value = BusinessToDatabaseTypesConverter.GetIntegerValue(activityType.IdFollowUpActivity);
            adapter.SelectCommand.Parameters.Add(parameterFollowUpActivityType);
            // FollowUpText
            SqlParameter parameterFollowUpText = new SqlParameter("@FollowUpText", SqlDbType.NVarChar, 2000);
            parameterFollowUpText.Value = activityType.FollowUpText;
            adapter.SelectCommand.Parameters.Add(parameterFollowUpText);
            // IsFollowUpActionRequired
            SqlParameter parameterIsFollowUpActionRequired = new SqlParameter("@IsFollowUpActionRequired", SqlDbType.Bit);
            parameterIsFollowUpActionRequired.Value = activityType.IsFollowUpActionRequired;
            adapter.SelectCommand.Parameters.Add(parameterIsFollowUpActionRequired);
            // FollowUpActionReminderTimeInMinutes
            SqlParameter parameterFollowUpActionReminderTimeInMinutes = new SqlParameter(
                "@FollowUpActionReminderTimeInMinutes",
                SqlDbType.Int);
            parameterFollowUpActionReminderTimeInMinutes.Value = activityType.FollowUpActionReminderTimeInMinutes;
            adapter.SelectCommand.Parameters.Add(parameterFollowUpActionReminderTimeInMinutes);

            //optional parameters
            if (!activityType.ExpectedDuration.IsNull)
                adapter.SelectCommand.Parameters.Add(new SqlParameter("@ExpectedDuration", SqlDbType.Int)).Value = activityType.ExpectedDuration.ToInt();
            // Each optional value in this group is added only when its IsNull is false; a null one
            // is left out of the call entirely rather than sent as DBNull.
            if (!activityType.IdTemplate.IsNull)
                adapter.SelectCommand.Parameters.Add(new SqlParameter("@id_Template", SqlDbType.Int)).Value = activityType.IdTemplate.ToInt();
            
			if(!activityType.Price.IsNull)
            {
                // Price is sent as an Int parameter through ToInt.
                SqlParameter prm = new SqlParameter("@Price", SqlDbType.Int);
				prm.Value = activityType.Price.ToInt();
				adapter.SelectCommand.Parameters.Add(prm);
			}
            // The two Bit flags use ToBoolean for the same conditional add.
            if (!activityType.IsSpecializationRequired.IsNull)
                adapter.SelectCommand.Parameters.Add(new SqlParameter("@IsSpecializationRequired", SqlDbType.Bit)).Value = activityType.IsSpecializationRequired.ToBoolean();
            if (!activityType.IsActivityResultRequired.IsNull)
                adapter.SelectCommand.Parameters.Add(new SqlParameter("@IsActivityResultRequired", SqlDbType.Bit)).Value = activityType.IsActivityResultRequired.ToBoolean();
        }
	
		#endregion
	}
}
