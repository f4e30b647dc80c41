/*
 * Read-only contract exposing a page's business opportunity, headquarters and person through
 * getters.
 */
namespace ASPNetPortal
{
  public interface ICRMWebPage
  {
    Ixleria.Torlafen.Activities.Entities.IBusinessOpportunity BusinessOpportunity { get; }

    Ixleria.Torlafen.Contacts.PublicEntities.IBasicHeadQuarters HeadQuarter { get; }

    Ixleria.Torlafen.Contacts.PublicEntities.IBasicPerson Person { get; }
  }
}
