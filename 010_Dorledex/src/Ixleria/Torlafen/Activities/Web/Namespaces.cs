// Namespaces that the activity web files name in their usings but take no type from.
namespace Coral.BaseBusinessLogic.DataAccess { }
namespace Ixleria.Torlafen.Activities.DataAccess { }
namespace Ixleria.Torlafen.Catalogs.Entities { }
namespace RoutiX.Entities.Common { }
namespace Ixleria.Torlafen.Contacts.Support.Display { }
namespace Ixleria.Torlafen.Shared.Resources { }
namespace Talteria.CRM.Permission.ACL { }
namespace Ixleria.Torlafen.Activities.PublicEntities { }
namespace Ixleria.Torlafen.Activities.Web.Sessions { }
namespace Ixleria.Torlafen.Activities.Security { }
namespace Ixleria.Torlafen.Contacts.Shared { }
namespace Ixleria.Torlafen.Contacts.PublicServices { }
namespace Ixleria.Torlafen.Contacts.PublicFindArgs { }
namespace Ixleria.Torlafen.Web.Sessions { }
