using System.Data;
using Contacts.datalayer;
using Contacts.publicentities;

namespace Contacts.services
{
	/// <summary>
	/// Person categories (one-character codes) over PersonCategoryDataLayer.
	/// </summary>
	public class PersonCategoryServices
	{
		/// <summary>
		/// Null when no category has the code.
		/// </summary>
		public static PersonCategory GetPersonCategoryByCode(string code)
		{
			DataRow row = PersonCategoryDataLayer.GetPersonCategoryByCode(code);
			return row == null ? null : new PersonCategory(row);
		}

		public static void CreatePersonCategory(PersonCategory category)
		{
			PersonCategoryDataLayer.CreatePersonCategory(category);
		}

		/// <summary>
		/// oldCode names the row changed, so the code itself can change.
		/// </summary>
		public static void UpdatePersonCategory(PersonCategory category, string oldCode)
		{
			PersonCategoryDataLayer.UpdatePersonCategory(category, oldCode);
		}

		public static void DeletePersonCategory(string code)
		{
			PersonCategoryDataLayer.DeletePersonCategory(code);
		}

		public static bool PersonCategoryExists(string code)
		{
			return PersonCategoryDataLayer.PersonCategoryExists(code);
		}
	}
}
