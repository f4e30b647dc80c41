// Namespaces that the campaign, call-centre and workflow files name in their usings but take no type from.
namespace Dorledex.Components.Tables { }
namespace Dorledex.Instruments.Agendas { }
namespace ASPNetPortal.Components.Campaigns.Pages { }
namespace Talteria.CRM.Core.BusinessLogicLayer { }
namespace Ixleria.Torlafen.Activities.Exceptions { }
namespace ASPNetPortal.Configuration { }
namespace Coral.Workflow.Components { }
