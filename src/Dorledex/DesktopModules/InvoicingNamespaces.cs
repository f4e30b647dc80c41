// Namespaces that the invoicing controls (ABRA, Omega) name in their usings but take no type from.
namespace RadAjax { }
namespace Ixleria.Torlafen.Activities.Data { }
namespace ASPNetPortal.Components.DataSource { }
namespace Contacts.Entities { }
namespace Ixleria.Torlafen.FormBinders.WebForm { }
namespace Ixleria.Torlafen.Contacts.PublicExceptions { }
namespace Dorledex.Sort { }
namespace TALTERIA.CRM.ABRA.Entities.ObjectTo2NDConnector { }
namespace Ixleria.Torlafen.Contacts.PublicEntities.ActivitySupport { }
namespace Ixleria.Torlafen.Contacts.PublicEntities.PersonSupport { }
namespace Ixleria.Torlafen.Contacts.PublicEntities.HeadQuartersSupport { }
namespace Ixleria.Torlafen.Activities.OQL.Filtering { }
namespace TALTERIA.CRM.Permission.Services { }
namespace ASPNetPortal.Data { }
namespace Coral.BO { }
