using System;

namespace Ixleria.Torlafen.Contacts.DataLayer
{
	/// <summary>
	/// Liste les exceptions relatives as l'impossibilité d'effacer un contact.
	/// </summary>
	public class ExceptionCannotPurgeContact : Exception
	{
		/// <summary>
		/// The message is only the contact id in string form; the actual cause is kept in the inner
		/// exception.
		/// </summary>
		public ExceptionCannotPurgeContact(Guid id_Contact, Exception inner) : base(id_Contact.ToString(), inner)
		{
		}
	}
}
