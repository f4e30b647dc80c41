namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	/// <summary>
	/// Data of a new centre
	/// </summary>
	public interface INewCenter : INewHeadQuarters
	{
	}
}
