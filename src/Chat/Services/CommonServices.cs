/*
 * Supplies the database connection string, read from app settings on every access.
 */
using System.Web;
using ASPNetPortal;

namespace Chat.Services
{
	public class CommonServices
	{
		public static string ConnectionString
		{
			get
			{
				return Functions.GetStringFromAppSettings("ConnectionString");
			}
		}
	}
}
