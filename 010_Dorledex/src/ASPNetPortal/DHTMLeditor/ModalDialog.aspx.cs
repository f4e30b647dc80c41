using System;
using System.Web.UI.HtmlControls;

namespace ASPNetPortal.DHTMLeditor
{
	/// <summary>
  /// Modal dialog used by Ixleria editor.
	/// </summary>
	public class ModalDialog : Portal
	{
    protected HtmlGenericControl DocumentTitle;
    protected HtmlGenericControl HTMLIFrame;
    protected HtmlGenericControl HTMLBody;
    private void Page_Load(object sender, System.EventArgs e)
    {
      string FrameTitle = Request.QueryString["FrameTitle"];
      string FrameURL = Request.QueryString["FrameURL"];
      
      DocumentTitle.InnerText = FrameTitle;
      HTMLIFrame.Attributes.Add("src",FrameURL);
    }

    protected override void OnInit(System.EventArgs e)
    {
      InitializeComponent();
      base.OnInit(e);
    }
    private void InitializeComponent()
    {
      this.Load += new System.EventHandler(this.Page_Load);
    }
  }
}
