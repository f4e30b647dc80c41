using Ixleria.Torlafen.Contacts.PublicEntities;

namespace Ixleria.Torlafen.Contacts
{
	/// <summary>
	/// Helpers of the contacts library; the portal's common helpers are inherited.
	/// </summary>
	public class Functions : ASPNetPortal.Functions
	{
		/// <summary>
		/// True for no address or one without street, ZIP code, city and note.
		/// </summary>
		public static bool IsAddressEmpty(IAddress address)
		{
			return Address.Normalize(address) == null;
		}
	}
}
