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
      // The URL is written as given, so a relative one stays relative. A colon before any '/', '?'
      // or '#' makes it absolute; either way it must point into this site.
      Uri frameUri = null;
      if (FrameURL != null)
      {
        int colon = FrameURL.IndexOf(':');
        int delimiter = FrameURL.IndexOfAny(new char[] { '/', '?', '#' });
        if (colon < 0 || (delimiter >= 0 && delimiter < colon))
          Uri.TryCreate(Request.Url, FrameURL, out frameUri);
        else
          Uri.TryCreate(FrameURL, UriKind.Absolute, out frameUri);
      }
      if (frameUri != null && frameUri.Scheme == Request.Url.Scheme && frameUri.Authority == Request.Url.Authority)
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
