namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	/// <summary>
	/// Contact with a name
	/// </summary>
	public interface IContactWithName : IContact, IBasicContactWithName
	{
	}
}
