using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


namespace Ixleria.Torlafen.Activities.Web
{
	/// <summary>
	///		Summary description for BusinessOpportunityCreateControl.
	/// </summary>
	public abstract class BusinessOpportunityCreateControl: BusinessOpportunityEditControl
	{
	}
}
