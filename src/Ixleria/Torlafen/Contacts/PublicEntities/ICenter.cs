namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	/// <summary>
	/// Centre
	/// </summary>
	public interface ICenter : IHeadQuarters, IBasicCenter
	{
	}
}
