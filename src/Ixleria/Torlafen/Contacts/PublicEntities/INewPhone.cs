namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	/// <summary>
	/// Phone of a new contact
	/// </summary>
	public interface INewPhone : IPhone
	{
	}
}
