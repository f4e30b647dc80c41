// Namespaces that files of the contacts name in their usings but take no type from.
namespace Ixleria.Torlafen.Contacts.Components { }
namespace Ixleria.Torlafen.Contacts.Security { }
