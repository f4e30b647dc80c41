/*
 * Resolves the culture for each web request and applies it to the current thread. The culture list
 * comes from the "GetCultures" stored procedure, and GetCultures keeps its result in a static
 * cache that every instance and request shares. SetCultureInfoFromSession takes the session's
 * culture if there is one; otherwise it picks a culture from the browser path or from
 * configuration, with number formats grouped by spaces. AssingCulture sets the thread culture
 * first and then calls SetCultureInfoToSession, because that method copies whatever culture the
 * thread has at that moment.
 */
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Threading;
using System.Web;

namespace ASPNetPortal
{
    public class CulturesDB
    {
        /// <summary>
        /// Filled on the first call to GetCultures and never refreshed afterwards, so later changes
        /// to the culture table don't show until the process restarts.
        /// </summary>
        private static DataSet culturesCache = null;

        public DataSet GetCultures()
        {
            if (culturesCache != null)
                return culturesCache;

            SqlConnection myConnection = Connections.Portal;
            SqlDataAdapter myCommand = new SqlDataAdapter("GetCultures", myConnection);

            myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;

            DataSet result = new DataSet();
            myCommand.Fill(result);

            // cached
            culturesCache = result;

            return result;
        }

        /// <summary>
        /// Reads the list straight from the database, without the cache. "cs-cz" is used only when
        /// the table has no rows, and an index past the last row throws.
        /// </summary>
        public CultureInfo GetCulture(int index)
        {
            SqlConnection myConnection = Connections.Portal;
            SqlDataAdapter myCommand = new SqlDataAdapter("GetCultures", myConnection);

            myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;

            DataSet result = new DataSet();
            myCommand.Fill(result);

            // use a default culture
            string cultureName = "cs-cz";
            if (result.Tables[0].Rows.Count > 0)
            {
                DataRow row = result.Tables[0].Rows[index];
                cultureName = (string)row["Name"];
            }

            // return the CultureInfo object representing the culture
            return CultureInfo.CreateSpecificCulture(cultureName);
        }

        public CultureInfo AssingCulture(int index)
        {
            CultureInfo ci = GetCulture(index);

            // assign culture to current thread
            Thread t = Thread.CurrentThread;
            t.CurrentCulture = ci;
            t.CurrentUICulture = ci;

            SetCultureInfoToSession ();

            return ci;
        }

        private static string CultureInfoSessionId = "CultureInfo";

        internal static void SetCurrentThreadCultureInfo(CultureInfo ci)
        {
            // assign culture to current thread
            Thread t = Thread.CurrentThread;
            t.CurrentCulture = ci;
            t.CurrentUICulture = ci;
        }

        public static string DefaultCultureString 
        {
            get
            {
                // Prefixing "" turns a missing setting into an empty string, so an unset key falls
                // back to "cs-CZ".
                string ret = "" + Core.ExtendedConfigurationSettings.AppSettings["DefaultCulture"];
                if (ret == "")
                    ret = "cs-CZ";
                return ret;
            }
        }

        /// <summary>
        /// Copies the thread's current number format and replaces only the group separators. With a
        /// culture that uses "." as its decimal separator, 1234567.89 formatted as "N2" gives "1
        /// 234 567.89".
        /// </summary>
        public static NumberFormatInfo FormatInfo
        {
            get
            {
                NumberFormatInfo nfi = new NumberFormatInfo();
                nfi = (NumberFormatInfo) NumberFormatInfo.CurrentInfo.Clone();
                nfi.CurrencyGroupSeparator = " ";
                nfi.NumberGroupSeparator = " ";
                return nfi;
            }
        }

        /// <summary>
        /// The culture chosen here is applied to the thread but not written to the session.
        /// </summary>
        public static CultureInfo SetCultureInfoFromSession()
        {
            HttpContext context = HttpContext.Current;

            CultureInfo result = context.Session [CultureInfoSessionId] as CultureInfo;
            if (result != null)
            {
                SetCurrentThreadCultureInfo (result);
            }
            else
            {
                // evaluate browser language first
                if (Portal.IsUpLevelBrowser)
                {
                    string[] acceptedCultures = null;
                    string currentLanguage = DefaultCultureString;
                    if (acceptedCultures!=null && acceptedCultures.Length>0)
                        currentLanguage = acceptedCultures [0];

                    // Only the languages listed in the culture table are accepted.
                    DataSet culturesDataSet = new CulturesDB ().GetCultures ();
                    DataRowCollection culturesRows = culturesDataSet.Tables [0].Rows;

                    CultureInfo defaultCI = CultureInfo.CreateSpecificCulture (DefaultCultureString);
                    defaultCI.NumberFormat = FormatInfo;
                    // Date formats are taken from the thread's existing culture, not from the
                    // newly created one.
                    defaultCI.DateTimeFormat = System.Globalization.DateTimeFormatInfo.CurrentInfo;
                    try
                    {
                        defaultCI = CultureInfo.CreateSpecificCulture (currentLanguage);
                        defaultCI.NumberFormat = FormatInfo;
                        defaultCI.DateTimeFormat = System.Globalization.DateTimeFormatInfo.CurrentInfo;
                    }
                    catch { }

                    foreach (DataRow culturesRow in culturesRows) {
                        CultureInfo ci = CultureInfo.CreateSpecificCulture ("" + culturesRow ["Name"]);
                        // Matches on language only, so a candidate such as "cs-CZ" is accepted by
                        // any row whose culture is Czech, whatever its region.
                        if (ci.ThreeLetterISOLanguageName == defaultCI.ThreeLetterISOLanguageName) {
                            result = defaultCI;
                            break;
                        }
                    }
                }
                
                // if missing or unsupported language, try default culture
                if (result == null) {
                    string defaultLanguage = DefaultCultureString;
                    result = CultureInfo.CreateSpecificCulture (defaultLanguage);
                    result.NumberFormat = FormatInfo;
                    result.DateTimeFormat = System.Globalization.DateTimeFormatInfo.CurrentInfo;
                }
                
                // apply changes to current thread
                SetCurrentThreadCultureInfo (result);
            }
            return result;
        }

        /// <summary>
        /// Copies the thread's CurrentCulture, so the thread culture must be set before this is
        /// called.
        /// </summary>
        public static void SetCultureInfoToSession ()
        {
            Thread t = Thread.CurrentThread;
            HttpContext.Current.Session [CultureInfoSessionId] = t.CurrentCulture;
        }
    }
}
