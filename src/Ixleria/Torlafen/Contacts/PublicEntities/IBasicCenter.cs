namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	/// <summary>
	/// Basic centre
	/// </summary>
	public interface IBasicCenter : IBasicHeadQuarters
	{
	}
}
