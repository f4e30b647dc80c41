using Utility;


namespace Utility.Services
{
    /// <summary>
    /// Repezentuje zadané služby.
    /// </summary>
    public class CommonServices
    {
        public static string ConnectionString
        {
            get
            {
                // Read on every access, so each database call looks the setting up again.
                string conString = ASPNetPortal.Functions.GetStringFromAppSettings("ConnectionString");
                return conString;
            }
        }

    }
}
