/*
 * Reads and saves a representative's targeting plans by month, by quarter and by year through
 * stored procedures, and checks whether a doctor is active for a representative. Every method is
 * static and follows one pattern. The DataLayerService helper supplies a connection with an
 * adapter or command bound to the named procedure, and typed parameters are added to it. Reads
 * fill a DataSet and return its first table. Writes open the connection, run ExecuteNonQuery, and
 * close and dispose the connection in finally. A SystemException raised on the way is rethrown
 * wrapped in DataLayerException.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Talteria.CRM.Core.DataLayer;

namespace Pharma.DataLayer
{
    public class TargetingDataLayer: DataLayerService
    {
        private const string className = "Ixleria.Torlafen.Contacts.DataLayer.ALDERENPharma.TargetingDataLayer";

        /// <summary>
        /// Turns the procedure's Result column into a bool. A Result of 3 gives true, and 0 or a
        /// negative value gives false. No rows or a DBNull Result also give false.
        /// </summary>
        public static bool IsActiveDoctorForRepresentantTargeting(int id_Representant, Guid id_Contact)
        {
            try
            {
                SqlConnection conn;
                SqlDataAdapter adapter;

                // The helper returns the connection and an adapter whose SelectCommand is bound to
                // the procedure, so parameters are added to that SelectCommand.
                DataLayerService.GetConnectionAndAdapterForStoredProcedure(
                    "proc_PHARMA_IsActiveDoctorForRepresentant",
                    out conn,
                    out adapter);

                // The representative goes in as @UserId here, but as @userID or @id_Representant
                // elsewhere in this class, and each name must match its procedure's declared
                // parameter.
                SqlParameter sqlParam = new SqlParameter("@UserId", SqlDbType.Int);
                sqlParam.Value = id_Representant;
                adapter.SelectCommand.Parameters.Add(sqlParam);

                sqlParam = new SqlParameter("@id_Contact", SqlDbType.UniqueIdentifier);
                sqlParam.Value = id_Contact;
                adapter.SelectCommand.Parameters.Add(sqlParam);

                DataSet ds = new DataSet();
                // Fill opens a closed connection itself and restores its state afterwards, so no
                // explicit Open is needed on adapter paths.
                adapter.Fill(ds);

                conn.Close();
                // If the procedure returns no result set, Tables[0] throws
                // IndexOutOfRangeException, which is a SystemException, so the caller gets
                // DataLayerException instead of false.
                DataTable dataTable = ds.Tables[0];
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    DataRow dataRow = dataTable.Rows[0];
                    if (dataRow != null && !dataRow.IsNull("Result"))
                    {
                        // Parsing the ToString text accepts any integer SQL type. A non-numeric
                        // text throws FormatException and a value beyond Int32 throws
                        // OverflowException, and both are wrapped below.
                        int calculatedTargetsCount = Int32.Parse(dataRow["Result"].ToString());
                        return (calculatedTargetsCount > 0);
                    }
                }
                return false;
            }
            catch (SystemException e)
            {
                throw new DataLayerException(e);
            }
        }

        #region Targeting of months

        /// <summary>
        /// Returns the month plan table for one representative, year and doctor. Besides these
        /// filters, the procedure receives row labels from entity classes. The null specialization
        /// id comes from TargetingQuarter.NullRowId and the null potential id from
        /// TargetingYearExtended.NullRowId, so changing those constants changes what is sent here.
        /// </summary>
        public static DataTable GetTargetingMonth(int id_Representant, int year, Guid id_Contact)
		{
			try
			{
				SqlConnection conn;
				SqlDataAdapter adapter;

				DataLayerService.GetConnectionAndAdapterForStoredProcedure(
					"proc_PHARMA_GetTargetingMonthExtended",
					out conn,
					out adapter);

				SqlParameter sqlParam = new SqlParameter("@userID", SqlDbType.Int);
				sqlParam.Value = id_Representant;
				adapter.SelectCommand.Parameters.Add(sqlParam);

				sqlParam = new SqlParameter("@Year", SqlDbType.Int);
				sqlParam.Value = year;
				adapter.SelectCommand.Parameters.Add(sqlParam);

                sqlParam = new SqlParameter("@DoctorID", SqlDbType.UniqueIdentifier);
				sqlParam.Value = id_Contact;
				adapter.SelectCommand.Parameters.Add(sqlParam);

				// The sum row id is the fixed value 100, while its description below is read from
				// TargetingMonth.
				sqlParam = new SqlParameter("@SumRowId", SqlDbType.Int);
				sqlParam.Value = 100;
				adapter.SelectCommand.Parameters.Add(sqlParam);

				// SqlClient cuts a string longer than the declared size of 20 before sending it.
				sqlParam = new SqlParameter("@SumRowDesc", SqlDbType.NVarChar, 20);
				sqlParam.Value = Pharma.Entities.TargetingMonth.SumRowDesc;
				adapter.SelectCommand.Parameters.Add(sqlParam);

				sqlParam = new SqlParameter("@NullSpecId", SqlDbType.Int);
				sqlParam.Value = Pharma.Entities.TargetingQuarter.NullRowId;
				adapter.SelectCommand.Parameters.Add(sqlParam);

				// Typed Char(2), so a longer value is cut to two characters.
				sqlParam = new SqlParameter("@NullPotentialId", SqlDbType.Char, 2);
				sqlParam.Value = Pharma.Entities.TargetingYearExtended.NullRowId;
				adapter.SelectCommand.Parameters.Add(sqlParam);

                DataSet ds = new DataSet();
				adapter.Fill(ds);

				conn.Close();
                // Only the first table is returned, and any further result sets in the DataSet are
                // not returned.
                return ds.Tables[0];
			}
			catch(SystemException e)
			{
				throw new DataLayerException(e);
			}
		}

        /// <summary>
        /// Saves both monthly plan figures, PCT and Keppra, for one representative, year, month and
        /// doctor in a single call. No range check is made on month, so any value reaches the
        /// procedure.
        /// </summary>
        public static void UpdateTargetingMonth(int id_Representant, int year, int month, Guid id_Doctor, int monthPlanPCT, int monthPlanKeppra)
        {
            // Starts as null so the finally block can tell whether the helper supplied a
            // connection before a failure.
            SqlConnection conn = null;

            try
            {
                SqlCommand sqlCmd;

                // This helper returns a command instead of an adapter. That command is used for
                // writes and for the scalar read.
                DataLayerService.GetConnectionAndCommandForStoredProcedure(
                    "proc_PHARMA_SaveTargetingMonthBoth",
                    out conn,
                    out sqlCmd);

                SqlParameter sqlParam = new SqlParameter("@id_Representant", SqlDbType.Int);
                sqlParam.Value = id_Representant;
                sqlCmd.Parameters.Add(sqlParam);

                sqlParam = new SqlParameter("@Year", SqlDbType.Int);
                sqlParam.Value = year;
                sqlCmd.Parameters.Add(sqlParam);

                sqlParam = new SqlParameter("@Month", SqlDbType.Int);
                sqlParam.Value = month;
                sqlCmd.Parameters.Add(sqlParam);

                sqlParam = new SqlParameter("@id_Doctor", SqlDbType.UniqueIdentifier);
                sqlParam.Value = id_Doctor;
                sqlCmd.Parameters.Add(sqlParam);

                sqlParam = new SqlParameter("@MonthPlanPCT", SqlDbType.Int);
                sqlParam.Value = monthPlanPCT;
                sqlCmd.Parameters.Add(sqlParam);

                sqlParam = new SqlParameter("@MonthPlanKeppra", SqlDbType.Int);
                sqlParam.Value = monthPlanKeppra;
                sqlCmd.Parameters.Add(sqlParam);

                // ExecuteNonQuery, unlike Fill, needs an open connection, so Open must come before
                // execution.
                conn.Open();

                // The row count stays local, so callers learn of failure only through the wrapped
                // exception.
                int rowsAffected = sqlCmd.ExecuteNonQuery();
            }
            catch (SystemException e)
            {
                throw new DataLayerException(e);
            }
            finally
            {
                // This cleanup runs on success and on failure, so the connection is released even
                // when execution throws.
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
        }

        #endregion

        #region Targeting of quarters

        /// <summary>
        /// Writes all four quarterly plans for one representative, year and specialization
        /// together. A caller that changes one quarter must therefore pass the current values of
        /// the other three.
        /// </summary>
        public static void UpdateTargetingQuarter(int id_Representant, int year, int id_Specialization, 
            int planQuarter1, int planQuarter2, int planQuarter3, int planQuarter4)
        {
            SqlConnection conn = null;

            try
            {
                SqlCommand sqlCmd;

                DataLayerService.GetConnectionAndCommandForStoredProcedure(
                    "proc_PHARMA_SaveTargetingQuarter",
                    out conn,
                    out sqlCmd);

                SqlParameter sqlParam = new SqlParameter("@id_Representant", SqlDbType.Int);
                sqlParam.Value = id_Representant;
                sqlCmd.Parameters.Add(sqlParam);

                sqlParam = new SqlParameter("@Year", SqlDbType.Int);
                sqlParam.Value = year;
                sqlCmd.Parameters.Add(sqlParam);

                sqlParam = new SqlParameter("@id_Specialization", SqlDbType.Int);
                sqlParam.Value = id_Specialization;
                sqlCmd.Parameters.Add(sqlParam);

                sqlParam = new SqlParameter("@PlanQuarter1", SqlDbType.Int);
                sqlParam.Value = planQuarter1;
                sqlCmd.Parameters.Add(sqlParam);

                sqlParam = new SqlParameter("@PlanQuarter2", SqlDbType.Int);
                sqlParam.Value = planQuarter2;
                sqlCmd.Parameters.Add(sqlParam);

                sqlParam = new SqlParameter("@PlanQuarter3", SqlDbType.Int);
                sqlParam.Value = planQuarter3;
                sqlCmd.Parameters.Add(sqlParam);

                sqlParam = new SqlParameter("@PlanQuarter4", SqlDbType.Int);
                sqlParam.Value = planQuarter4;
                sqlCmd.Parameters.Add(sqlParam);

                conn.Open();

                int rowsAffected = sqlCmd.ExecuteNonQuery();
            }
            catch (SystemException e)
            {
                throw new DataLayerException(e);
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
        }

		/// <summary>
		/// Returns the quarter plan table for a representative and year. The remaining parameters
		/// are constants from TargetingQuarter: ids for the null row and for separate PCT and Kep
		/// sum, available and free rows, one shared description per row kind, and the two plan
		/// prefixes. The constants and the procedure must agree, because the values are sent
		/// unchanged.
		/// </summary>
		public static DataTable GetTargetingQuarter(int id_Representant, int year)
		{
			try
			{
				SqlConnection conn;
				SqlDataAdapter adapter;

				DataLayerService.GetConnectionAndAdapterForStoredProcedure(
					"proc_PHARMA_GetTargetingQuarterExtended",
					out conn,
					out adapter);

				SqlParameter sqlParam = new SqlParameter("@userID", SqlDbType.Int);
				sqlParam.Value = id_Representant;
				adapter.SelectCommand.Parameters.Add(sqlParam);

				sqlParam = new SqlParameter("@Year", SqlDbType.Int);
				sqlParam.Value = year;
				adapter.SelectCommand.Parameters.Add(sqlParam);

				// The null row id is typed Int here. GetTargetingYearExtended sends its null row
				// id as NVarChar(20), and each type must suit the procedure that receives it.
				sqlParam = new SqlParameter("@NullRowId", SqlDbType.Int);
				sqlParam.Value = Pharma.Entities.TargetingQuarter.NullRowId;
				adapter.SelectCommand.Parameters.Add(sqlParam);

				sqlParam = new SqlParameter("@NullRowDesc", SqlDbType.NVarChar, 20);
				sqlParam.Value = Pharma.Entities.TargetingQuarter.NullRowDesc;
				adapter.SelectCommand.Parameters.Add(sqlParam);

				sqlParam = new SqlParameter("@PCT_SumRowId", SqlDbType.Int);
				sqlParam.Value = Pharma.Entities.TargetingQuarter.PCT_SumRowId;
				adapter.SelectCommand.Parameters.Add(sqlParam);

				sqlParam = new SqlParameter("@Kep_SumRowId", SqlDbType.Int);
				sqlParam.Value = Pharma.Entities.TargetingQuarter.Kep_SumRowId;
				adapter.SelectCommand.Parameters.Add(sqlParam);

				sqlParam = new SqlParameter("@SumRowDesc", SqlDbType.NVarChar, 20);
				sqlParam.Value = Pharma.Entities.TargetingQuarter.SumRowDesc;
				adapter.SelectCommand.Parameters.Add(sqlParam);

				sqlParam = new SqlParameter("@PCT_AvailRowId", SqlDbType.Int);
				sqlParam.Value = Pharma.Entities.TargetingQuarter.PCT_AvailRowId;
				adapter.SelectCommand.Parameters.Add(sqlParam);

				sqlParam = new SqlParameter("@Kep_AvailRowId", SqlDbType.Int);
				sqlParam.Value = Pharma.Entities.TargetingQuarter.Kep_AvailRowId;
				adapter.SelectCommand.Parameters.Add(sqlParam);

				sqlParam = new SqlParameter("@AvailRowDesc", SqlDbType.NVarChar, 20);
				sqlParam.Value = Pharma.Entities.TargetingQuarter.AvailRowDesc;
				adapter.SelectCommand.Parameters.Add(sqlParam);

				sqlParam = new SqlParameter("@PCT_FreeRowId", SqlDbType.Int);
				sqlParam.Value = Pharma.Entities.TargetingQuarter.PCT_FreeRowId;
				adapter.SelectCommand.Parameters.Add(sqlParam);

				sqlParam = new SqlParameter("@Kep_FreeRowId", SqlDbType.Int);
				sqlParam.Value = Pharma.Entities.TargetingQuarter.Kep_FreeRowId;
				adapter.SelectCommand.Parameters.Add(sqlParam);

				sqlParam = new SqlParameter("@FreeRowDesc", SqlDbType.NVarChar, 20);
				sqlParam.Value = Pharma.Entities.TargetingQuarter.FreeRowDesc;
				adapter.SelectCommand.Parameters.Add(sqlParam);

				sqlParam = new SqlParameter("@PCTPlanPrefix", SqlDbType.NVarChar, 20);
				sqlParam.Value = Pharma.Entities.TargetingQuarter.PCTPlanPrefix;
				adapter.SelectCommand.Parameters.Add(sqlParam);

				sqlParam = new SqlParameter("@KeppraPlanPrefix", SqlDbType.NVarChar, 20);
				sqlParam.Value = Pharma.Entities.TargetingQuarter.KeppraPlanPrefix;
				adapter.SelectCommand.Parameters.Add(sqlParam);

				DataSet ds = new DataSet();
				adapter.Fill(ds);

				conn.Close();
				return ds.Tables[0];
			}
			catch(SystemException e)
			{
				throw new DataLayerException(e);
			}
		}

        #endregion

        #region Targeting of year

        /// <summary>
        /// Reads one integer through ExecuteScalar, which takes the first column of the first row.
        /// The result is -1 when no row comes back (a null scalar) or when execution or conversion
        /// fails. For example, a DBNull value makes Convert.ToInt32 throw InvalidCastException,
        /// which gives -1. Callers cannot tell a stored -1 from these cases.
        /// </summary>
        public static int GetTargetingYearAvailable(int id_Representant, int year, int potentialType)
        {
            SqlConnection conn = null;

            try
            {
                SqlCommand sqlCmd;

                DataLayerService.GetConnectionAndCommandForStoredProcedure(
                    "proc_PHARMA_GetTargetingYearAvailable",
                    out conn,
                    out sqlCmd);

                SqlParameter sqlParam = new SqlParameter("@id_Representant", SqlDbType.Int);
                sqlParam.Value = id_Representant;
                sqlCmd.Parameters.Add(sqlParam);

                sqlParam = new SqlParameter("@Year", SqlDbType.Int);
                sqlParam.Value = year;
                sqlCmd.Parameters.Add(sqlParam);

                sqlParam = new SqlParameter("@PotentialType", SqlDbType.Int);
                sqlParam.Value = potentialType;
                sqlCmd.Parameters.Add(sqlParam);

                int ret = -1;

                conn.Open();

                // The empty catch swallows every exception at this step, so such errors never
                // reach the outer handler as DataLayerException.
                try { object scalar = sqlCmd.ExecuteScalar(); if (scalar != null) ret = Convert.ToInt32(scalar); }
                catch { }

                // The finally block closes the connection again and disposes it, and calling Close
                // a second time has no effect.
                conn.Close();
                return ret;
            }
            catch (SystemException e)
            {
                throw new DataLayerException(e);
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
        }

        /// <summary>
        /// Stores the available figure under the same three keys that GetTargetingYearAvailable
        /// reads back.
        /// </summary>
        public static void UpdateTargetingYearAvailable(int id_Representant, int year, int potentialType, int available)
        {
            SqlConnection conn = null;

            try
            {
                SqlCommand sqlCmd;

                DataLayerService.GetConnectionAndCommandForStoredProcedure(
                    "proc_PHARMA_SaveTargetingYearAvailable",
                    out conn,
                    out sqlCmd);

                SqlParameter sqlParam = new SqlParameter("@id_Representant", SqlDbType.Int);
                sqlParam.Value = id_Representant;
                sqlCmd.Parameters.Add(sqlParam);

                sqlParam = new SqlParameter("@Year", SqlDbType.Int);
                sqlParam.Value = year;
                sqlCmd.Parameters.Add(sqlParam);

                sqlParam = new SqlParameter("@PotentialType", SqlDbType.Int);
                sqlParam.Value = potentialType;
                sqlCmd.Parameters.Add(sqlParam);

                sqlParam = new SqlParameter("@Available", SqlDbType.Int);
                sqlParam.Value = available;
                sqlCmd.Parameters.Add(sqlParam);

                conn.Open();

                int rowsAffected = sqlCmd.ExecuteNonQuery();
            }
            catch (SystemException e)
            {
                throw new DataLayerException(e);
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
        }

        /// <summary>
        /// Saves one yearly plan value for a representative, year, potential type and two-character
        /// potential id.
        /// </summary>
        public static void UpdateTargetingYear(int id_Representant, int year, int potentialType, string id_Potential, int plan)
        {
            SqlConnection conn = null;

            try
            {
                SqlCommand sqlCmd;

                DataLayerService.GetConnectionAndCommandForStoredProcedure(
                    "proc_PHARMA_SaveTargetingYear",
                    out conn,
                    out sqlCmd);

                SqlParameter sqlParam = new SqlParameter("@id_Representant", SqlDbType.Int);
                sqlParam.Value = id_Representant;
                sqlCmd.Parameters.Add(sqlParam);

                sqlParam = new SqlParameter("@Year", SqlDbType.Int);
                sqlParam.Value = year;
                sqlCmd.Parameters.Add(sqlParam);

                sqlParam = new SqlParameter("@PotentialType", SqlDbType.Int);
                sqlParam.Value = potentialType;
                sqlCmd.Parameters.Add(sqlParam);

                // A longer id_Potential is cut to two characters. A null string leaves Value null,
                // which SqlClient treats as an omitted parameter rather than SQL NULL.
                sqlParam = new SqlParameter("@id_Potential", SqlDbType.Char, 2);
                sqlParam.Value = id_Potential;
                sqlCmd.Parameters.Add(sqlParam);

                sqlParam = new SqlParameter("@Plan", SqlDbType.Int);
                sqlParam.Value = plan;
                sqlCmd.Parameters.Add(sqlParam);

                conn.Open();

                int rowsAffected = sqlCmd.ExecuteNonQuery();
            }
            catch (SystemException e)
            {
                throw new DataLayerException(e);
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
        }

		/// <summary>
		/// Returns the yearly plan rows with no extra label parameters. The extended variant below
		/// calls a different procedure.
		/// </summary>
		public static DataTable GetTargetingYear(int id_Representant, int year, int potentialType)
		{
			try
			{
				SqlConnection conn;
				SqlDataAdapter adapter;

				DataLayerService.GetConnectionAndAdapterForStoredProcedure(
					"proc_PHARMA_GetTargetingYear",
					out conn,
					out adapter);

				SqlParameter sqlParam = new SqlParameter("@id_Representant", SqlDbType.Int);
				sqlParam.Value = id_Representant;
				adapter.SelectCommand.Parameters.Add(sqlParam);

				sqlParam = new SqlParameter("@Year", SqlDbType.Int);
				sqlParam.Value = year;
				adapter.SelectCommand.Parameters.Add(sqlParam);

				sqlParam = new SqlParameter("@PotentialType", SqlDbType.Int);
				sqlParam.Value = potentialType;
				adapter.SelectCommand.Parameters.Add(sqlParam);

				DataSet ds = new DataSet();
				adapter.Fill(ds);

				conn.Close();
				return ds.Tables[0];
			}
			catch(SystemException e)
			{
				throw new DataLayerException(e);
			}
		}

		/// <summary>
		/// Here the null and sum row ids and descriptions come from the caller rather than from
		/// entity constants, and all of them are typed NVarChar(20), including the ids. A null
		/// argument reaches the procedure as an omitted parameter.
		/// </summary>
		public static DataTable GetTargetingYearExtended(int id_Representant, int year, int
			potentialType, string NullRowId,string NullRowDesc,string SumRowId, string SumRowDesc)
		{
			try
			{
				SqlConnection conn;
				SqlDataAdapter adapter;

				DataLayerService.GetConnectionAndAdapterForStoredProcedure(
					"proc_PHARMA_GetTargetingYearExtended",
					out conn,
					out adapter);

				SqlParameter sqlParam = new SqlParameter("@userID", SqlDbType.Int);
				sqlParam.Value = id_Representant;
				adapter.SelectCommand.Parameters.Add(sqlParam);

				sqlParam = new SqlParameter("@Year", SqlDbType.Int);
				sqlParam.Value = year;
				adapter.SelectCommand.Parameters.Add(sqlParam);

				sqlParam = new SqlParameter("@PotentialType", SqlDbType.Int);
				sqlParam.Value = potentialType;
				adapter.SelectCommand.Parameters.Add(sqlParam);

				sqlParam = new SqlParameter("@NullRowId", SqlDbType.NVarChar, 20);
				sqlParam.Value = NullRowId;
				adapter.SelectCommand.Parameters.Add(sqlParam);

				sqlParam = new SqlParameter("@NullRowDesc", SqlDbType.NVarChar, 20);
				sqlParam.Value = NullRowDesc;
				adapter.SelectCommand.Parameters.Add(sqlParam);

				sqlParam = new SqlParameter("@SumRowId", SqlDbType.NVarChar, 20);
				sqlParam.Value = SumRowId;
				adapter.SelectCommand.Parameters.Add(sqlParam);

				sqlParam = new SqlParameter("@SumRowDesc", SqlDbType.NVarChar, 20);
				sqlParam.Value = SumRowDesc;
				adapter.SelectCommand.Parameters.Add(sqlParam);

				DataSet ds = new DataSet();
				adapter.Fill(ds);

				conn.Close();
				return ds.Tables[0];
			}
			catch(SystemException e)
			{
				throw new DataLayerException(e);
			}
		}

        #endregion

	}
}
