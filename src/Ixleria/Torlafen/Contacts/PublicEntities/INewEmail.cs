namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	/// <summary>
	/// E-mail of a new contact
	/// </summary>
	public interface INewEmail : IEmail
	{
	}
}
