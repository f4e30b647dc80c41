/*
 * Provides static data-access routines for activities: most obtain a SqlConnection plus a command
 * or data adapter from inherited helpers, bind typed parameters, run a stored procedure or SQL
 * statement, and close the connection. Reads fill a DataSet and hand back its first table, or that
 * table's first row, while writes return nothing. Many methods catch SystemException and rethrow
 * it wrapped in DataLayerException, so callers can catch one data-layer type, but the recurrence,
 * workload, external-id, repeat-flag, document-lookup, modification-date and deactivation routines
 * let exceptions pass unwrapped. The reminder routines build their command on
 * Connections.TorlafenContacts and take the user from PortalSecurity.UserId instead of an
 * argument. FillAdapterWithActivityData only adds activity parameters to an adapter the caller
 * owns, and the caller is left to execute it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ASPNetPortal;
using TALTERIA.CRM.Activities.Entities;
using Ixleria.Torlafen.Activities.Entities;
using Talteria.CRM.Core;
using Talteria.CRM.Core.DataLayer;
using Ixleria.Torlafen.Activities.Shared;

namespace Ixleria.Torlafen.Activities.DataLayer
{
	/// <summary>
	/// Holds only static members and keeps no state between calls, so every call gets its own
	/// connection and command from the helpers inherited from DataLayerService.
	/// </summary>
	public class ActivityDataServices: DataLayerService
	{
		/// <summary>
		/// Passed as the category argument to every System.Diagnostics.Trace.Write call, so trace
		/// output from these routines can be filtered under one name.
		/// </summary>
		private const string className="Ixleria.Torlafen.Activities.DataLayer.ActivityDataServices";

        /// <summary>
        /// Saves the recurrence settings of the record with the given id through
        /// proc_ACT_UpdateRecurrencePattern. Exceptions are not wrapped here, so a SqlException
        /// reaches the caller unchanged.
        /// </summary>
        public static void UpdateRecurrencePattern(int id, RecurrencePattern rp)
        {
            SqlConnection conn;
            SqlCommand cmd;

            GetConnectionAndCommandForStoredProcedure("proc_ACT_UpdateRecurrencePattern", out conn, out cmd);

            cmd.Parameters.Add(new SqlParameter("@Id", SqlDbType.Int)).Value = id;
            
            // The enum values are cast to int because the procedure takes plain Int parameters.
            // DayOfWeekMask is sent the same way, as one combined integer.
            cmd.Parameters.Add(new SqlParameter("@REC_RecurrenceType", SqlDbType.Int)).Value = (int)rp.RecurrenceType;
            cmd.Parameters.Add(new SqlParameter("@REC_DayOfWeekMask", SqlDbType.Int)).Value = (int)rp.DayOfWeekMask;
            cmd.Parameters.Add(new SqlParameter("@REC_DayOfMonth", SqlDbType.Int)).Value = rp.DayOfMonth;
            cmd.Parameters.Add(new SqlParameter("@REC_MonthOfYear", SqlDbType.Int)).Value = rp.MonthOfYear;

            // Instance and Interval are sent as given, with no range check at this level.
            cmd.Parameters.Add(new SqlParameter("@REC_Instance", SqlDbType.Int)).Value = rp.Instance;
            
            cmd.Parameters.Add(new SqlParameter("@REC_Interval", SqlDbType.Int)).Value = rp.Interval;
            cmd.Parameters.Add(new SqlParameter("@REC_NoEndDate", SqlDbType.Bit)).Value = rp.NoEndDate;
            cmd.Parameters.Add(new SqlParameter("@REC_Regenerate", SqlDbType.Bit)).Value = rp.Regenerate;

            // Rebuilt from year, month and day so any time of day on PatternStart is dropped and
            // the stored start is midnight of that day.
            cmd.Parameters.Add(new SqlParameter("@REC_PatternStart", SqlDbType.DateTime)).Value = new DateTime(rp.PatternStart.Year, rp.PatternStart.Month, rp.PatternStart.Day);


            // @REC_PatternEnd is added only when an end exists and its year is strictly between
            // 1950 and 2050. A null end, or a year such as 1900 or 9999, leaves the parameter out
            // of the call altogether.
            if (!rp.PatternEndIsNull && rp.PatternEndDT.Year > 1950 && rp.PatternEndDT.Year < 2050)
            {
                // Moves the end to the last second of its day: a PatternEndDT of day D at 14:30
                // becomes D 00:00, plus one day gives D+1 00:00, minus one second gives D
                // 23:59:59, so activities on the final day still fall inside the pattern.
                DateTime date = new DateTime(rp.PatternEndDT.Year, rp.PatternEndDT.Month, rp.PatternEndDT.Day).AddDays(1).AddSeconds(-1);
                cmd.Parameters.Add(new SqlParameter("@REC_PatternEnd", SqlDbType.DateTime)).Value = date;
            }

            // The connection is opened inside the try so the finally block closes it even when
            // Open or ExecuteNonQuery throws.
            try
            {
                conn.Open();

                cmd.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Returns the first row of the first result set of proc_ACT_GetWorkloadForUser for the
        /// user and date range. An empty result makes Rows[0] throw, and that exception is not
        /// wrapped.
        /// </summary>
        public static DataRow GetWorkloadForUser(int idUser, DateTime dateFrom, DateTime dateTo, bool showHistory)
        {
            SqlConnection conn;
            SqlDataAdapter adapter;

            // The helper returns the connection together with an adapter whose SelectCommand is
            // set up for the named stored procedure; parameters are then added to that
            // SelectCommand.
            GetConnectionAndAdapterForStoredProcedure("proc_ACT_GetWorkloadForUser", out conn, out adapter);

            adapter.SelectCommand.Parameters.Add("@IdUser", SqlDbType.Int).Value = idUser;
            adapter.SelectCommand.Parameters.Add("@DateFrom", SqlDbType.DateTime).Value = dateFrom;
            adapter.SelectCommand.Parameters.Add("@DateTo", SqlDbType.DateTime).Value = dateTo;
            // showHistory goes to the procedure as a Bit flag alongside the date range.
            adapter.SelectCommand.Parameters.Add("@ShowHistory", SqlDbType.Bit).Value = showHistory;

            DataSet data = new DataSet();
            // The connection is never opened here: DataAdapter.Fill opens a closed connection
            // itself and closes it again when done, so the Close that follows is a second close.
            adapter.Fill(data);
            conn.Close();
            DataTable table = data.Tables[0];
            return table.Rows[0];
        }

        /// <summary>
        /// Runs an inline UPDATE, not a stored procedure, that sets ExternalId on one ACT_Activity
        /// row.
        /// </summary>
        public static void UpdateExternalId(int id, string externalId)
        {
            SqlConnection conn;
            SqlCommand cmd;

            // The placeholder @id_Contact is matched against id_Activity and receives the activity
            // id argument; its name must stay identical here and in the parameter added below.
            GetConnectionAndCommandForSQLCommand("UPDATE ACT_Activity SET ExternalId = @ExternalId WHERE id_Activity = @id_Contact", out conn, out cmd);

            // A null externalId is turned into DBNull.Value, so passing null clears the column to
            // NULL; the parameter is declared NVarChar of length 1000.
            cmd.Parameters.Add(new SqlParameter("@ExternalId", SqlDbType.NVarChar, 1000)).Value = externalId ?? (object)DBNull.Value;
            
            cmd.Parameters.Add(new SqlParameter("@id_Contact", SqlDbType.Int)).Value = id;

            try
            {
                conn.Open();

                cmd.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Sets the IsRepeatingActivity flag of one ACT_Activity row with an inline UPDATE; the
        /// parameters are matched by name, so their order of addition does not matter.
        /// </summary>
        public static void UpdateIsRepeating(int id, bool isRepeating)
        {
            SqlConnection conn;
            SqlCommand cmd;

            GetConnectionAndCommandForSQLCommand("UPDATE ACT_Activity SET IsRepeatingActivity = @IsRepeating WHERE id_Activity = @Id", out conn, out cmd);

            cmd.Parameters.Add(new SqlParameter("@Id", SqlDbType.Int)).Value = id;

            cmd.Parameters.Add(new SqlParameter("@IsRepeating", SqlDbType.Bit)).Value = isRepeating;

            try
            {
                conn.Open();

                cmd.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Looks up a document id for the activity and returns -1 when the procedure yields no
        /// scalar value.
        /// </summary>
        public static int GetIdDocumentEmailForActivity(int id)
        {
            SqlConnection conn;
            SqlCommand cmd;

            GetConnectionAndCommandForStoredProcedure("proc_ACT_GetIdDocumentEmailForActivity", out conn, out cmd);
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@Id", SqlDbType.Int)).Value = id;

            // Opened before the try, so if Open itself fails there is nothing to close and the
            // exception goes straight to the caller.
            conn.Open();

            int result = -1;

            try
            {
                // ExecuteScalar returns the first column of the first row, or null when the
                // procedure returns no rows.
                object iddoc = cmd.ExecuteScalar();
                // Goes through ToString and int.Parse so the value converts whatever numeric type
                // the column has; with a null scalar result stays -1.
                if (iddoc != null) result = int.Parse(iddoc.ToString());
            }
            finally
            {
                conn.Close();
            }

            return result;
        }

        /// <summary>
        /// Writes the given timestamp as the activity's last modification date; dt is passed with
        /// its time part intact.
        /// </summary>
        public static void UpdateLastModificationDate(int id, DateTime dt)
        {
            SqlConnection conn;
            SqlCommand cmd;

            GetConnectionAndCommandForStoredProcedure("proc_ACT_UpdateLastModificationDate", out conn, out cmd);


            cmd.Parameters.Add(new SqlParameter("@id", SqlDbType.Int)).Value = id;
            cmd.Parameters.Add(new SqlParameter("@LastModificationDate", SqlDbType.DateTime)).Value = dt;

            // Opened before the try block, so the finally only has to close a connection that did
            // open.
            conn.Open();

            try
            {
                cmd.ExecuteNonQuery(); 
            }
            finally
            {
                conn.Close();
            }
        }

        public static DataTable ListActivitiesByFilter(ActivityFilter filter)
        {
            try
            {
                SqlConnection conn;
                SqlDataAdapter adapter;

                GetConnectionAndAdapterForStoredProcedure("proc_ACT_GetActivitiesByFilter", out conn, out adapter);

                adapter.SelectCommand.Parameters.Add(new SqlParameter("@Text", SqlDbType.NVarChar, 256)).Value = filter.Text;

                adapter.SelectCommand.Parameters.Add(new SqlParameter("@SearchInNote", SqlDbType.Bit)).Value = filter.SearchInNote;

                // Location is sent only when it is neither null nor empty, so an empty string
                // means no location filter.
                if (filter.Location != null && filter.Location != String.Empty)
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@Location", SqlDbType.NVarChar, 512)).Value = filter.Location;

                // The nullable filter fields expose IsNull; only set ones are converted with
                // ToGuid, ToInt or GetDateTime and bound.
                if (!filter.IdContact.IsNull)
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@IdContact", SqlDbType.UniqueIdentifier)).Value = filter.IdContact.ToGuid();

                if (!filter.ActivityKind.IsNull)
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@ActivityKind", SqlDbType.Int)).Value = filter.ActivityKind.ToInt();
                
                if (!filter.IdActivityType.IsNull)
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@IdActivityType", SqlDbType.Int)).Value = filter.IdActivityType.ToInt();

                if (!filter.IdOwner.IsNull)
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@IdOwner", SqlDbType.Int)).Value = filter.IdOwner.ToInt();

                if (!filter.ProcessFrom.IsNull)
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@ProcessFrom", SqlDbType.DateTime)).Value = filter.ProcessFrom.GetDateTime;

                if (!filter.ProcessTo.IsNull)
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@ProcessTo", SqlDbType.DateTime)).Value = filter.ProcessTo.GetDateTime;

                if (!filter.DeadlineFrom.IsNull)
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@DeadlineFrom", SqlDbType.DateTime)).Value = filter.DeadlineFrom.GetDateTime;

                if (!filter.DeadlineTo.IsNull)
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@DeadlineTo", SqlDbType.DateTime)).Value = filter.DeadlineTo.GetDateTime;

                // The completion filter fields are sent under the names @CompleteFrom and
                // @CompleteTo as Int values; these names have to match the procedure's parameters.
                if (!filter.CompletedFrom.IsNull)
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@CompleteFrom", SqlDbType.Int)).Value = filter.CompletedFrom.ToInt();
                
                if (!filter.CompletedTo.IsNull)
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@CompleteTo", SqlDbType.Int)).Value = filter.CompletedTo.ToInt();

                if (!filter.Priority.IsNull)
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@Priority", SqlDbType.Int)).Value = filter.Priority.ToInt();

                if (!filter.IdResource.IsNull)
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@IdResource", SqlDbType.Int)).Value = filter.IdResource.ToInt();

                // TrainingInternalNumber follows the same null-or-empty rule as Location and is
                // capped at 50 characters.
                if (filter.TrainingInternalNumber != null && filter.TrainingInternalNumber != String.Empty)
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@TrainingInternalNumber", SqlDbType.NVarChar, 50)).Value = filter.TrainingInternalNumber;

                if (!filter.IdPerson.IsNull)
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@IdPerson", SqlDbType.UniqueIdentifier)).Value = filter.IdPerson.ToGuid();

                if (!filter.IdFirmPerson.IsNull)
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@IdFirmPerson", SqlDbType.UniqueIdentifier)).Value = filter.IdFirmPerson.ToGuid();

                if (!filter.CreatedDateFrom.IsNull)
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@CreatedDateFrom", SqlDbType.DateTime)).Value = filter.CreatedDateFrom.GetDateTime;

                if (!filter.CreatedDateTo.IsNull)
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@CreatedDateTo", SqlDbType.DateTime)).Value = filter.CreatedDateTo.GetDateTime;

                // Fill opens and closes the connection on its own, so no explicit Open is needed
                // before it.
                DataSet data = new DataSet();
                adapter.Fill(data);
                conn.Close();

                return data.Tables[0];
            }
            catch (SystemException ex)
            {
                throw new DataLayerException(ex);
            }
        }

        /// <summary>
        /// Loads one activity by key and returns its row; the key is also written to the trace
        /// before the query runs.
        /// </summary>
        public static DataRow GetActivityByPrimaryKey(int primaryKey)
		{
			try
			{
				System.Diagnostics.Trace.Write("Processing the GetActivityByPrimaryKey(" + primaryKey + ") data service." , className);

				SqlConnection conn;
				SqlDataAdapter adapter;

				GetConnectionAndAdapterForStoredProcedure("proc_ACT_GetActivityByPrimaryKey", out conn, out adapter);

				SqlParameter param = new SqlParameter("@IdActivity", SqlDbType.Int);
				param.Value = primaryKey;
				adapter.SelectCommand.Parameters.Add(param);

				DataSet data = new DataSet();
				adapter.Fill(data);
				conn.Close();
				DataTable table = data.Tables[0];
                
                // An empty result raises ActivityNotFoundException carrying the requested key
                // instead of returning nothing.
                if (table == null || table.Rows.Count == 0)
                    throw new ActivityNotFoundException(primaryKey);

				// Only the first row is returned, so if the procedure yields several rows the rest
				// are ignored.
				return table.Rows[0];
			}
			catch(SystemException ex)
			{
				throw new DataLayerException(ex);
			}
		}

		/// <summary>
		/// Returns every row of the first table from proc_ACT_GetAllActivitiesForCustomer; no rows
		/// gives an empty table, not an exception.
		/// </summary>
		public static DataTable ListActivitiesForCustomer(Guid customerId)
		{
			try
			{
				System.Diagnostics.Trace.Write("Processing the ListActivitiesForCustomer(" + customerId.ToString() + ") data service." , className);

				SqlConnection conn;
				SqlDataAdapter adapter;

				GetConnectionAndAdapterForStoredProcedure("proc_ACT_GetAllActivitiesForCustomer", out conn, out adapter);

				SqlParameter param = new SqlParameter("@IdCustomer", SqlDbType.UniqueIdentifier);
				param.Value = customerId;
				adapter.SelectCommand.Parameters.Add(param);

				DataSet data = new DataSet();
				adapter.Fill(data);
				conn.Close();

				// Logs the row count; this touches Tables[0], so a procedure returning no result
				// set fails here and is wrapped below.
				System.Diagnostics.Trace.Write("Returned resultset contains " + data.Tables[0].Rows.Count + " items.", className);

				return data.Tables[0];
			}
			catch(SystemException ex)
			{
				throw new DataLayerException(ex);
			}
		}

        /// <summary>
        /// Same flow as ListActivitiesForCustomer, but calls the procedure that also covers the
        /// customer's subordinated HQs.
        /// </summary>
        public static DataTable ListActivitiesForCustomerAndSubOrdinatedHQs(Guid customerId)
        {
            try
            {
                System.Diagnostics.Trace.Write("Processing the ListActivitiesForCustomerAndSubOrdinatedHQs(" + customerId.ToString() + ") data service.", className);

                SqlConnection conn;
                SqlDataAdapter adapter;

                GetConnectionAndAdapterForStoredProcedure("proc_ACT_GetAllActivitiesForCustomerAndSubOrdinatedHQs", out conn, out adapter);

                SqlParameter param = new SqlParameter("@IdCustomer", SqlDbType.UniqueIdentifier);
                param.Value = customerId;
                adapter.SelectCommand.Parameters.Add(param);

                DataSet data = new DataSet();
                adapter.Fill(data);
                conn.Close();

                System.Diagnostics.Trace.Write("Returned resultset contains " + data.Tables[0].Rows.Count + " items.", className);

                return data.Tables[0];
            }
            catch (SystemException ex)
            {
                throw new DataLayerException(ex);
            }
        }

        /// <summary>
        /// Passes -1 as the count, which the full overload treats as no limit because only positive
        /// counts are sent.
        /// </summary>
        public static DataTable ListActivitiesForUser(int userId, bool allActivities)
        {
            return ListActivitiesForUser(userId, allActivities, -1);
        }
        
        /// <summary>
        /// Lists a user's activities; allActivities is passed through as a Bit and itemsCount
        /// optionally limits the result.
        /// </summary>
        public static DataTable ListActivitiesForUser(int userId, bool allActivities, int itemsCount)
		{
			try
			{
				System.Diagnostics.Trace.Write("Processing the ListActivitiesForUser(" + userId.ToString() + ") data service." , className);

				SqlConnection conn;
				SqlDataAdapter adapter;

				GetConnectionAndAdapterForStoredProcedure("proc_ACT_GetAllActivitiesForUser", out conn, out adapter);
				
				SqlParameter param = new SqlParameter("@IdUser", SqlDbType.Int);
				param.Value = userId;
				adapter.SelectCommand.Parameters.Add(param);

				param = new SqlParameter("@AllActivities", SqlDbType.Bit);
				param.Value = allActivities;
				adapter.SelectCommand.Parameters.Add(param);

                // Only a positive count adds @ItemsCount; 0 and -1 both leave it out, so the
                // procedure is called without a limit.
                if (itemsCount > 0)
                {
                    param = new SqlParameter("@ItemsCount", SqlDbType.Int);
                    param.Value = itemsCount;
                    adapter.SelectCommand.Parameters.Add(param);
                }

				DataSet data = new DataSet();
				adapter.Fill(data);
				conn.Close();

				System.Diagnostics.Trace.Write("Returned resultset contains " + data.Tables[0].Rows.Count + " items.", className);

				return data.Tables[0];
			}
			catch(SystemException ex)
			{
				throw new DataLayerException(ex);
			}
		}
        
        /// <summary>
        /// Takes no argument: the user id comes from PortalSecurity.UserId, so the result depends
        /// on who is signed in for the current call.
        /// </summary>
        public static DataTable GetMyEventsToNotify()
        {
            try
            {
                SqlConnection conn;
				SqlDataAdapter adapter;

                GetConnectionAndAdapterForStoredProcedure("proc_ACT_GetEventsToNotify", out conn, out adapter);

                // This procedure names its parameter @id_User, unlike the @IdUser used by the
                // other user queries.
                SqlParameter param = new SqlParameter("@id_User", SqlDbType.Int);
				param.Value = PortalSecurity.UserId;
				adapter.SelectCommand.Parameters.Add(param);

                DataSet data = new DataSet();
				adapter.Fill(data);
				conn.Close();

				System.Diagnostics.Trace.Write("Returned resultset contains " + data.Tables[0].Rows.Count + " items.", className);

				return data.Tables[0];
            }
            catch (SystemException ex)
            {
                throw new DataLayerException(ex);
            }
        }
        /// <summary>
        /// Returns the open-task rows for the given user from proc_ACT_GetAllOpenTasksForUser, with
        /// the row count traced.
        /// </summary>
        public static DataTable ListAllOpenTasksForUser(int userId)
        {
            try
            {
                System.Diagnostics.Trace.Write("Processing the ListAllOpenTasksForUser(" + userId.ToString() + ") data service.", className);

                SqlConnection conn;
                SqlDataAdapter adapter;

                GetConnectionAndAdapterForStoredProcedure("proc_ACT_GetAllOpenTasksForUser", out conn, out adapter);

                SqlParameter param = new SqlParameter("@IdUser", SqlDbType.Int);
                param.Value = userId;
                adapter.SelectCommand.Parameters.Add(param);

                DataSet data = new DataSet();
                adapter.Fill(data);
                conn.Close();

                System.Diagnostics.Trace.Write("Returned resultset contains " + data.Tables[0].Rows.Count + " items.", className);

                return data.Tables[0];
            }
            catch (SystemException ex)
            {
                throw new DataLayerException(ex);
            }
        }

        public static DataTable ListActivitiesForUserByKind(int userId, byte activityKind, bool delegated, bool allActivities)
        {
            return ListActivitiesForUserByKind(userId, activityKind, delegated, allActivities, -1);
        }
        
        /// <summary>
        /// Lists a user's activities of one kind; the kind is a byte and is bound as TinyInt, so
        /// values above 255 cannot be passed.
        /// </summary>
        public static DataTable ListActivitiesForUserByKind(int userId, byte activityKind, bool delegated, bool allActivities, int itemsCount)
		{
			try
			{
				System.Diagnostics.Trace.Write("Processing the ListActivitiesForUserByKind(" + userId.ToString() + ", " + activityKind.ToString() + ") data service." , className);

				SqlConnection conn;
				SqlDataAdapter adapter;

				GetConnectionAndAdapterForStoredProcedure("proc_ACT_GetActivitiesForUserByKind", out conn, out adapter);
				
				SqlParameter param = new SqlParameter("@IdUser", SqlDbType.Int);
				param.Value = userId;
				adapter.SelectCommand.Parameters.Add(param);

				param = new SqlParameter("@ActivityKind", SqlDbType.TinyInt);
				param.Value = activityKind;
				adapter.SelectCommand.Parameters.Add(param);

				// delegated and allActivities are separate Bit flags and are sent on every call,
				// whatever their values.
				param = new SqlParameter("@Delegated", SqlDbType.Bit);
				param.Value = delegated;
				adapter.SelectCommand.Parameters.Add(param);

				param = new SqlParameter("@AllActivities", SqlDbType.Bit);
				param.Value = allActivities;
				adapter.SelectCommand.Parameters.Add(param);

                // Same rule as in ListActivitiesForUser: only a positive itemsCount adds the limit
                // parameter.
                if (itemsCount > 0)
                {
                    param = new SqlParameter("@ItemsCount", SqlDbType.Int);
                    param.Value = itemsCount;
                    adapter.SelectCommand.Parameters.Add(param);
                }

				DataSet data = new DataSet();
				adapter.Fill(data);
				conn.Close();

				System.Diagnostics.Trace.Write("Returned resultset contains " + data.Tables[0].Rows.Count + " items.", className);

				return data.Tables[0];
			}
			catch(SystemException ex)
			{
				throw new DataLayerException(ex);
			}
		}

		/// <summary>
		/// Forwards -1 as the count, so the activity-type listing runs without a limit.
		/// </summary>
		public static DataTable ListActivitiesForUserByActivityType(int userId, int activityTypeId, bool allActivities)
		{
			return ListActivitiesForUserByActivityType(userId, activityTypeId, allActivities, -1);
		}

		/// <summary>
		/// Lists a user's activities of one activity type, identified by an Int type id rather than
		/// the byte kind used above.
		/// </summary>
		public static DataTable ListActivitiesForUserByActivityType(int userId, int activityTypeId, bool allActivities, int itemsCount)
		{
			try
			{
				System.Diagnostics.Trace.Write("Processing the ListActivitiesForUserByActivityType(" + userId.ToString() + ", " + activityTypeId + ") data service." , className);

				SqlConnection conn;
				SqlDataAdapter adapter;

				GetConnectionAndAdapterForStoredProcedure("proc_ACT_GetActivitiesForUserByActivityType", out conn, out adapter);
				
				SqlParameter param = new SqlParameter("@IdUser", SqlDbType.Int);
				param.Value = userId;
				adapter.SelectCommand.Parameters.Add(param);

				param = new SqlParameter("@IdActivityType", SqlDbType.Int);
				param.Value = activityTypeId;
				adapter.SelectCommand.Parameters.Add(param);

				param = new SqlParameter("@AllActivities", SqlDbType.Bit);
				param.Value = allActivities;
				adapter.SelectCommand.Parameters.Add(param);

                if (itemsCount > 0)
                {
                    param = new SqlParameter("@ItemsCount", SqlDbType.Int);
                    param.Value = itemsCount;
                    adapter.SelectCommand.Parameters.Add(param);
                }

				DataSet data = new DataSet();
				adapter.Fill(data);
				conn.Close();

				System.Diagnostics.Trace.Write("Returned resultset contains " + data.Tables[0].Rows.Count + " items.", className);

				return data.Tables[0];
			}
			catch(SystemException ex)
			{
				throw new DataLayerException(ex);
			}
		}

		/// <summary>
		/// Returns all activity rows linked to the contact person, identified by a Guid sent as
		/// UniqueIdentifier.
		/// </summary>
		public static DataTable ListActivitiesForContactPerson(Guid contactPersonId)
		{
			try
			{
				System.Diagnostics.Trace.Write("Processing the ListActivitiesForContactPerson(" + contactPersonId.ToString() + ") data service." , className);

				SqlConnection conn;
				SqlDataAdapter adapter;

				GetConnectionAndAdapterForStoredProcedure("proc_ACT_GetAllActivitiesForContactPerson", out conn, out adapter);

				SqlParameter param = new SqlParameter("@IdContactPerson", SqlDbType.UniqueIdentifier);
				param.Value = contactPersonId;
				adapter.SelectCommand.Parameters.Add(param);

				DataSet data = new DataSet();
				adapter.Fill(data);
				conn.Close();

				System.Diagnostics.Trace.Write("Returned resultset contains " + data.Tables[0].Rows.Count + " items.", className);

				return data.Tables[0];
			}
			catch(SystemException ex)
			{
				throw new DataLayerException(ex);
			}
		}

		/// <summary>
		/// Returns all activity rows linked to the business opportunity id.
		/// </summary>
		public static DataTable ListActivitiesForBusinessOpportunity(int businessOpportunityId)
		{
			try
			{
				System.Diagnostics.Trace.Write("Processing the ListActivitiesForBusinessOpportunity(" + businessOpportunityId + ") data service." , className);

				SqlConnection conn;
				SqlDataAdapter adapter;

				GetConnectionAndAdapterForStoredProcedure("proc_ACT_GetAllActivitiesForBusinessOpportunity", out conn, out adapter);

				SqlParameter param = new SqlParameter("@IdBusinessOpportunity", SqlDbType.Int);
				param.Value = businessOpportunityId;
				adapter.SelectCommand.Parameters.Add(param);

				DataSet data = new DataSet();
				adapter.Fill(data);
				conn.Close();

				System.Diagnostics.Trace.Write("Returned resultset contains " + data.Tables[0].Rows.Count + " items.", className);

				return data.Tables[0];
			}
			catch(SystemException ex)
			{
				throw new DataLayerException(ex);
			}
		}

		/// <summary>
		/// Deletes one activity through proc_ACT_DeleteActivity and returns nothing to the caller.
		/// </summary>
		public static void DeleteActivity(int primaryKey)
		{
			try
			{
				System.Diagnostics.Trace.Write("Processing the DeleteActivity(" + primaryKey + ") data service." , className);

				SqlConnection conn;
				SqlCommand cmd;

				GetConnectionAndCommandForStoredProcedure("proc_ACT_DeleteActivity", out conn, out cmd);

				SqlParameter param = new SqlParameter("@IdActivity", SqlDbType.Int);
				param.Value = primaryKey;
				cmd.Parameters.Add(param);

				// The inner try/finally closes the connection; the outer catch then wraps any
				// SystemException from Open or Execute.
				try
				{
					conn.Open();
					int result = cmd.ExecuteNonQuery();
				}
				finally
				{
					conn.Close();
				}
			}
			catch(SystemException ex)
			{
				throw new DataLayerException(ex);
			}
		}

		/// <summary>
		/// Adds the full set of activity parameters to the caller's adapter.SelectCommand without
		/// executing anything; the caller owns the adapter and its connection and runs the command
		/// afterwards. Calling it twice on the same adapter adds every parameter a second time.
		/// </summary>
		public static void FillAdapterWithActivityData(IActivity activity, SqlDataAdapter adapter, int userId)
		{
			adapter.SelectCommand.Parameters.Add(new SqlParameter("@IsPrivate", SqlDbType.Bit)).Value = activity.IsPrivate;
            SqlParameter param = new SqlParameter("@PublicNote", SqlDbType.NText);
            // Notes, dates and the business opportunity id go through
            // BusinessToDatabaseTypesConverter so unset business values are turned into database
            // values before binding.
            param.Value = BusinessToDatabaseTypesConverter.GetStringValue(activity.PublicNote);
			adapter.SelectCommand.Parameters.Add (param);
			
			param = new SqlParameter("@Text", SqlDbType.NVarChar, 256);
			param.Value = activity.Text;
			adapter.SelectCommand.Parameters.Add (param);
			
			param = new SqlParameter("@PrivateNote", SqlDbType.NText); 
			param.Value = BusinessToDatabaseTypesConverter.GetStringValue(activity.PrivateNote);
			adapter.SelectCommand.Parameters.Add (param);
			
			param = new SqlParameter("@StartDate"   , SqlDbType.DateTime);
			param.Value= BusinessToDatabaseTypesConverter.GetNullableDateTimeValue(activity.StartDate);
			adapter.SelectCommand.Parameters.Add (param);

			param = new SqlParameter("@FinishDate"  , SqlDbType.DateTime);
			param.Value = BusinessToDatabaseTypesConverter.GetNullableDateTimeValue(activity.FinishDate);
			adapter.SelectCommand.Parameters.Add (param);
			
			param = new SqlParameter("@ActivityTypeId", SqlDbType.Int); 
			param.Value = activity.ActivityTypeId;
			adapter.SelectCommand.Parameters.Add (param);

			param = new SqlParameter("@BusinessOpportunityId", SqlDbType.Int);
			param.Value = BusinessToDatabaseTypesConverter.GetIntegerValue(activity.BusinessOpportunityId);
			adapter.SelectCommand.Parameters.Add (param);
			
			param = new SqlParameter("@OwnerId", SqlDbType.Int);
			param.Value = activity.OwnerId;
			adapter.SelectCommand.Parameters.Add (param);
			
			// The three repeat parameters are created first and always added, whatever type of
			// activity is passed.
			SqlParameter repeating = new SqlParameter("@IsRepeatingActivity", SqlDbType.Bit);
			SqlParameter lastOccurrence = new SqlParameter("@RepeatingActivityLastOccurrence", SqlDbType.DateTime);
			SqlParameter repetitionType = new SqlParameter("@RepetitionType", SqlDbType.TinyInt);
			
			// Activities implementing IRepeatable send true with their last occurrence and
			// repetition type; any other activity sends false and DBNull for the other two.
			if (activity is IRepeatable)
			{
				repeating.Value = true;

				IRepeatable repeatable = (IRepeatable)activity;
				lastOccurrence.Value = BusinessToDatabaseTypesConverter.GetNullableDateTimeValue(repeatable.LastOccurrence);
				// The repetition type is cast to byte to fit the TinyInt parameter declared above.
				repetitionType.Value = (byte)repeatable.RepetitionType;
			}
			else
			{
				repeating.Value = false;
				lastOccurrence.Value = DBNull.Value;
				repetitionType.Value = DBNull.Value;
			}
			
			adapter.SelectCommand.Parameters.Add (repeating);
			adapter.SelectCommand.Parameters.Add (lastOccurrence);
			adapter.SelectCommand.Parameters.Add (repetitionType);

			SqlParameter cusParam = new SqlParameter("@CustomerId", SqlDbType.UniqueIdentifier);
			cusParam.Value = BusinessToDatabaseTypesConverter.GetNullableGuidValue(activity.CustomerId);
			adapter.SelectCommand.Parameters.Add (cusParam);

			SqlParameter cpParam = new SqlParameter("@ContactPersonId", SqlDbType.UniqueIdentifier);
			cpParam.Value = BusinessToDatabaseTypesConverter.GetNullableGuidValue(activity.ContactPersonId);
			adapter.SelectCommand.Parameters.Add (cpParam);

            // ExternalId is bound directly with no null conversion, declared VarChar of length
            // 1000.
            SqlParameter exParam = new SqlParameter("@ExternalId", SqlDbType.VarChar, 1000);
            exParam.Value = activity.ExternalId;
            adapter.SelectCommand.Parameters.Add(exParam);

			adapter.SelectCommand.Parameters.Add ("@ReminderTime"     , SqlDbType.NVarChar, 50).Value = activity.ReminderTime;
			
			// A CreatedBy of -1 means no creator is recorded yet, so the userId argument is used;
			// any other value is sent unchanged.
			if (activity.CreatedBy==-1)				
				adapter.SelectCommand.Parameters.Add ("@CreatedBy", SqlDbType.Int).Value = userId;
			else
				adapter.SelectCommand.Parameters.Add ("@CreatedBy", SqlDbType.Int).Value = activity.CreatedBy;
			
			SqlParameter rParam = new SqlParameter("@Regarding", SqlDbType.Int);
			rParam.Value = activity.Regarding;
			adapter.SelectCommand.Parameters.Add (rParam);
			// @id_Resource is added only when a resource is set; otherwise the parameter is absent
			// from the command.
			if (activity.ResourceId != NullableInt.Null)
			{
				SqlParameter reParam = new SqlParameter("@id_Resource", SqlDbType.Int);
				reParam.Value = activity.ResourceId.ToInt();
				adapter.SelectCommand.Parameters.Add (reParam);
			}
		}

		/// <summary>
		/// Links a contact person to an activity; the business opportunity id is optional and is
		/// sent only when it is greater than zero.
		/// </summary>
		public static void AddContactPersonToActivity(int activityId, Guid contactPersonId, int idBusinessOportunity)
		{
			try
			{
				System.Diagnostics.Trace.Write("Processing the AddContactPersonToActivity(" + activityId + "," + contactPersonId.ToString() + ") data service." , className);

				SqlConnection conn;
				SqlCommand cmd;

				GetConnectionAndCommandForStoredProcedure("proc_ACT_AddContactPersonToActivity", out conn, out cmd);

				SqlParameter param = new SqlParameter("@IdActivity", SqlDbType.Int);
				param.Value = activityId;
				cmd.Parameters.Add(param);
				
				param = new SqlParameter("@IdContactPerson", SqlDbType.UniqueIdentifier);
				param.Value = contactPersonId;
				cmd.Parameters.Add(param);

				// Zero or a negative idBusinessOportunity leaves @IdBusinessOportunity out, and
				// that parameter name has to match the procedure exactly as spelled here.
				if (idBusinessOportunity>0) 
				{
					param = new SqlParameter("@IdBusinessOportunity", SqlDbType.Int);
					param.Value = idBusinessOportunity;
					cmd.Parameters.Add(param);
				}

				try
				{
					conn.Open();
					int result = cmd.ExecuteNonQuery();
				}
				finally
				{
					conn.Close();
				}
			}
			catch(SystemException ex)
			{
				throw new DataLayerException(ex);
			}
		}

		/// <summary>
		/// Unlinks the contact person from the activity through
		/// proc_ACT_RemoveContactPersonFromActivity.
		/// </summary>
		public static void RemoveContactPersonFromActivity(int activityId, Guid contactPersonId)
		{
			try
			{
				System.Diagnostics.Trace.Write("Processing the RemoveContactPersonFromActivity(" + activityId + "," + contactPersonId.ToString() + ") data service." , className);

				SqlConnection conn;
				SqlCommand cmd;

				GetConnectionAndCommandForStoredProcedure("proc_ACT_RemoveContactPersonFromActivity", out conn, out cmd);

				SqlParameter param = new SqlParameter("@IdActivity", SqlDbType.Int);
				param.Value = activityId;
				cmd.Parameters.Add(param);
				
				param = new SqlParameter("@IdContactPerson", SqlDbType.UniqueIdentifier);
				param.Value = contactPersonId;
				cmd.Parameters.Add(param);

				try
				{
					conn.Open();
					int result = cmd.ExecuteNonQuery();
				}
				finally
				{
					conn.Close();
				}
			}
			catch(SystemException ex)
			{
				throw new DataLayerException(ex);
			}
		}

		/// <summary>
		/// Returns the contact persons linked to the activity.
		/// </summary>
		public static DataTable ListContactPersonsForActivity(int activityId)
		{
			try
			{
				System.Diagnostics.Trace.Write("Processing the ListContactPersonsForActivity(" + activityId + ") data service." , className);

				SqlConnection conn;
				SqlDataAdapter adapter;

				GetConnectionAndAdapterForStoredProcedure("proc_ACT_GetContactPersonsForActivity", out conn, out adapter);
				
				SqlParameter param = new SqlParameter("@IdActivity", SqlDbType.Int);
				param.Value = activityId;
				adapter.SelectCommand.Parameters.Add(param);

				DataSet data = new DataSet();
				try
				{
					// The connection is opened explicitly here; Fill leaves an already open
					// connection open, so the finally block is what closes it.
					conn.Open();
					adapter.Fill(data);
				}
				finally
				{
					conn.Close();
				}

				System.Diagnostics.Trace.Write("Returned resultset contains " + data.Tables[0].Rows.Count + " items.", className);

				return data.Tables[0];
			}
			catch(SystemException ex)
			{
				throw new DataLayerException(ex);
			}
		}

		/// <summary>
		/// Stores a reminder time for the current user; actType is a Bit that selects which of two
		/// activity groups the reminder applies to.
		/// </summary>
		public static void AddReminderTime(bool actType, string time)
		{
			try
			{
				// Uses Connections.TorlafenContacts directly instead of the shared helper that the
				// other methods use.
				SqlConnection conn = Connections.TorlafenContacts;

				// The command is created directly on the connection taken from
				// Connections.TorlafenContacts rather than through a helper.
				SqlCommand cmd = new SqlCommand("proc_ACT_AddReminderTime",conn);
				cmd.CommandType = CommandType.StoredProcedure;

				SqlParameter param = new SqlParameter("@ActType", SqlDbType.Bit);

				param.Value = actType;

				cmd.Parameters.Add(param);			

				param = new SqlParameter("@Time", SqlDbType.NVarChar, 50);

				param.Value = time;
			
				cmd.Parameters.Add(param);
			
			
				// The user comes from PortalSecurity.UserId, not from an argument, so this always
				// writes the signed-in user's setting.
				param = new SqlParameter("@UserID"   , SqlDbType.Int, 4);
				param.Value = PortalSecurity.UserId;
				cmd.Parameters.Add(param);

			
			
				// Opened before the inner try, so the finally only runs once the connection is
				// open; an Open failure goes to the outer catch and is wrapped.
				conn.Open();

				try
				{
					cmd.ExecuteNonQuery();

				}
				catch(Exception exc)
				{
					throw exc;				
				}
					
				finally
				{
					conn.Close();
				}

			
			}
			catch(SystemException ex)
			{
				throw new DataLayerException(ex);
			}
		}

		/// <summary>
		/// Removes the current user's reminder setting for the given actType, using the same
		/// connection source and user lookup as AddReminderTime.
		/// </summary>
		public static void DeleteReminderTime(bool actType)
		{
			try
			{
				SqlConnection conn = Connections.TorlafenContacts;


				SqlCommand cmd = new SqlCommand("proc_ACT_DeleteReminderTime",conn);
				cmd.CommandType = CommandType.StoredProcedure;

				SqlParameter param = new SqlParameter("@ActType", SqlDbType.Bit);

				param.Value = actType;

				cmd.Parameters.Add(param);			
			
			
				param = new SqlParameter("@UserID"   , SqlDbType.Int, 4);
				param.Value = PortalSecurity.UserId;
				cmd.Parameters.Add(param);

			
			
				conn.Open();

				try
				{
					cmd.ExecuteNonQuery();
					
				}
				catch(Exception exc)
				{
					throw exc;				
				}
					
				finally
				{
					conn.Close();
				}

				
			}
			catch(SystemException ex)
			{
				throw new DataLayerException(ex);
			}
		}

		/// <summary>
		/// Returns the current user's reminder settings in a table whose columns are defined before
		/// filling.
		/// </summary>
		public static DataTable GetReminderSettingsForUser()
		{
			try
			{
				SqlConnection conn = Connections.TorlafenContacts;

				SqlDataAdapter adapter = new SqlDataAdapter("proc_ACT_GetReminderSettingsForUser",conn);
				adapter.SelectCommand.CommandType = CommandType.StoredProcedure;

				
				SqlParameter param = new SqlParameter("@UserID"   , SqlDbType.Int, 4);
				param.Value = PortalSecurity.UserId;
				adapter.SelectCommand.Parameters.Add(param);
			
				DataTable resDT = new DataTable();
			

				// The four columns are declared first so Fill maps result columns onto them by
				// name: IDReminder and UserID come out typed int, while ActivityKind and Time are
				// added with no type and so default to string.
				resDT.Columns.Add("IDReminder", typeof(int));
				resDT.Columns.Add("UserID", typeof(int));
				resDT.Columns.Add("ActivityKind");
				resDT.Columns.Add("Time");

				
				conn.Open();
				
				try
				{
					// The return sits inside the try, so the finally block closes the connection
					// before the table reaches the caller.
					adapter.Fill(resDT);
					return resDT;

				}
				catch(Exception exc)
				{
					throw exc;				
				}
					
				finally
				{
					conn.Close();
				}
			
			}
			catch(SystemException ex)
			{
				throw new DataLayerException(ex);
			}
		
		
		}

        



		/// <summary>
		/// Method <c>GetMassActivities</c> gets data of mass activity by specified key
		/// </summary>
		/// <param name="primaryKey">The primary key (ID) of mass activity</param>
		public static DataTable GetMassActivities(int primaryKey)
		{
			try
			{
				System.Diagnostics.Trace.Write("Processing the GetMassActivities(" + primaryKey + ") data service." , className);

				SqlConnection conn;
				SqlDataAdapter adapter;

				GetConnectionAndAdapterForStoredProcedure("proc_ACT_GetMassActivities", out conn, out adapter);
                
				SqlParameter param = new SqlParameter("@id_MassActivity", SqlDbType.Int);
				param.Value = primaryKey;
				adapter.SelectCommand.Parameters.Add(param);
				
				// Fill opens and closes the connection on its own; the first table is returned
				// even when it has no rows.
				DataSet data = new DataSet();
				adapter.Fill(data);
				conn.Close();
				return data.Tables[0];
			}
			catch(SystemException ex)
			{
				throw new DataLayerException(ex);
			}
		}

        // After Businees Opportunity cancelation deactive all its activities

        public static void DisableActivitiesAfterBOCancelation(int idBusinessOpportunity)
        {
            // The using block disposes the object Connections.Portal returns when it ends; the
            // command itself runs on the separate conn handed back by the helper below.
            using (Connections.Portal)
            {
                System.Diagnostics.Trace.Write("Processing the DisableActivitiesAfterBOCancelation(" + idBusinessOpportunity + ") data service.", className);

                SqlConnection conn; 
                SqlCommand cmd;

                GetConnectionAndCommandForStoredProcedure("proc_ACT_DisableActivitiesAfterBOCancelation", out conn, out cmd);

                SqlParameter param = new SqlParameter("@IdBusinessOpportunity", SqlDbType.Int);
                param.Value = idBusinessOpportunity;
                cmd.Parameters.Add(param);

                // Opened before the try, and closed in the finally even when the procedure fails;
                // exceptions here are not wrapped in DataLayerException.
                conn.Open();
                try
                {
                    int result = cmd.ExecuteNonQuery();
                }
                finally
                {
                    conn.Close();
                }
            }
        }  
	}
}
