/*
 * Drives the command-line duplicate-contact tool: it checks arguments, runs SQL scripts, and finds
 * and merges duplicate contacts. CheckParameters screens the arguments first. CreateProcedures and
 * MergeContacts then parse the arguments again, write progress lines to the CCRM_<stamp>.log
 * process log, and call MergeContactsDataLayer for every database and file step. MergeContacts
 * picks a lookup from the /p1 criterion, merges each returned source/target pair unless nm is
 * given, and appends one CSV row per pair. The DateFileName stamp, such as one from
 * GetFCRMlogName, ties together the log and the CSV of one run.
 */
using System;

using System.Data;

using Utility.DataLayer;

using Ixleria.Torlafen.Contacts.PublicEntities;



namespace Utility.Services
{

    /// <summary>
    /// Repezentuje služby pro slučování duplicitních kontaktů.
    /// </summary>
    public class MergeContactsService
    {
        /// <summary>
        /// Reprezentuje jakod je možné s programem pracovat
        /// </summary>
        static private string[] m_args = 
            new string[] 
            {
                "p1",
                "p2",
                "merge",
                "lr",
                "?",
                "updateautocategory",
                "showduplicities",
                ".txt",
                ".sql",
                "cs",
                "nm",
                "createproc"
            };

        /// <summary>
        /// Metoda ověří zda parametry jsou korektní
        /// </summary>
        /// <param name="args">input</param>
        /// <returns></returns>
        public static string CheckParameters(string[] args)
        {
            // An argument passes if any token from m_args appears anywhere in it, ignoring case.
            // So "/p1:ic" passes through "p1", and "report.SQL" passes through ".sql". The first
            // argument that matches none, for example "/x", is returned. Null means every argument
            // passed, which includes an empty array.
            bool correctParam;


            foreach (string arg in args)
            {
                correctParam = false;

                // kontrola korektnosti
                foreach (string item in m_args)

                    if (arg.ToLower().IndexOf(item.ToLower()) >= 0)
                        correctParam = true;

                // vrátit chybný argument
                if (correctParam == false)
                    return arg;

            }// end for argumenty

            return null;
        }




        /// <summary>
        /// Runs each .txt or .sql argument as a SQL script, in argument order. It then logs the
        /// full argument list, the customer, the database version and the finish time. The scripts
        /// run before those lines are written, and their errors are printed, not thrown, so a
        /// failing script still leaves the start and end lines in the log.
        /// </summary>
        public static void CreateProcedures(string[] args, string DateFileName)
        {
            string filename = string.Empty;
            string sqlCommand = string.Empty;
            string sendParams = string.Empty;

            Utility.DataLayer.MergeContactsDataLayer.WriteToProcessLog("CCRM_" + DateFileName + ".log", "Start - " + DateTime.Now);

           

            foreach (string arg in args)
            {
                if (arg.ToLower().IndexOf(".txt") >= 0 || arg.ToLower().IndexOf(".sql") >= 0)
                {
                    // The file name is lowercased before reading, which only matters on a
                    // case-sensitive file system.
                    filename = arg.ToLower();
                    //Load Query file
                    sqlCommand = Utility.DataLayer.MergeContactsDataLayer.GetSqlStringFromFile(filename);
                    //Create Procedure
                    Utility.DataLayer.MergeContactsDataLayer.CreateProceduresByQuery(sqlCommand);
                }
                // Every argument, script or not, is appended with a trailing space to build the
                // parameter line for the log.
                sendParams += arg + " ";
            }
            Utility.DataLayer.MergeContactsDataLayer.WriteToProcessLog("CCRM_" + DateFileName + ".log", sendParams);
            Utility.DataLayer.MergeContactsDataLayer.WriteToProcessLog("CCRM_" + DateFileName + ".log", "Zakazník: " + GetCustomerFromLicence());

            Utility.DataLayer.MergeContactsDataLayer.WriteToProcessLog("CCRM_" + DateFileName + ".log", "DB: CRMSPRINX, verze: " + Talteria.CRM.Core.Versions.Instance.DatabaseVersion);

            Utility.DataLayer.MergeContactsDataLayer.WriteToProcessLog("CCRM_" + DateFileName + ".log", "Vytvoření procedur v databázi");

            Utility.DataLayer.MergeContactsDataLayer.WriteToProcessLog("CCRM_" + DateFileName + ".log", "Konec - " + DateTime.Now);
            
        }

        /// <summary>
        /// Merges the duplicates found by the criterion /p1 (variant /p2); "nm" only reports them.
        /// </summary>
        public static void MergeContacts(string[] args, string DateFileName)
        {

            Utility.DataLayer.MergeContactsDataLayer.WriteToProcessLog("CCRM_" + DateFileName + ".log", "Start - " + DateTime.Now);

            string kriterium_1 = null;
            string kriterium_2 = null;
            string filename = null;
            string sendParams = null;

            bool CiselnaRada = false;
            bool NoMerge = false;

            // Each argument is tested against every option, so one argument can set several
            // values, and a later argument overwrites an earlier one. For "/p1:ic" the text after
            // the first colon gives kriterium_1 = "ic". Without a colon, IndexOf returns -1, so
            // the whole lowercased argument is kept, for example "/p1", and no case below matches.
            foreach (string arg in args)
            {
                if (arg.ToLower().IndexOf("p1") >= 0) kriterium_1 = arg.ToLower().Substring(arg.IndexOf(":") + 1);
                if (arg.ToLower().IndexOf("p2") >= 0) kriterium_2 = arg.ToLower().Substring(arg.IndexOf(":") + 1);
                if (arg.ToLower().IndexOf(".txt") >= 0 || arg.ToLower().IndexOf(".sql") >= 0) filename = arg.ToLower();
                // The flags must equal "cs" or "nm" once slashes are removed. So "/cs" and "CS"
                // match, but "/cs:1" does not.
                if (arg.ToLower().Replace("/", "").ToLower() == "cs") CiselnaRada = true;
                if (arg.ToLower().Replace("/", "").ToLower() == "nm") NoMerge = true;
                sendParams += arg + " ";
            }

            Utility.DataLayer.MergeContactsDataLayer.WriteToProcessLog("CCRM_" + DateFileName + ".log", sendParams);
            Utility.DataLayer.MergeContactsDataLayer.WriteToProcessLog("CCRM_" + DateFileName + ".log", "Zakazník: " + GetCustomerFromLicence());

            Utility.DataLayer.MergeContactsDataLayer.WriteToProcessLog("CCRM_" + DateFileName + ".log", "DB: CRMSPRINX, verze: " + Talteria.CRM.Core.Versions.Instance.DatabaseVersion);

            DataRowCollection drc;

            // An unknown or missing criterion leaves drc null. That is logged as zero duplicates,
            // and nothing is merged.
            switch (kriterium_1)
            {
                case "ic":

                    // With /cs, the single ICO procedure is used and /p2 is ignored.
                    if (CiselnaRada==true)drc = Utility.DataLayer.MergeContactsDataLayer.GetListDuplicateContactsByIcoCS();
                    else drc = Utility.DataLayer.MergeContactsDataLayer.GetListDuplicateContactsByIco(kriterium_2);

                    
                    break;

                case "bn":

                    drc = Utility.DataLayer.MergeContactsDataLayer.GetListDuplicateContactsByBN(kriterium_2);

                    break;

                case "icbn":

                    drc = Utility.DataLayer.MergeContactsDataLayer.GetListDuplicateContactsByIcoBN(kriterium_2);

                    break;

                case "ef":
                    // "ef" takes its script from the .txt or .sql argument. If none was given,
                    // filename stays null, reading returns null, and the failed query is reported
                    // as no duplicates.
                    string sqlCommand = Utility.DataLayer.MergeContactsDataLayer.GetSqlStringFromFile(filename);
                    // load Query from File and send them

                   drc = Utility.DataLayer.MergeContactsDataLayer.GetListDuplicateContactsByFile(sqlCommand);

                    break;

                default:

                    drc = null;
                    break;

            }
            if (drc != null)
            {

                Utility.DataLayer.MergeContactsDataLayer.WriteToProcessLog("CCRM_" + DateFileName + ".log", "Počet nalezených duplicit: " + drc.Count);

                foreach (DataRow dtr in drc)
                {
                    // The lookup must return the source id in the first column and the target id
                    // in the second, both as uniqueidentifier, or this cast throws.
                    Guid IDsource = (Guid)dtr[0];
                    Guid IDtarget = (Guid)dtr[1];
                    
                    // Both contacts are loaded before the merge call, so the CSV row records the
                    // values they had before merging.
                    IHeadQuarters contactSource = Ixleria.Torlafen.Contacts.Services.Contacts.GetHeadquartersById(IDsource);
                    IHeadQuarters contactTarget = Ixleria.Torlafen.Contacts.Services.Contacts.GetHeadquartersById(IDtarget);

                    // With nm the pair is only reported. The CSV row below is written whatever
                    // MergeDuplicateContacts returns.
                    if (!NoMerge) 
                        Utility.DataLayer.MergeContactsDataLayer.MergeDuplicateContacts(IDsource, IDtarget);


                    // Fields are wrapped in double quotes and separated by semicolons. The address
                    // field joins street, ZIP code and city into one value.
                    string contentLine = "\"" + IDsource + "\";";
                    contentLine += "\"" + contactSource.Name + "\";";
                    contentLine += "\"" + contactSource.ICO + "\";";
                    contentLine += "\"" + contactSource.Address.Street + ", " + contactSource.Address.ZIPCode + " " + contactSource.Address.City + "\";";
                    contentLine += "\"" + contactSource.CreatedDate.ToString() + "\";";
                    contentLine += "\"" + contactSource.Id_Manager + "\";";

                    contentLine += "\"" + IDtarget + "\";";
                    contentLine += "\"" + contactTarget.Name + "\";";
                    contentLine += "\"" + contactTarget.ICO + "\";";
                    contentLine += "\"" + contactTarget.Address.Street + ", " + contactTarget.Address.ZIPCode + " " + contactTarget.Address.City + "\";";
                    contentLine += "\"" + contactTarget.CreatedDate.ToString() + "\";";
                    contentLine += "\"" + contactTarget.Id_Manager + "\"";

                    string headLine = "\"IdSourceContact\";\"BNSourceContact\";\"ICOSourceContact\";\"AdressSourceContact\";\"CreatedDateSourceContact\";\"AccountManSourceContact\";\"IdTargetContact\";\"BNTargetContact\";\"ICOTargetContact\";\"AdressTargetContact\";\"CreatedDateTargetContact\";\"AccountManTargetContact\"";

                    // The CSV name combines the run stamp and the database version. WriteToLog
                    // writes headLine only when that file does not exist yet, so one header heads
                    // all rows of a run.
                    Utility.DataLayer.MergeContactsDataLayer.WriteToLog("FCRM_" + DateFileName + "_" + Talteria.CRM.Core.Versions.Instance.DatabaseVersion + ".csv", contentLine, headLine);


                }
            }
            else
            {
                Utility.DataLayer.MergeContactsDataLayer.WriteToProcessLog("CCRM_" + DateFileName + ".log", "Počet nalezených duplicit: 0");
            }
            Utility.DataLayer.MergeContactsDataLayer.WriteToProcessLog("CCRM_" + DateFileName + ".log", "Konec - " + DateTime.Now);
            
        }

        /// <summary>
        /// Builds a license from the license provider and the configured license key, and returns
        /// its customer name for the log line.
        /// </summary>
        private static string GetCustomerFromLicence()
        {
            Talteria.CRM.Core.Licensing.LicenseProvider objLicense = new Talteria.CRM.Core.Licensing.LicenseProvider();

            Talteria.CRM.Core.Licensing.License obj = new Talteria.CRM.Core.Licensing.License(objLicense,
            Talteria.CRM.Core.Licensing.LicenseKeyServices.LicenseKey);
            return obj.Customer;

        }

        /// <summary>
        /// Date and time of the run (24-hour clock), e.g. "240105_130000".
        /// </summary>
        public static string GetFCRMlogName()
        {
            // Because of the seconds part, two runs on the same day get different stamps unless
            // they start within the same second.
            return DateTime.Now.ToString("yyMMdd_HHmmss");
        }
    }


}
