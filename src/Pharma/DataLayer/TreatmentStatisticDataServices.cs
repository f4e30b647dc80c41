/*
 * Creates, reads, updates and deletes treatment statistic records through stored procedures, using
 * the DataLayerService helper to get a connection bound to each one. Reads fill a DataTable
 * through an adapter. Writes open the connection inside a using block, run ExecuteNonQuery and
 * return its count. Each call writes its arguments and results to Trace. SqlException is rethrown
 * as DataLayerException, as is the empty-result error in GetTreatmentStatisticById, while other
 * exception types pass through unwrapped.
 */
using System;
using System.Diagnostics;
using System.Data;
using System.Data.SqlClient;
using Talteria.CRM.Core.DataLayer;

namespace Pharma.DataLayer
{
    public class TreatmentStatisticDataServices
    {
        /// <summary>
        /// The constructor does nothing, and every operation is static, so no instance is needed.
        /// </summary>
        public TreatmentStatisticDataServices()
        {

        }
        /// <summary>
        /// Returns a collection of records as a DataTable.
        /// </summary>
        /// <returns>a DataTable</returns>
        public static DataTable GetTreatmentStatisticForUser(Guid userId)
        {
            try
            {
                Trace.Write("Processing the GetTreatmentStatisticForUser('"+userId.ToString()+"') data service.");
                SqlConnection objDBConn;
                SqlDataAdapter objSqlDataAdapter;
                DataLayerService.GetConnectionAndAdapterForStoredProcedure("proc_PHARMA_GetHealingStatisticForUser", out objDBConn, out objSqlDataAdapter);

                //input param
                SqlParameter objParameter = objSqlDataAdapter.SelectCommand.Parameters.Add("@id_Doctor", SqlDbType.UniqueIdentifier);
                // The Guid given as userId is sent to the procedure as @id_Doctor.
                objParameter.Value = userId;

                //return collection
                DataTable dt = new DataTable();
                // Fill opens and closes the connection itself. When nothing matches, it returns an
                // empty table rather than throwing.
                objSqlDataAdapter.Fill(dt);
                Trace.Write("Returned DataTable contains " + dt.Rows.Count.ToString() + " items.");
                return dt;
            }
            catch(SqlException ex)
            {
                throw new DataLayerException(ex);
            }
        }
        /// <summary>
        /// Returns a single record as a DataRow.
        /// </summary>
        /// <returns>a DataRow</returns>
        public static DataRow GetTreatmentStatisticById(Guid statisticId)
        {
            try
            {
                Trace.Write("Processing the GetTreatmentStatisticById('"+statisticId.ToString()+"') data service.");
                SqlConnection objDBConn;
                SqlDataAdapter objSqlDataAdapter;
                DataLayerService.GetConnectionAndAdapterForStoredProcedure("proc_PHARMA_GetTreatmentStatisticById", out objDBConn, out objSqlDataAdapter);

                //input param
                SqlParameter objParameter = objSqlDataAdapter.SelectCommand.Parameters.Add("@id_TreatmentStatistic", SqlDbType.UniqueIdentifier);
                objParameter.Value = statisticId;

                //return record
                DataTable dt = new DataTable();
                objSqlDataAdapter.Fill(dt);
                Trace.Write("Returned DataTable contains " + dt.Rows.Count.ToString() + " items.");
                // An empty result makes Rows[0] throw IndexOutOfRangeException, which the second
                // catch wraps, so an unknown id becomes DataLayerException. With several rows,
                // only the first is returned.
                return dt.Rows[0];
            }
            catch(SqlException ex)
            {
                throw new DataLayerException(ex);
            }
            catch(IndexOutOfRangeException ex)
            {
                throw new DataLayerException(ex);
            }
        }
        /// <summary>
        /// Deletes a record and returns the number of affected rows.
        /// </summary>
        public static int DeleteTreatmentStatistic(Guid idStatistic)
        {
            try
            {
                Trace.Write("Processing the DeleteTreatmentStatistic('"+idStatistic.ToString()+"') data service.");
                SqlConnection objDBConn;
                SqlCommand objSqlCommand;
                DataLayerService.GetConnectionAndCommandForStoredProcedure("proc_PHARMA_DeleteTreatmentStatistic", out objDBConn, out objSqlCommand);

                //input param
                SqlParameter objParameter = objSqlCommand.Parameters.Add("@id_TreatmentStatistic", SqlDbType.UniqueIdentifier);
                objParameter.Value = idStatistic;

                //delete record
                int i = 0;
                // Disposing the connection at the end of the using block also closes it, and this
                // happens even when ExecuteNonQuery throws. The SqlException then reaches the
                // catch below.
                using (objDBConn)
                {
                    objDBConn.Open();
                    // The value is the number of affected rows, but it is -1 if the procedure runs
                    // with SET NOCOUNT ON, so callers should not read 0 and -1 alike.
                    i = objSqlCommand.ExecuteNonQuery();
                    objSqlCommand.Dispose();
                }
                Trace.Write("Rows affected " + i.ToString() + " items.");
                return i;
            }
            catch(SqlException ex)
            {
                throw new DataLayerException(ex);
            }
        }
        /// <summary>
        /// Updates a record and returns the number of affected rows.
        /// </summary>
        public static int UpdateTreatmentStatistic(Guid idStatistic, int patientsCount, int idDrug)
        {
            try
            {
                Trace.Write("Processing the UpdateTreatmentStatistic('"+idStatistic.ToString()+"') data service.");
                SqlConnection objDBConn;
                SqlCommand objSqlCommand;
                DataLayerService.GetConnectionAndCommandForStoredProcedure("proc_PHARMA_UpdateTreatmentStatistic", out objDBConn, out objSqlCommand);

                //input param
                SqlParameter paramStat = objSqlCommand.Parameters.Add("@id_TreatmentStatistic", SqlDbType.UniqueIdentifier);
                paramStat.Value = idStatistic;
                // Stored procedure parameters are matched by name, so this order, which differs
                // from the method signature, has no effect.
                SqlParameter paramDrug = objSqlCommand.Parameters.Add("@id_Drug", SqlDbType.Int);
                paramDrug.Value = idDrug;
                SqlParameter paramCount = objSqlCommand.Parameters.Add("@PatientCount", SqlDbType.Int);
                paramCount.Value = patientsCount;


                //update record
                int i = 0;
                using (objDBConn)
                {
                    objDBConn.Open();
                    i = objSqlCommand.ExecuteNonQuery();
                    objSqlCommand.Dispose();
                }
                Trace.Write("Rows affected " + i.ToString() + " items.");
                return i;
            }
            catch(SqlException ex)
            {
                throw new DataLayerException(ex);
            }
        }
        /// <summary>
        /// Creates a record and returns the number of affected rows.
        /// </summary>
        public static int CreateTreatmentStatistic(Guid idDoctor, int patientsCount, int idDrug, string submitter)
        {
            try
            {
                Trace.Write("Processing the CreateTreatmentStatistic('"+idDoctor.ToString()+"', '"+patientsCount.ToString()+"', '"+idDrug.ToString()+"', '"+submitter+"') data service.");
                SqlConnection objDBConn;
                SqlCommand objSqlCommand;
                DataLayerService.GetConnectionAndCommandForStoredProcedure("proc_PHARMA_CreateTreatmentStatistic", out objDBConn, out objSqlCommand);

                //input param
                SqlParameter paramDoc = objSqlCommand.Parameters.Add("@id_Doctor", SqlDbType.UniqueIdentifier);
                paramDoc.Value = idDoctor;
                SqlParameter paramDrug = objSqlCommand.Parameters.Add("@id_Drug", SqlDbType.Int);
                paramDrug.Value = idDrug;
                SqlParameter paramCount = objSqlCommand.Parameters.Add("@PatientCount", SqlDbType.Int);
                paramCount.Value = patientsCount;
                // A submitter longer than 50 characters is cut by SqlClient. A null submitter sets
                // Value to null, which is sent as an omitted parameter.
                SqlParameter paramSubm = objSqlCommand.Parameters.Add("@Submitter", SqlDbType.NVarChar, 50);
                paramSubm.Value = submitter;


                //create record
                int i = 0;
                using (objDBConn)
                {
                    objDBConn.Open();
                    i = objSqlCommand.ExecuteNonQuery();
                    objSqlCommand.Dispose();
                }
                Trace.Write("Rows affected " + i.ToString() + " items.");
                return i;
            }
            catch(SqlException ex)
            {
                throw new DataLayerException(ex);
            }
        }
    }
}
