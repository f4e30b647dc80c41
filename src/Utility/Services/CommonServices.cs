/*
 * Exposes the database connection string, read from the "ConnectionString" app setting on every
 * access and not cached.
 */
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
                return ASPNetPortal.Functions.GetStringFromAppSettings("ConnectionString");
            }
        }

    }
}
