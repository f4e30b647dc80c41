/*
 * HTML input button that makes a client click capture a screen region. At prerender it searches
 * the whole control tree for two server controls by ID: the capture object and the element to
 * capture. It throws if either is missing. It then registers the shared ScreenCapture script and
 * sets onclick to call it with both controls' ClientIDs. In the browser, the script works out the
 * target's on-screen rectangle and passes it to the capture object's Capture method, or alerts a
 * localized failure text if that call throws. Both IDs must be set before prerender.
 */
namespace ASPNetPortal.Components.WebControls
{
  using System;
  using System.Web.UI;
  using System.Web.UI.HtmlControls;

  /// <summary>
  /// Build a client-side HTML button to initialize image capture.
  /// </summary>
  public class ImageCaptureButton : HtmlInputButton
  {
    public ImageCaptureButton()
    {
    }

    /// <summary>
    /// The server ID, not the client ID, of the control that renders the capture object.
    /// </summary>
    private string m_ImageCaptureObjectID;
    public virtual string ImageCaptureObjectID
    {
      get { return m_ImageCaptureObjectID; }
      set { m_ImageCaptureObjectID = value; }
    }

    /// <summary>
    /// The server ID of the control whose rendered area is captured.
    /// </summary>
    private string m_TargetID;
    public virtual string TargetID
    {
      get { return m_TargetID; }
      set { m_TargetID = value; }
    }

    /// <summary>
    /// Searches depth-first in tree order and crosses naming containers, which Page.FindControl
    /// does not do. The first control whose ID matches wins, so if two containers hold the same ID
    /// the earlier one is returned. Returns null when nothing matches.
    /// </summary>
    private static Control FindControlRecurrent(string id, ControlCollection controls) 
    {
      foreach (Control ctl in controls) 
      {
        // A null id equals any control whose ID is unset, so an unset property matches the first
        // such control instead of returning null.
        if (id == ctl.ID) 
          return ctl;

        if (ctl.HasControls()) 
        {
          Control found = FindControlRecurrent(id, ctl.Controls);
          if (found != null) 
            return found;
        }
      }

      return null;
    }

    protected override void OnPreRender(EventArgs e)
    {
      // Both searches start from the page's root controls on every prerender.
      Control oCaptureObject = FindControlRecurrent(ImageCaptureObjectID, Page.Controls);
      Control oTarget = FindControlRecurrent(TargetID, Page.Controls);

      if (oCaptureObject == null)
        throw new ApplicationException(string.Format("Control with server id {0} not found.", ImageCaptureObjectID));

      if (oTarget == null)
        throw new ApplicationException(string.Format("Control with server id {0} not found.", TargetID));

      // Registered under the type name, so every capture button on the page shares one
      // ScreenCapture. Braces are doubled for string.Format. {0} sits inside single quotes, so the
      // localized failure text is escaped for a script string literal. The capture
      // rectangle adds window.screenLeft/screenTop to offsets summed up the offsetParent chain.
      Page.RegisterClientScriptBlock(
          this.GetType().FullName,
          string.Format(
            "<script type=\"text/javascript\">" + Environment.NewLine +
            "//<![CDATA[" + Environment.NewLine +
            "function ScreenCapture(sActiveX, sDivToCapture) {{" + Environment.NewLine +
            "  var oActiveX = document.getElementById(sActiveX);" + Environment.NewLine +
            "  var oDivToCapture = document.getElementById(sDivToCapture);" + Environment.NewLine +
            "  var webPageLeft = window.screenLeft;" + Environment.NewLine +
            "  var webPageTop = window.screenTop;" + Environment.NewLine +
            "  var left = 0; " + Environment.NewLine +
            "  var top = 0;" + Environment.NewLine +
            "  var oElement = oDivToCapture;" + Environment.NewLine +
            "  while (oElement != null) {{" + Environment.NewLine +
            "    left += oElement.offsetLeft;" + Environment.NewLine +
            "    top += oElement.offsetTop;" + Environment.NewLine +
            "    oElement = oElement.offsetParent;" + Environment.NewLine +
            "  }}" + Environment.NewLine +
            "  var width = oDivToCapture.offsetWidth;" + Environment.NewLine +
            "  var height = oDivToCapture.offsetHeight;" + Environment.NewLine +
            "  " + Environment.NewLine +
            "  try {{" + Environment.NewLine +
            "    oActiveX.Capture(webPageLeft, webPageTop, left, top, width, height);   " + Environment.NewLine +
            "  }} catch (err) {{" + Environment.NewLine +
            "    alert('{0}');" + Environment.NewLine +
            "  }}" + Environment.NewLine +
            "}}" + Environment.NewLine +
            "//]]>      " + Environment.NewLine +
            "</script>",             
            Dorledex.Core.JScriptUtils.ConvertToJScriptString(Talteria.CRM.Core.Localization.Translator.ReturnLocString("WEBCONTROLS_ImageCaptureButton_Failure"))));
      
      // Passes ClientIDs because the script finds the elements with document.getElementById. This
      // replaces any existing onclick.
      Attributes["onclick"] = string.Format("ScreenCapture('{0}','{1}')",oCaptureObject.ClientID, oTarget.ClientID) ;
      
      base.OnPreRender(e);
    }
  }
}
