// Namespaces that the document files name in their usings but take no type from.
namespace Ixleria.Torlafen.Contracts.PublicEntities { }
namespace Ixleria.Torlafen.Documents.Entities { }
namespace Ixleria.Torlafen.Documents.Exceptions { }
namespace Ixleria.Torlafen.Documents.PublicEntities { }
namespace Ixleria.Torlafen.Documents.Services { }
namespace ASPNetPortal.DesktopModules.ProjectManager { }
namespace Dorledex.Solutions { }
