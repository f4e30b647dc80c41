// Namespaces that the contact pages name in their usings but take no type from.
namespace ASPNetPortal.Components.SecuritySystem { }
namespace Ixleria.Torlafen.Security.Services { }
namespace Ixleria.CRM.Parameters.Services { }
namespace Contacts.publicservices { }
namespace Dorledex.Core.NewActions { }
namespace Ixleria.Torlafen.Contacts.DataLayer.Search { }
namespace ASPNetPortal.Security { }
namespace ASPNetPortal.Components.HtmlTags { }
namespace Ixleria.Torlafen.Contacts.Common { }
namespace ASPNetPortal.Components.UserControls.SelectButton { }
namespace Dorledex.Data { }
namespace Dorledex.POS { }
namespace Ixleria.Torlafen.Contacts.PublicInterfaces { }
namespace ASPNetPortal.Controls { }
namespace ASPNetPortal.DataAccess { }
