namespace Dorledex
{
	/// <summary>
	/// Summary description for PortalNoCRM.
	/// </summary>
	public class PortalNoCRM : ASPNetPortal.Portal, ASPNetPortal.ICRMWebPage 
	{
    /// <summary>
    /// Returns a BO that is associated with with the page
    /// </summary>
    public override Ixleria.Torlafen.Activities.Entities.IBusinessOpportunity BusinessOpportunity
    {
      get{  return(null);  }
    }

    /// <summary>
    /// Returns a headquarter that is associated with the page.
    /// </summary>
    public override Ixleria.Torlafen.Contacts.PublicEntities.IBasicHeadQuarters HeadQuarter
    {
      get{        return null;      }
    }

    /// <summary>
    /// Returns a person that is associated with the page
    /// </summary>
    public override Ixleria.Torlafen.Contacts.PublicEntities.IBasicPerson Person
    {
      get
      {
        return(null);
      }
    }		
	}
}
