using System;
using System.Data;

using Pharma.DataLayer;
using Pharma.Entities;
using System.Collections;
namespace Pharma.Services {
    /// <summary>
    /// Servicii pentru statistica tratamentului.
    /// </summary>
    public class TreatmentStatisticsServices {
        public TreatmentStatisticsServices() {
        }

        /// <summary>
        /// Returneaza datele statisticilor data treatment a medicului sau a medicului de familie.
        /// </summary>
        /// <param name="userId">
        /// codul userului : medic sau medicul de familie
        /// </param>
        /// <returns>
        /// o lista de TreatmentStatistic
        /// </returns>
        public static TreatmentStatistic[] GetTreatmentStatisticsForUser(Guid userId) {
            // An empty id never reaches the data layer; the caller gets an empty array, never
            // null.
            if(userId != Guid.Empty) {
                DataTable dtTreatmentStatistic = TreatmentStatisticDataServices.GetTreatmentStatisticForUser(userId);

                ArrayList treatmentStatisticBuffer = new ArrayList();
                // A null table from the data layer is treated like a table with no rows.
                if(dtTreatmentStatistic != null) {
                    foreach(DataRow rowStats in dtTreatmentStatistic.Rows)
                        treatmentStatisticBuffer.Add(new TreatmentStatistic(rowStats));
                }
                // Both branches return an empty array rather than null, so callers can iterate
                // without a null check.
                if(treatmentStatisticBuffer.Count > 0)
                    return treatmentStatisticBuffer.ToArray(typeof(TreatmentStatistic)) as TreatmentStatistic[];
                else
                    return new TreatmentStatistic[] { };
            } else
                return new TreatmentStatistic[] { };
        }

        /// <summary>
        /// Sterge o statistica pe baza de id.
        /// </summary>
        /// <param name="statisticId">
        ///  codul statisticii
        /// </param>
        /// <returns>
        /// true / false
        /// </returns>
        public static bool DeleteTreatmentStatistic(Guid statisticId) {
            int rowsAffected = 0;
            // An empty id skips the delete and reports false, the same result as deleting a row
            // that does not exist.
            if(statisticId!=Guid.Empty) {
                rowsAffected = TreatmentStatisticDataServices.DeleteTreatmentStatistic(statisticId);
                // Success means at least one row was affected; zero rows, for example an id
                // already deleted, returns false.
                if(rowsAffected > 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returneaza o statistica Data Treatment pe baza de id.
        /// </summary>
        /// <param name="idTreatmentStatistic">
        ///  codul statisticii
        /// </param>
        /// <returns>
        /// un obiect TreatmentStatistics
        /// </returns>
        public static TreatmentStatistic GetTreatmentStatisticById(Guid idTreatmentStatistic) {
            if(idTreatmentStatistic != Guid.Empty) {
                DataRow rowStatistic = TreatmentStatisticDataServices.GetTreatmentStatisticById(idTreatmentStatistic);
                // An id that matches no statistic throws a DataLayerException in the data layer;
                // only an empty id yields null.
                return new TreatmentStatistic(rowStatistic);
            } else
                return null;
        }

        /// <summary>
        /// Actualizeaza o statistica Treatment pentru un pacient.
        /// </summary>
        /// <param name="idStatistic">
        /// Codul statisticii
        /// </param>
        /// <param name="patientsCount">
        /// Numarul de pacienti
        /// </param>
        /// <param name="idDrug">
        /// Codul medicamentului
        /// </param>
        /// <returns>
        /// true /false
        /// </returns>
        public static bool UpdateTreatmentStatistic(Guid idStatistic, int patientsCount, int idDrug) {
            int rowsAffected = 0;
            // Only the statistic id is checked; patientsCount and idDrug are passed through
            // unvalidated, so zero or negative values reach the data layer.
            if(idStatistic != Guid.Empty) {
                rowsAffected = TreatmentStatisticDataServices.UpdateTreatmentStatistic(idStatistic, patientsCount, idDrug);
                if(rowsAffected > 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Creaza o statistica Data Treatment.
        /// </summary>
        /// <param name="idDoctor">
        /// Codul medicului sau a medicului debutant
        /// </param>
        /// <param name="patientsCount">
        /// Numarul pacientilor
        /// </param>
        /// <param name="idDrug">
        /// Codul medicamentului
        /// </param>
        /// <param name="submitter">
        /// Userul care face inregistrarea
        /// </param>
        /// <returns>
        /// true /false
        /// </returns>
        public static bool CreateTreatmentStatistic(Guid idDoctor, int patientsCount, int idDrug, string submitter) {
            int rowsAffected = 0;
            // Only the doctor id is checked here; a null or empty submitter is passed on
            // unchanged.
            if(idDoctor!=Guid.Empty) {
                rowsAffected = TreatmentStatisticDataServices.CreateTreatmentStatistic(idDoctor, patientsCount, idDrug, submitter);
                if(rowsAffected > 0)
                    return true;
            }
            return false;
        }
    }
}
