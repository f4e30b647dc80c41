/*
 * Reads and writes a person's weekly labour hours through two stored procedures, using a
 * connection and adapter obtained from the inherited GetConnectionAndAdapterForStoredProcedure.
 * GetCalendarForPerson runs the calendar procedure for one person id and returns its first result
 * table. SaveLabourHours turns a LabourHours object into a From/To parameter pair for each of
 * three time ranges on each of five days, Days[0] to Days[4], sent under the Monday to Friday
 * names, and returns the first row the procedure yields. Both methods catch any SystemException,
 * which includes SqlException and indexing errors, and rethrow it wrapped in a DataLayerException.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using ASPNetPortal;
using Talteria.CRM.Core.DataLayer;
using Ixleria.Torlafen.Contacts.Support;
using Pharma.Entities;


namespace Pharma.DataLayer
{
    /// <summary>
    /// Summary description for LabourHoursDataLayer.
    /// </summary>
    public class LabourHoursDataLayer : DataLayerService
    {
        /// <summary>
        /// Category string passed to every Trace.Write in this class, so its messages can be
        /// filtered together.
        /// </summary>
        private const string className = "Pharma.LabourHoursDataLayer";

        public LabourHoursDataLayer()
        {
        }

        /// <summary>
        /// Returns the first result table of proc_PHARMA_GetLabourCalendar for the given person;
        /// the rows and columns are whatever the procedure selects.
        /// </summary>
        public static DataTable GetCalendarForPerson(Guid personId)
        {
            try
            {
                Trace.Write("Processing the GetCalendarForPerson() data service.", className);

                SqlConnection connection;
                SqlDataAdapter sqlAdapter;

                // The helper hands back both objects through out parameters; every parameter below
                // is added to the adapter's SelectCommand.
                GetConnectionAndAdapterForStoredProcedure("proc_PHARMA_GetLabourCalendar", out connection, out sqlAdapter);

                SqlParameter idParameter = new SqlParameter( "@IdPerson", SqlDbType.UniqueIdentifier);
                idParameter.Value = personId;
                sqlAdapter.SelectCommand.Parameters.Add(idParameter);
               
                DataSet daDataSet = new DataSet();

                // Fill runs the procedure. If it returns no result set, the Tables[0] reads below
                // throw IndexOutOfRangeException, which the catch rethrows as a
                // DataLayerException.
                sqlAdapter.Fill(daDataSet);

                // No using block owns this connection, so it is closed explicitly once Fill has
                // finished.
                connection.Close();

                // Logs the row count under the class category before the table is returned.
                Trace.Write("Returned resultset contains " + daDataSet.Tables[0].Rows.Count + " items.", className);

                return daDataSet.Tables[0];
            }
            catch (SystemException exception)
            {
                // SqlException, IndexOutOfRangeException and NullReferenceException all derive
                // from SystemException, so they reach callers wrapped here. Exceptions of other
                // types pass through unchanged.
                throw new DataLayerException(exception);
            }
        }

		/// <summary>
		/// Overload for callers holding a plain Guid. It converts the headquarters key with
		/// Functions.ConvertToNullableGuid and delegates to the NullableGuid overload, which builds
		/// all the parameters.
		/// </summary>
		static public DataRow SaveLabourHours(Guid doctorPrimaryKey, Guid HQPrimaryKey, LabourHours labourHours)
		{
			return SaveLabourHours(doctorPrimaryKey, Functions.ConvertToNullableGuid(HQPrimaryKey), labourHours);
		}

		static public DataRow SaveLabourHours(Guid doctorPrimaryKey, NullableGuid HQPrimaryKey, LabourHours labourHours)
        {
            try
            {
                Trace.Write("Processing the SaveLabourHours() data service.", className);

                SqlConnection connection;
                SqlDataAdapter sqlAdapter;

                GetConnectionAndAdapterForStoredProcedure("proc_PHARMA_SaveLabourHours", out connection, out sqlAdapter);

				SqlParameter doctorId = new SqlParameter("@IdPerson", SqlDbType.UniqueIdentifier);
				doctorId.Value = doctorPrimaryKey;
				sqlAdapter.SelectCommand.Parameters.Add(doctorId);
				// @IdHQ is added only when a headquarters key is present. When the key is null,
				// the parameter is left out of the call entirely rather than sent as DBNull.
				if (!HQPrimaryKey.IsNull) 
				{
					SqlParameter HQId = new SqlParameter("@IdHQ", SqlDbType.UniqueIdentifier);
					HQId.Value = HQPrimaryKey.ToGuid();
					sqlAdapter.SelectCommand.Parameters.Add(HQId);
				}
                
				//Monday
				SqlParameter MondayFromOne;
				SqlParameter MondayToOne;

				// Every time slot follows the same rule. An empty range sends DBNull for both
				// ends; otherwise Starts and Ends are sent as their ToString text. So a slot's
				// From and To are always both set or both null; a filled first range with an empty
				// second range sends two strings and then two nulls.
				if (labourHours.Days[0].Hours1.IsEmpty)
				{
					MondayFromOne = new SqlParameter("@MondayFrom1", SqlDbType.NVarChar);
					MondayFromOne.Value = System.DBNull.Value;
					MondayToOne = new SqlParameter("@MondayTo1", SqlDbType.NVarChar);
					MondayToOne.Value = System.DBNull.Value;
				}
				else
				{
					// Writes the Monday first range to the debug listeners. Debug calls are
					// compiled out of builds without the DEBUG symbol, and they never change the
					// values sent.
					Debug.WriteLine(labourHours.Days[0].Hours1.Starts.ToString());
					Debug.WriteLine(labourHours.Days[0].Hours1.Ends.ToString());

					MondayFromOne = new SqlParameter("@MondayFrom1", SqlDbType.NVarChar);
					MondayFromOne.Value = labourHours.Days[0].Hours1.Starts.ToString();
					MondayToOne = new SqlParameter("@MondayTo1", SqlDbType.NVarChar);
					MondayToOne.Value = labourHours.Days[0].Hours1.Ends.ToString();
				}

				// Both branches create the same two parameters, so one pair of Add calls serves
				// either case. Each name must match a parameter of proc_PHARMA_SaveLabourHours.
				sqlAdapter.SelectCommand.Parameters.Add(MondayFromOne);
				sqlAdapter.SelectCommand.Parameters.Add(MondayToOne);
				
				SqlParameter MondayFromTwo;
				SqlParameter MondayToTwo;

				// The second range of the day is handled independently of the first, so either can
				// be empty on its own.
				if (labourHours.Days[0].Hours2.IsEmpty)
				{
					MondayFromTwo = new SqlParameter("@MondayFrom2", SqlDbType.NVarChar);
					MondayFromTwo.Value = System.DBNull.Value;
					MondayToTwo = new SqlParameter("@MondayTo2", SqlDbType.NVarChar);
					MondayToTwo.Value = System.DBNull.Value;
				}
				else
				{
					Debug.WriteLine(labourHours.Days[0].Hours2.Starts.ToString());
					Debug.WriteLine(labourHours.Days[0].Hours2.Ends.ToString());

					MondayFromTwo = new SqlParameter("@MondayFrom2", SqlDbType.NVarChar);
					MondayFromTwo.Value = labourHours.Days[0].Hours2.Starts.ToString();
					MondayToTwo = new SqlParameter("@MondayTo2", SqlDbType.NVarChar);
					MondayToTwo.Value = labourHours.Days[0].Hours2.Ends.ToString();
				}
                       
				sqlAdapter.SelectCommand.Parameters.Add(MondayFromTwo);
				sqlAdapter.SelectCommand.Parameters.Add(MondayToTwo);
				
				SqlParameter MondayOptimalFrom;
				SqlParameter MondayOptimalTo;

				// OptimalHours is a third range per day, separate from Hours1 and Hours2. It is
				// sent, or sent as DBNull, whether or not the working ranges are empty.
				if (labourHours.Days[0].OptimalHours.IsEmpty)
				{
					MondayOptimalFrom = new SqlParameter("@MondayOptimalFrom", SqlDbType.NVarChar);
					MondayOptimalFrom.Value = System.DBNull.Value;
					MondayOptimalTo = new SqlParameter("@MondayOptimalTo", SqlDbType.NVarChar);
					MondayOptimalTo.Value = System.DBNull.Value;
				}
				else
				{
					MondayOptimalFrom = new SqlParameter("@MondayOptimalFrom", SqlDbType.NVarChar);
					MondayOptimalFrom.Value = labourHours.Days[0].OptimalHours.Starts.ToString();
					MondayOptimalTo = new SqlParameter("@MondayOptimalTo", SqlDbType.NVarChar);
					MondayOptimalTo.Value = labourHours.Days[0].OptimalHours.Ends.ToString();
				}
                       
				sqlAdapter.SelectCommand.Parameters.Add(MondayOptimalFrom);
				sqlAdapter.SelectCommand.Parameters.Add(MondayOptimalTo);

                //Tuesday
				SqlParameter TuesdayFromOne;
				SqlParameter TuesdayToOne;

				// Tuesday repeats the Monday pattern on Days[1], and Wednesday to Friday continue
				// with Days[2] to Days[4]. A further day would need its own block reading the next
				// index, with names the procedure declares.
				if (labourHours.Days[1].Hours1.IsEmpty)
				{
					TuesdayFromOne = new SqlParameter("@TuesdayFrom1", SqlDbType.NVarChar);
					TuesdayFromOne.Value = System.DBNull.Value;
					TuesdayToOne = new SqlParameter("@TuesdayTo1", SqlDbType.NVarChar);
					TuesdayToOne.Value = System.DBNull.Value;
				}
				else
				{
					TuesdayFromOne = new SqlParameter("@TuesdayFrom1", SqlDbType.NVarChar);
					TuesdayFromOne.Value = labourHours.Days[1].Hours1.Starts.ToString();
					TuesdayToOne = new SqlParameter("@TuesdayTo1", SqlDbType.NVarChar);
					TuesdayToOne.Value = labourHours.Days[1].Hours1.Ends.ToString();
				}

				sqlAdapter.SelectCommand.Parameters.Add(TuesdayFromOne);
				sqlAdapter.SelectCommand.Parameters.Add(TuesdayToOne);
				
				SqlParameter TuesdayFromTwo;
				SqlParameter TuesdayToTwo;

				// Second Tuesday range; the same empty-to-DBNull rule applies.
				if (labourHours.Days[1].Hours2.IsEmpty)
				{
					TuesdayFromTwo = new SqlParameter("@TuesdayFrom2", SqlDbType.DateTime);
					TuesdayFromTwo.Value = System.DBNull.Value;
					TuesdayToTwo = new SqlParameter("@TuesdayTo2", SqlDbType.DateTime);
					TuesdayToTwo.Value = System.DBNull.Value;
				}
				else
				{
					TuesdayFromTwo = new SqlParameter("@TuesdayFrom2", SqlDbType.DateTime);
					TuesdayFromTwo.Value = labourHours.Days[1].Hours2.Starts.ToString();
					TuesdayToTwo = new SqlParameter("@TuesdayTo2", SqlDbType.DateTime);
					TuesdayToTwo.Value = labourHours.Days[1].Hours2.Ends.ToString();
				}
            
                sqlAdapter.SelectCommand.Parameters.Add(TuesdayFromTwo);
				sqlAdapter.SelectCommand.Parameters.Add(TuesdayToTwo);

				SqlParameter TuesdayOptimalFrom;
				SqlParameter TuesdayOptimalTo;

				if (labourHours.Days[1].OptimalHours.IsEmpty)
				{
					TuesdayOptimalFrom = new SqlParameter("@TuesdayOptimalFrom", SqlDbType.DateTime);
					TuesdayOptimalFrom.Value = System.DBNull.Value;
					TuesdayOptimalTo = new SqlParameter("@TuesdayOptimalTo", SqlDbType.DateTime);
					TuesdayOptimalTo.Value = System.DBNull.Value;
				}
				else
				{
					TuesdayOptimalFrom = new SqlParameter("@TuesdayOptimalFrom", SqlDbType.DateTime);
					TuesdayOptimalFrom.Value = labourHours.Days[1].OptimalHours.Starts.ToString();
					TuesdayOptimalTo = new SqlParameter("@TuesdayOptimalTo", SqlDbType.DateTime);
					TuesdayOptimalTo.Value = labourHours.Days[1].OptimalHours.Ends.ToString();
				}
                       
				sqlAdapter.SelectCommand.Parameters.Add(TuesdayOptimalFrom);
				sqlAdapter.SelectCommand.Parameters.Add(TuesdayOptimalTo);

                //Wednesday
				SqlParameter WednesdayFromOne;
				SqlParameter WednesdayToOne;

				// Wednesday reads Days[2], with the same three ranges and the same null rule.
				if (labourHours.Days[2].Hours1.IsEmpty)
				{
					WednesdayFromOne = new SqlParameter("@WednesdayFrom1", SqlDbType.DateTime);
					WednesdayFromOne.Value = System.DBNull.Value;
					WednesdayToOne = new SqlParameter("@WednesdayTo1", SqlDbType.DateTime);
					WednesdayToOne.Value = System.DBNull.Value;
				}
				else
				{
					WednesdayFromOne = new SqlParameter("@WednesdayFrom1", SqlDbType.DateTime);
					WednesdayFromOne.Value = labourHours.Days[2].Hours1.Starts.ToString();
					WednesdayToOne = new SqlParameter("@WednesdayTo1", SqlDbType.DateTime);
					WednesdayToOne.Value = labourHours.Days[2].Hours1.Ends.ToString();
				}

				sqlAdapter.SelectCommand.Parameters.Add(WednesdayFromOne);
				sqlAdapter.SelectCommand.Parameters.Add(WednesdayToOne);
				
				SqlParameter WednesdayFromTwo;
				SqlParameter WednesdayToTwo;

				if (labourHours.Days[2].Hours2.IsEmpty)
				{
					WednesdayFromTwo = new SqlParameter("@WednesdayFrom2", SqlDbType.DateTime);
					WednesdayFromTwo.Value = System.DBNull.Value;
					WednesdayToTwo = new SqlParameter("@WednesdayTo2", SqlDbType.DateTime);
					WednesdayToTwo.Value = System.DBNull.Value;
				}
				else
				{
					WednesdayFromTwo = new SqlParameter("@WednesdayFrom2", SqlDbType.DateTime);
					WednesdayFromTwo.Value = labourHours.Days[2].Hours2.Starts.ToString();
					WednesdayToTwo = new SqlParameter("@WednesdayTo2", SqlDbType.DateTime);
					WednesdayToTwo.Value = labourHours.Days[2].Hours2.Ends.ToString();
				}
            
				sqlAdapter.SelectCommand.Parameters.Add(WednesdayFromTwo);
				sqlAdapter.SelectCommand.Parameters.Add(WednesdayToTwo);

				SqlParameter WednesdayOptimalFrom;
				SqlParameter WednesdayOptimalTo;

				if (labourHours.Days[2].OptimalHours.IsEmpty)
				{
					WednesdayOptimalFrom = new SqlParameter("@WednesdayOptimalFrom", SqlDbType.DateTime);
					WednesdayOptimalFrom.Value = System.DBNull.Value;
					WednesdayOptimalTo = new SqlParameter("@WednesdayOptimalTo", SqlDbType.DateTime);
					WednesdayOptimalTo.Value = System.DBNull.Value;
				}
				else
				{
					WednesdayOptimalFrom = new SqlParameter("@WednesdayOptimalFrom", SqlDbType.DateTime);
					WednesdayOptimalFrom.Value = labourHours.Days[2].OptimalHours.Starts.ToString();
					WednesdayOptimalTo = new SqlParameter("@WednesdayOptimalTo", SqlDbType.DateTime);
					WednesdayOptimalTo.Value = labourHours.Days[2].OptimalHours.Ends.ToString();
				}
                       
				sqlAdapter.SelectCommand.Parameters.Add(WednesdayOptimalFrom);
				sqlAdapter.SelectCommand.Parameters.Add(WednesdayOptimalTo);
                
                //Thursday
				SqlParameter ThursdayFromOne;
				SqlParameter ThursdayToOne;

				// Thursday reads Days[3], following the same six-parameter pattern.
				if (labourHours.Days[3].Hours1.IsEmpty)
				{
					ThursdayFromOne = new SqlParameter("@ThursdayFrom1", SqlDbType.DateTime);
					ThursdayFromOne.Value = System.DBNull.Value;
					ThursdayToOne = new SqlParameter("@ThursdayTo1", SqlDbType.DateTime);
					ThursdayToOne.Value = System.DBNull.Value;
				}
				else
				{
					ThursdayFromOne = new SqlParameter("@ThursdayFrom1", SqlDbType.DateTime);
					ThursdayFromOne.Value = labourHours.Days[3].Hours1.Starts.ToString();
					ThursdayToOne = new SqlParameter("@ThursdayTo1", SqlDbType.DateTime);
					ThursdayToOne.Value = labourHours.Days[3].Hours1.Ends.ToString();
				}

				sqlAdapter.SelectCommand.Parameters.Add(ThursdayFromOne);
				sqlAdapter.SelectCommand.Parameters.Add(ThursdayToOne);
				
				SqlParameter ThursdayFromTwo;
				SqlParameter ThursdayToTwo;

				if (labourHours.Days[3].Hours2.IsEmpty)
				{
					ThursdayFromTwo = new SqlParameter("@ThursdayFrom2", SqlDbType.DateTime);
					ThursdayFromTwo.Value = System.DBNull.Value;
					ThursdayToTwo = new SqlParameter("@ThursdayTo2", SqlDbType.DateTime);
					ThursdayToTwo.Value = System.DBNull.Value;
				}
				else
				{
					ThursdayFromTwo = new SqlParameter("@ThursdayFrom2", SqlDbType.DateTime);
					ThursdayFromTwo.Value = labourHours.Days[3].Hours2.Starts.ToString();
					ThursdayToTwo = new SqlParameter("@ThursdayTo2", SqlDbType.DateTime);
					ThursdayToTwo.Value = labourHours.Days[3].Hours2.Ends.ToString();
				}
            
				sqlAdapter.SelectCommand.Parameters.Add(ThursdayFromTwo);
				sqlAdapter.SelectCommand.Parameters.Add(ThursdayToTwo);

				SqlParameter ThursdayOptimalFrom;
				SqlParameter ThursdayOptimalTo;

				if (labourHours.Days[3].OptimalHours.IsEmpty)
				{
					ThursdayOptimalFrom = new SqlParameter("@ThursdayOptimalFrom", SqlDbType.DateTime);
					ThursdayOptimalFrom.Value = System.DBNull.Value;
					ThursdayOptimalTo = new SqlParameter("@ThursdayOptimalTo", SqlDbType.DateTime);
					ThursdayOptimalTo.Value = System.DBNull.Value;
				}
				else
				{
					ThursdayOptimalFrom = new SqlParameter("@ThursdayOptimalFrom", SqlDbType.DateTime);
					ThursdayOptimalFrom.Value = labourHours.Days[3].OptimalHours.Starts.ToString();
					ThursdayOptimalTo = new SqlParameter("@ThursdayOptimalTo", SqlDbType.DateTime);
					ThursdayOptimalTo.Value = labourHours.Days[3].OptimalHours.Ends.ToString();
				}
                       
				sqlAdapter.SelectCommand.Parameters.Add(ThursdayOptimalFrom);
				sqlAdapter.SelectCommand.Parameters.Add(ThursdayOptimalTo);

                //Friday
				SqlParameter FridayFromOne;
				SqlParameter FridayToOne;

				// Friday reads Days[4], the last index read. A Days collection with fewer than
				// five entries fails here or earlier with IndexOutOfRangeException, which is
				// wrapped by the catch.
				if (labourHours.Days[4].Hours1.IsEmpty)
				{
					FridayFromOne = new SqlParameter("@FridayFrom1", SqlDbType.DateTime);
					FridayFromOne.Value = System.DBNull.Value;
					FridayToOne = new SqlParameter("@FridayTo1", SqlDbType.DateTime);
					FridayToOne.Value = System.DBNull.Value;
				}
				else
				{
					FridayFromOne = new SqlParameter("@FridayFrom1", SqlDbType.DateTime);
					FridayFromOne.Value = labourHours.Days[4].Hours1.Starts.ToString();
					FridayToOne = new SqlParameter("@FridayTo1", SqlDbType.DateTime);
					FridayToOne.Value = labourHours.Days[4].Hours1.Ends.ToString();
				}

				sqlAdapter.SelectCommand.Parameters.Add(FridayFromOne);
				sqlAdapter.SelectCommand.Parameters.Add(FridayToOne);
				
				SqlParameter FridayFromTwo;
				SqlParameter FridayToTwo;

				if (labourHours.Days[4].Hours2.IsEmpty)
				{
					FridayFromTwo = new SqlParameter("@FridayFrom2", SqlDbType.DateTime);
					FridayFromTwo.Value = System.DBNull.Value;
					FridayToTwo = new SqlParameter("@FridayTo2", SqlDbType.DateTime);
					FridayToTwo.Value = System.DBNull.Value;
				}
				else
				{
					FridayFromTwo = new SqlParameter("@FridayFrom2", SqlDbType.DateTime);
					FridayFromTwo.Value = labourHours.Days[4].Hours2.Starts.ToString();
					FridayToTwo = new SqlParameter("@FridayTo2", SqlDbType.DateTime);
					FridayToTwo.Value = labourHours.Days[4].Hours2.Ends.ToString();
				}
            
				sqlAdapter.SelectCommand.Parameters.Add(FridayFromTwo);
				sqlAdapter.SelectCommand.Parameters.Add(FridayToTwo);

				SqlParameter FridayOptimalFrom;
				SqlParameter FridayOptimalTo;

				// The Friday optimal range completes the 30 day parameters before the call runs.
				if (labourHours.Days[4].OptimalHours.IsEmpty)
				{
					FridayOptimalFrom = new SqlParameter("@FridayOptimalFrom", SqlDbType.DateTime);
					FridayOptimalFrom.Value = System.DBNull.Value;
					FridayOptimalTo = new SqlParameter("@FridayOptimalTo", SqlDbType.DateTime);
					FridayOptimalTo.Value = System.DBNull.Value;
				}
				else
				{
					FridayOptimalFrom = new SqlParameter("@FridayOptimalFrom", SqlDbType.DateTime);
					FridayOptimalFrom.Value = labourHours.Days[4].OptimalHours.Starts.ToString();
					FridayOptimalTo = new SqlParameter("@FridayOptimalTo", SqlDbType.DateTime);
					FridayOptimalTo.Value = labourHours.Days[4].OptimalHours.Ends.ToString();
				}
                       
				sqlAdapter.SelectCommand.Parameters.Add(FridayOptimalFrom);
				sqlAdapter.SelectCommand.Parameters.Add(FridayOptimalTo);
				
                DataSet daDataSet = new DataSet();

                // Executing the save through Fill lets the procedure return a result set, which
                // becomes the method's return value.
                sqlAdapter.Fill(daDataSet);

                connection.Close();

                // Logs the row count; it reads Tables[0], so a procedure that returns no result
                // set fails here and is wrapped by the catch.
                Trace.Write("Returned resultset contains " + daDataSet.Tables[0].Rows.Count + " items.", className);

                DataTable dt = daDataSet.Tables[0];
                // Only the first row is returned. If the procedure returns an empty table, Rows[0]
                // throws IndexOutOfRangeException, and the catch rethrows it as a
                // DataLayerException.
                return dt.Rows[0];
            }
            catch (SystemException exception)
            {
                throw new DataLayerException(exception);
            }
        }
    }
}
