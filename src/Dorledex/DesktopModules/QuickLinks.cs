/*
 * Makes `ASPNetPortal.QuickLinks` available in this namespace, adding no members.
 */
using System.Web;
using System.Web.UI.WebControls;

using ASPNetPortal;

namespace Dorledex.DesktopModules {
	public abstract class QuickLinks : ASPNetPortal.QuickLinks
	{
		protected QuickLinks() {}	
	}
}
