/*
 * Exposes shared settings: two strings that Functions reads from app settings on every access,
 * with no caching, and two fixed form limits that are not configurable.
 */
using ASPNetPortal;

namespace CallCentrum.Services
{
    public class CommonServices
    {
        #region Public properties

        public static string UrlToPhoneList
        {
            get
            {
                return Functions.GetStringFromAppSettings("UrlToPhoneList");
            }
        }

        public static string ConnectionString
        {
            get
            {
                return Functions.GetStringFromAppSettings("ConnectionString");
            }
        }

        public static int NumberOfQuestionsInForm
        {
            get { return 50; }
        }

        public static int NumberOfResponsesInQuestion
        {
            get { return 15; }
        }

        #endregion
    }
}
