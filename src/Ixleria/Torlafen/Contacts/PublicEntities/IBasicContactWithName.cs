namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	/// <summary>
	/// Basic contact with a name
	/// </summary>
	public interface IBasicContactWithName : IBasicContact
	{
		string Name { get; }
	}
}
