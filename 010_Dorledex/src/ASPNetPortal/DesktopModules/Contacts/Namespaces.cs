// Namespaces that the contact pages name in their usings but take no type from.
namespace ASPNetPortal.Components.SecuritySystem { }
namespace Ixleria.Torlafen.Security.Services { }
namespace Ixleria.CRM.Parameters.Services { }
