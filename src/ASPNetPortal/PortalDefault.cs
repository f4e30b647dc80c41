using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ASPNetPortal;

namespace ASPNetPortal
{
   /// <summary>
   /// Empty subclass so the portal's default page runs the Dorledex.ShowPage behaviour unchanged.
   /// </summary>
   public class PortalDefault : Dorledex.ShowPage
   {
   }
}
