namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	/// <summary>
	/// Web address of a new contact
	/// </summary>
	public interface INewWWW : IWWW
	{
	}
}
