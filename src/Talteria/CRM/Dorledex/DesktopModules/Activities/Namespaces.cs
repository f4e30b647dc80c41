// Namespaces that the activity pages of this folder (Outbox, the CSV report page) and the calendar
// component page name in their usings but take no type from.
namespace ListX.Components { }
namespace Dorledex.Communications.Mail.Components { }
namespace Dorledex.Components.Namespaces { }
namespace Dorledex.Contacts.Components.EmailChooser { }
namespace TALTERIA.CRM.Campaigns.Data { }
namespace TALTERIA.CRM.Core.Data { }
namespace TALTERIA.CRM.Core.Domain.Coordinates { }
namespace TALTERIA.CRM.Core.Profile { }
namespace TALTERIA.CRM.Coral.Components.UserControls.FilterCreators { }
namespace TALTERIA.CRM.Dorledex.DesktopModules.Campaigns.CreateCampaign.Schedule { }
namespace TALTERIA.CRM.Desktops.Activities.Reports { }
namespace TALTERIA.CRM.Documents.Data { }
namespace TALTERIA.CRM.PersonalSettings.Components { }
namespace TALTERIA.CRM.PersonalSettings.Settings { }
namespace TALTERIA.CRM.Dorledex.BusinessLayerProxy { }
namespace TALTERIA.CRM.Dorledex.Components.RadControls { }
