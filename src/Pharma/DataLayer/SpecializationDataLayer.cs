using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Talteria.CRM.Core.DataLayer;

namespace Pharma.DataLayer
{
    /// <summary>
    /// Stored-procedure access for the specializations and a doctor's specializations (one of
    /// them main).
    /// </summary>
    public class SpecializationDataLayer
    {
        public static DataTable GetSpecializations()
        {
            // Guid.Empty means no @id_Doctor parameter is added at all. Passing Guid.Empty to
            // GetDoctorSpecializations does the same.
            return Fill("proc_PHARMA_GetSpecializations", Guid.Empty);
        }

        public static DataTable GetDoctorSpecializations(Guid doctorPrimaryKey)
        {
            return Fill("proc_PHARMA_GetDoctorSpecializations", doctorPrimaryKey);
        }

        private static DataTable Fill(string procedure, Guid doctorPrimaryKey)
        {
            try
            {
                SqlConnection conn;
                SqlDataAdapter adapter;
                // Fill opens and closes the connection on its own.
                DataLayerService.GetConnectionAndAdapterForStoredProcedure(procedure, out conn, out adapter);
                if (doctorPrimaryKey != Guid.Empty)
                    adapter.SelectCommand.Parameters.Add("@id_Doctor", SqlDbType.UniqueIdentifier).Value = doctorPrimaryKey;
                DataTable dt = new DataTable();
                adapter.Fill(dt);
                return dt;
            }
            catch (SqlException ex)
            {
                throw new DataLayerException(ex);
            }
        }

        /// <summary>
        /// Replaces the doctor's specializations; the keys go as a comma list.
        /// </summary>
        public static void SaveDoctorSpecializations(Guid doctorPrimaryKey, int[] specializationKeys, int mainSpecializationPrimaryKey)
        {
            StringBuilder keys = new StringBuilder();
            foreach (int key in specializationKeys)
                keys.Append(keys.Length > 0 ? "," : "").Append(key);
            SqlConnection conn;
            SqlCommand cmd;
            DataLayerService.GetConnectionAndCommandForStoredProcedure("proc_PHARMA_SaveDoctorSpecializations", out conn, out cmd);
            cmd.Parameters.Add("@id_Doctor", SqlDbType.UniqueIdentifier).Value = doctorPrimaryKey;
            // SqlParameter cuts a longer value at the 4000 characters given as its size.
            cmd.Parameters.Add("@Specializations", SqlDbType.NVarChar, 4000).Value = keys.ToString();
            // Nothing here checks that the main key is one of specializationKeys.
            cmd.Parameters.Add("@id_MainSpecialization", SqlDbType.Int).Value = mainSpecializationPrimaryKey;
            try
            {
                conn.Open();
                cmd.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                throw new DataLayerException(ex);
            }
            finally
            {
                conn.Close();
            }
        }
    }
}
