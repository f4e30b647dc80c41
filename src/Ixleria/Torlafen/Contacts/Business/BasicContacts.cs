namespace Ixleria.Torlafen.Contacts.Business
{
	/// <summary>
	/// Kinds of contact as numbers (the values of Contact.ContactTypes).
	/// </summary>
	public class BasicContacts
	{
		public enum Type
		{
			Firm = 0,
			Person = 1,
			Center = 2
		}
	}
}
