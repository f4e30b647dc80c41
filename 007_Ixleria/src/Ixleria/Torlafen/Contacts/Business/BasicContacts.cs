namespace Ixleria.Torlafen.Contacts.Business
{
	/// <summary>
	/// Rules common to all contacts.
	/// </summary>
	public class BasicContacts
	{
		/// <summary>
		/// Kind of a contact, as stored in the ContactType (and accounting Contact.Type) column.
		/// </summary>
		public enum Type
		{
			Firm = 0,
			Person = 1,
			Center = 2
		}
	}
}
