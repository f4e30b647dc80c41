using System.Data;
using Contacts.datalayer;
using Contacts.publicentities;

namespace Contacts.services
{
	/// <summary>
	/// Firm categories (one-character codes) over FirmCategoryDataLayer.
	/// </summary>
	public class FirmCategoryServices
	{
		/// <summary>
		/// Null when no category has the code.
		/// </summary>
		public static FirmCategory GetFirmCategoryByCode(string code)
		{
			DataRow row = FirmCategoryDataLayer.GetFirmCategoryByCode(code);
			return row == null ? null : new FirmCategory(row);
		}

		public static DataTable GetAllFirmCategories()
		{
			return FirmCategoryDataLayer.GetAllFirmCategories();
		}

		public static void DeleteFirmCategory(string code)
		{
			FirmCategoryDataLayer.DeleteFirmCategory(code);
		}
	}
}
