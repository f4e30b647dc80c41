/*
 * Hosts another page in an iframe, taking the title, target URL and optional width and height from
 * the query string. Page_Load writes the title as plain text. It sets the frame source only when
 * IsFrameableUrl accepts the URL, and copies the width and height only when those keys are
 * present.
 */
namespace ASPNetPortal.DesktopModules.Contacts
{
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;

	public class ModalDialog: ASPNetPortal.Portal
	{
		protected HtmlGenericControl DocumentTitle;
		protected HtmlGenericControl HTMLIFrame;
		protected HtmlGenericControl HTMLBody;

		#region keys & Values
		
		private string FrameHeight
		{
			get
			{
				return Request.QueryString["FrameHeight"];
			}
		}

		private string FrameWidth
		{
			get
			{
				return Request.QueryString["FrameWidth"];
			}
		}

		#endregion
        
		#region Event handlers

		private void Page_Load(object sender, System.EventArgs e)
		{
			string frameTitle = Request.QueryString["FrameTitle"];
			string frameURL = Request.QueryString["FrameURL"];

			DocumentTitle.InnerText = frameTitle;
			if (IsFrameableUrl(frameURL))
				HTMLIFrame.Attributes.Add("src",frameURL);

			if (FrameWidth != null)
				HTMLIFrame.Attributes ["width"] = FrameWidth;

			if (FrameHeight != null)
				HTMLIFrame.Attributes ["height"] = FrameHeight;
		}

		private static bool IsFrameableUrl(string url)
		{
			if (url == null)
				return false;

			int colon = url.IndexOf(':');
			int delimiter = url.IndexOfAny(new char[] { '/', '?', '#' });
			if (colon < 0 || (delimiter >= 0 && delimiter < colon))
				return true;

			Uri uri;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
				return false;

			return uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps;
		}

		#endregion
        
		#region Web Form Designer generated code

		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit( e );
		}
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
        
		#endregion
	}
}
