/*
 * Shared helpers for the invoicing services: a string helper, a percentage calculation, and
 * CommonUserError, which keeps no state. CommonUserError builds its text from the caller's message
 * plus a reason chosen by exception type, then writes it to the supplied log4net logger at the
 * level picked by the nested ErrorType.
 */
#region System namespace
using System; 
#endregion//System
#region Talteria namespace
using Ixleria.Torlafen.Contacts;
using Talteria.CRM.Core.Licensing;
using System.Runtime.InteropServices;
using TALTERIA.CRM.Core.Exceptions.Contacts;
#endregion // Talteria namespace
#region Toolkit namespace
using log4net;
#endregion // Toolkit namespace
namespace Talteria.CRM.Invoicing.Services
{
    public class Services
    {
        #region Shared methods


        // zmeni prvni pismeno retezce na male
        public static string FirstLetterToLower(string val)
        {
            string retVal = val;
            // Null and empty input are returned as is; otherwise only the first character is
            // lowered, using the current culture, e.g. "ABC" becomes "aBC".
            if (val != null && val.Length > 0)
                retVal = val[0].ToString().ToLower() + val.Substring(1, val.Length - 1);
            return retVal;
        } // FirstLetterToLower


        // Vraci procento splněného vzhledem k celku
        public static int GetDone(int done, int summary)
        {
            // The division is done in double and the result is truncated toward zero, e.g. done 2
            // and summary 3 give 66.67, so the method returns 66.
            return (int)((double)done / (double)summary * 100);
        } // GetDone

        public static void CommonUserError(ILog log, Exception e, ErrorType errorType, string message)
        {
            string log4Message = message;
            string detail = string.Empty;
            // The checks run in this order and the first match wins; any other exception type, or
            // a null e, leaves detail empty, so the message is logged without a reason.
            if (e is System.Data.SqlClient.SqlException)
                detail = "chyba pri komunikaci s databazi";
            else if (e is PropertyLengthExceededException)
                detail = "nektera z polozek entity presahla maximalni delku";
            else if (e is EmptyNameNotAllowedException)
                detail = "nektera z povinnych polozek entity je prazdna";
            else if (e is COMException)
                detail = "neni zaregistrovana knihovna Money S3 mon2kdbe.dll. Zkontrolujte instalace Money S3.";
            else if (e is LicenseContactsExcceding)
                detail = "byl překročen maximální počet kontaktů pro START verzi";
            if (detail != string.Empty)
                log4Message += ", Pricina: " + detail;
            switch (errorType)
            {
                case ErrorType.Debug: log.Debug(log4Message); break;
                case ErrorType.Info: log.Info(log4Message); break;
                case ErrorType.Warn: log.Warn(log4Message); break;
                case ErrorType.Error: log.Error(log4Message); break;
                case ErrorType.Fatal: log.Fatal(log4Message); break;
            }
            // This runs after the level switch whatever errorType is, so with Debug enabled the
            // message is written twice, and only this entry carries the exception.
            log.Debug(log4Message, e);
        }
        #endregion // metody

        #region types
        public enum ErrorType
        {
            Debug,
            Info,
            Warn,
            Error,
            Fatal
        }
        #endregion // types
    }

} // namespace Talteria.CRM.Invoicing.Services
