using System;
using Ixleria.Torlafen.Contacts.Business;
using Ixleria.Torlafen.Contacts.DataLayer;
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.Services
{
	/// <summary>
	/// Lookup lists of the contacts: the academic titles before and after a name.
	/// </summary>
	public class LookUpTable
	{
		public static TitleWithId[] GetAllTitlesBefore()
		{
			return new LookUpTablesDB().GetValuesForTitleWithId("proc_CON_GetTitlesBefore", "Title", "id_Title");
		}

		public static TitleWithId[] GetAllTitlesAfter()
		{
			return new LookUpTablesDB().GetValuesForTitleWithId("proc_CON_GetTitlesAfter", "Title", "id_Title");
		}

		/// <summary>
		/// The id of the title of that text (case ignored) among the titles; Null when none has it.
		/// </summary>
		public static NullableGuid GetTitleID(string title, TitleWithId[] titles)
		{
			foreach (TitleWithId t in titles)
				if (string.Compare(t.Title, title.Trim(), true) == 0)
					return t.Id;
			return NullableGuid.Null;
		}
	}
}
