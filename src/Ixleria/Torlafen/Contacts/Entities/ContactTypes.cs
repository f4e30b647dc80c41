namespace Ixleria.Torlafen.Contacts.Entities
{
	/// <summary>
	/// Kinds of a business opportunity's customer, as the contact's type (0 firm, 1 person, 2 centre).
	/// </summary>
	public class ContactTypes
	{
		public enum FirmType
		{
			Firm = 0,
			Individual = 1,
			Center = 2
		}
	}
}
