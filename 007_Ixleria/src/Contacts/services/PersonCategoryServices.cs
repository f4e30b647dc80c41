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
	}
}
