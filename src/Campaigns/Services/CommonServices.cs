/*
 * Exposes the connection string, read on each access from the app setting named ConnectionString.
 */
using System.Web;

using ASPNetPortal;

namespace Campaigns.Services
{	
    public class CommonServices
    {


        #region properties

        public static string ConnectionString
		{
			get { return Functions.GetStringFromAppSettings("ConnectionString"); }
		}

        #endregion

    }
}
