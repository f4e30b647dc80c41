/*
 * Thin facade over TargetingDataLayer for a representant's monthly, quarterly and yearly plans and
 * the yearly available amount. Reads fetch a DataTable and convert it with the entity's
 * DataToInstances, passing the filter values along where that method takes them. Updates forward
 * their arguments unchanged and return nothing. Overloads taking Contacts.PotentialType cast the
 * enum to int and delegate to the int versions, so both reach the same query.
 */
using System;
using System.Data;

using System.Data.SqlClient;

using Pharma.Entities;
using Pharma.DataLayer;
using Ixleria.Torlafen.Contacts;

using ASPNetPortal;

namespace Pharma.Services
{
    public class TargetingServices
    {
        private const string className = "Ixleria.Torlafen.Contacts.Services.ALDERENPharma.TargetingServices";

        public static Boolean IsActiveDoctorForRepresentantTargeting(int id_Representant, Guid IdContact)
        {
            return TargetingDataLayer.IsActiveDoctorForRepresentantTargeting(id_Representant, IdContact);
        }

        public static TargetingMonth[] GetTargetingMonth(int id_Representant, int year, Guid id_Contact)
        {
            System.Data.DataTable dataTable = TargetingDataLayer.GetTargetingMonth(id_Representant, year, id_Contact);
            // DataToInstances receives the representant, year and contact along with the table.
            return TargetingMonth.DataToInstances(dataTable, id_Representant, year, id_Contact);
        }

        public static void UpdateTargetingMonth(int id_Representant, int year, int month, Guid id_Doctor, int monthPlanPCT, int monthPlanKeppra)
        {
            // Both monthly plan figures are written in one call for the given representant, year,
            // month and doctor.
            TargetingDataLayer.UpdateTargetingMonth(id_Representant, year, month, id_Doctor, monthPlanPCT, monthPlanKeppra);
        }

        public static void UpdateTargetingQuarter(int id_Representant, int year, int id_Specialization, int planQuarter1,
              int planQuarter2, int planQuarter3, int planQuarter4)
        {
            // All four quarterly plans for one specialization are written together.
            TargetingDataLayer.UpdateTargetingQuarter(id_Representant, year, id_Specialization, planQuarter1,
              planQuarter2, planQuarter3, planQuarter4);
        }

        public static TargetingQuarter[] GetTargetingQuarter(int id_Representant, int year)
        {
            System.Data.DataTable dataTable = TargetingDataLayer.GetTargetingQuarter(id_Representant, year);
            return TargetingQuarter.DataToInstances(dataTable, id_Representant, year);
        }

        public static TargetingYear[] GetTargetingYear(int id_Representant, int year, int potentialType)
        {
            System.Data.DataTable dataTable = TargetingDataLayer.GetTargetingYear(id_Representant, year, potentialType);
            return TargetingYear.DataToInstances(dataTable);
        }

        public static TargetingYear[] GetTargetingYear(int id_Representant, int year, Contacts.PotentialType potentialType)
        {
            // Casts the enum to its underlying int and reuses the int overload.
            return GetTargetingYear(id_Representant, year, (int)potentialType);
        }
        public static TargetingYearExtended[] GetTargetingYearExtended(int id_Representant, int year, int potentialType)
        {
            // Besides the filters, the query receives TargetingYearExtended's null-row and sum-row
            // id and description constants, so the values defined on the entity reach the data
            // layer.
            System.Data.DataTable dataTable = TargetingDataLayer.GetTargetingYearExtended(id_Representant, year, potentialType,
                TargetingYearExtended.NullRowId, TargetingYearExtended.NullRowDesc, TargetingYearExtended.SumRowId, TargetingYearExtended.SumRowDesc);
            return TargetingYearExtended.DataToInstances(dataTable, id_Representant, year, potentialType);
        }

        public static TargetingYearExtended[] GetTargetingYearExtended(int id_Representant, int year, Contacts.PotentialType potentialType)
        {
            return GetTargetingYearExtended(id_Representant, year, (int)potentialType);
        }

        public static void UpdateTargetingYear(int id_Representant, int year, int potentialType, string id_Potential,
                                               int plan)
        {
            // id_Potential is a string while potentialType is an int; both are forwarded as given.
            TargetingDataLayer.UpdateTargetingYear(id_Representant, year, potentialType, id_Potential, plan);
        }


        /// <summary>
        /// Актуализира на заделеното количество,може да се актуализира на пална с ниво конкретен потенциал
        /// Ако потенциала е съотв. да идет ниво доктор,клиника или хоспитал
        /// </summary>
        public static void UpdateTargetingYearAvailable(int id_Representant, int year, int potentialType, int available)
        {
            TargetingDataLayer.UpdateTargetingYearAvailable(id_Representant, year, potentialType, available);
        }

        /// <summary>
        /// Връща заделеното количество за определен представител
        /// </summary>
        public static int GetTargetingYearAvailable(int id_Representant, int year, int potentialType)
        {
            // Returns the data layer's int as is; no default or check is applied here.
            return TargetingDataLayer.GetTargetingYearAvailable(id_Representant, year, potentialType);
        }
    }
}
