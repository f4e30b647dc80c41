/*
 * Reads and writes contact records (firms, centers, persons and their links to headquarters)
 * through SQL Server stored procedures and a few inline statements. Results come back as DataSet,
 * DataTable, DataRow, reader, scalar or Guid values. Each method builds its own SqlCommand or
 * SqlDataAdapter, adds typed parameters and executes it, and no state is shared between calls.
 * Overloads that take a caller's connection and transaction mostly open it only when closed and
 * leave it open, while the convenience overloads supply a connection from Connections themselves.
 * Territory lookups return -1 for no match, and the create and update methods turn -1 back into a
 * database NULL.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using System.IO;
using System.Configuration;
using ASPNetPortal;
using Ixleria.Torlafen.Contacts.PublicEntities;
using Ixleria.Torlafen.Contacts.Support;
using Ixleria.Torlafen.Activities.Shared;
using NullableDateTime = Ixleria.Torlafen.Contacts.Support.NullableDateTime;
using NullableGuid = Ixleria.Torlafen.Contacts.Support.NullableGuid;
using NullableInt = Ixleria.Torlafen.Contacts.Support.NullableInt;
using Talteria.CRM.Core.Licensing;


namespace Ixleria.Torlafen.Contacts.DataLayer
{
    /// <summary>
    /// The class holds no fields, so every call is independent of every other. Most members are
    /// static. The instance members (MarkContactTransfered, GetDataForBasicEntitiesByExample,
    /// DeleteContact, RefreshContact, the external-id and relationship methods, the Create methods
    /// and SetPrimaryHQForContact) read no instance data, so any instance will do, including one
    /// from the empty constructor.
    /// </summary>
    public class ContactsDB
    {

        /// <summary>
        /// Sets nothing up. It exists only so the instance members, such as CreatePerson or
        /// DeleteContact, can be called.
        /// </summary>
        public ContactsDB()
        {
        }


        /// <summary>
        /// Passes the two dates unchanged to proc_CON_GetContactsJubilee and returns every result
        /// set the procedure produces, each as one table of a new DataSet.
        /// </summary>
        public static DataSet GetContactsJubilee(DateTime from, DateTime to)
        {
            // The Portal connection is not wrapped in a using block here. The adapter handles
            // opening and closing it around Fill.
            SqlConnection cnn = Connections.Portal;
            SqlDataAdapter da = new SqlDataAdapter(
                "proc_CON_GetContactsJubilee", cnn);
            da.SelectCommand.CommandType = CommandType.StoredProcedure;
            da.SelectCommand.Parameters.Add(new SqlParameter("@From", SqlDbType.DateTime)).Value = from;
            da.SelectCommand.Parameters.Add(new SqlParameter("@To", SqlDbType.DateTime)).Value = to;
            // Create and fill a new DataSet.
            DataSet dstResults = new DataSet();
            // SqlDataAdapter.Fill opens a closed connection for the duration of the call and
            // closes it again. This is why the adapter-based readers in this class never call Open
            // themselves.
            da.Fill(dstResults);
            return dstResults;
        }


        /// <summary>
        /// Returns only the first result set of proc_CON_GetAllFirmsToExport and discards any later
        /// ones. When the procedure produces no result set at all, the DataSet has zero tables and
        /// the method returns null. Callers must therefore test for null as well as for an empty
        /// table.
        /// </summary>
        public static DataTable GetFirmsToExport()
        {
            SqlConnection cnn = Connections.Portal;
            SqlDataAdapter da = new SqlDataAdapter(
                "proc_CON_GetAllFirmsToExport", cnn);
            da.SelectCommand.CommandType = CommandType.StoredProcedure;
            // Create and fill a new DataSet.
            DataSet ds = new DataSet();
            da.Fill(ds);
            DataTable res = null;
            // ds is created just above, so it is never null at this point. The Tables.Count test
            // is what tells "no result set" apart from "a result set with no rows".
            if (ds != null && ds.Tables.Count > 0) res = ds.Tables[0];
            return res;
        }

        /// <summary>
        /// Counts the rows of the Contact table with an inline query rather than a procedure.
        /// ExecuteScalar returns the boxed COUNT value, which is turned into text and parsed back.
        /// A count of 42 therefore travels as the string "42" before becoming the int 42.
        /// </summary>
        public static int GetNumberOfContacts()
        {
            using (SqlConnection cnn = Connections.Portal)
            {
                SqlCommand cmd = new SqlCommand("SELECT Count( * ) FROM Contact", cnn);
                cnn.Open();
                int count = 0;
                try
                {
                    count = int.Parse(cmd.ExecuteScalar().ToString());
                }
                finally
                {
                    // Closes the connection even when the query or the parse throws. The enclosing
                    // using block then disposes the connection as well.
                    cnn.Close();
                }
                return count;
            }   
        }


        /// <summary>
        /// Sends one contact id to the MarkLastContact procedure and ignores its result. No
        /// affected-row count is checked, so an id that matches nothing is not reported. The
        /// connection is opened just before execution and released by the using block, including
        /// when ExecuteNonQuery throws.
        /// </summary>
        public static void MarkLastContact(Guid idContact)
        {
            using (SqlConnection cnn = Connections.Portal)
            {
                SqlCommand cmd = new SqlCommand("MarkLastContact", cnn);
                cmd.CommandType = CommandType.StoredProcedure;
                SqlParameter parTerr = new SqlParameter("@idContact", SqlDbType.UniqueIdentifier, 1000);
                parTerr.Value = idContact;
                cmd.Parameters.Add(parTerr);
                cnn.Open();
                cmd.ExecuteNonQuery();
            }
        }


        /// <summary>
        /// Returns the first column of the only row from GetLastContact. That column must hold a
        /// uniqueidentifier for the cast to succeed. Zero rows and two or more rows both fall
        /// through to Guid.Empty, so callers cannot tell "nothing found" from "more than one row".
        /// Fill opens and closes the connection itself.
        /// </summary>
        public static Guid GetLastContact()
        {
            // Create Instance of Connection and Command Object
            SqlDataAdapter da = new SqlDataAdapter(
                "GetLastContact", Connections.Portal);
            da.SelectCommand.CommandType = CommandType.StoredProcedure;
            DataTable ids = new DataTable();
            da.Fill(ids);
            if (ids.Rows.Count == 1)
                return (Guid)ids.Rows[0][0];
            else
                return Guid.Empty;
        }


        /// <summary>
        /// Convenience overload: it supplies a Portal connection with no transaction and disposes
        /// it afterwards. The connection arrives closed, so the four-argument overload opens it.
        /// </summary>
        public static int GetTerritoryIdForCityOrZipCode(string city, string ZIPCode)
        {
            using (SqlConnection cnn = Connections.Portal)
            {
                return GetTerritoryIdForCityOrZipCode(cnn, null, city, ZIPCode);
            }
        }

        /// <summary>
        /// Looks up a territory id by city and ZIP code through
        /// proc_CON_GetTerritoryIdForCityOrZipCode, joining the caller's transaction when one is
        /// passed. The connection is opened only if it is not already open, and it is left open for
        /// the caller. When the query returns no row, the result is -1. UpdatePerson, UpdateFirms
        /// and the Create methods send that same sentinel as a NULL territory.
        /// </summary>
        public static int GetTerritoryIdForCityOrZipCode(SqlConnection cnn, SqlTransaction tra, string city, string ZIPCode)
        {
            SqlCommand cmdTerritories = new SqlCommand("proc_CON_GetTerritoryIdForCityOrZipCode", cnn, tra);
            cmdTerritories.CommandType = CommandType.StoredProcedure;
            // Only surrounding whitespace is removed from the city. A null city stays null,
            // because Trim is skipped for it.
            if (city != null) city = city.Trim();
            SqlParameter parCity = new SqlParameter("@City", SqlDbType.NVarChar, 100);
            parCity.Value = city;
            cmdTerritories.Parameters.Add(parCity);

            // The ZIP code loses surrounding whitespace and every inner space, so " 602 00 " is
            // sent as "60200". A null ZIP code is passed on as null.
            if (ZIPCode != null) ZIPCode = ZIPCode.Trim().Replace(" ", ""); 
            SqlParameter parZIPCode = new SqlParameter("@ZIPCode", SqlDbType.VarChar, 20);
            parZIPCode.Value = ZIPCode;
            cmdTerritories.Parameters.Add(parZIPCode);

            if (cnn.State != ConnectionState.Open) cnn.Open();
            Object oIdTerritory = cmdTerritories.ExecuteScalar();
            // ExecuteScalar returns null only when the result has no row. A row whose value is
            // NULL comes back as DBNull instead, and the int cast below does not accept DBNull.
            if (oIdTerritory == null)
                return -1;
            return (int)oIdTerritory;
        }



        /// <summary>
        /// Instance counterpart of MarkLastContact with the same shape. It sends one contact id to
        /// the MarkContactTransfered procedure, opens the connection here, releases it through the
        /// using block and checks no result.
        /// </summary>
        public void MarkContactTransfered(Guid idContact)
        {
            using (SqlConnection cnn = Connections.Portal)
            {
                SqlCommand cmd = new SqlCommand("MarkContactTransfered", cnn);
                cmd.CommandType = CommandType.StoredProcedure;
                SqlParameter parTerr = new SqlParameter("@idContact", SqlDbType.UniqueIdentifier, 1000);
                parTerr.Value = idContact;
                cmd.Parameters.Add(parTerr);
                cnn.Open();
                cmd.ExecuteNonQuery();
            }
        }


        public static DataTable FindByFullText(string searchText, bool bySoundex)
        {
            // Create Instance of Connection and Command Object
            SqlDataAdapter da = new SqlDataAdapter(
                "GetContacsByFullText", Connections.Portal);
            da.SelectCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter parSearchText = new SqlParameter("@SearchText", SqlDbType.NVarChar, 1000);
            if (!bySoundex)
                parSearchText.Value = "%" + searchText + "%";
            else
                parSearchText.Value = searchText;
            da.SelectCommand.Parameters.Add(parSearchText);
            da.SelectCommand.Parameters.Add(new SqlParameter("@BySoundex", SqlDbType.Bit)).Value = bySoundex;
            // The four columns are declared before Fill so that the result always has them, with
            // these types, even when no row matches. Fill matches incoming columns to them by name
            // and adds any further columns the procedure returns.
            DataTable resultsDataSet = new DataTable();
            resultsDataSet.Columns.Add("id_Contact", typeof(System.Guid));
            resultsDataSet.Columns.Add("Name");
            resultsDataSet.Columns.Add("CreatedDate", typeof(System.DateTime));
            resultsDataSet.Columns.Add("CreatedByUser");
            
            da.Fill(resultsDataSet);

             return resultsDataSet;
        }


        public static DataSet GetAllPersonsForFirmAndHQ(string firmId, bool isDeleted)
        {
            using (SqlConnection cnn = Connections.TorlafenContacts)
            {
                SqlDataAdapter da = new SqlDataAdapter(
                    "[sp_GetAllPersonsForFirmAndHQ]", cnn);
                da.SelectCommand.CommandType = CommandType.StoredProcedure;
                SqlParameter parFirmId = new SqlParameter("@FirmId", SqlDbType.VarChar, 40);
                parFirmId.Value = firmId;
                da.SelectCommand.Parameters.Add(parFirmId);

                SqlParameter parWithDeleted = new SqlParameter("@WithDeleted", SqlDbType.Bit, 1);
                parWithDeleted.Value = isDeleted;
                da.SelectCommand.Parameters.Add(parWithDeleted);
                DataSet groupsDataSet = new DataSet();
                da.Fill(groupsDataSet);// Uses overloaded SelectQuery object

                return groupsDataSet;
            }
        }


        public static DataSet GetAllPersons(bool isDeleted, string firmId, PersonSortField sortField)
        {
            SqlConnection cnn = Connections.TorlafenContacts;
            string procName = string.Empty;
            switch (sortField)
            {
                case PersonSortField.NotSort:
                    procName = "[sp_GetAllPersons]";
                    break;
                case PersonSortField.LastName:
                    procName = "[sp_GetAllPersonsOrderByLastName]";
                    break;
                case PersonSortField.City:
                    procName = "[sp_GetAllPersonsOrderByCity]";
                    break;
                default:
                    procName = "[sp_GetAllPersons]";
                    break;
            }

            SqlDataAdapter da = new SqlDataAdapter(
                procName, cnn);
            da.SelectCommand.CommandType = CommandType.StoredProcedure;
            //parameter
            SqlParameter parIsDeleted = new SqlParameter("@IsDeleted", SqlDbType.Bit, 1);
            parIsDeleted.Value = isDeleted;
            da.SelectCommand.Parameters.Add(parIsDeleted);

            SqlParameter parfirmId = new SqlParameter("@firmId", SqlDbType.VarChar, 40);
            parfirmId.Value = firmId;
            da.SelectCommand.Parameters.Add(parfirmId);

            DataSet groupsDataSet = new DataSet();
            da.Fill(groupsDataSet);// Uses overloaded SelectQuery object

            return groupsDataSet;
        }


        public static DataSet GetAllFirms(bool IsDeleted, FirmSortField sortField)
        {
            string procName;
            switch (sortField)
            {
                case FirmSortField.NotSort:
                    procName = "sp_GetAllFirms";
                    break;
                case FirmSortField.Name:
                    procName = "sp_GetAllFirmsOrderByName";
                    break;
                case FirmSortField.City:
                    procName = "sp_GetAllFirmsOrderByCity";
                    break;
                default:
                    procName = "sp_GetAllFirms";
                    break;
            }

            SqlConnection cnn = Connections.TorlafenContacts;

            SqlDataAdapter da = new SqlDataAdapter(
                procName, cnn);
            da.SelectCommand.CommandType = CommandType.StoredProcedure;
            //parameter
            SqlParameter parIsDeleted = new SqlParameter("@IsDeleted", SqlDbType.Bit, 1);
            parIsDeleted.Value = IsDeleted;
            da.SelectCommand.Parameters.Add(parIsDeleted);
            DataSet groupsDataSet = new DataSet();
            da.Fill(groupsDataSet);// Uses overloaded SelectQuery object

            return groupsDataSet;

        }



        /// <summary>
        /// Variant of GetAllFirms that always calls proc_SEP_GetAllFirms, with no sort choice. Only
        /// the deleted flag is passed.
        /// </summary>
        public static DataSet GetAllFirmsForSEP(bool IsDeleted)
        {
            SqlConnection cnn = Connections.TorlafenContacts;

            SqlDataAdapter da = new SqlDataAdapter(
                "proc_SEP_GetAllFirms", cnn);
            da.SelectCommand.CommandType = CommandType.StoredProcedure;
            //parameter
            SqlParameter parIsDeleted = new SqlParameter("@IsDeleted", SqlDbType.Bit, 1);
            parIsDeleted.Value = IsDeleted;
            da.SelectCommand.Parameters.Add(parIsDeleted);
            DataSet groupsDataSet = new DataSet();
            da.Fill(groupsDataSet);// Uses overloaded SelectQuery object

            return groupsDataSet;

        }


        /// <summary>
        /// Packs an array into an XML string for the NText list parameters of
        /// GetContactsForAdvancedSearch. For values {"A", null, "B"} and attribute KeyName, the
        /// result is a Root element holding two self-closing Item elements whose KeyName attributes
        /// are A and B. Null items are skipped. Each item is written through ToString, so Guid and
        /// int arrays work as well as strings. A null argument, a non-array object or an empty
        /// array all return null rather than an empty Root.
        /// </summary>
        public static string CreateXMLForSQLParamValue(object values, string attributeName)
        {
            if (values == null)
                return null;

            Type t = values.GetType();
            if (t.IsArray)
            {
                // Casting to System.Array lets one loop handle string, Guid and int arrays alike,
                // with each element boxed as an object.
                System.Array tv = (System.Array)values;
                if (tv.Length == 0)
                    return null;

                StringWriter strWriter = new StringWriter();
                XmlTextWriter xmlWriter = new XmlTextWriter(strWriter);
                xmlWriter.WriteStartElement("Root");
                // An array that holds only nulls still produces a Root element with no Item
                // children; it does not return null.
                foreach (object o in tv)
                    if (o != null)
                    {
                        xmlWriter.WriteStartElement("Item");
                        // The XML writer escapes quotes, ampersands and angle brackets in the
                        // attribute text, so values are stored as written.
                        xmlWriter.WriteAttributeString(attributeName, o.ToString());
                        xmlWriter.WriteEndElement();
                    }
                xmlWriter.WriteEndElement();
                // Closing the XML writer flushes its pending output into the StringWriter. Reading
                // strWriter before this point could miss the closing tags.
                xmlWriter.Close();
                string xml = strWriter.ToString();
                strWriter.Close();
                return xml;
            }
            else
                return null;

        }

        /// <summary>
        /// Despite its name, builds a parenthesised SQL text fragment, not XML. The fragment ORs
        /// one LIKE test per non-empty value against the given column. Each value has its single
        /// quotes doubled and is placed between percent wildcards. The column is cast to
        /// nvarchar(100), and a NULL column reads as 'False'. A null argument, a non-array, an
        /// empty array, or an array whose items are all null or empty gives string.Empty, so the
        /// result can be appended unconditionally.
        /// </summary>
        public static string CreateXMLForUFSearchValueAdd(object values, string columnName)
        {
            if (values == null)
                return string.Empty;

            Type t = values.GetType();
            if (t.IsArray)
            {
                System.Array tv = (System.Array)values;
                if (tv.Length == 0)
                    return string.Empty;

                string valueAdd = " (";
                // Items that are null, or whose ToString is empty, add nothing, so the count of OR
                // terms can be lower than the array length.
                foreach (object o in tv)
                    if (o != null && o.ToString().Length > 0)
                    {
                        valueAdd += "isnull(CAST(" + columnName + " AS nvarchar(100)),'False') LIKE '%"
                        + o.ToString().Replace("'", "''") + "%' OR ";
                    }
                // The fragment starts as the two characters " (", so a length above 2 means at
                // least one condition was added. For values {"ab", "c'd"} and column X, the loop
                // leaves a fragment ending in "LIKE '%c''d%' OR ". Removing the last "OR" drops
                // that trailing connector and leaves two spaces before the ") " appended next.
                if (valueAdd.Length > 2)
                    valueAdd = valueAdd.Remove(valueAdd.LastIndexOf("OR"), 2);
                else
                    return string.Empty;
                valueAdd += ") ";
                return valueAdd;
              
            }
            else
                return string.Empty;

        }

        public static DataTable GetContactsForAdvancedSearch(string contactName, bool includeHQs, bool includePersons, string[] accountManagerIds,
            string[] adKeys, string[] categories, string[] categoriesContacts, NullableDateTime activityDate, int[] activityTypeIds, 
            string city, string[] districts, Guid[] countryIds, Guid[] excludedIds, bool withDeleted, string ic, bool bySoundex, string licensePlate,
            string chassisNumber,string[] mainSpecialization, string[] potential, string[] firmType, string[] function,
            string isActiveDoctor, string[] months, string PlanningYear, string PlanningPotentialType, string PlanningTargeted,
            bool Targeting, int IdOwner, string PlanningPeriod, string MarkForDelete, string[] DistrictReferences,
            string[] ReferenceTypes, string ReferenceDirection, string PotentialType, string[] SPSS_ConBranch,
            string[] SPSS_PersPosition, string[] SPSS_PersOMO, string UserFieldXML, NullableDateTime createdDateFrom,
            NullableDateTime createdDateTo)
        { // Create Instance of Connection and Command Object
            SqlConnection cnn = Connections.TorlafenContacts;
            string procName = "dbo.proc_CON_GetContactsForAdvancedSearch";
            // The license checks run in sequence, and later matches overwrite earlier ones.
            // Precedence is therefore SPSS customization first, then the pharma subsystem, then
            // automotive, then the default procedure. For example, a license that allows both
            // automotive and pharma, with Targeting false, ends on
            // proc_PHARMA_GetContactsForAdvancedSearch.
            if (License.CurrentLicence.IsSubsystemAllowed(License.Subsystems.Automotive))
            {
                procName = "dbo.proc_AUTOMOTIVE_GetContactsForAdvancedSearch";
            }
            if (License.CurrentLicence.IsSubsystemAllowed(License.Subsystems.FarmaMarketingTelemarketing))
            {
                if (Targeting)
                {
                    procName = "dbo.proc_PHARMA_GetContactsForAdvancedSearchTargeting";
                }
                else
                {
                    procName = "dbo.proc_PHARMA_GetContactsForAdvancedSearch";
                }
            }

            if (License.CustomizationLevel2.Contains(License.EnumCustomizationLevel2.SPSS))
            {
                procName = "dbo.proc_CON_GetContactsForAdvancedSearchSPSS";
            }
         
            SqlDataAdapter da = new SqlDataAdapter(procName, cnn);
            da.SelectCommand.CommandType = CommandType.StoredProcedure;

            // @Id_Owner is added only when the final name is the targeting procedure. If the SPSS
            // customization has replaced the pharma choice, IdOwner is not sent even when
            // Targeting is true.
            if (procName == "dbo.proc_PHARMA_GetContactsForAdvancedSearchTargeting")
                da.SelectCommand.Parameters.Add(new SqlParameter("@Id_Owner", SqlDbType.Int)).Value = IdOwner;
            
            // add parameters
            da.SelectCommand.Parameters.Add(new SqlParameter("@BySoundex", SqlDbType.Bit)).Value =  bySoundex;
            // These search flags and the name and IC texts are always added. A null or empty
            // contactName or ic is still bound, unlike the optional filters below.
            da.SelectCommand.Parameters.Add(new SqlParameter("@ContactName", SqlDbType.NVarChar, 80)).Value = contactName;
            da.SelectCommand.Parameters.Add(new SqlParameter("@IncludeHQs", SqlDbType.Bit)).Value = includeHQs;
            da.SelectCommand.Parameters.Add(new SqlParameter("@IncludePersons", SqlDbType.Bit)).Value = includePersons;
            da.SelectCommand.Parameters.Add(new SqlParameter("@WithDeleted", SqlDbType.Bit)).Value = withDeleted;
            da.SelectCommand.Parameters.Add(new SqlParameter("@IC", SqlDbType.NVarChar, 20)).Value = ic;
            // License plate and chassis number are sent only when non-empty, with parameter sizes
            // of 10 and 30 characters.
            if (!Functions.IsEmptyString(licensePlate))
                da.SelectCommand.Parameters.Add(new SqlParameter("@LicensePlate", SqlDbType.NVarChar, 10)).Value = licensePlate;
            if (!Functions.IsEmptyString(chassisNumber))
                da.SelectCommand.Parameters.Add(new SqlParameter("@ChassisNumber", SqlDbType.NVarChar, 30)).Value = chassisNumber;

            
            // Every list filter follows the same rule. A null or empty array omits the parameter.
            // Otherwise the array is serialised with a fixed attribute name, which must match the
            // name the procedure reads, so renaming an attribute here breaks that filter.
            if (accountManagerIds != null && accountManagerIds.Length > 0)
            {
                da.SelectCommand.Parameters.Add(new SqlParameter("@AccountManagers", SqlDbType.NText)).Value = CreateXMLForSQLParamValue(accountManagerIds, "Id_Manager");
            }
            

            if (adKeys != null && adKeys.Length > 0)
            {
                da.SelectCommand.Parameters.Add(new SqlParameter("@AdKeys", SqlDbType.NText)).Value = CreateXMLForSQLParamValue(adKeys, "KeyName");
            }
            if (categories != null && categories.Length > 0)
            {
                da.SelectCommand.Parameters.Add(new SqlParameter("@Categories", SqlDbType.NText)).Value = CreateXMLForSQLParamValue(categories, "KeyName");
            }

            if (categoriesContacts != null && categoriesContacts.Length > 0)
            {
                da.SelectCommand.Parameters.Add(new SqlParameter("@CategoriesContacts", SqlDbType.NText)).Value = CreateXMLForSQLParamValue(categoriesContacts, "KeyName");
            }
            
            // activityDate and the created-date bounds use the NullableDateTime wrapper. Only a
            // non-null value adds its parameter, and GetDateTime supplies the DateTime.
            if (!activityDate.IsNull)
            {
                da.SelectCommand.Parameters.Add(new SqlParameter("@ActivityDate", SqlDbType.DateTime)).Value = activityDate.GetDateTime;               
            }

            if (activityTypeIds != null && activityTypeIds.Length > 0)
            {
                // activityTypeIds is an int array. Each id is written as its decimal text, so 7
                // becomes an id_ActivityType attribute of "7".
                da.SelectCommand.Parameters.Add(new SqlParameter("@ActivityTypes", SqlDbType.NText)).Value = CreateXMLForSQLParamValue(activityTypeIds, "id_ActivityType");
            }

            if (!Functions.IsEmptyString(city))
            {
                da.SelectCommand.Parameters.Add(new SqlParameter("@City", SqlDbType.NVarChar, 50)).Value = city;
            }

            if (countryIds != null && countryIds.Length > 0)
            {
                // Country ids are Guids, written in their standard hyphenated text form as the
                // Id_Country attribute.
                da.SelectCommand.Parameters.Add(new SqlParameter("@Countries", SqlDbType.NText)).Value = CreateXMLForSQLParamValue(countryIds, "Id_Country");
            }

            if (districts != null && districts.Length > 0)
            {
                da.SelectCommand.Parameters.Add(new SqlParameter("@Districts", SqlDbType.NText)).Value = CreateXMLForSQLParamValue(districts, "Id_District");
            }
            
            if (excludedIds != null && excludedIds.Length > 0)
            {
                da.SelectCommand.Parameters.Add(new SqlParameter("@ExcludedContacts", SqlDbType.NText)).Value = CreateXMLForSQLParamValue(excludedIds, "Id_Contact");
            }

            // Functions.MaxResultsCount is read at call time, so the row cap follows its current
            // value. Zero or less leaves @RowCount unset, and the procedure's own default applies.
            if (Functions.MaxResultsCount > 0)
            {
                da.SelectCommand.Parameters.Add(new SqlParameter("@RowCount", SqlDbType.Int)).Value = Functions.MaxResultsCount; 
            }

            if (mainSpecialization != null && mainSpecialization.Length > 0)
            {
                da.SelectCommand.Parameters.Add(new SqlParameter("@MainSpecialization", SqlDbType.NText)).Value = CreateXMLForSQLParamValue(mainSpecialization, "Id_MainSpecialization");
            }

            if (potential != null && potential.Length > 0)
            {
                da.SelectCommand.Parameters.Add(new SqlParameter("@Potential", SqlDbType.NText)).Value = CreateXMLForSQLParamValue(potential, "Id_Potential");
            }

            if (firmType != null && firmType.Length > 0)
            {
                da.SelectCommand.Parameters.Add(new SqlParameter("@FirmType", SqlDbType.NText)).Value = CreateXMLForSQLParamValue(firmType, "Id_FirmType");
            }

            if (function != null && function.Length > 0)
            {
                da.SelectCommand.Parameters.Add(new SqlParameter("@Function", SqlDbType.NText)).Value = CreateXMLForSQLParamValue(function, "Id_PositionType");
            }

            if (isActiveDoctor != null && isActiveDoctor.Length > 0)
            {
                // isActiveDoctor and MarkForDelete are sent as NText strings, not bits, whenever
                // they are non-empty. Their content is whatever text the caller passes.
                da.SelectCommand.Parameters.Add(new SqlParameter("@IsActiveDoctor", SqlDbType.NText)).Value = isActiveDoctor;
            }

            if (MarkForDelete != null && MarkForDelete.Length > 0)
            {
                da.SelectCommand.Parameters.Add(new SqlParameter("@MarkForDelete", SqlDbType.NText)).Value = MarkForDelete;
            }

            if (months != null && months.Length > 0)
            {
                // The months array goes to @PlanningPeriod as XML, while the PlanningPeriod string
                // goes to @PlanningPeriodChar. Swapping these two parameter names would send each
                // value to the wrong filter.
                da.SelectCommand.Parameters.Add(new SqlParameter("@PlanningPeriod", SqlDbType.NText)).Value = CreateXMLForSQLParamValue(months, "Id_Month");
            }

            if (!Functions.IsEmptyString(PlanningPeriod))
            {
                da.SelectCommand.Parameters.Add(new SqlParameter("@PlanningPeriodChar", SqlDbType.NVarChar)).Value = PlanningPeriod;
            }
            

            if (!Functions.IsEmptyString(PlanningPotentialType))
            {
                // PlanningPotentialType, PlanningTargeted and PlanningYear arrive as strings but
                // are bound to Int parameters. Each must hold integer text such as "3". The
                // conversion happens when the command executes, and non-numeric text fails there.
                da.SelectCommand.Parameters.Add(new SqlParameter("@PlanningPotentialType", SqlDbType.Int)).Value = PlanningPotentialType;
            }
 

            if (!Functions.IsEmptyString(PlanningTargeted))
            {
                // PlanningTargeted is sent under the name @PlanningTargetedType, not
                // @PlanningTargeted.
                da.SelectCommand.Parameters.Add(new SqlParameter("@PlanningTargetedType", SqlDbType.Int)).Value = PlanningTargeted;
            }


            if (!Functions.IsEmptyString(PlanningYear))
            {
                da.SelectCommand.Parameters.Add(new SqlParameter("@PlanningYear", SqlDbType.Int)).Value = PlanningYear;
            }


            if (DistrictReferences != null && DistrictReferences.Length > 0)
            {
                da.SelectCommand.Parameters.Add(new SqlParameter("@DistrictReferences", SqlDbType.NText)).Value = CreateXMLForSQLParamValue(DistrictReferences, "Id_District");
            }

            if (ReferenceTypes != null && ReferenceTypes.Length > 0)
            {
                da.SelectCommand.Parameters.Add(new SqlParameter("@ReferenceTypes", SqlDbType.NText)).Value = CreateXMLForSQLParamValue(ReferenceTypes, "Id_ReferenceType");
            }

            if (!Functions.IsEmptyString(ReferenceDirection))
            {
                da.SelectCommand.Parameters.Add(new SqlParameter("@ReferenceDirection", SqlDbType.NVarChar)).Value = ReferenceDirection;
            }

            if (!Functions.IsEmptyString(PotentialType))
            {
                da.SelectCommand.Parameters.Add(new SqlParameter("@PotentialType", SqlDbType.NVarChar)).Value = PotentialType;
            }

            if (SPSS_ConBranch != null && SPSS_ConBranch.Length > 0)
            {
                // The three SPSS lists all use the attribute name Id_Item. They are told apart
                // only by their parameter names.
                da.SelectCommand.Parameters.Add(new SqlParameter("@SPSS_ConBranch", SqlDbType.NText)).Value = CreateXMLForSQLParamValue(SPSS_ConBranch, "Id_Item");
            }

            if (SPSS_PersPosition != null && SPSS_PersPosition.Length > 0)
            {
                da.SelectCommand.Parameters.Add(new SqlParameter("@SPSS_PersPosition", SqlDbType.NText)).Value = CreateXMLForSQLParamValue(SPSS_PersPosition, "Id_Item");
            }

            if (SPSS_PersOMO != null && SPSS_PersOMO.Length > 0)
            {
                da.SelectCommand.Parameters.Add(new SqlParameter("@SPSS_PersOMO", SqlDbType.NText)).Value = CreateXMLForSQLParamValue(SPSS_PersOMO, "Id_Item");
            }

            if (UserFieldXML != null && UserFieldXML.Length > 0)
            {
                // UserFieldXML is passed through unchanged as NText, with no serialisation step
                // here.
                da.SelectCommand.Parameters.Add(new SqlParameter("@UserFieldXML", SqlDbType.NText)).Value = UserFieldXML;
            }

            if (!createdDateFrom.IsNull)
            {
                da.SelectCommand.Parameters.Add(new SqlParameter("@CreatedDateFrom", SqlDbType.DateTime)).Value = createdDateFrom.GetDateTime;
            }

            if (!createdDateTo.IsNull)
            {
                da.SelectCommand.Parameters.Add(new SqlParameter("@CreatedDateTo", SqlDbType.DateTime)).Value = createdDateTo.GetDateTime;
            }

            DataTable resultsDataSet = new DataTable();
            // Fill on a bare DataTable loads only the first result set the procedure returns.
            da.Fill(resultsDataSet);

            return resultsDataSet;
        }

        
        /// <summary>
        /// Passes the name, capped at 80 characters by the parameter, to proc_CON_GetContactsByName
        /// and returns the first result set. Unlike FindByFullText, no wildcards are added here, so
        /// any pattern matching is up to the procedure. The adapter opens and closes the connection
        /// around Fill.
        /// </summary>
        public static DataTable GetSpecialContactsByName(string name)
        {
            SqlConnection cnn = Connections.TorlafenContacts;
            SqlDataAdapter da = new SqlDataAdapter("proc_CON_GetContactsByName", cnn);
            da.SelectCommand.CommandType = CommandType.StoredProcedure;
            da.SelectCommand.Parameters.Add(new SqlParameter("@Name", SqlDbType.NVarChar, 80)).Value = name;
            DataTable res = new DataTable();
            da.Fill(res);
            return res;
        }


        /// <summary>
        /// Identical to GetSpecialContactsByName except that it calls proc_CON_GetContactsByNameV2.
        /// </summary>
        public static DataTable GetSpecialContactsByNameV2(string name)
        {
            SqlConnection cnn = Connections.TorlafenContacts;
            SqlDataAdapter da = new SqlDataAdapter("proc_CON_GetContactsByNameV2", cnn);
            da.SelectCommand.CommandType = CommandType.StoredProcedure;
            da.SelectCommand.Parameters.Add(new SqlParameter("@Name", SqlDbType.NVarChar, 80)).Value = name;
            DataTable res = new DataTable();
            da.Fill(res);
            return res;
        }


        /// <summary>
        /// The same call again, against proc_CON_GetContactsByNameV2Top. The number of rows
        /// returned is decided entirely by the procedure.
        /// </summary>
        public static DataTable GetSpecialContactsByNameTop(string name)
        {
            SqlConnection cnn = Connections.TorlafenContacts;
            SqlDataAdapter da = new SqlDataAdapter("proc_CON_GetContactsByNameV2Top", cnn);
            da.SelectCommand.CommandType = CommandType.StoredProcedure;
            da.SelectCommand.Parameters.Add(new SqlParameter("@Name", SqlDbType.NVarChar, 80)).Value = name;
            DataTable res = new DataTable();
            da.Fill(res);
            return res;
        }


        /// <summary>
        /// The same shape for persons, through proc_CON_GetPersonsByName, with the same
        /// 80-character name cap.
        /// </summary>
        public static DataTable GetSpecialPersonsByName(string name)
        {
            SqlConnection cnn = Connections.TorlafenContacts;
            SqlDataAdapter da = new SqlDataAdapter("proc_CON_GetPersonsByName", cnn);
            da.SelectCommand.CommandType = CommandType.StoredProcedure;
            da.SelectCommand.Parameters.Add(new SqlParameter("@Name", SqlDbType.NVarChar, 80)).Value = name;
            DataTable res = new DataTable();
            da.Fill(res);
            return res;
        }


        /// <summary>
        /// The procedure name can be overridden by the appSettings key
        /// sp_GetAllContactsWithoutExternalIdName. A missing or empty value falls back to
        /// sp_GetAllContactsWithoutExternalId. Whatever procedure is configured must take no
        /// parameters and return at least one result set, because Tables[0] is indexed directly and
        /// throws when there is none.
        /// </summary>
        public static DataTable GetAllContactsWithoutExternalId()
        {
            string procName = ConfigurationSettings.AppSettings["sp_GetAllContactsWithoutExternalIdName"];
            if (procName == null || procName.Length == 0)
                procName = "sp_GetAllContactsWithoutExternalId";
            
            
            SqlConnection cnn = Connections.TorlafenContacts;
            SqlDataAdapter da = new SqlDataAdapter(
                procName, cnn);
            da.SelectCommand.CommandType = CommandType.StoredProcedure;

            // Create and fill a new DataSet.
            DataSet ds = new DataSet();
            da.Fill(ds);

            return ds.Tables[0];
        }


        /// <summary>
        /// Reads a contact by external id into a DataSet whose tables are renamed by position. The
        /// first result set becomes Contact, the second PrimaryHQ, and so on to SubOrdinatedHQsToHQ
        /// as the sixth. The procedure must return its result sets in exactly that order for each
        /// name to land on the matching data. Result sets beyond the sixth keep default names such
        /// as Table6.
        /// </summary>
        public static DataSet GetContactByExternalId(string ExternalId)
        {
            // Create Instance of Connection and Command Object
            SqlDataAdapter da = new SqlDataAdapter(
                "sp_GetContactByExternalId", Connections.TorlafenContacts);
            da.SelectCommand.CommandType = CommandType.StoredProcedure;

            // The external id is bound as nvarchar of up to 1000 characters, matching the size
            // used by UpdateContactExternalId.
            SqlParameter parExternalId = new SqlParameter("@ExternalId", SqlDbType.NVarChar,1000);            
            parExternalId.Value = ExternalId;
            da.SelectCommand.Parameters.Add(parExternalId);

            //set db names for tables
            da.TableMappings.Add("Table", "Contact");
            da.TableMappings.Add("Table1", "PrimaryHQ");
            da.TableMappings.Add("Table2", "Addreses");
            da.TableMappings.Add("Table3", "SubOrdinatedPersonsToHQ");
            da.TableMappings.Add("Table4", "HQsAssignedToPerson");
            da.TableMappings.Add("Table5", "SubOrdinatedHQsToHQ");

            // Create and fill a new DataSet.
             DataSet ds = new DataSet();

            da.Fill(ds);
            return ds;
        }


        /// <summary>
        /// Resolves an accounting id to a contact Guid through proc_INV_GetGUIDFromAccID. The
        /// scalar is unboxed straight to Guid, so the procedure must return a uniqueidentifier in
        /// its first row. No row, or a NULL value, makes the cast throw instead of returning
        /// Guid.Empty. The connection is disposed by the using block either way.
        /// </summary>
        public static Guid GetContactByAccountingId(string AccID)
        {            
            using (SqlConnection cnn = Connections.TorlafenContacts)
            {
                if (cnn.State != ConnectionState.Open)
                    cnn.Open();
                // No size is given for @AccID, so SqlClient infers the size from the value being
                // sent.
                SqlParameter parA = new SqlParameter("@AccID", SqlDbType.NVarChar);
                parA.Value = AccID;
                SqlCommand cmd = new SqlCommand("proc_INV_GetGUIDFromAccID", cnn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(parA);
                return (Guid)cmd.ExecuteScalar();
            }

        }

        /// <summary>
        /// Supplies a TorlafenContacts connection and disposes it after the read. The two-argument
        /// overload then adds a null transaction.
        /// </summary>
        public static DataSet GetContactById(Guid idContact)
        {
            using (SqlConnection cnn = Connections.TorlafenContacts)
            {
                return GetContactById(idContact, cnn);
            }
        }

        // Typed DataSet Function
        public static DataSet GetContactById(Guid idContact, SqlConnection _SqlConnection)
        {
            // Passes no transaction. The connection may be open or closed, because Fill leaves it
            // in the state it found.
            return GetContactById(idContact, _SqlConnection, null);
        }


        /// <summary>
        /// Get DataSet for Contact by Id
        /// </summary>
        /// <param name="idContact"></param>
        /// <param name="_SqlConnection"></param>
        /// <param name="_SqlTransaction"></param>
        /// <returns>DataSet with Contact</returns>
        public static DataSet GetContactById(Guid idContact, SqlConnection _SqlConnection, SqlTransaction _SqlTransaction)
        {
            // Create Instance of Connection and Command Object
            SqlDataAdapter da = new SqlDataAdapter(
                "sp_GetContactById",_SqlConnection);
            // Runs sp_GetContactById on the caller's connection. SqlClient requires a command on a
            // connection with an active transaction to carry that transaction, which is why it is
            // attached here even when it may be null.
            da.SelectCommand.CommandType = CommandType.StoredProcedure;
            da.SelectCommand.Transaction = _SqlTransaction;
            // CommandTimeout is in seconds, so 9999 allows about 2.8 hours (9999 / 3600) before
            // the read is abandoned, instead of the default 30 seconds.
            da.SelectCommand.CommandTimeout = 9999;
            // Mark the Command as a SPROC
            SqlParameter parIdContact = new SqlParameter("@IdContact", SqlDbType.UniqueIdentifier);
            parIdContact.Value = idContact;
            // Add Parameters to SPROC
            da.SelectCommand.Parameters.Add(parIdContact);

            //set db names for tables
            da.TableMappings.Add("Table","Contact");
            // The adapter names unnamed result sets Table, Table1, Table2 and so on. These
            // mappings rename the six expected ones, the same names GetContactByExternalId uses,
            // so code reading either DataSet can use one set of table names.
            da.TableMappings.Add("Table1","PrimaryHQ");
            da.TableMappings.Add("Table2", "Addreses");
            da.TableMappings.Add("Table3", "SubOrdinatedPersonsToHQ");
            da.TableMappings.Add("Table4", "HQsAssignedToPerson");
            da.TableMappings.Add("Table5", "SubOrdinatedHQsToHQ");


            // Create and fill a new DataSet.
            DataSet ds = new DataSet();
            da.Fill(ds);
            return ds;
        }




        /// <summary>
        /// Wraps the four-argument overload with a Portal connection and no transaction, passing
        /// the contact type through.
        /// </summary>
        public static DataSet GetBasicContactByPrimaryKey(Guid idContact, NullableInt contactType)
        {
            SqlConnection cnn = Connections.Portal;
            return GetBasicContactByPrimaryKey(cnn, null, idContact, contactType);
        }


        public static DataSet GetBasicContactByPrimaryKey(Guid idContact)
        {
            SqlConnection cnn = Connections.Portal;
            return GetBasicContactByPrimaryKey(cnn, null, idContact);
        }


        /// <summary>
        /// Fills in NullableInt.Null for the contact type and keeps the caller's connection and
        /// transaction.
        /// </summary>
        public static DataSet GetBasicContactByPrimaryKey(SqlConnection conn, SqlTransaction tra, Guid idContact)
        {
            return GetBasicContactByPrimaryKey(conn, tra, idContact, NullableInt.Null);
        }

        /// <summary>
        /// Reads the basic record of one contact through sp_GetBasicContactByPrimaryKey. The
        /// command runs on the passed conn and is enlisted in tra, with the long 9999-second
        /// timeout. Fill opens conn if it is closed and restores its state afterwards.
        /// </summary>
        public static DataSet GetBasicContactByPrimaryKey(SqlConnection conn, SqlTransaction tra, Guid idContact, NullableInt contactType)
        {
            using (SqlConnection cnn = Connections.Portal)
            {
                // Create Instance of Connection and Command Object
                SqlDataAdapter da = new SqlDataAdapter(
                    "sp_GetBasicContactByPrimaryKey", conn);
                da.SelectCommand.CommandType = CommandType.StoredProcedure;
                da.SelectCommand.Connection = conn;
                da.SelectCommand.Transaction = tra;
                da.SelectCommand.CommandTimeout = 9999;
                // Mark the Command as a SPROC
                SqlParameter parIdContact = new SqlParameter("@Id_Contact", SqlDbType.UniqueIdentifier);
                parIdContact.Value = idContact;
                // @ContactType is added only for a real value, so the procedure's own default
                // applies otherwise. ToInt is reached only on that non-null path.
                if (contactType != NullableInt.Null)
                {
                    SqlParameter parContactType = new SqlParameter("@ContactType", SqlDbType.Int);
                    parContactType.Value = contactType.ToInt();
                    da.SelectCommand.Parameters.Add(parContactType);
                }
                // Add Parameters to SPROC
                da.SelectCommand.Parameters.Add(parIdContact);

                // Create and fill a new DataSet.
                DataSet ds = new DataSet();
                da.Fill(ds);
                return ds;
            }          
        }


        /// <summary>
        /// Builds the command and the adapter separately rather than through the adapter
        /// constructor. The effect is the same: sp_GetAllContactsWithEmail runs on a
        /// TorlafenContacts connection that Fill opens and closes, and every result set lands in
        /// the returned DataSet.
        /// </summary>
        public static DataSet GetAllContactWithMail()
        {
            DataSet ds;
            SqlCommand m_sqlCommand = new SqlCommand();
            m_sqlCommand.Connection = Connections.TorlafenContacts;
            m_sqlCommand.CommandType = CommandType.StoredProcedure;
            m_sqlCommand.CommandText = "sp_GetAllContactsWithEmail";
            ds = new DataSet();
            SqlDataAdapter m_sqlAdapter = new SqlDataAdapter();
            m_sqlAdapter.SelectCommand = m_sqlCommand;
            m_sqlAdapter.Fill(ds);

            return ds;
        }

        /// <summary>
        /// Clears DeletedBy and DeletedDate on every Contact row whose id is in the array, using
        /// one inline UPDATE. Ids that match no row are simply not affected, and nothing reports
        /// how many rows changed. The connection is closed in finally whether the statement
        /// succeeds or throws.
        /// </summary>
        public static void UnDeleteSingle(Guid[] pole)
        {
            SqlConnection cnn = Connections.TorlafenContacts;
            string sArr = "";
            foreach (Guid g in pole)
                sArr = sArr + "'" + g + "', ";
            // For two ids, the list becomes 'id1', 'id2', NULL. The trailing NULL closes the list
            // without a dangling comma. It also keeps the IN clause valid for an empty array,
            // which reads IN ( NULL ) and matches no row, because a comparison with NULL is never
            // true.
            sArr = sArr + "NULL";

            SqlCommand cmd = new SqlCommand("UPDATE Contact SET DeletedBy=NULL, DeletedDate=NULL WHERE id_Contact IN ( " + sArr + " )", cnn);
            cnn.Open();

            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                cnn.Close();
            }
        }


        /// <summary>
        /// Runs sp_PurgeContact for a single contact. The method is internal, so only code in the
        /// same assembly can call it. The timeout is raised to 240 seconds, four minutes instead of
        /// the default 30.
        /// </summary>
        internal static void PurgeSingle(Guid guid)
        {
            SqlConnection cnn = Connections.TorlafenContacts;
            SqlCommand cmd = new SqlCommand("sp_PurgeContact", cnn);
            cmd.CommandType = CommandType.StoredProcedure;
            SqlParameter par1 = new SqlParameter("@id_Contact", SqlDbType.UniqueIdentifier);
            par1.Value = guid;
            cmd.Parameters.Add(par1);
            cnn.Open();
            try
            {
                int to = 240; //seconds
                cmd.CommandTimeout = to;

                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                // Any failure, including a timeout, is rethrown as ExceptionCannotPurgeContact.
                // That exception carries the contact id and the original exception.
                throw new ExceptionCannotPurgeContact(guid, e);
            }
            cnn.Close();
        }

        /// <summary>
        /// Update Person
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="tra"></param>
        /// <param name="idContact"></param>
        /// <param name="idPrimaryHQ"></param>
        /// <param name="name"></param>
        /// <param name="fax"></param>
        /// <param name="category"></param>
        /// <param name="id_Territory"></param>
        /// <param name="note"></param>
        /// <param name="idManager"></param>
        /// <param name="isActive"></param>
        /// <param name="phone"></param>
        /// <param name="email"></param>
        /// <param name="www"></param>
        /// <param name="name"></param>
        /// <param name="sex"></param>
        /// <param name="idTitleBefore"></param>
        /// <param name="idTitleAfter"></param>
        /// <param name="idLetterApostroph"></param>
        /// <param name="firstname"></param>
        /// <param name="lastname"></param>
        /// <param name="born"></param>
        /// <param name="nameDay"></param>
        /// <param name="position"></param>
        /// <param name="officePhone"></param>
        /// <param name="homePhone"></param>
        /// <param name="mobilePhone"></param>
        /// <param name="officeEmail"></param>
        /// <param name="homeEmail"></param>
        /// <param name="officeWWW"></param>
        /// <param name="homeWWW"></param>
        /// <param name="emailPos"></param>
        /// <param name="phonePos"></param>
        /// <param name="wwwPos"></param>
        /// <param name="isNoteVisible"></param>
        /// <param name="titleBefore"></param>
        /// <param name="titleAfter"></param>
        public static void UpdatePerson(SqlConnection conn, SqlTransaction tra,
            Guid idContact, NullableGuid idPrimaryHQ,
            string fax, string category, int id_Territory, string note, string idManager, bool isActive, string phone, 
            string email, string www, string name, int sex, NullableGuid idTitleBefore, NullableGuid idTitleAfter,
            NullableGuid idLetterApostroph, string firstname, string lastname, NullableDateTime born, NullableDateTime nameDay,
            string position, string officePhone, string homePhone, string mobilePhone, string officeEmail, string homeEmail,
            string officeWWW, string homeWWW, PublicEntities.Email.PersonEmailTypes emailPos,
            PublicEntities.Phone.PersonPhoneTypes phonePos, PublicEntities.WWW.PersonWWWTypes wwwPos,
            bool isNoteVisible, bool isTALTERIANewsWanted, bool isAgent, string titleBefore, string titleAfter)
        {
            // Create Instance of Connection and Command Object
            SqlCommand cmd = new SqlCommand("sp_UpdatePerson", conn, tra);
            // Updates a person through sp_UpdatePerson on the caller's connection and transaction.
            // The connection is opened only if closed and is never closed here. With
            // CommandType.StoredProcedure, SqlClient binds parameters by name, so the order in
            // which they are added below does not matter.
            cmd.CommandType = CommandType.StoredProcedure;

            // isAgent is a bool bound to an Int parameter, so it is sent as 1 or 0.
            cmd.Parameters.Add(new SqlParameter("@IsAgent", SqlDbType.Int)).Value = isAgent;

            SqlParameter parIdContact = new SqlParameter("@Id_Contact", SqlDbType.UniqueIdentifier);
            parIdContact.Value = idContact;

            // The Guid is rebuilt from the wrapper's text, so idPrimaryHQ.ToString() must yield
            // standard Guid text. Any other text would throw FormatException here.
            SqlParameter parIdPrimaryHQ = new SqlParameter("@Id_PrimaryHQ", SqlDbType.UniqueIdentifier);
            // Pokud je ve vstupni promenne Null pak chceme zapsat null, jinak castime na guid
            if (idPrimaryHQ == NullableGuid.Null)
                parIdPrimaryHQ.Value = System.DBNull.Value;
            else
                parIdPrimaryHQ.Value = new Guid(idPrimaryHQ.ToString());


            // Most text fields follow one rule. Null or "" becomes DBNull, which clears the
            // column; anything else is sent as given. Whitespace-only strings are not treated as
            // empty.
            SqlParameter parFax = new SqlParameter("@Fax", SqlDbType.NVarChar, 100);
            if (fax == null || fax == "")
                parFax.Value = System.DBNull.Value;
            else
                parFax.Value = fax;

            SqlParameter parCategory = new SqlParameter("@Category", SqlDbType.NVarChar, 100);
            if (category == null || category == "")
                parCategory.Value = System.DBNull.Value;
            else
                parCategory.Value = category;
            SqlParameter parId_Territory = new SqlParameter("@id_Territory", SqlDbType.Int);

            // -1 is the no-territory sentinel, matching what GetTerritoryIdForCityOrZipCode
            // returns when nothing matches. Every other value, including 0, is sent as a real id.
            if (id_Territory == -1)
                parId_Territory.Value = System.DBNull.Value;
            else
                parId_Territory.Value = id_Territory;

            SqlParameter parNote = new SqlParameter("@Note", SqlDbType.Text);
            if (note == null || note == "")
                parNote.Value = System.DBNull.Value;
            else
                parNote.Value = note;

            SqlParameter parIsNoteVisible = new SqlParameter("@IsNoteVisible", SqlDbType.Bit, 1);
            parIsNoteVisible.Value = isNoteVisible;

            SqlParameter parIdManager = new SqlParameter("@Id_Manager", SqlDbType.NVarChar, 100);
            // idManager is compared only with string.Empty. "" becomes DBNull, but a null
            // reference is assigned to the parameter unchanged.
            if (idManager == string.Empty)
                parIdManager.Value = System.DBNull.Value;
            else
                parIdManager.Value = idManager;

            SqlParameter parIsActive = new SqlParameter("@IsActive", SqlDbType.Bit, 1);
            parIsActive.Value = isActive;

            SqlParameter parPhone = new SqlParameter("@Phone", SqlDbType.NVarChar, 50);
            if (phone == null || phone == "")
                parPhone.Value = System.DBNull.Value;
            else
                parPhone.Value = phone;

            SqlParameter parEmail = new SqlParameter("@Email", SqlDbType.NVarChar, 50);
            if (email == null || email == "")
                parEmail.Value = System.DBNull.Value;
            else
                parEmail.Value = email;


            SqlParameter parWWW = new SqlParameter("@WWW", SqlDbType.NVarChar, 50);
            if (www == null || www == "")
                parWWW.Value = System.DBNull.Value;
            else
                parWWW.Value = www;


            SqlParameter parName = new SqlParameter("@Name", SqlDbType.NVarChar, 50);
                // The name is sent as given, with no empty check. UpdateFirms, by contrast, throws
                // EmptyNameNotAllowedException for an empty name.
                parName.Value = name;

            // @Owner always receives an empty string in this method. PortalSecurity.UserEmail is
            // not consulted here, unlike in the Create methods.
            string userEmail = string.Empty;

            SqlParameter parOwner = new SqlParameter("@Owner", SqlDbType.NVarChar, 100);
            parOwner.Value = userEmail;

            SqlParameter parSex = new SqlParameter("@Sex", SqlDbType.Int, 4);
            // sex is an int here and bound to an Int parameter. CreatePerson instead narrows its
            // enum to a TinyInt.
            parSex.Value = sex;


            SqlParameter parIdTitleBefore = new SqlParameter("@id_TitleBefore", SqlDbType.UniqueIdentifier);
            // Pokud je ve vstupni promenne Null pak chceme zapsat null, jinak castime na guid
            if (idTitleBefore == NullableGuid.Null)
                parIdTitleBefore.Value = System.DBNull.Value;
            else
                parIdTitleBefore.Value = new Guid(idTitleBefore.ToString());


            SqlParameter parIdTitleAfter = new SqlParameter("@id_TitleAfter", SqlDbType.UniqueIdentifier);
            // Pokud je ve vstupni promenne Null pak chceme zapsat null, jinak castime na guid
            if (idTitleAfter == NullableGuid.Null)
                parIdTitleAfter.Value = System.DBNull.Value;
            else
                parIdTitleAfter.Value = new Guid(idTitleAfter.ToString());


            SqlParameter parIdLetterApostroph = new SqlParameter("@id_LetterApostroph", SqlDbType.UniqueIdentifier);
            // Pokud je ve vstupni promenne Null pak chceme zapsat null, jinak castime na guid
            if (idLetterApostroph == NullableGuid.Null)
                parIdLetterApostroph.Value = System.DBNull.Value;
            else
                parIdLetterApostroph.Value = new Guid(idLetterApostroph.ToString());


            SqlParameter parFirstname = new SqlParameter("@Firstname", SqlDbType.NVarChar, 50);
            if (firstname == null || firstname == "")
                parFirstname.Value = System.DBNull.Value;
            else
                parFirstname.Value = firstname;

            SqlParameter parLastname = new SqlParameter("@Lastname", SqlDbType.NVarChar, 50);
            if (lastname == null || lastname == "")
                parLastname.Value = System.DBNull.Value;
            else
                parLastname.Value = lastname;


            SqlParameter parBorn = new SqlParameter("@Born", SqlDbType.DateTime);
            // A null birth date or name day is sent as DBNull; otherwise GetDateTime supplies the
            // value.
            if (born == NullableDateTime.Null)
                parBorn.Value = System.DBNull.Value;
            else
                parBorn.Value = born.GetDateTime;


            SqlParameter parNameDay = new SqlParameter("@NameDay", SqlDbType.DateTime);
            if (nameDay == NullableDateTime.Null)
                parNameDay.Value = System.DBNull.Value;
            else
                parNameDay.Value = nameDay.GetDateTime;

            SqlParameter parPosition = new SqlParameter("@Position", SqlDbType.NVarChar, 40);
            if (position == null || position == "")
                parPosition.Value = System.DBNull.Value;
            else
                parPosition.Value = position;

            SqlParameter parOfficePhone = new SqlParameter("@OfficePhone", SqlDbType.NVarChar, 50);
            if (officePhone == null || officePhone == "")
                parOfficePhone.Value = System.DBNull.Value;
            else
                parOfficePhone.Value = officePhone;


            SqlParameter parHomePhone = new SqlParameter("@HomePhone", SqlDbType.NVarChar, 50);
            if (homePhone == null || homePhone == "")
                parHomePhone.Value = System.DBNull.Value;
            else
                parHomePhone.Value = homePhone;

            SqlParameter parMobilePhone = new SqlParameter("@MobilePhone", SqlDbType.NVarChar, 50);
            if (mobilePhone == null || mobilePhone == "")
                parMobilePhone.Value = System.DBNull.Value;
            else
                parMobilePhone.Value = mobilePhone;

            SqlParameter parOfficeEmail = new SqlParameter("@OfficeEmail", SqlDbType.NVarChar, 100);
            if (officeEmail == null || officeEmail == "")
                parOfficeEmail.Value = System.DBNull.Value;
            else
                parOfficeEmail.Value = officeEmail;

            SqlParameter parHomeEmail = new SqlParameter("@HomeEmail", SqlDbType.NVarChar, 100);
            if (homeEmail == null || homeEmail == "")
                parHomeEmail.Value = System.DBNull.Value;
            else
                parHomeEmail.Value = homeEmail;


            SqlParameter parOfficeWWW = new SqlParameter("@OfficeWWW", SqlDbType.NVarChar, 120);
            if (officeWWW == null || officeWWW == "")
                parOfficeWWW.Value = System.DBNull.Value;
            else
                parOfficeWWW.Value = officeWWW;


            SqlParameter parHomeWWW = new SqlParameter("@HomeWWW", SqlDbType.NVarChar, 120);
            if (homeWWW == null || homeWWW == "")
                parHomeWWW.Value = System.DBNull.Value;
            else
                parHomeWWW.Value = homeWWW;

            SqlParameter parEmailPos = new SqlParameter("@Email_Pos", SqlDbType.TinyInt);
            // Convert.ToByte requires each position enum to lie between 0 and 255. A value outside
            // that range throws OverflowException before anything reaches the database.
            parEmailPos.Value = System.Convert.ToByte(emailPos);
            cmd.Parameters.Add(parEmailPos);

            SqlParameter parWWWPos = new SqlParameter("@WWW_Pos", SqlDbType.TinyInt);
            parWWWPos.Value = System.Convert.ToByte(wwwPos);
            cmd.Parameters.Add(parWWWPos);

            SqlParameter parPhonePos = new SqlParameter("@Phone_Pos", SqlDbType.TinyInt);
            parPhonePos.Value = System.Convert.ToByte(phonePos);
            cmd.Parameters.Add(parPhonePos);

            // The title texts have no size and no empty-to-NULL mapping, so they are sent exactly
            // as passed.
            SqlParameter parTitleBefore = new SqlParameter("@TitleBefore", SqlDbType.NVarChar);
            parTitleBefore.Value = titleBefore;
            cmd.Parameters.Add(parTitleBefore);

            SqlParameter parTitleAfter = new SqlParameter("@TitleAfter", SqlDbType.NVarChar);
            parTitleAfter.Value = titleAfter;
            cmd.Parameters.Add(parTitleAfter);
            cmd.Parameters.Add("@IsTALTERIANewsWanted", SqlDbType.Bit).Value = isTALTERIANewsWanted;
            // Add Parameters to SPROC
            cmd.Parameters.Add(parIdContact);
            cmd.Parameters.Add(parIdPrimaryHQ);
            cmd.Parameters.Add(parFax);
            cmd.Parameters.Add(parCategory);
            cmd.Parameters.Add(parNote);
            cmd.Parameters.Add(parIdManager);
            cmd.Parameters.Add(parId_Territory);
            cmd.Parameters.Add(parIsNoteVisible);
            cmd.Parameters.Add(parIsActive);
            cmd.Parameters.Add(parPhone);
            cmd.Parameters.Add(parEmail);
            cmd.Parameters.Add(parWWW);
            cmd.Parameters.Add(parName);
            cmd.Parameters.Add(parOwner);
            cmd.Parameters.Add(parSex);

            cmd.Parameters.Add(parIdTitleBefore);
            cmd.Parameters.Add(parIdTitleAfter);
            cmd.Parameters.Add(parIdLetterApostroph);
            cmd.Parameters.Add(parFirstname);
            cmd.Parameters.Add(parLastname);
            cmd.Parameters.Add(parBorn);
            cmd.Parameters.Add(parNameDay);
            cmd.Parameters.Add(parPosition);
            cmd.Parameters.Add(parOfficePhone);
            cmd.Parameters.Add(parHomePhone);
            cmd.Parameters.Add(parMobilePhone);
            cmd.Parameters.Add(parOfficeEmail);
            cmd.Parameters.Add(parHomeEmail);
            cmd.Parameters.Add(parOfficeWWW);
            cmd.Parameters.Add(parHomeWWW);

            // The caller owns the connection. It is opened if needed and left open, so later
            // commands in the same transaction can keep using it.
            if (conn.State != ConnectionState.Open)
                conn.Open();
            cmd.ExecuteNonQuery(); // Execute the command
        }


        /// <summary>
        /// Update firm contact
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="tra"></param>
        /// <param name="idContact"></param>
        /// <param name="idPrimaryHQ"></param>
        /// <param name="name"></param>
        /// <param name="fax"></param>
        /// <param name="category"></param>
        /// <param name="id_Territory"></param>
        /// <param name="note"></param>
        /// <param name="idManager"></param>
        /// <param name="isActive"></param>
        /// <param name="ico"></param>
        /// <param name="dic"></param>
        /// <param name="phone"></param>
        /// <param name="email"></param>
        /// <param name="www"></param>
        /// <param name="name"></param>
        /// <param name="isNoteVisible"></param>
        public static void UpdateFirms(SqlConnection conn, SqlTransaction tra,
           Guid idContact, NullableGuid idPrimaryHQ,
           string fax, string category, int id_Territory, string note,
           string idManager, bool isActive, string ico, string dic,
           string phone, string email, string www, string name, string businessName,
           bool isNoteVisible)
        {
            // Create Instance of Connection and Command Object
            SqlCommand cmd = new SqlCommand("sp_UpdateFirm", conn, tra);
            // Firm counterpart of UpdatePerson, running sp_UpdateFirm on the caller's connection
            // and transaction. It uses the same null-to-DBNull handling for text and the same -1
            // territory sentinel, and @Owner is again fixed to an empty string. The connection is
            // opened only if closed and is left open.
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter parIdContact = new SqlParameter("@Id_Contact", SqlDbType.UniqueIdentifier);
            parIdContact.Value = idContact;

            SqlParameter parIdPrimaryHQ = new SqlParameter("@Id_PrimaryHQ", SqlDbType.UniqueIdentifier);
            // Pokud je ve vstupni promenne Null pak chceme zapsat null, jinak castime na guid
            if (idPrimaryHQ == NullableGuid.Null)
                parIdPrimaryHQ.Value = System.DBNull.Value;
            else
                parIdPrimaryHQ.Value = new Guid(idPrimaryHQ.ToString());


            SqlParameter parFax = new SqlParameter("@Fax", SqlDbType.NVarChar, 50);
            if (fax == null || fax.Length == 0)
                parFax.Value = System.DBNull.Value;
            else
                parFax.Value = fax;


            SqlParameter parCategory = new SqlParameter("@Category", SqlDbType.NVarChar, 80);
            // An empty category falls back to the name, so the category is never sent as NULL. For
            // category "" and name "North Branch", "North Branch" is sent as @Category. If the
            // name is also empty, EmptyNameNotAllowedException is thrown before any database call.
            if (!Functions.IsEmptyString(category))
                parCategory.Value = category;
            else
            {
                //ak category is empty, pouzi name
                if (Functions.IsEmptyString(name))
                    throw new EmptyNameNotAllowedException();

                parCategory.Value = name;
            }
            SqlParameter parId_Territory = new SqlParameter("@id_Territory", SqlDbType.Int);

            if (id_Territory == -1)
                parId_Territory.Value = System.DBNull.Value;
            else
                parId_Territory.Value = id_Territory;


            SqlParameter parNote = new SqlParameter("@Note", SqlDbType.Text);
            if (note == null || note == "")
                parNote.Value = System.DBNull.Value;
            else
                parNote.Value = note;


            SqlParameter parIdManager = new SqlParameter("@Id_Manager", SqlDbType.NVarChar, 100);
            // Unlike UpdatePerson, idManager here maps both null and "" to DBNull.
            if (idManager == null || idManager.Length == 0)
                parIdManager.Value = System.DBNull.Value;
            else
                parIdManager.Value = idManager;
            SqlParameter parIsActive = new SqlParameter("@IsActive", SqlDbType.Bit, 1);
            parIsActive.Value = isActive;


            SqlParameter parICO = new SqlParameter("@ICO", SqlDbType.NVarChar, 20);
            if (ico == null || ico == "")
                parICO.Value = System.DBNull.Value;
            else
                parICO.Value = ico;

            SqlParameter parDIC = new SqlParameter("@DIC", SqlDbType.NVarChar, 20);
            if (dic == null || dic == "")
                parDIC.Value = System.DBNull.Value;
            else
                parDIC.Value = dic;

            SqlParameter parPhone = new SqlParameter("@Phone", SqlDbType.NVarChar, 50);
            if (phone == null || phone == "")
                parPhone.Value = System.DBNull.Value;
            else
                parPhone.Value = phone;

            SqlParameter parEmail = new SqlParameter("@Email", SqlDbType.NVarChar, 100);
            if (email == null || email == "")
                parEmail.Value = System.DBNull.Value;
            else
                parEmail.Value = email;


            SqlParameter parWWW = new SqlParameter("@WWW", SqlDbType.NVarChar, 120);
            if (www == null || www == "")
                parWWW.Value = System.DBNull.Value;
            else
                parWWW.Value = www;

            SqlParameter parIsNoteVisible = new SqlParameter("@IsNoteVisible", SqlDbType.Bit);
            parIsNoteVisible.Value = isNoteVisible;

            SqlParameter parName = new SqlParameter("@Name", SqlDbType.NVarChar, 80);
            // An empty name always throws, even when a category was supplied and the fallback
            // above was not needed.
            if (Functions.IsEmptyString(name))
                throw new EmptyNameNotAllowedException();
            else
                parName.Value = name;

            // businessName is added straight away and sent as given, with no empty-to-NULL
            // mapping.
            cmd.Parameters.Add(new SqlParameter("@BusinessName", SqlDbType.NVarChar, 80)).Value = businessName;

            string userEmail = string.Empty;
            SqlParameter parOwner = new SqlParameter("@Owner", SqlDbType.NVarChar, 100);
            parOwner.Value = userEmail;

            // Add Parameters to SPROC
            cmd.Parameters.Add(parIdContact);
            cmd.Parameters.Add(parIdPrimaryHQ);
            cmd.Parameters.Add(parFax);
            cmd.Parameters.Add(parCategory);
            cmd.Parameters.Add(parNote);
            cmd.Parameters.Add(parIdManager);
            cmd.Parameters.Add(parId_Territory);

            cmd.Parameters.Add(parIsActive);
            cmd.Parameters.Add(parICO);
            cmd.Parameters.Add(parDIC);
            cmd.Parameters.Add(parPhone);
            cmd.Parameters.Add(parEmail);
            cmd.Parameters.Add(parWWW);
            cmd.Parameters.Add(parIsNoteVisible);
            cmd.Parameters.Add(parName);
            cmd.Parameters.Add(parOwner);

            if (conn.State != ConnectionState.Open)
                conn.Open();
            cmd.ExecuteNonQuery(); // Execute the command

        }


        /// <summary>
        /// Passes a caller-built condition to sp_GetDataForBasicEntitiesByExample as text. The
        /// WHERE keyword is added here, so whereCondition must be the bare condition. "IsActive =
        /// 1" is sent as " WHERE IsActive = 1", and an empty condition yields " WHERE " alone. The
        /// parameter is sized at 4000 characters, which includes the seven-character prefix.
        /// </summary>
        public DataSet GetDataForBasicEntitiesByExample(string whereCondition, string firmId)
        {
            SqlConnection cnn = Connections.TorlafenContacts;
            // Create Instance of Connection and Command Object
            SqlDataAdapter da = new SqlDataAdapter(
                "sp_GetDataForBasicEntitiesByExample", cnn);
            da.SelectCommand.CommandType = CommandType.StoredProcedure;

            // Mark the Command as a SPROC
            SqlParameter parCondition = new SqlParameter("@Condition", SqlDbType.NVarChar, 4000);
            parCondition.Value = " WHERE " + whereCondition;
            da.SelectCommand.Parameters.Add(parCondition);

            SqlParameter parFirmId = new SqlParameter("@firmId", SqlDbType.VarChar, 40);
            parFirmId.Value = firmId;
            da.SelectCommand.Parameters.Add(parFirmId);
            DataSet groupsDataSet = new DataSet();
            da.Fill(groupsDataSet);// Uses overloaded SelectQuery object

            return groupsDataSet;
        }


        /// <summary>
        /// Throws a plain Exception if Connections.TorlafenContacts returns null, before the
        /// adapter is built. Otherwise, returns every result set of
        /// sp_GetSuperiorHQsForPersonByExample for the person.
        /// </summary>
        public static DataSet GetSuperiorHQsForPersonByExample(Guid personPrimaryKey)
        {
            SqlConnection cnn = Connections.TorlafenContacts;
            if (cnn == null)
            {
                throw new Exception("DataAccessLayerError: Cannot open DB connection.");
            }

            // Create Instance of Connection and Command Object
            SqlDataAdapter da = new SqlDataAdapter(
                "sp_GetSuperiorHQsForPersonByExample", cnn);
            da.SelectCommand.CommandType = CommandType.StoredProcedure;

            // Mark the Command as a SPROC
            SqlParameter parPersonPrimaryKey = new SqlParameter("@personPrimaryKey", SqlDbType.UniqueIdentifier);
            parPersonPrimaryKey.Value = personPrimaryKey;
            da.SelectCommand.Parameters.Add(parPersonPrimaryKey);
            DataSet groupsDataSet = new DataSet();
            da.Fill(groupsDataSet);// Uses overloaded SelectQuery object

            return groupsDataSet;
        }


        /// <summary>
        /// Pridej do firmy kontakt
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="tra"></param>
        /// <param name="person"></param>
        public static void AddPersonIntoFirmWithData(SqlConnection conn, SqlTransaction tra, PublicEntities.ISubordinatedPerson person)
        {
            // Links a person to a headquarters, with per-link data read from the
            // ISubordinatedPerson, inside the caller's transaction. Values are copied as they are,
            // with no null-to-DBNull mapping. The parameter sizes cap the text: 1000 characters
            // for the note, 200 for the position, and 50 each for phone and fax. The connection is
            // opened only if closed and is left open for the caller.
            SqlCommand cmd = new SqlCommand("proc_CON_AddPersonIntoFirmWithData", conn, tra);
            cmd.CommandType = CommandType.StoredProcedure;
            // 9999 seconds, about 2.8 hours, matching the timeout the transactional readers in
            // this class use.
            cmd.CommandTimeout = 9999;
            SqlParameter p1 = new SqlParameter("@IdPerson", SqlDbType.UniqueIdentifier);
            p1.Value = person.Id_Person;
            cmd.Parameters.Add(p1);

            SqlParameter p2 = new SqlParameter("@IdHQ", SqlDbType.UniqueIdentifier);
            p2.Value = person.Id_HQ;
            cmd.Parameters.Add(p2);

            SqlParameter p3 = new SqlParameter("@Note", SqlDbType.NVarChar,1000);
            p3.Value = person.Note;
            cmd.Parameters.Add(p3);

            SqlParameter p4 = new SqlParameter("@IsActive", SqlDbType.Bit);
            p4.Value = person.IsActive;
            cmd.Parameters.Add(p4);

            SqlParameter p5 = new SqlParameter("@Position", SqlDbType.NVarChar,200);
            p5.Value = person.Position;
            cmd.Parameters.Add(p5);

            SqlParameter p6 = new SqlParameter("@Phone", SqlDbType.NVarChar,50);
            p6.Value = person.Phone;
            cmd.Parameters.Add(p6);

            SqlParameter p7 = new SqlParameter("@Fax", SqlDbType.NVarChar,50);
            p7.Value = person.Fax;
            cmd.Parameters.Add(p7);

            if (conn.State != ConnectionState.Open)
                conn.Open();
            cmd.ExecuteNonQuery();

        }


        /// <summary>
        /// Returns the first result set of proc_CON_GetSuperiorHQsForPerson for one person,
        /// optionally limited by the OnlyActive flag. The using block disposes the connection, but
        /// the returned DataTable is disconnected and stays usable. If the procedure returns no
        /// result set, Tables[0] throws.
        /// </summary>
        public static DataTable GetSuperiorHQsForPersonWithData(Guid personPrimaryKey, bool OnlyActive)
        {
            using (SqlConnection cnn = Connections.TorlafenContacts)
            {
                SqlDataAdapter da = new SqlDataAdapter(
                    "proc_CON_GetSuperiorHQsForPerson", cnn);
                da.SelectCommand.CommandType = CommandType.StoredProcedure;
                SqlParameter parId = new SqlParameter("@IdPerson", SqlDbType.UniqueIdentifier);
                parId.Value = personPrimaryKey;
                da.SelectCommand.Parameters.Add(parId);
                SqlParameter parOnlyActive = new SqlParameter("@OnlyActive", SqlDbType.Bit);
                parOnlyActive.Value = OnlyActive;
                da.SelectCommand.Parameters.Add(parOnlyActive);

                DataSet groupsDataSet = new DataSet();
                da.Fill(groupsDataSet);// Uses overloaded SelectQuery object

                return groupsDataSet.Tables[0];
            }
        }


        /// <summary>
        /// Defaults OnlyActive to true, so this overload always sends the flag set.
        /// </summary>
        public static DataTable GetPersonFirmsWithData(Guid firmPrimaryKey)
        {
            return GetPersonFirmsWithData(firmPrimaryKey, true);
        }


        /// <summary>
        /// Same shape as GetSuperiorHQsForPersonWithData, but keyed by a firm id through
        /// proc_CON_GetPersonFirms. It also checks for a null connection and throws a plain
        /// Exception in that case.
        /// </summary>
        public static DataTable GetPersonFirmsWithData(Guid firmPrimaryKey, bool OnlyActive)
        {
            SqlConnection cnn = Connections.TorlafenContacts;
            if (cnn == null)
            {
                throw new Exception("DataAccessLayerError: Cannot open DB connection.");
            }

            // Create Instance of Connection and Command Object
            SqlDataAdapter da = new SqlDataAdapter("proc_CON_GetPersonFirms", cnn);
            da.SelectCommand.CommandType = CommandType.StoredProcedure;

            // Mark the Command as a SPROC
            SqlParameter parIdFirm = new SqlParameter("@IdFirm", SqlDbType.UniqueIdentifier);
            parIdFirm.Value = firmPrimaryKey;
            da.SelectCommand.Parameters.Add(parIdFirm);

            SqlParameter parOnlyActive = new SqlParameter("@OnlyActive", SqlDbType.Bit);
            parOnlyActive.Value = OnlyActive;
            da.SelectCommand.Parameters.Add(parOnlyActive);
            DataSet groupsDataSet = new DataSet();
            da.Fill(groupsDataSet);// Uses overloaded SelectQuery object

            return groupsDataSet.Tables[0];
        }



        /// <summary>
        /// Fetches one person-to-headquarters row inside the caller's transaction, with the long
        /// 9999-second timeout. Only the first row is returned even if the procedure returns
        /// several, and null means no row matched. The returned DataRow still belongs to its local
        /// DataTable, so its Table property and column schema stay available.
        /// </summary>
        public static DataRow GetSuperiorHQForPersonWithData(SqlConnection conn, SqlTransaction tra, Guid personPrimaryKey, Guid HQPrimaryKey)
        {            
            if (conn == null)
            {
                throw new Exception("DataAccessLayerError: Cannot open DB connection.");
            }

            // Create Instance of Connection and Command Object
            SqlDataAdapter da = new SqlDataAdapter(
                "proc_CON_GetSuperiorHQForPerson", conn);
            da.SelectCommand.CommandType = CommandType.StoredProcedure;
            da.SelectCommand.Transaction = tra;
            da.SelectCommand.CommandTimeout = 9999;

            // Mark the Command as a SPROC
            SqlParameter parIdPerson = new SqlParameter("@IdPerson", SqlDbType.UniqueIdentifier);
            parIdPerson.Value = personPrimaryKey;
            da.SelectCommand.Parameters.Add(parIdPerson);

            // Mark the Command as a SPROC
            SqlParameter parIdHQ = new SqlParameter("@IdHQ", SqlDbType.UniqueIdentifier);
            parIdHQ.Value = HQPrimaryKey;
            da.SelectCommand.Parameters.Add(parIdHQ);

            

            DataTable data = new DataTable();
            da.Fill(data);// Uses overloaded SelectQuery object
            if (data.Rows.Count > 0)
                return data.Rows[0];
            else
                return null;
        }


        /// <summary>
        /// Return all Countries
        /// </summary>        
        public static DataSet GetAllCountries()
        {
            // Returns every result set of sp_GetAllCountries. The procedure takes no parameters.
            SqlConnection cnn = Connections.TorlafenContacts;
            // Create Instance of Connection and Command Object
            SqlDataAdapter da = new SqlDataAdapter("sp_GetAllCountries", cnn);
            da.SelectCommand.CommandType = CommandType.StoredProcedure;
            // Create and fill a new DataSet.
            DataSet ds = new DataSet();
            da.Fill(ds);
            return ds;
        }


        public void DeleteContact(Guid idContact)
        {
            SqlConnection cnn = Connections.TorlafenContacts;
            SqlCommand myCommand = new SqlCommand("sp_DeleteContact", cnn);
            myCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter parameterIdContact = new SqlParameter("@ID_Contact", SqlDbType.UniqueIdentifier, 16);
            parameterIdContact.Value = idContact;
            myCommand.Parameters.Add(parameterIdContact);
            SqlParameter parUser = new SqlParameter("@DeletedBy", SqlDbType.NVarChar, 100);
            // The user email is read at call time, so the deleting user recorded is whoever is
            // signed in when this method runs.
            string userEmail = PortalSecurity.UserEmail;
            parUser.Value = userEmail;
            myCommand.Parameters.Add(parUser);

            cnn.Open();
            try
            {
                myCommand.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                cnn.Close();
            }
        }


        /// <summary>
        /// Runs sp_RefreshContact for a person, optionally with a firm. The person id is always
        /// sent. Opening, closing and rethrowing follow the same pattern as DeleteContact.
        /// </summary>
        public void RefreshContact(Guid idContactPerson, NullableGuid idFirm)
        {
            SqlConnection cnn = Connections.TorlafenContacts;
            SqlCommand myCommand = new SqlCommand("sp_RefreshContact", cnn);
            myCommand.CommandType = CommandType.StoredProcedure;

            SqlParameter parameterIdContactPerson = new SqlParameter("@idContactPerson", SqlDbType.UniqueIdentifier);
            parameterIdContactPerson.Value = idContactPerson;
            myCommand.Parameters.Add(parameterIdContactPerson);

            // @idFirm is added only when idFirm holds a value, so the procedure's default applies
            // otherwise. ToGuid is reached only on that path.
            if (idFirm.IsNull == false)
            {
                SqlParameter parameterIdFirm = new SqlParameter("@idFirm", SqlDbType.UniqueIdentifier);
                parameterIdFirm.Value = idFirm.ToGuid();
                myCommand.Parameters.Add(parameterIdFirm);
            }

            cnn.Open();
            try
            {
                myCommand.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                cnn.Close();
            }
        }


        /// <summary>
        /// Updates ExternalId in tabcon_Contact
        /// </summary>
        /// <param name="idContact">id of contact</param>
        /// <param name="externalId">new externalId</param>
        public void UpdateContactExternalId(Guid idContact, string externalId)
        {
            // Writes the new external id, up to 1000 characters, through
            // sp_UpdateContactExternalId on its own TorlafenContacts connection.
            // GetContactByExternalId looks contacts up by this same value. The connection is
            // closed in finally.
            SqlConnection cnn = Connections.TorlafenContacts;
            SqlCommand myCommand = new SqlCommand("sp_UpdateContactExternalId", cnn);
            myCommand.CommandType = CommandType.StoredProcedure;

            SqlParameter parameterIdContact = new SqlParameter("@IdContact", SqlDbType.UniqueIdentifier);
            parameterIdContact.Value = idContact;
            myCommand.Parameters.Add(parameterIdContact);

            SqlParameter parameterExtId = new SqlParameter("@ExternalId", SqlDbType.NVarChar, 1000);
            parameterExtId.Value = externalId;
            myCommand.Parameters.Add(parameterExtId);
            
            cnn.Open();
            try
            {
                myCommand.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                cnn.Close();
            }
        }


        /// <summary>
        /// Zmeni v tabcon_SubordinatedPersonsToHQ id_HQ pro vazbu v danem Id_Person a id_HQ
        /// </summary>
        /// <param name="idPerson"></param>
        /// <param name="idFormerHq"></param>
        /// <param name="idNewHq"></param>
        public void UpdateSubordPersonRelation(Guid idPerson, Guid idFormerHq, Guid idNewHq)
        {
            // Uses its own TorlafenContacts connection and no transaction, so this change cannot
            // be joined atomically with other writes. All three ids are sent as uniqueidentifiers,
            // and the connection is closed in finally.
            SqlConnection cnn = Connections.TorlafenContacts;
            SqlCommand myCommand = new SqlCommand("sp_UpdateSubordPersonRelation", cnn);
            myCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter parameterIdPerson = new SqlParameter("@IdPerson", SqlDbType.UniqueIdentifier,16);
            parameterIdPerson.Value = idPerson;
            myCommand.Parameters.Add(parameterIdPerson);

            SqlParameter parameterIdFormerHq = new SqlParameter("@IdFormerHq", SqlDbType.UniqueIdentifier,16);
            parameterIdFormerHq.Value = idFormerHq;
            myCommand.Parameters.Add(parameterIdFormerHq);

            SqlParameter parameterIdNewHq = new SqlParameter("@IdNewHq", SqlDbType.UniqueIdentifier,16);
            parameterIdNewHq.Value = idNewHq;
            myCommand.Parameters.Add(parameterIdNewHq);

            cnn.Open();
            try
            {
                myCommand.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                cnn.Close();
            }
        }

        /// <summary>
        /// Dle id_Person a Id_HQ zmaze radek v tabcon_SubordinatedPersonsToHQ
        /// </summary>
        /// <param name="idPerson"></param>
        /// <param name="idHq"></param>
        public void DeleteSubordPersonRelationship(Guid idPerson, Guid idHq)
        {
            // Removes one link between a person and a headquarters, with the same connection
            // handling as UpdateSubordPersonRelation.
            SqlConnection cnn = Connections.TorlafenContacts;
            SqlCommand myCommand = new SqlCommand("sp_DeleteSubordPersonRelationship", cnn);
            myCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter parameterIdPerson = new SqlParameter("@IdPerson", SqlDbType.UniqueIdentifier,16);
            parameterIdPerson.Value = idPerson;
            myCommand.Parameters.Add(parameterIdPerson);

            SqlParameter parameterIdHq = new SqlParameter("@IdHq", SqlDbType.UniqueIdentifier,16);
            parameterIdHq.Value = idHq;
            myCommand.Parameters.Add(parameterIdHq);



            cnn.Open();
            try
            {
                myCommand.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                cnn.Close();
            }
        }


        /// <summary>
        /// Vytvori v tabcon_SubordinatedPersonsToHQ vazbu dle id_Person a Id_HQ
        /// </summary>
        /// <param name="idPerson"></param>
        /// <param name="idHq"></param>
        public void CreateSubordPersonRelationship(Guid idPerson, Guid idHq)
        {
            // Supplies a Portal connection, not TorlafenContacts as the neighbouring relation
            // methods do. The connection is disposed once the four-argument overload has run.
            using (SqlConnection cnn = Connections.Portal)
            {
                CreateSubordPersonRelationship(cnn, null, idPerson, idHq);
            }
        }


        public void CreateSubordPersonRelationship(SqlConnection conn, SqlTransaction tra, Guid idPerson, Guid idHq)
        {
            // Creates the link through sp_CreateSubordPersonRelationship inside the caller's
            // transaction. The connection is opened only if closed and is left open.
            SqlCommand myCommand = new SqlCommand("sp_CreateSubordPersonRelationship", conn, tra);
            myCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter parameterIdPerson = new SqlParameter("@IdPerson", SqlDbType.UniqueIdentifier, 16);
            parameterIdPerson.Value = idPerson;
            myCommand.Parameters.Add(parameterIdPerson);

            SqlParameter parameterIdHq = new SqlParameter("@IdHq", SqlDbType.UniqueIdentifier, 16);
            parameterIdHq.Value = idHq;
            myCommand.Parameters.Add(parameterIdHq);

            if (conn.State != ConnectionState.Open)
                conn.Open();
            myCommand.ExecuteNonQuery();
        }



        public void CreateSubordPersonRelationship(SqlConnection conn, SqlTransaction tra, Guid idPerson, Guid idHq, bool CreateHQ)
        {
            // With CreateHQ true, the plain link procedure runs first and
            // sp_CreateSubordPersonRelationship2 runs after it. With CreateHQ false, only the
            // second procedure runs. Both use the same connection and transaction, so when a
            // transaction is passed, its commit or rollback covers both calls together.
            if (CreateHQ)
                CreateSubordPersonRelationship(conn, tra, idPerson, idHq);

            SqlCommand myCommand = new SqlCommand("sp_CreateSubordPersonRelationship2", conn, tra);
            myCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter parameterIdPerson = new SqlParameter("@IdPerson", SqlDbType.UniqueIdentifier, 16);
            parameterIdPerson.Value = idPerson;
            myCommand.Parameters.Add(parameterIdPerson);

            SqlParameter parameterIdHq = new SqlParameter("@IdHq", SqlDbType.UniqueIdentifier, 16);
            parameterIdHq.Value = idHq;
            myCommand.Parameters.Add(parameterIdHq);

            if (conn.State != ConnectionState.Open)
                conn.Open();
            myCommand.ExecuteNonQuery();

        }        


        /// <summary>
        /// Vytvori kontakt typu center
        /// </summary>
        /// <param name="idPrimaryHQ"></param>
        /// <param name="fax"></param>
        /// <param name="category"></param>
        /// <param name="id_Territory"></param>
        /// <param name="note"></param>
        /// <param name="manager"></param>
        /// <param name="isActive"></param>
        /// <param name="ICO"></param>
        /// <param name="DIC"></param>
        /// <param name="phone"></param>
        /// <param name="email"></param>
        /// <param name="www"></param>
        /// <param name="name"></param>
        /// <param name="mid">id modulu, kde se volá</param>
        /// <param name="isNoteVisible"></param>
        /// <returns>guid</returns>
        /// <exception cref="EmptyNameNotAllowedException">Výjimka je vygenerována v případě, že jméno pro fyzickou osobu je prázdný řetězec.</exception>
        public Guid CreateCenter(NullableGuid idPrimaryHQ,
            string fax, string category, int id_Territory, string note,
            string manager, bool isActive, string ICO, string DIC,
            string phone, string email, string www, string name,
            bool isNoteVisible, int mid)
        {
            // Uses Connections.Portal and passes NullableGuid.Null as the contact id, so no id is
            // pre-set in @id_Contact.
            return CreateCenter(Connections.Portal, idPrimaryHQ, fax, category, id_Territory, note, manager, isActive, ICO, DIC, phone, email, www, name, isNoteVisible, mid, NullableGuid.Null);
        }


        /// <summary>
        /// Vytvori kontakt typu center
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="idPrimaryHQ"></param>
        /// <param name="fax"></param>
        /// <param name="category"></param>
        /// <param name="id_Territory"></param>
        /// <param name="note"></param>
        /// <param name="manager"></param>
        /// <param name="isActive"></param>
        /// <param name="ICO"></param>
        /// <param name="DIC"></param>
        /// <param name="phone"></param>
        /// <param name="email"></param>
        /// <param name="www"></param>
        /// <param name="name"></param>
        /// <param name="mid">id modulu, kde se volá</param>
        /// <param name="isNoteVisible"></param>
        /// <param name="id_Contact"></param>
        /// <returns>guid</returns>
        /// <exception cref="EmptyNameNotAllowedException">Výjimka je vygenerována v případě, že jméno pro fyzickou osobu je prázdný řetězec.</exception>
        public Guid CreateCenter(SqlConnection conn, NullableGuid idPrimaryHQ,
            string fax, string category, int id_Territory, string note,
            string manager, bool isActive, string ICO, string DIC,
            string phone, string email, string www, string name,
            bool isNoteVisible, int mid, NullableGuid id_Contact)
        {
            // Creates a center through sp_CreateCenter, with no transaction. Unlike CreateFirm and
            // CreatePerson, this overload opens the passed connection unconditionally and closes
            // it in finally. The connection must therefore arrive closed, because Open on an
            // already open connection throws InvalidOperationException.
            SqlCommand myCommand = new SqlCommand("sp_CreateCenter", conn);
            myCommand.CommandType = CommandType.StoredProcedure;

            SqlParameter parIdPrimaryHQ = new SqlParameter("@id_PrimaryHQ", SqlDbType.UniqueIdentifier);
            if (idPrimaryHQ == NullableGuid.Null)
                parIdPrimaryHQ.Value = System.DBNull.Value;
            else
                parIdPrimaryHQ.Value = idPrimaryHQ.ToGuid();
            myCommand.Parameters.Add(parIdPrimaryHQ);

            SqlParameter parFax = new SqlParameter("@Fax", SqlDbType.NVarChar, 50);
            // Text values in this method are sent as passed. No empty-to-NULL mapping is applied,
            // unlike in UpdateFirms.
            parFax.Value = fax;
            myCommand.Parameters.Add(parFax);
            SqlParameter parCategory = new SqlParameter("@Category", SqlDbType.NVarChar, 80);
            // Same category fallback as UpdateFirms: an empty category takes the name, and an
            // empty name throws before any database work.
            if (!Functions.IsEmptyString(category))
                parCategory.Value = category;
            else
            {
                //ak category is empty, pouzi name
                if (Functions.IsEmptyString(name))
                    throw new EmptyNameNotAllowedException();

                parCategory.Value = name;
            }
            myCommand.Parameters.Add(parCategory);
            SqlParameter parId_Territory = new SqlParameter("@id_Territory", SqlDbType.Int);
            // -1 sends a NULL territory, consistent with the update methods and with the territory
            // lookup.
            if (id_Territory == -1)
                parId_Territory.Value = System.DBNull.Value;
            else
                parId_Territory.Value = id_Territory;
            myCommand.Parameters.Add(parId_Territory);

            SqlParameter parNote = new SqlParameter("@Note", SqlDbType.Text);
            parNote.Value = note;
            myCommand.Parameters.Add(parNote);
            SqlParameter parIdManager = new SqlParameter("@Id_Manager", SqlDbType.NVarChar, 100);
            parIdManager.Value = manager;
            myCommand.Parameters.Add(parIdManager);
            SqlParameter parIsActive = new SqlParameter("@IsActive", SqlDbType.Bit);
            parIsActive.Value = isActive;
            myCommand.Parameters.Add(parIsActive);
            SqlParameter parICO = new SqlParameter("@ICO", SqlDbType.NVarChar, 20);
            parICO.Value = ICO;
            myCommand.Parameters.Add(parICO);
            SqlParameter parDIC = new SqlParameter("@DIC", SqlDbType.NVarChar, 20);
            parDIC.Value = DIC;
            myCommand.Parameters.Add(parDIC);
            SqlParameter parPhone = new SqlParameter("@Phone", SqlDbType.NVarChar, 50);
            parPhone.Value = phone;
            myCommand.Parameters.Add(parPhone);
            SqlParameter parEmail = new SqlParameter("@Email", SqlDbType.NVarChar, 100);
            parEmail.Value = email;
            myCommand.Parameters.Add(parEmail);
            SqlParameter parWWW = new SqlParameter("@WWW", SqlDbType.NVarChar, 120);
            parWWW.Value = www;
            myCommand.Parameters.Add(parWWW);
            SqlParameter parIsNoteVisible = new SqlParameter("@IsNoteVisible", SqlDbType.Bit);
            parIsNoteVisible.Value = isNoteVisible;
            myCommand.Parameters.Add(parIsNoteVisible);
            SqlParameter parName = new SqlParameter("@Name", SqlDbType.NVarChar, 80);
            // The empty-name check runs again for @Name, so an empty name throws even when a
            // category was given.
            if (Functions.IsEmptyString(name))
                throw new EmptyNameNotAllowedException();

            parName.Value = name;
            myCommand.Parameters.Add(parName);
            // The owner is the current user's email from PortalSecurity, read at call time.
            string userEmail = PortalSecurity.UserEmail;
            SqlParameter parOwner = new SqlParameter("@OwnerName", SqlDbType.NVarChar, 100);
            parOwner.Value = userEmail;
            myCommand.Parameters.Add(parOwner);

            // The module id is always sent here, even when it is -1, unlike in CreateFirm.
            SqlParameter parMid = new SqlParameter("@ModuleId", SqlDbType.Int);
            parMid.Value = mid;
            myCommand.Parameters.Add(parMid);

            // @id_Contact is InputOutput. When id_Contact is given, it is sent in. In every case,
            // the value the procedure leaves in the parameter is read back after execution.
            SqlParameter parRes = new SqlParameter("@id_Contact", SqlDbType.UniqueIdentifier);
            parRes.Direction = ParameterDirection.InputOutput;
            if (id_Contact != NullableGuid.Null)
                parRes.Value = id_Contact.ToGuid();
            myCommand.Parameters.Add(parRes);

            conn.Open();

            try
            {
                myCommand.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                conn.Close();
            }

            // DBNull in the output means the procedure produced no id, which is reported as
            // ContactNotCreatedException. Otherwise the value is parsed from its text back into a
            // Guid.
            if (parRes.Value is System.DBNull)
                throw new ContactNotCreatedException();
            return new Guid(parRes.Value.ToString());
        }


        /// <summary>
        /// Vytvori kontakt typu firma
        /// </summary>
        /// <param name="idPrimaryHQ"></param>
        /// <param name="fax"></param>
        /// <param name="category"></param>
        /// <param name="id_Territory"></param>
        /// <param name="note"></param>
        /// <param name="manager"></param>
        /// <param name="isActive"></param>
        /// <param name="ICO"></param>
        /// <param name="DIC"></param>
        /// <param name="phone"></param>
        /// <param name="email"></param>
        /// <param name="www"></param>
        /// <param name="name"></param>
        /// <param name="mid">id modulu, kde se volá</param>
        /// <param name="isNoteVisible"></param>
        /// <param name="contactId"></param>
        /// <returns>guid</returns>
        /// <exception cref="EmptyNameNotAllowedException">Výjimka je vygenerována v případě, že jméno pro fyzickou osobu je prázdný řetězec.</exception>
        public Guid CreateFirm(NullableGuid idPrimaryHQ,
            string fax, string category, int id_Territory, string note,
            string manager, bool isActive, string ICO, string DIC,
            string phone, string email, string www, string name, string businessName,
            bool isNoteVisible, int mid, NullableGuid contactId)
        {            
            // Wraps the full overload in a using block on a Portal connection with no transaction.
            // The connection that the full overload opens is therefore disposed on return or on an
            // exception.
            using (SqlConnection cnn = Connections.Portal)
            {
                return CreateFirm(cnn, null, idPrimaryHQ, fax, category, id_Territory, note, manager, isActive, ICO, DIC, phone, email, www, name,
                    businessName, isNoteVisible, mid, contactId);
            }
        }

        
        /// <summary>
        /// Vytvori kontakt typu firma
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="idPrimaryHQ"></param>
        /// <param name="fax"></param>
        /// <param name="category"></param>
        /// <param name="id_Territory"></param>
        /// <param name="note"></param>
        /// <param name="manager"></param>
        /// <param name="isActive"></param>
        /// <param name="ICO"></param>
        /// <param name="DIC"></param>
        /// <param name="phone"></param>
        /// <param name="email"></param>
        /// <param name="www"></param>
        /// <param name="name"></param>
        /// <param name="mid">id modulu, kde se volá</param>
        /// <param name="isNoteVisible"></param>
        /// <param name="id_Contact"></param>
        /// <returns>guid</returns>
        /// <exception cref="EmptyNameNotAllowedException">Výjimka je vygenerována v případě, že jméno pro fyzickou osobu je prázdný řetězec.</exception>
        public Guid CreateFirm(SqlConnection conn, SqlTransaction tra, NullableGuid idPrimaryHQ,
            string fax, string category, int id_Territory, string note,
            string manager, bool isActive, string ICO, string DIC,
            string phone, string email, string www, string name, string businessName,
            bool isNoteVisible, int mid, NullableGuid id_Contact)
        {
            // Creates a firm through sp_CreateFirm on the caller's connection and transaction.
            // Unlike CreateCenter, the connection is opened only if closed and is left open.
            SqlCommand myCommand = new SqlCommand("sp_CreateFirm", conn, tra);
            myCommand.CommandType = CommandType.StoredProcedure;

            SqlParameter parIdPrimaryHQ = new SqlParameter("@id_PrimaryHQ", SqlDbType.UniqueIdentifier);
            if (idPrimaryHQ == NullableGuid.Null)
                parIdPrimaryHQ.Value = System.DBNull.Value;
            else
                parIdPrimaryHQ.Value = idPrimaryHQ.ToGuid();
            myCommand.Parameters.Add(parIdPrimaryHQ);

            SqlParameter parFax = new SqlParameter("@Fax", SqlDbType.NVarChar, 50);
            parFax.Value = fax;
            myCommand.Parameters.Add(parFax);

            SqlParameter parCategory = new SqlParameter("@Category", SqlDbType.NVarChar, 80);
            // Same category-to-name fallback as UpdateFirms, written here as an explicit
            // null-or-"" test.
            if (category == "" || category == null)
            {
                //ak category is empty, pouzi name
                if (Functions.IsEmptyString(name))
                    throw new EmptyNameNotAllowedException();
                
                parCategory.Value = name;
            }
            else
                parCategory.Value = category;

            myCommand.Parameters.Add(parCategory);
            // businessName is sent as given, with an 80-character size and no empty check.
            myCommand.Parameters.Add(new SqlParameter("@BusinessName", SqlDbType.NVarChar, 80)).Value = businessName;
            SqlParameter parId_Territory = new SqlParameter("@id_Territory", SqlDbType.Int);
            if (id_Territory == -1)
                parId_Territory.Value = System.DBNull.Value;
            else
                parId_Territory.Value = id_Territory;
            myCommand.Parameters.Add(parId_Territory);

            SqlParameter parNote = new SqlParameter("@Note", SqlDbType.Text);
            parNote.Value = note;
            myCommand.Parameters.Add(parNote);
            SqlParameter parIdManager = new SqlParameter("@Id_Manager", SqlDbType.NVarChar, 100);
            parIdManager.Value = manager;
            myCommand.Parameters.Add(parIdManager);
            SqlParameter parIsActive = new SqlParameter("@IsActive", SqlDbType.Bit);
            parIsActive.Value = isActive;
            myCommand.Parameters.Add(parIsActive);
            SqlParameter parICO = new SqlParameter("@ICO", SqlDbType.NVarChar, 20);
            parICO.Value = ICO;
            myCommand.Parameters.Add(parICO);
            SqlParameter parDIC = new SqlParameter("@DIC", SqlDbType.NVarChar, 20);
            parDIC.Value = DIC;
            myCommand.Parameters.Add(parDIC);

            SqlParameter parPhone = new SqlParameter("@Phone", SqlDbType.NVarChar, 50);
            parPhone.Value = phone;
            myCommand.Parameters.Add(parPhone);

            SqlParameter parEmail = new SqlParameter("@Email", SqlDbType.NVarChar, 100);
            parEmail.Value = email;
            myCommand.Parameters.Add(parEmail);

            SqlParameter parWWW = new SqlParameter("@WWW", SqlDbType.NVarChar, 120);
            parWWW.Value = www;
            myCommand.Parameters.Add(parWWW);

            SqlParameter parIsNoteVisible = new SqlParameter("@IsNoteVisible", SqlDbType.Bit);
            parIsNoteVisible.Value = isNoteVisible;
            myCommand.Parameters.Add(parIsNoteVisible);

            SqlParameter parName = new SqlParameter("@Name", SqlDbType.NVarChar, 80);
            if (Functions.IsEmptyString(name))
                throw new EmptyNameNotAllowedException();
            parName.Value = name;
            myCommand.Parameters.Add(parName);

            // The owner is the current user's email, read at call time, as in CreateCenter.
            string userEmail = PortalSecurity.UserEmail;
            SqlParameter parOwner = new SqlParameter("@OwnerName", SqlDbType.NVarChar, 100);
            parOwner.Value = userEmail;
            myCommand.Parameters.Add(parOwner);

            // Add Parameters to SPROC
            if (mid != -1)
            {
                // A module id of -1 omits @ModuleId, so the procedure's default is used.
                // CreateCenter and CreatePerson always send the module id, even when it is -1.
                SqlParameter parMid = new SqlParameter("@ModuleId", SqlDbType.Int);
                parMid.Value = mid;
                myCommand.Parameters.Add(parMid);
            }

            SqlParameter parRes = new SqlParameter("@id_Contact", SqlDbType.UniqueIdentifier);
            parRes.Direction = ParameterDirection.InputOutput;
            // A supplied contact id is pre-set as the input value. Otherwise the parameter carries
            // no input value.
            if (id_Contact != NullableGuid.Null)
                parRes.Value = id_Contact.ToGuid();

            myCommand.Parameters.Add(parRes);

            if(conn.State != ConnectionState.Open)
                conn.Open();
            myCommand.ExecuteNonQuery(); // Execute the command

            // Same output check as CreateCenter: DBNull means no contact was created, and anything
            // else is parsed into the returned Guid.
            if (parRes.Value is DBNull)
                throw new ContactNotCreatedException();
            return new Guid(parRes.Value.ToString());
        }



        /// <summary>
        /// Vytvori kontakt typu osoba
        /// </summary>
        ///<param name="idPrimaryHQ">ID nadřazené firmy/pobočky</param>
        ///<param name="fax">Fax</param>
        ///<param name="category">Kategorie</param>
        ///<param name="id_Territory">Id sales territory</param>
        ///<param name="note">Poznámka</param>
        ///<param name="manager">Vlastník (0 - pro vstup z portálu)</param>
        ///<param name="isActive">Příznak, zda je Znám. aktivní</param>
        ///<param name="phonePos">Pozice preferovaného telefonu.</param>
        ///<param name="emailPos">Pozice preferovaného e-mailu.</param>
        ///<param name="wwwPos">Pozice preferované WWW adresy.</param>
        ///<param name="sex">Pohlaví.</param>
        ///<param name="idTitleBefore">ID titulu před jménem</param>
        ///<param name="idTitleAfter">ID titulu za jménem</param>
        ///<param name="idLetterApostrophe">ID příslušného grafemu apostrofu pro dvojjazyčnou češtinu.</param>
        ///<param name="firstName">Jméno</param>
        ///<param name="lastName">Příjmení</param>
        ///<param name="name">Jméno, titul</param>
        ///<param name="birthDate">Datum narození</param>
        ///<param name="nameDay">Svátek</param>
        ///<param name="position">Funkce (pracovní pozice)</param>
        ///<param name="officePhone">telefon do práce</param>
        ///<param name="homePhone">telefon domů</param>
        ///<param name="mobilePhone">mobil</param>
        ///<param name="officeEmail">mail do práce</param>
        ///<param name="homeEmail">mail domů</param>
        ///<param name="officeWWW">www práce</param>
        ///<param name="homeWWW">www domů</param>
        ///<param name="isPreferred">příznak, jestli se jedná o preferovaný kontakt (jestli přesměrovat pole jako mail, telefon, ... z kontaktu na osobu)</param>
        ///<param name="phone">telefon</param>
        ///<param name="email">mail</param>
        ///<param name="www">www</param>
        ///<param name="mid">id modulu, do kterého se zapisuje</param>
        ///<param name="isNoteVisible">příznak, jestli je pole note vidět</param>
        ///<param name="isTALTERIANewsWanted">příznak, jestli je mu zasílat novinky ze SPRINXu</param>
        /// <exception cref="EmptyNameNotAllowedException">Výjimka je vygenerována v případě, že jméno pro fyzickou osobu je prázdný řetězec.</exception>
        /// <param name="isAgent">uvodní kontakt</param>
        /// <returns>guid</returns> 
        public Guid CreatePerson(NullableGuid idPrimaryHQ,
            string fax, string category, int id_Territory, string note,
            string manager, bool isActive,
            PublicEntities.Phone.PersonPhoneTypes phonePos,
            PublicEntities.Email.PersonEmailTypes emailPos,
            PublicEntities.WWW.PersonWWWTypes wwwPos,
            BasicPerson.SexTypes sex,
            NullableGuid idTitleBefore, NullableGuid idTitleAfter,
            NullableGuid idLetterApostrophe, string firstName, string lastName, string name,
            NullableDateTime birthDate, NullableDateTime nameDay, string position,
            string officePhone, string homePhone, string mobilePhone, string officeEmail,
            string homeEmail, string officeWWW, string homeWWW, bool isPreferred, string phone, string email, string www,
            int mid, bool isNoteVisible, bool isTALTERIANewsWanted, bool isAgent)
        {
            // Passes NullableGuid.Null as the contact id and empty strings for titleBefore and
            // titleAfter. The call runs inside a disposed Portal connection, with no transaction.
            using (SqlConnection cnn = Connections.Portal)
            {
                return CreatePerson(cnn, null, idPrimaryHQ, fax, category, id_Territory, note, manager, isActive, phonePos, emailPos,
                    wwwPos, sex, idTitleBefore, idTitleAfter, idLetterApostrophe, firstName, lastName, name, birthDate, nameDay, position,
                    officePhone, homePhone, mobilePhone, officeEmail, homeEmail, officeWWW, homeWWW, isPreferred, phone, email, www, mid,
                    isNoteVisible, NullableGuid.Null, isTALTERIANewsWanted, isAgent, string.Empty, string.Empty);
            }
        }


        ///<summary>
        ///Vytvoří kontakt typu osoba
        ///</summary>
        ///<param name="idPrimaryHQ">ID nadřazené firmy/pobočky</param>
        ///<param name="fax">Fax</param>
        ///<param name="category">Kategorie</param>
        ///<param name="id_Territory">Id sales territory</param>
        ///<param name="note">Poznámka</param>
        ///<param name="manager">Vlastník (0 - pro vstup z portálu)</param>
        ///<param name="isActive">Příznak, zda je Znám. aktivní</param>
        ///<param name="phonePos">Pozice preferovaného telefonu.</param>
        ///<param name="emailPos">Pozice preferovaného e-mailu.</param>
        ///<param name="wwwPos">Pozice preferované WWW adresy.</param>
        ///<param name="sex">Pohlaví.</param>
        ///<param name="idTitleBefore">ID titulu před jménem</param>
        ///<param name="idTitleAfter">ID titulu za jménem</param>
        ///<param name="idLetterApostrophe">ID příslušného grafemu apostrofu pro dvojjazyčnou češtinu.</param>
        ///<param name="firstName">Jméno</param>
        ///<param name="lastName">Příjmení</param>
        ///<param name="name">Jméno, titul</param>
        ///<param name="birthDate">Datum narození</param>
        ///<param name="nameDay">Svátek</param>
        ///<param name="position">Funkce (pracovní pozice)</param>
        ///<param name="officePhone">telefon do práce</param>
        ///<param name="homePhone">telefon domů</param>
        ///<param name="mobilePhone">mobil</param>
        ///<param name="officeEmail">mail do práce</param>
        ///<param name="homeEmail">mail domů</param>
        ///<param name="officeWWW">www práce</param>
        ///<param name="homeWWW">www domů</param>
        ///<param name="isPreferred">příznak, jestli se jedná o preferovaný kontakt (jestli přesměrovat pole jako mail, telefon, ... z kontaktu na osobu)</param>
        ///<param name="phone">telefon</param>
        ///<param name="email">mail</param>
        ///<param name="www">www</param>
        ///<param name="mid">id modulu, do kterého se zapisuje</param>
        ///<param name="isNoteVisible">příznak, jestli je pole note vidět</param>
        ///<param name="isTALTERIANewsWanted">příznak, jestli je mu zasílat novinky ze SPRINXu</param>
        ///<param name="idContact">id kontaktu</param>
        ///<exception cref="EmptyNameNotAllowedException">Výjimka je vygenerována v případě, že jméno pro fyzickou osobu je prázdný řetězec.</exception>
        ///<param name="isAgent">uvodní kontakt</param>
        /// <returns>guid</returns>
        public Guid CreatePerson(SqlConnection conn, SqlTransaction tra, NullableGuid idPrimaryHQ,
            string fax, string category, int id_Territory, string note,
            string manager, bool isActive,
            PublicEntities.Phone.PersonPhoneTypes phonePos,
            PublicEntities.Email.PersonEmailTypes emailPos,
            PublicEntities.WWW.PersonWWWTypes wwwPos,
            BasicPerson.SexTypes sex,
            NullableGuid idTitleBefore, NullableGuid idTitleAfter,
            NullableGuid idLetterApostrophe, string firstName, string lastName, string name,
            NullableDateTime birthDate, NullableDateTime nameDay, string position,
            string officePhone, string homePhone, string mobilePhone, string officeEmail,
            string homeEmail, string officeWWW, string homeWWW, bool isPreferred, string phone, string email, string www,
            int mid, bool isNoteVisible, NullableGuid idContact, bool isTALTERIANewsWanted, bool isAgent, string titleBefore, string titleAfter)
        {
            // Creates a person through sp_CreatePerson on the caller's connection and transaction.
            // The connection is opened only if closed and is left open. Text values are sent as
            // passed, with no empty-to-NULL mapping, so "" reaches the procedure as an empty
            // string rather than as NULL.
            SqlCommand myCommand = new SqlCommand("sp_CreatePerson", conn, tra);
            myCommand.CommandType = CommandType.StoredProcedure;

            // isAgent is a bool bound to an Int parameter, so it is sent as 1 or 0, as in
            // UpdatePerson.
            myCommand.Parameters.Add(new SqlParameter("@IsAgent", SqlDbType.Int)).Value = isAgent;

            SqlParameter parIdPrimaryHQ = new SqlParameter("@id_PrimaryHQ", SqlDbType.UniqueIdentifier);
            if (idPrimaryHQ == NullableGuid.Null)
                parIdPrimaryHQ.Value = System.DBNull.Value;
            else
                parIdPrimaryHQ.Value = idPrimaryHQ.ToGuid();
            myCommand.Parameters.Add(parIdPrimaryHQ);

            SqlParameter parFax = new SqlParameter("@Fax", SqlDbType.NVarChar, 50);
            parFax.Value = fax;
            myCommand.Parameters.Add(parFax);


            SqlParameter parCategory = new SqlParameter("@Category", SqlDbType.NVarChar, 80);
            // Same category fallback as the other create and update methods: an empty category
            // takes the name, and an empty name throws.
            if (!Functions.IsEmptyString(category))
                parCategory.Value = category;
            else
            {
                //ak category is empty, pouzi name
                if (Functions.IsEmptyString(name))
                    throw new EmptyNameNotAllowedException();

                parCategory.Value = name;
            }
            myCommand.Parameters.Add(parCategory);

            SqlParameter parId_Territory = new SqlParameter("@id_Territory", SqlDbType.Int);
            if (id_Territory == -1)
                parId_Territory.Value = System.DBNull.Value;
            else
                parId_Territory.Value = id_Territory;
            myCommand.Parameters.Add(parId_Territory);


            SqlParameter parNote = new SqlParameter("@Note", SqlDbType.Text);
            parNote.Value = note;
            myCommand.Parameters.Add(parNote);

            SqlParameter parIsNoteVisible = new SqlParameter("@IsNoteVisible", SqlDbType.Bit, 1);
            parIsNoteVisible.Value = isNoteVisible;
            myCommand.Parameters.Add(parIsNoteVisible);

            SqlParameter parIdManager = new SqlParameter("@Id_Manager", SqlDbType.NVarChar, 100);
            parIdManager.Value = manager;
            myCommand.Parameters.Add(parIdManager);


            SqlParameter parIsActive = new SqlParameter("@IsActive", SqlDbType.Bit);
            parIsActive.Value = isActive;
            myCommand.Parameters.Add(parIsActive);


            SqlParameter parPhonePos = new SqlParameter("@Phone_Pos", SqlDbType.TinyInt);
            // The three preferred-position enums, and sex below, are narrowed with Convert.ToByte
            // for TinyInt parameters. Values below 0 or above 255 throw OverflowException here.
            parPhonePos.Value = Convert.ToByte(phonePos);
            myCommand.Parameters.Add(parPhonePos);


            SqlParameter parEmailPos = new SqlParameter("@Email_Pos", SqlDbType.TinyInt);
            parEmailPos.Value = Convert.ToByte(emailPos);
            myCommand.Parameters.Add(parEmailPos);


            SqlParameter parWWWPos = new SqlParameter("@WWW_Pos", SqlDbType.TinyInt);
            parWWWPos.Value = Convert.ToByte(wwwPos);
            myCommand.Parameters.Add(parWWWPos);


            SqlParameter parSex = new SqlParameter("@Sex", SqlDbType.TinyInt);
            parSex.Value = Convert.ToByte(sex);
            myCommand.Parameters.Add(parSex);

            SqlParameter parIdTitleBefore = new SqlParameter("@id_TitleBefore", SqlDbType.UniqueIdentifier);
            // Pokud je ve vstupni promenne Null pak chceme zapsat null, jinak castime na guid
            if (idTitleBefore == NullableGuid.Null)
                parIdTitleBefore.Value = System.DBNull.Value;
            else
                parIdTitleBefore.Value = idTitleBefore.ToGuid();
            myCommand.Parameters.Add(parIdTitleBefore);


            SqlParameter parIdTitleAfter = new SqlParameter("@id_TitleAfter", SqlDbType.UniqueIdentifier);
            // Pokud je ve vstupni promenne Null pak chceme zapsat null, jinak castime na guid
            if (idTitleAfter == NullableGuid.Null)
                parIdTitleAfter.Value = System.DBNull.Value;
            else
                parIdTitleAfter.Value = idTitleAfter.ToGuid();
            myCommand.Parameters.Add(parIdTitleAfter);


            SqlParameter parIdLetterApostroph = new SqlParameter("@id_LetterApostroph", SqlDbType.UniqueIdentifier);
            // Pokud je ve vstupni promenne Null pak chceme zapsat null, jinak castime na guid
            if (idLetterApostrophe == NullableGuid.Null)
                parIdLetterApostroph.Value = System.DBNull.Value;
            else
                parIdLetterApostroph.Value = idLetterApostrophe.ToGuid();
            myCommand.Parameters.Add(parIdLetterApostroph);


            SqlParameter parFirstname = new SqlParameter("@FirstName", SqlDbType.NVarChar, 50);
            parFirstname.Value = firstName;
            myCommand.Parameters.Add(parFirstname);


            SqlParameter parLastname = new SqlParameter("@LastName", SqlDbType.NVarChar, 50);
            parLastname.Value = lastName;
            myCommand.Parameters.Add(parLastname);


            SqlParameter parName = new SqlParameter("@Name", SqlDbType.NVarChar, 80);
            // An empty name throws here even if the category was non-empty.
            if (Functions.IsEmptyString(name))
                throw new EmptyNameNotAllowedException();
            parName.Value = name;

            myCommand.Parameters.Add(parName);


            SqlParameter parBorn = new SqlParameter("@Born", SqlDbType.DateTime);
            if (birthDate == NullableDateTime.Null)
                parBorn.Value = System.DBNull.Value;
            else
                parBorn.Value = birthDate.GetDateTime;

            myCommand.Parameters.Add(parBorn);

            SqlParameter parNameDay = new SqlParameter("@NameDay", SqlDbType.DateTime);
            if (nameDay == NullableDateTime.Null)
                parNameDay.Value = System.DBNull.Value;
            else
                parNameDay.Value = nameDay.GetDateTime;
            myCommand.Parameters.Add(parNameDay);


            SqlParameter parPosition = new SqlParameter("@Position", SqlDbType.NVarChar, 40);
            parPosition.Value = position;
            myCommand.Parameters.Add(parPosition);


            SqlParameter parOfficePhone = new SqlParameter("@OfficePhone", SqlDbType.NVarChar, 50);
            parOfficePhone.Value = officePhone;
            myCommand.Parameters.Add(parOfficePhone);


            SqlParameter parMobilePhone = new SqlParameter("@MobilePhone", SqlDbType.NVarChar, 50);
            parMobilePhone.Value = mobilePhone;
            myCommand.Parameters.Add(parMobilePhone);


            SqlParameter parHomePhone = new SqlParameter("@HomePhone", SqlDbType.NVarChar, 50);
            parHomePhone.Value = homePhone;
            myCommand.Parameters.Add(parHomePhone);


            SqlParameter parOfficeEmail = new SqlParameter("@OfficeEmail", SqlDbType.NVarChar, 100);
            parOfficeEmail.Value = officeEmail;
            myCommand.Parameters.Add(parOfficeEmail);


            SqlParameter parHomeEmail = new SqlParameter("@HomeEmail", SqlDbType.NVarChar, 100);
            parHomeEmail.Value = homeEmail;
            myCommand.Parameters.Add(parHomeEmail);


            SqlParameter parOfficeWWW = new SqlParameter("@OfficeWWW", SqlDbType.NVarChar, 120);
            parOfficeWWW.Value = officeWWW;
            myCommand.Parameters.Add(parOfficeWWW);


            SqlParameter parHomeWWW = new SqlParameter("@HomeWWW", SqlDbType.NVarChar, 120);
            parHomeWWW.Value = homeWWW;
            myCommand.Parameters.Add(parHomeWWW);


            SqlParameter parIsPreferred = new SqlParameter("@IsPreferred", SqlDbType.Bit);
            parIsPreferred.Value = isPreferred;
            myCommand.Parameters.Add(parIsPreferred);


            SqlParameter parPhone = new SqlParameter("@Phone", SqlDbType.NVarChar, 50);
            parPhone.Value = phone;
            myCommand.Parameters.Add(parPhone);


            SqlParameter parEmail = new SqlParameter("@Email", SqlDbType.NVarChar, 100);
            parEmail.Value = email;
            myCommand.Parameters.Add(parEmail);


            SqlParameter parWWW = new SqlParameter("@WWW", SqlDbType.NVarChar, 120);
            parWWW.Value = www;
            myCommand.Parameters.Add(parWWW);


            string userEmail = PortalSecurity.UserEmail;
            SqlParameter parOwner = new SqlParameter("@OwnerName", SqlDbType.NVarChar, 100);
            parOwner.Value = userEmail;
            myCommand.Parameters.Add(parOwner);

            SqlParameter parMid = new SqlParameter("@ModuleId", SqlDbType.Int);
            parMid.Value = mid;
            myCommand.Parameters.Add(parMid);
            // The title texts have 100-character sizes here. UpdatePerson sends its titles with no
            // size set.
            SqlParameter parTitleBefore = new SqlParameter("@TitleBefore", SqlDbType.NVarChar, 100);
            parTitleBefore.Value = titleBefore;
            myCommand.Parameters.Add(parTitleBefore);

            SqlParameter parTitleAfter = new SqlParameter("@TitleAfter", SqlDbType.NVarChar, 100);
            parTitleAfter.Value = titleAfter;
            myCommand.Parameters.Add(parTitleAfter);

            // Output handling matches CreateCenter: a pre-set id when one is given, and DBNull
            // after execution meaning failure.
            SqlParameter parRes = new SqlParameter("@id_Contact", SqlDbType.UniqueIdentifier);
            parRes.Direction = ParameterDirection.InputOutput;
            if (idContact != NullableGuid.Null)
                parRes.Value = idContact.ToGuid();
            myCommand.Parameters.Add(parRes);
            myCommand.Parameters.Add("@IsTALTERIANewsWanted", SqlDbType.Bit).Value = isTALTERIANewsWanted;

            if (conn.State != ConnectionState.Open)
                conn.Open();
            myCommand.ExecuteNonQuery(); // Execute the command

            if (parRes.Value is DBNull)
                throw new ContactNotCreatedException();
            return new Guid(parRes.Value.ToString());
        }


        /// <summary>
        /// Sets or clears a contact's primary headquarters. NullableGuid.Null is sent as DBNull,
        /// and any other value is unwrapped with ToGuid. The method runs on its own Portal
        /// connection, opened here and closed in finally.
        /// </summary>
        public void SetPrimaryHQForContact(Guid contactId, NullableGuid parentContactId)
        {
            SqlConnection cnn = Connections.Portal;
            // Create Instance of Connection and Command Object
            SqlCommand myCommand = new SqlCommand("sp_SetPrimaryHQForContact", cnn);
            myCommand.CommandType = CommandType.StoredProcedure;

            // Mark the Command as a SPROC
            SqlParameter parIdContact = new SqlParameter("@ID_Contact", SqlDbType.UniqueIdentifier);
            parIdContact.Value = contactId;

            SqlParameter parIdPrimaryHQ = new SqlParameter("@ID_PrimaryHQ", SqlDbType.UniqueIdentifier);
            if (parentContactId == NullableGuid.Null)
                parIdPrimaryHQ.Value = System.DBNull.Value;
            else
                parIdPrimaryHQ.Value = parentContactId.ToGuid();


            // Add Parameters to SPROC
            myCommand.Parameters.Add(parIdContact);
            myCommand.Parameters.Add(parIdPrimaryHQ);

            cnn.Open();
            try
            {
                myCommand.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                cnn.Close();
            }
        }        

        /// <summary>
        /// Returns an open SqlDataReader. CommandBehavior.CloseConnection ties the connection's
        /// lifetime to the reader, so the caller must close or dispose the reader, and the
        /// connection closes with it.
        /// </summary>
        public static SqlDataReader GetDateOfNameday(string nameday)
        {
            SqlConnection cnn = Connections.Portal;
            SqlCommand myCommand = new SqlCommand("GetDateOfNameday", cnn);
            myCommand.CommandType = CommandType.StoredProcedure;

            // Mark the Command as a SPROC
            SqlParameter parNameday = new SqlParameter("@Nameday", SqlDbType.NVarChar, 100);
            parNameday.Value = nameday;

            // Add Parameters to SPROC
            myCommand.Parameters.Add(parNameday);

            cnn.Open();
            //tato varianta neumoznuje v ramci datareaderu udelat dalsi dotaz
            return myCommand.ExecuteReader(CommandBehavior.CloseConnection);
        }



        /// <summary>
        /// Return all namedays
        /// </summary>        
        public static DataSet GetAllNamedays()
        {
            // Returns every result set of GetAllNamedays on a TorlafenContacts connection.
            // GetDateOfNameday, by contrast, uses Portal.
            SqlConnection cnn = Connections.TorlafenContacts;
            // Create Instance of Connection and Command Object
            SqlDataAdapter da = new SqlDataAdapter("GetAllNamedays", cnn);
            da.SelectCommand.CommandType = CommandType.StoredProcedure;
            // Create and fill a new DataSet.
            DataSet ds = new DataSet();
            da.Fill(ds);
            return ds;
        }







        /// <summary>
        /// Builds a table in memory without touching the database. It has three columns, one row
        /// with ItemID 101, and then 100 generated rows with ItemID 0 to 99, for 101 rows in all.
        /// </summary>
        public static DataTable GetTownWithZipCodes()
        {
            DataTable dtblTowns = new DataTable();
            // Columns added by name only have type string, so the int ids assigned below are
            // stored as their text, for example "101".
            dtblTowns.Columns.Add("ItemID");
            dtblTowns.Columns.Add("ZipCode");
            dtblTowns.Columns.Add("TownName");

            DataRow drNew = dtblTowns.NewRow();

            drNew["ItemID"] = 101;
            drNew["ZipCode"] = "111 11";
            drNew["TownName"] = "Praha";
            dtblTowns.Rows.Add(drNew);

            for (int i = 0; i < 100; i++)
            {
                drNew = dtblTowns.NewRow();
                drNew["ItemID"] = i;
                drNew["ZipCode"] = "222 22";
                drNew["TownName"] = "Brno aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa";
                dtblTowns.Rows.Add(drNew);
            }

            return dtblTowns;

        }



        /// <summary>
        /// Resolves a salutation text to its id through an output parameter, inside the caller's
        /// transaction. Nothing here opens the connection, so it must already be open. The
        /// salutation is sent as varchar(20).
        /// </summary>
        public static Guid CheckExistenceOfImportedSalutationByName(SqlConnection connection, SqlTransaction trans, string salutation)
        {
            SqlCommand sqlComm = new SqlCommand("proc_CON_CheckExistenceOfImportedSalutationByName", connection);
            sqlComm.CommandType = CommandType.StoredProcedure;
            sqlComm.Transaction = trans;
            sqlComm.CommandTimeout = 9999;

            sqlComm.Parameters.Add("@Salutation", SqlDbType.VarChar, 20).Value = salutation;
            SqlParameter param = sqlComm.Parameters.Add("@idSalutation", SqlDbType.UniqueIdentifier);
            param.Direction = ParameterDirection.Output;

            Guid id_Salutation = Guid.Empty;
            sqlComm.ExecuteNonQuery();

            // The output is converted with new Guid(Value.ToString()), so the procedure must
            // always set @idSalutation. A NULL output turns into an empty string, and the Guid
            // constructor then throws FormatException.
            id_Salutation = new Guid(sqlComm.Parameters["@idSalutation"].Value.ToString());
            // Disposing the command does not touch the connection or the transaction, which both
            // remain the caller's.
            sqlComm.Dispose();
            return id_Salutation;
        }


        public static Guid CheckExistenceOfImportedTitleAfterByName(SqlConnection connection, SqlTransaction trans, string title)
        {
            SqlCommand sqlComm = new SqlCommand("proc_CON_CheckExistenceOfImportedTitleAfterByName", connection);
            sqlComm.CommandType = CommandType.StoredProcedure;
            sqlComm.Transaction = trans;
            sqlComm.CommandTimeout = 9999;

            sqlComm.Parameters.Add("@Title", SqlDbType.VarChar, 15).Value = title;
            SqlParameter param = sqlComm.Parameters.Add("@idTitleAfter", SqlDbType.UniqueIdentifier);
            param.Direction = ParameterDirection.Output;

            Guid id_Title = Guid.Empty;
            sqlComm.ExecuteNonQuery();

            id_Title = new Guid(sqlComm.Parameters["@idTitleAfter"].Value.ToString());
            sqlComm.Dispose();
            return id_Title;
        }


        public static Guid CheckExistenceOfImportedTitleBeforeByName(SqlConnection connection, SqlTransaction trans, string title)
        {
            SqlCommand sqlComm = new SqlCommand("proc_CON_CheckExistenceOfImportedTitleBeforeByName", connection);
            sqlComm.CommandType = CommandType.StoredProcedure;
            sqlComm.Transaction = trans;
            sqlComm.CommandTimeout = 9999;

            sqlComm.Parameters.Add("@Title", SqlDbType.VarChar, 20).Value = title;
            SqlParameter param = sqlComm.Parameters.Add("@idTitleBefore", SqlDbType.UniqueIdentifier);
            param.Direction = ParameterDirection.Output;

            Guid id_Title = Guid.Empty;
            sqlComm.ExecuteNonQuery();

            id_Title = new Guid(sqlComm.Parameters["@idTitleBefore"].Value.ToString());
            sqlComm.Dispose();
            return id_Title;
        }


        /// <summary>
        /// Country variant of the lookup. A null or empty name returns Guid.Empty without calling
        /// the database. The name is sent as nvarchar(50), so non-ASCII names keep their
        /// characters, unlike the varchar title and salutation lookups.
        /// </summary>
        public static Guid CheckExistenceOfImportedCountryByName(SqlConnection connection, SqlTransaction trans, string country)
        {
            if (country == null || country.Length == 0)
                return Guid.Empty;

            SqlCommand sqlComm = new SqlCommand("proc_CON_CheckExistenceOfImportedCountryByName", connection);
            sqlComm.CommandType = CommandType.StoredProcedure;
            sqlComm.Transaction = trans;
            sqlComm.CommandTimeout = 9999;

            sqlComm.Parameters.Add("@Country", SqlDbType.NVarChar, 50).Value = country;
            SqlParameter param = sqlComm.Parameters.Add("@id_Country", SqlDbType.UniqueIdentifier);
            param.Direction = ParameterDirection.Output;

            Guid id_Country = Guid.Empty;
            sqlComm.ExecuteNonQuery();

            // As with the other lookups, a NULL @id_Country output makes the Guid conversion throw
            // rather than return Guid.Empty.
            id_Country = new Guid(sqlComm.Parameters["@id_Country"].Value.ToString());
            sqlComm.Dispose();
            return id_Country;
        }


    }
}
