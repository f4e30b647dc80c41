// Namespaces that PersonDetail.cs names in its usings but takes no type from.
namespace Coral.Functions { }
namespace Coral.WebControls { }
namespace Ixleria.Torlafen.Contacts.Services.Tasks { }
