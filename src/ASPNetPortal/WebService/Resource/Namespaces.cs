// Namespaces that files of this part name in their usings but take no type from.
namespace Talteria.CRM.Core.Entities.Resource.ResourcePlanning { }
namespace Ixleria.Torlafen.Services { }
