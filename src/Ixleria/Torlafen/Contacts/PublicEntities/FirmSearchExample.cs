using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	/// <summary>
	/// Summary description for FirmSearchExample.
	/// </summary>
	public class FirmSearchExample :CenterSearchExample, IFirmSearchExample
	{
	}
}
