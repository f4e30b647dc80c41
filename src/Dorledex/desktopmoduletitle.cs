/*
 * Empty abstract subclass exposing the portal DesktopModuleTitle in this namespace.
 */
namespace Dorledex {
  using System.Web;
  using System.Web.UI.WebControls;
  using System.Web.UI.HtmlControls;
  using System.Web.UI;

  public abstract class DesktopModuleTitle : ASPNetPortal.DesktopModuleTitle {
	}
}
