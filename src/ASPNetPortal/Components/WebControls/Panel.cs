/*
 * Panel whose Enabled setter keeps the panel itself enabled and pushes the value to its direct
 * children instead. Nested panels recurse, web controls get Enabled, HTML controls get Disabled,
 * and any other control gets a writable bool Enabled property set by reflection, with errors
 * ignored.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ASPNetPortal.Components.WebControls
{
  /// <summary>
  /// Summary description for Panel.
  /// </summary>
	[
		ToolboxData("<{0}:Panel runat=server></{0}:Panel>")
	]
	public class Panel : System.Web.UI.WebControls.Panel
	{
		public Panel()
		{
		}

    /// <summary>
    /// The checks are not exclusive. A nested Panel is also a WebControl, so its children are
    /// walked and its own Enabled is set too. For this class, that setter walks the children once
    /// more.
    /// </summary>
    private static void Enable(Control c, bool e)
    {
      bool Ok = false;
      if(c is System.Web.UI.WebControls.Panel)
      {
        EnablePanel((System.Web.UI.WebControls.Panel)c, e);
        Ok = true;
      }
      if(c is System.Web.UI.WebControls.WebControl)
      {
        ((System.Web.UI.WebControls.WebControl)c).Enabled = e;
        Ok = true;
      }
      if(c is System.Web.UI.HtmlControls.HtmlControl)
      {
        ((System.Web.UI.HtmlControls.HtmlControl)c).Disabled = !e;
        Ok = true;
      }
      if(!Ok) // Try to enabling the control by reflexion
        try
        {
          System.Reflection.PropertyInfo PI = c.GetType().GetProperty("Enabled",typeof(bool));
          if(PI != null && PI.CanWrite)
            PI.SetValue(c,e,null);
        }
        catch {}       
    }

    /// <summary>
    /// Visits only pa.Controls. Deeper controls are reached only through nested panels.
    /// </summary>
    protected static void EnablePanel(System.Web.UI.WebControls.Panel pa, bool e)
    {
      ImageButtonExtended ImgBtn;
      foreach(Control c in pa.Controls)
        if(c is ImageButtonExtended)
        {
          ImgBtn = (ImageButtonExtended)c;
          // Enabling always passes true. When disabling, the button is disabled only if
          // DisabledImageUrl is non-null and non-empty. With no disabled image, or an empty one,
          // it stays enabled. The Length test runs only after the null test has failed, so it
          // never reads a null.
          Enable(c, ( !(!e && (ImgBtn.DisabledImageUrl != null)) || (ImgBtn.DisabledImageUrl.Length == 0 )));
        }
        else
          Enable(c,e);
    }

    public override bool Enabled
    {
      get
      {
        return base.Enabled;
      }
      set
      {
        // The panel's own flag is kept at true, so the getter reports true after any set. The
        // requested state lives only on the children.
        base.Enabled = true;
        EnablePanel(this, value);

      }
    }
  }
}
