/*
 * Wraps the task stored procedures in static methods that return a DataSet, a DataTable, a single
 * DataRow or a ready-built SqlCommand. Most methods take the same path: get a connection and a
 * command or adapter for a named procedure from the base class helpers, add typed parameters, run
 * it or fill from it, close the connection, and rethrow any SystemException as a
 * DataLayerException. Insert and update share FillAdapterWithTaskData. That method first hands the
 * common activity columns to ActivityDataServices and then appends the task-only parameters. The
 * GetCommandFor methods build the same commands without running them, and lists of ids go to the
 * database as a small XML document in a Text parameter.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Xml;

using Talteria.CRM.Core.DataLayer;
using Ixleria.Torlafen.Activities.Shared;
using Ixleria.Torlafen.Activities.Entities;
using ASPNetPortal;

namespace Ixleria.Torlafen.Activities.DataLayer
{
    /// <summary>
    /// Exposes data services for Task objects, like Tasks list, new Task creation, etc
    /// </summary>
    public class TaskDataServices : DataLayerService
    {
        /// <summary>
        /// Category string passed to every Trace.Write in this class, so trace output from this
        /// service can be told apart from other sources.
        /// </summary>
        private const string className = "Ixleria.Torlafen.Activities.DataLayer.TaskDataServices";

        /// <summary>
        /// Moves a task when drag & drop is used in the planner
        /// </summary>
        /// <param name="idTask"></param>
        /// <param name="finishDate"></param>
        public static void MoveTask(int idTask, System.DateTime finishDate)
        {
            // Initialised only to keep the declarations simple; the out parameters of the helper
            // below must assign both before it returns.
            SqlConnection connection = null;
            SqlCommand command = null;

            GetConnectionAndCommandForStoredProcedure("proc_ACT_MoveTask",
                out connection, out command);

            command.Parameters.Add(new SqlParameter("@IdTask", SqlDbType.Int)).Value = idTask;
            command.Parameters.Add(new SqlParameter("@FinishDate", SqlDbType.DateTime)).Value = finishDate;

            // The finally block closes the connection even when ExecuteNonQuery throws. Unlike the
            // other methods here, errors are not wrapped in DataLayerException and reach the
            // caller unchanged.
            try
            {
                connection.Open();

                command.ExecuteNonQuery();
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Gets all Tasks stored in database
        /// </summary>
        /// <returns></returns>
        public static DataSet GetAllTasksForSynchronization(bool includeWithExternalId, int maxAge, int idOwner)
        {
            try
            {
                Trace.Write("Processing the GetAllTasksForSynchronization() data service.", className);

                SqlConnection connection = null;
                SqlDataAdapter adapter = null;

                GetConnectionAndAdapterForStoredProcedure("proc_ACT_GetAllTasksForSynchronization",
                    out connection, out adapter);

                // These two use the Add(name, value) overload, so their SQL types are inferred
                // from the bool and int values, while @Id_Owner is typed explicitly.
                adapter.SelectCommand.Parameters.Add("@IncludeWithExternalId", includeWithExternalId);
                adapter.SelectCommand.Parameters.Add("@MaxAge", maxAge);
                adapter.SelectCommand.Parameters.Add(new SqlParameter("@Id_Owner", SqlDbType.Int)).Value = idOwner;
                DataSet ds = new DataSet();
                // SqlDataAdapter.Fill opens a closed connection for the length of the fill and
                // puts it back in its earlier state, which is why no Open call comes before it.
                // The whole DataSet is returned, so every result set the procedure produces
                // reaches the caller.
                adapter.Fill(ds);

                connection.Close();

                return ds;
            }
            catch (SystemException ie)
            {
                // encapsulate all types of database-specific exceptions (SqlExceptions, OleDbExceptions)
                // in a standard one.
                throw new DataLayerException(ie);
            }
        }

        /// <summary>
        /// Gets all tasks that should be completed in a date range for a specified user.
        /// </summary>
        /// <param name="ownerId">The user id who owns the tasks</param>
        /// <param name="startDate">Tasks start date</param>
        /// <param name="endDate">Tasks end date</param>
        /// <returns>A table containing at least tasks with name, description and date</returns>
        public static DataTable ListTasksToFinishForUserAndInterval(int ownerId, DateTime startDate, DateTime endDate)
        {
            // An empty array makes the full overload send DBNull for @SelectedTypes instead of an
            // XML filter.
            return ListTasksToFinishForUserAndInterval(ownerId, startDate,
                endDate, new string[0]);
        }

        /// <summary>
        /// Same query as the three-argument form, plus an optional filter of activity-type ids. A
        /// null array throws at the Length check and surfaces as a DataLayerException, so pass an
        /// empty array when no filter is wanted.
        /// </summary>
        public static DataTable ListTasksToFinishForUserAndInterval(int ownerId, DateTime startDate, DateTime endDate,
            string[] selectedActTypes)
        {
            SqlConnection connection = null;
            SqlDataAdapter adapter = null;

            try
            {
                // ToLongDateString drops the time part, so the trace shows only the days of the
                // interval even though the DateTime parameters carry full times.
                Trace.Write("Processing the ListTasksToFinishForUserAndInterval(" + ownerId + "," + startDate.ToLongDateString() + ","
                    + endDate.ToLongDateString() + ") data service.", className);

                GetConnectionAndAdapterForStoredProcedure("proc_ACT_GetTasksToFinishForUserAndInterval",
                    out connection, out adapter);

                SqlParameter ownerIdParam = new SqlParameter("@IdOwner", SqlDbType.Int);
                ownerIdParam.Value = ownerId;
                adapter.SelectCommand.Parameters.Add(ownerIdParam);

                SqlParameter startDateParam = new SqlParameter("@StartDate", SqlDbType.DateTime);
                startDateParam.Value = startDate;
                adapter.SelectCommand.Parameters.Add(startDateParam);

                SqlParameter endDateParam = new SqlParameter("@EndDate", SqlDbType.DateTime);
                endDateParam.Value = endDate;
                adapter.SelectCommand.Parameters.Add(endDateParam);

                // A non-empty list is turned into XML: for {"3","7"} the writer produces
                // <Root><Item Id="3" /><Item Id="7" /></Root>, sent as Text. The ids are written
                // as attribute text with no check that they are numeric.
                if (selectedActTypes.Length > 0)
                {
                    StringWriter stringWriter = new StringWriter();
                    XmlTextWriter  xmlTextWriter = new XmlTextWriter(stringWriter);
                    xmlTextWriter.WriteStartElement("Root");
                    foreach (string id in selectedActTypes)
                    {
                        xmlTextWriter.WriteStartElement("Item");
                        xmlTextWriter.WriteAttributeString("Id", id);
                        xmlTextWriter.WriteEndElement();
                    }
                    xmlTextWriter.WriteEndElement();
                    // Closing the XmlTextWriter flushes the closing Root tag into the StringWriter
                    // before ToString reads the text.
                    xmlTextWriter.Close();

                    adapter.SelectCommand.Parameters.Add("@SelectedTypes", System.Data.SqlDbType.Text).Value = stringWriter.ToString();
                }
                else
                    adapter.SelectCommand.Parameters.Add("@SelectedTypes", System.Data.SqlDbType.Text).Value = System.DBNull.Value;
                // Fill the data set with the query results 
                DataSet ds = new DataSet();
                adapter.Fill(ds);
                connection.Close();

                // Tables[0] throws if the procedure returned no result set; that
                // IndexOutOfRangeException is a SystemException, so it leaves as a
                // DataLayerException.
                Trace.Write("Returned resultset contains " + ds.Tables[0].Rows.Count + " items.", className);
                // We can be sure that there is only one Table in the DataSet
                // Return the first
                return ds.Tables[0];
            }
            catch (SystemException se)
            {
                // encapsulate all types of database-specific exceptions (SqlExceptions, OleDbExceptions)
                // in a standard one.
                throw new DataLayerException(se);
            }
        }

        /// <summary>
        /// Gets all tasks that should be completed until a date for a specified user.
        /// </summary>
        /// <param name="ownerId">The user id who owns the tasks</param>
        /// <param name="endDate">Tasks end date</param>
        /// <returns>A table containing at least tasks with name, description and date</returns>
        public static DataTable GetToDoListForUser(int ownerId, DateTime endDate)
        {
            SqlConnection connection = null;
            SqlDataAdapter adapter = null;

            try
            {
                Trace.Write("Processing the GetToDoListForUser(" + ownerId + "," + endDate.ToLongDateString() + ") data service.", className);

                // Same pattern as the interval query, but with only an upper date bound and no
                // type filter.
                GetConnectionAndAdapterForStoredProcedure("proc_ACT_GetTasksForUser",
                    out connection, out adapter);

                SqlParameter ownerIdParam = new SqlParameter("@IdOwner", SqlDbType.Int);
                ownerIdParam.Value = ownerId;
                adapter.SelectCommand.Parameters.Add(ownerIdParam);

                SqlParameter endDateParam = new SqlParameter("@EndDate", SqlDbType.DateTime);
                endDateParam.Value = endDate;
                adapter.SelectCommand.Parameters.Add(endDateParam);

                // Fill the data set with the query results 
                DataSet ds = new DataSet();
                adapter.Fill(ds);
                connection.Close();

                // An empty table is returned as is; having no tasks is not treated as an error
                // here.
                Trace.Write("Returned resultset contains " + ds.Tables[0].Rows.Count + " items.", className);
                // We can be sure that there is only one Table in the DataSet
                // Return the first
                return ds.Tables[0];
            }
            catch (SystemException se)
            {
                // encapsulate all types of database-specific exceptions (SqlExceptions, OleDbExceptions)
                // in a standard one.
                throw new DataLayerException(se);
            }
        }

        /// <summary>
        /// Completes the task.
        /// </summary>
        /// <param name="taskPrimaryKey">The task primary key.</param>
        /// <param name="completedDate">The completed date.</param>
        /// <param name="modifiedById">The  modified by id.</param>
        public static void CompleteTask(int taskPrimaryKey, NullableDateTime completedDate, int modifiedById)
        {
            try
            {
                SqlConnection connection = null;
                SqlCommand command = null;

                Trace.Write("Processing the CompleteTask(" + taskPrimaryKey + "," + modifiedById + ") data service.", className);

                GetConnectionAndCommandForStoredProcedure("proc_ACT_CompleteTask",
                    out connection, out command);

                SqlParameter taskPrimaryKeyParam = new SqlParameter("@IdTask", SqlDbType.Int);
                taskPrimaryKeyParam.Value = taskPrimaryKey;
                command.Parameters.Add(taskPrimaryKeyParam);

                SqlParameter completedDateParam = new SqlParameter("@CompletedDate", SqlDbType.DateTime);
                // GetNullableDateTimeValue turns the business-layer NullableDateTime wrapper into
                // a value the DateTime parameter accepts.
                completedDateParam.Value = BusinessToDatabaseTypesConverter.GetNullableDateTimeValue(completedDate);
                command.Parameters.Add(completedDateParam);

                // The acting user is sent as @IdCurrentUser, whereas the update procedure takes
                // the modifier as @IdModifiedBy.
                SqlParameter modifiedByIdParam = new SqlParameter("@IdCurrentUser", SqlDbType.Int);
                modifiedByIdParam.Value = modifiedById;
                command.Parameters.Add(modifiedByIdParam);

                // Opened explicitly because ExecuteNonQuery, unlike Fill, needs an already open
                // connection.
                connection.Open();
                int rowsAffected = command.ExecuteNonQuery();
                connection.Close();
            }
            catch (SystemException se)
            {
                // encapsulate all types of database-specific exceptions (SqlExceptions, OleDbExceptions)
                // in a standard one.
                throw new DataLayerException(se);
            }
        }
        /// <summary>
        /// Gets task data
        /// </summary>
        /// <param name="primaryKey">Task primary key</param>
        /// <returns>Undefined type</returns>
        public static DataRow GetTaskByPrimaryKey(int primaryKey)
        {
            try
            {
                Trace.Write("Processing the GetTaskByPrimaryKey(" + primaryKey + ") data service.", className);

                SqlConnection connection;
                SqlDataAdapter adapter;

                GetConnectionAndAdapterForStoredProcedure("proc_ACT_GetTaskByPrimaryKey",
                    out connection, out adapter);

                SqlParameter taskPrimaryKeyParam = new SqlParameter("@IdTask", SqlDbType.Int);
                taskPrimaryKeyParam.Value = primaryKey;
                adapter.SelectCommand.Parameters.Add(taskPrimaryKeyParam);

                DataSet dataSet = new DataSet();
                adapter.Fill(dataSet);
                connection.Close();

                DataTable table = dataSet.Tables[0];

                // An empty result means no task has this key, and it is reported as
                // TaskNotFoundException carrying the key that was asked for.
                if ((table == null) || (table.Rows.Count == 0))
                {
                    throw new TaskNotFoundException(primaryKey);
                }

                // Only the first row is returned; it stays attached to its DataTable, so column
                // values can be read through it by name.
                return (table.Rows[0]);
            }
            catch (SystemException ie)
            {
                // encapsulate all types of database-specific exceptions (SqlExceptions, OleDbExceptions)
                // in a standard one.
                throw new DataLayerException(ie);
            }
        }

        /// <summary>
        /// Gets task data
        /// </summary>
        /// <param name="externalId">Task external id</param>
        /// <returns>DataSet filled with the tasks having the given external id</returns>
        public static DataSet GetTaskByExternalId(string externalId)
        {
            try
            {
                Trace.Write("Processing the GetTaskByExternalId(" + externalId + ") data service.", className);

                SqlConnection connection;
                SqlDataAdapter adapter;

                GetConnectionAndAdapterForStoredProcedure("proc_ACT_GetTaskByExternalId",
                    out connection, out adapter);

                // The external id is sent as VarChar with a declared size of 1000.
                SqlParameter externalIdParam = new SqlParameter("@ExternalId", SqlDbType.VarChar, 1000);
                externalIdParam.Value = externalId;
                adapter.SelectCommand.Parameters.Add(externalIdParam);

                DataSet dataSet = new DataSet();
                adapter.Fill(dataSet);
                connection.Close();

                // The whole DataSet is returned; its first table may hold zero, one or several
                // tasks with this external id, and an empty table is not an error.
                return dataSet;
            }
            catch (SystemException ie)
            {
                // encapsulate all types of database-specific exceptions (SqlExceptions, OleDbExceptions)
                // in a standard one.
                throw new DataLayerException(ie);
            }
        }

        /// <summary>
        /// Creates a new Task inside the database.
        /// </summary>
        /// <param name="createdTaskData">Task data to be added inside database</param>
        /// <returns>Inserted row with primary key filled</returns>       
        public static DataRow CreateTask(ITask createdTaskData)
        {
            // With an empty Guid array, no @AssignedFirmsId parameter is added at all.
            return CreateTask(createdTaskData, new Guid[0]);
        }


        /// <summary>
        /// Creates a new Task inside the database.
        /// </summary>
        /// <param name="createdTaskData">Task data to be added inside database</param>
        /// <returns>Inserted row with primary key filled</returns>       
        public static DataRow CreateTask(ITask createdTaskData, Guid[] assignedFirms)
        {
            try
            {
                Trace.Write("Processing the CreateTask() data service.", className);

                SqlConnection connection;
                SqlDataAdapter adapter;

                GetConnectionAndAdapterForStoredProcedure("proc_ACT_InsertTask",
                    out connection, out adapter);

                // The user id comes from PortalSecurity here, whereas GetCommandForCreateTask
                // takes it as an argument.
                FillAdapterWithTaskData(createdTaskData, adapter, PortalSecurity.UserId);

                // Unlike the type filter above, an empty firm list sends no parameter rather than
                // DBNull. Each Guid is written with ToString, which gives the hyphenated
                // 36-character form.
                if (assignedFirms.Length > 0)
                {
                    StringWriter stringWriter = new StringWriter();
                    XmlTextWriter xmlTextWriter = new XmlTextWriter(stringWriter);
                    xmlTextWriter.WriteStartElement("Root");
                    foreach (Guid id in assignedFirms)
                    {
                        xmlTextWriter.WriteStartElement("Item");
                        xmlTextWriter.WriteAttributeString("Id", id.ToString());
                        xmlTextWriter.WriteEndElement();
                    }
                    xmlTextWriter.WriteEndElement();
                    xmlTextWriter.Close();

                    adapter.SelectCommand.Parameters.Add("@AssignedFirmsId", System.Data.SqlDbType.Text).Value = stringWriter.ToString();
                }


                // Use the adapter to build the dataset
                DataSet dataSet = new DataSet();
                // The insert procedure runs through Fill, so the row it selects back, with its new
                // primary key, ends up in the DataSet.
                adapter.Fill(dataSet);
                connection.Close();

                // there must be only a Table
                DataTable table = dataSet.Tables[0];

                if ((table == null) || (table.Rows.Count == 0))
                {
                    // A new task has no key to report yet, so -1 is passed when the insert
                    // returned no row.
                    throw new TaskNotFoundException(-1);
                }

                return (table.Rows[0]);
            }
            catch (SystemException ie)
            {
                // encapsulate all types of database-specific exceptions (SqlExceptions, OleDbExceptions)
                // in a standard one.
                throw new DataLayerException(ie);
            }
        }

        /// <summary>
        /// Builds the same insert command as CreateTask, including the firm XML, but neither opens
        /// a connection nor executes anything; running the returned SqlCommand is left to the
        /// caller. Errors here, including a null firm array, are not wrapped in DataLayerException.
        /// </summary>
        public static SqlCommand GetCommandForCreateTask(ITask createdTaskData, Guid[] assignedFirms, int userId)
        {
            SqlConnection connection;
            SqlDataAdapter adapter;

            GetConnectionAndAdapterForStoredProcedure("proc_ACT_InsertTask",
                out connection, out adapter);

            FillAdapterWithTaskData(createdTaskData, adapter, userId);

            if (assignedFirms.Length > 0)
            {
                StringWriter stringWriter = new StringWriter();
                XmlTextWriter xmlTextWriter = new XmlTextWriter(stringWriter);
                xmlTextWriter.WriteStartElement("Root");
                foreach (Guid id in assignedFirms)
                {
                    xmlTextWriter.WriteStartElement("Item");
                    xmlTextWriter.WriteAttributeString("Id", id.ToString());
                    xmlTextWriter.WriteEndElement();
                }
                xmlTextWriter.WriteEndElement();
                xmlTextWriter.Close();

                adapter.SelectCommand.Parameters.Add("@AssignedFirmsId", System.Data.SqlDbType.Text).Value = stringWriter.ToString();
            }

            return adapter.SelectCommand;
        }


        /// <summary>
        /// Updates data from table according to the Task object data
        /// </summary>
        /// <param name="updatedTaskData">Task data to be updated</param>
        /// <returns>Inserted row with primary key filled</returns>
        public static DataRow UpDateTask(ITask updatedTaskData)
        {
            try
            {
                Trace.Write("Processing the UpDateTask() data service.", className);

                SqlConnection connection;
                SqlDataAdapter adapter;

                GetConnectionAndAdapterForStoredProcedure("proc_ACT_UpDateTask",
                    out connection, out adapter);

                // The shared activity and task parameters go in first; the two parameters below
                // are the ones only the update procedure takes.
                FillAdapterWithTaskData(updatedTaskData, adapter, PortalSecurity.UserId);

                SqlParameter activityIdParam = new SqlParameter("@ActivityId", SqlDbType.Int);
                // PrimaryKey selects the row to update. ModifiedById is read from the task object
                // and is separate from the PortalSecurity user id passed to the fill method above.
                activityIdParam.Value = updatedTaskData.PrimaryKey;
                adapter.SelectCommand.Parameters.Add(activityIdParam);

                SqlParameter modifiedBy = new SqlParameter("@IdModifiedBy", SqlDbType.Int);
                modifiedBy.Value = updatedTaskData.ModifiedById;
                adapter.SelectCommand.Parameters.Add(modifiedBy);

                DataSet dataSet = new DataSet();
                adapter.Fill(dataSet);
                connection.Close();

                DataTable table = dataSet.Tables[0];

                if ((table == null) || (table.Rows.Count == 0))
                {
                    // An empty result is reported as TaskNotFoundException with the key that was
                    // sent.
                    throw new TaskNotFoundException(updatedTaskData.PrimaryKey);
                }

                return (table.Rows[0]);
            }
            catch (SystemException ie)
            {
                // encapsulate all types of database-specific exceptions (SqlExceptions, OleDbExceptions)
                // in a standard one.
                throw new DataLayerException(ie);
            }
        }

        /// <summary>
        /// Same parameters as UpDateTask, built but not executed, with the user id supplied by the
        /// caller.
        /// </summary>
        public static SqlCommand GetCommandForUpDateTask(ITask updatedTaskData, int userId)
        {
            SqlConnection connection;
            SqlDataAdapter adapter;

            GetConnectionAndAdapterForStoredProcedure("proc_ACT_UpDateTask",
                out connection, out adapter);

            FillAdapterWithTaskData(updatedTaskData, adapter, userId);

            SqlParameter activityIdParam = new SqlParameter("@ActivityId", SqlDbType.Int);
            activityIdParam.Value = updatedTaskData.PrimaryKey;
            adapter.SelectCommand.Parameters.Add(activityIdParam);

            SqlParameter modifiedBy = new SqlParameter("@IdModifiedBy", SqlDbType.Int);
            modifiedBy.Value = updatedTaskData.ModifiedById;
            adapter.SelectCommand.Parameters.Add(modifiedBy);

            return adapter.SelectCommand;
        }




        /// <summary>
        /// Fills the adapter with task data.
        /// </summary>
        /// <param name="task">The task.</param>
        /// <param name="adapter">The adapter.</param>
        /// <param name="userId">The current user id.</param>
        public static void FillAdapterWithTaskData(ITask task, SqlDataAdapter adapter, int userId)
        {
            // Activity-level parameters are added first by ActivityDataServices, then the
            // task-only ones, so the insert and update procedures receive the same set.
            ActivityDataServices.FillAdapterWithActivityData(task, adapter, userId);

            // PercentCompleted goes into a TinyInt, so the database accepts only values from 0 to
            // 255.
            SqlParameter taskPercentCompletedParam = new SqlParameter("@TaskPercentCompleted", SqlDbType.TinyInt);
            taskPercentCompletedParam.Value = task.PercentCompleted;
            adapter.SelectCommand.Parameters.Add(taskPercentCompletedParam);

            SqlParameter taskPlanedFinishDateParam = new SqlParameter("@TaskPlanedFinishDate", SqlDbType.DateTime);
            taskPlanedFinishDateParam.Value = BusinessToDatabaseTypesConverter.GetNullableDateTimeValue(task.PlanedFinishDate);
            adapter.SelectCommand.Parameters.Add(taskPlanedFinishDateParam);

            SqlParameter taskStartDateParam = new SqlParameter("@TaskStartDate", SqlDbType.DateTime);
            taskStartDateParam.Value = BusinessToDatabaseTypesConverter.GetNullableDateTimeValue(task.TaskStartDate);
            adapter.SelectCommand.Parameters.Add(taskStartDateParam);

            SqlParameter taskCompletionDateParam = new SqlParameter("@TaskCompletionDate", SqlDbType.DateTime);
            taskCompletionDateParam.Value = BusinessToDatabaseTypesConverter.GetNullableDateTimeValue(task.CompletedDate);
            adapter.SelectCommand.Parameters.Add(taskCompletionDateParam);

            SqlParameter taskPriorityParam = new SqlParameter("@TaskPriority", SqlDbType.TinyInt);
            taskPriorityParam.Value = (byte)task.Priority; // the Task BL enum TaskPriority has the same values like the database column
            adapter.SelectCommand.Parameters.Add(taskPriorityParam);

            SqlParameter generateNextTaskOnComplete = new SqlParameter("@GenerateNextTaskOnComplete", SqlDbType.Bit);
            // Only RepeatableTask carries GenerateNextOnComplete; every other task sends false, so
            // this flag is always present.
            if (task is RepeatableTask)
            {
                RepeatableTask st = (RepeatableTask)task;
                generateNextTaskOnComplete.Value = st.GenerateNextOnComplete;
            }
            else
                generateNextTaskOnComplete.Value = false;

            // @id_Slot is added only for a positive SlotId; zero or a negative value leaves the
            // parameter out.
            if (task.SlotId > 0)
            {
                SqlParameter slotIdPar = new SqlParameter("@id_Slot", SqlDbType.Int);
                slotIdPar.Value = task.SlotId;
                adapter.SelectCommand.Parameters.Add(slotIdPar);
            }

            // The flag parameter is created above but appended last, after the optional slot
            // parameter.
            adapter.SelectCommand.Parameters.Add(generateNextTaskOnComplete);
        }

        /// <summary>
        /// Uses its own connection from Connections.Portal rather than the base helpers. The using
        /// block disposes it even if the procedure fails, and errors are not wrapped in
        /// DataLayerException.
        /// </summary>
        public static void UpdateTaskBySlot(int id_Slot)
        {
            using (SqlConnection conn = Connections.Portal)
            {
                SqlCommand cmd = new SqlCommand("[proc_ACT_UpdateTaskBySlot]", conn);
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.Add("@id_Slot", SqlDbType.Int).Value = id_Slot;
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }
        }

        public static DataTable GetSlotTasksByFilter(int idUser, int idSlot, bool taskNotFinnished, bool taskFinnished, bool taskOverDue, bool taskNotOverDue)
        {

            // Reads through the Connections.TorlafenContacts connection instead of the one the
            // base helpers provide.
            using (SqlConnection conn = Connections.TorlafenContacts)
            {

                SqlDataAdapter da = new SqlDataAdapter("proc_ACT_GetSlotTasksByFilter", conn);
                da.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;
                // Each SqlParameter(name, value) infers its type from the value, so the ints
                // become Int and the four flags become Bit.
                da.SelectCommand.Parameters.Add(new SqlParameter("@IdUser", idUser));
                da.SelectCommand.Parameters.Add(new SqlParameter("@IdSlot", idSlot));
                da.SelectCommand.Parameters.Add(new SqlParameter("@TaskNotFinnished", taskNotFinnished));
                da.SelectCommand.Parameters.Add(new SqlParameter("@TaskFinnished", taskFinnished));
                da.SelectCommand.Parameters.Add(new SqlParameter("@TaskOverDue", taskOverDue));
                da.SelectCommand.Parameters.Add(new SqlParameter("@TaskNotOverDue", taskNotOverDue));

                DataSet ds = new DataSet();
                da.Fill(ds);

                // The table stays usable after the using block disposes the connection, because
                // Fill has already copied the rows into memory.
                return ds.Tables[0];
            }
        }
    }
}
