// The SEP user of an outside (bug-tracking) system, and namespaces that files of Dorledex.SepNg2 and Dorledex.Projects name in
// their usings but take no type from.
namespace Dorledex.SepNg2
{
	using Ojb.Net.Framework.Po;

	public interface ISepUzivatelbt : IPersistable, IEditable, ICreatable, IDeletable
	{
	}
}
namespace Dorledex.Core.Entities { }
namespace Ixleria.Torlafen.Contacts.Register.Entities { }
namespace ObjectsGalaxy.Utils.Exchange.Xml { }
