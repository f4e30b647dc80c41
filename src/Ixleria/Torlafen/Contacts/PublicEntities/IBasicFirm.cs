namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	/// <summary>
	/// Basic firm
	/// </summary>
	public interface IBasicFirm : IBasicCenter
	{
	}
}
