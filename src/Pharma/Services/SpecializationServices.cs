/*
 * Passes doctor specialization reads and writes straight to SpecializationDataLayer. Only a
 * doctor's list is turned into entities, through Specialization.DataToInstances; the full list
 * comes back as a raw DataTable.
 */
using System;
using System.Data;


namespace Pharma.Services
{
    public class SpecializationServices
    {
        public SpecializationServices()
        {
        }

        //////////////////////////////////////////////////////////////
        // SPECIALIZATION OF DOCTOR
        //////////////////////////////////////////////////////////////
        public static Entities.Specialization[] GetDoctorSpecializations(Guid doctorPrimaryKey)
        {
            DataTable result = DataLayer.SpecializationDataLayer.GetDoctorSpecializations(doctorPrimaryKey);

            return Entities.Specialization.DataToInstances(result);
        }

        public static DataTable GetSpecializations()
        {
            return DataLayer.SpecializationDataLayer.GetSpecializations();
        }

        public static void SaveDoctorSpecializations(Guid doctorPrimaryKey, int[] specializationKeys, int mainSpecializationPrimaryKey)
        {
            // The main key travels with the key list in one call; nothing here checks that it
            // appears in specializationKeys.
            DataLayer.SpecializationDataLayer.SaveDoctorSpecializations(doctorPrimaryKey, specializationKeys, mainSpecializationPrimaryKey);
        }
    }
}
