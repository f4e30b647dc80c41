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

		public static FirmCategory[] GetAllFirmCategories()
		{
			return FirmCategory.GetObjectsFromDataTable(FirmCategoryDataLayer.GetAllFirmCategories());
		}

		public static void CreateFirmCategory(FirmCategory category)
		{
			FirmCategoryDataLayer.CreateFirmCategory(category);
		}

		/// <summary>
		/// oldCode names the row changed, so the code itself can change.
		/// </summary>
		public static void UpdateFirmCategory(FirmCategory category, string oldCode)
		{
			FirmCategoryDataLayer.UpdateFirmCategory(category, oldCode);
		}

		public static bool FirmCategoryExists(string code)
		{
			return FirmCategoryDataLayer.FirmCategoryExists(code);
		}

		public static void DeleteFirmCategory(string code)
		{
			FirmCategoryDataLayer.DeleteFirmCategory(code);
		}
	}
}
