namespace ASPNetPortal.Components.WebControls
{
  using System;
  using System.Web;
  using System.ComponentModel;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  
  /// <summary>
  /// Hyperlink which shows the license's logo and the license title. 
  /// Clicking the link redirects to the Dependencies page.
  /// </summary>
  public class LogoImage : System.Web.UI.WebControls.HyperLink
  {
    public LogoImage()
    {
    }

    /// <summary>
    /// URL, image, tooltip and margin are reassigned on every request, so values set in markup are
    /// replaced. margin goes out as an HTML attribute, not a CSS style.
    /// </summary>
    protected override void OnPreRender(EventArgs e)
    {
      // Prepare the url of the destination page
      NavigateUrl = "~/DesktopModules/Contacts/Dependencies.aspx?tabid=5000&ContactType=1&mid=6&highlightTabId=5000";

      // Prepare the image url
      ImageUrl = string.Format("{0}/{1}", ASPNetPortal.Functions.GetCurrentImagesFolder, Talteria.CRM.Core.Licensing.License.CurrentLicence.LogoPath);
      BorderWidth = Unit.Pixel(0);

      // Prepare the tooltip
      ToolTip = Talteria.CRM.Core.Licensing.License.CurrentLicence.ApplicationFullName;

      // Prepare margin
      this.Attributes["margin"] = "8px";

      base.OnPreRender (e);
    }
  }
}
