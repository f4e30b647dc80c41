/*
 * Hooks the client `InitPage()` function to the anchor popup's body `onload` on every request, so
 * the dialog's script starts once the page has loaded.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace ASPNetPortal.DHTMLeditor
{
	/// <summary>
  /// Code behind for creating an Anchor modal popup.
	/// </summary>
	public class InsertAnchor : Portal
	{
    protected HtmlGenericControl BODY;
    private void Page_Load(object sender, System.EventArgs e)
    {
      BODY.Attributes["onload"] = "InitPage();";
    }

    protected override void OnInit(EventArgs e)
    {
      // `Page_Load` is attached before `base.OnInit`, so it is registered before the `Load` event
      // fires.
      InitializeComponent();
      base.OnInit(e);
    }
    private void InitializeComponent()
    {
      this.Load += new System.EventHandler(this.Page_Load);
    }
  }
}
