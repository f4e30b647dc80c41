using System;
using Ixleria.Torlafen.Contacts.DataLayer;

namespace Ixleria.Torlafen.Contacts.Services
{
	/// <summary>
	/// The titles of persons.
	/// </summary>
	public class TitlesServices
	{
		/// <summary>
		/// titlePos: TitlesPositionEnum (0 before, 1 after the name); orderBy: its order there.
		/// </summary>
		public static void InsertTitleForPerson(Guid idContact, Guid idTitle, int titlePos, int orderBy)
		{
			TitlesDb.InsertTitleForPerson(idContact, idTitle, titlePos, orderBy);
		}
	}
}
