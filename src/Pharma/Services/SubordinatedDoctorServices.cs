/*
 * Looks up a doctor's superior HQ record and saves labour hours, logging each call through Trace.
 * The two GetSuperiorHQForDoctorWithData overloads differ only in whether an HQ key is passed to
 * ContactsDB, and both return null when no row comes back. The two SaveLabourHours overloads take
 * the HQ key as a Guid or as a NullableGuid. Both wrap whatever LabourHoursDataLayer returns in a
 * new LabourHours entity.
 */
using System;
using System.Data;

namespace Pharma.Services
{
   public class SubordinatedDoctorServices
   {
       /// <summary>
       /// Passed as the category argument of each Trace.Write call in this class.
       /// </summary>
       private const string className = "Ixleria.Torlafen.Contacts.Services.ALDEREN.SubordinatedDoctorServices";

       public static Pharma.Entities.SubordinatedDoctor GetSuperiorHQForDoctorWithData(Guid doctorPrimaryKey, Guid HQPrimaryKey)
       {

            System.Diagnostics.Trace.Write("Processing the GetSuperiorHQForDoctorWithData() service.", className);
            // The portal connection and a null argument are passed along with both keys.
            DataRow dataRecord = DataLayer.ContactsDB.GetSuperiorHQForPersonWithData(ASPNetPortal.Connections.Portal, null, doctorPrimaryKey, HQPrimaryKey);

            if (dataRecord != null)
                return new Pharma.Entities.SubordinatedDoctor(dataRecord);
            else
                return null;

        }
       public static Pharma.Entities.SubordinatedDoctor GetSuperiorHQForDoctorWithData(Guid doctorPrimaryKey)
       {

           System.Diagnostics.Trace.Write("Processing the GetSuperiorHQForDoctorWithData() service.", className);
           DataRow dataRecord = DataLayer.ContactsDB.GetSuperiorHQForPersonWithData(ASPNetPortal.Connections.Portal, null, doctorPrimaryKey);

           if (dataRecord != null)
               return new Pharma.Entities.SubordinatedDoctor(dataRecord);
           else
               return null;

       }

        public static Pharma.Entities.LabourHours SaveLabourHours(Guid doctorPrimaryKey, Guid HQPrimaryKey,Pharma.Entities.LabourHours labourHours)
        {
            System.Diagnostics.Trace.Write("Processing the SaveLabourHours() service.", className);
            // Returns a new LabourHours built from the data layer's result, not the instance
            // passed in.
            return new Pharma.Entities.LabourHours(Pharma.DataLayer.LabourHoursDataLayer.SaveLabourHours(doctorPrimaryKey, HQPrimaryKey, labourHours));
        }

        public static Pharma.Entities.LabourHours SaveLabourHours(Guid doctorPrimaryKey, Ixleria.Torlafen.Contacts.Support.NullableGuid HQPrimaryKey, Pharma.Entities.LabourHours labourHours)
        {
            System.Diagnostics.Trace.Write("Processing the SaveLabourHours() service.", className);
            return new Pharma.Entities.LabourHours(Pharma.DataLayer.LabourHoursDataLayer.SaveLabourHours(doctorPrimaryKey, HQPrimaryKey, labourHours));
        }
    }
}
