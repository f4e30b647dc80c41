using System.Web.UI;

namespace TALTERIA.CRM.Dorledex.DesktopModules.Contacts
{
	/// <summary>
	/// A custom tab of the firm detail: a frame showing URL. A frame that is not bound at once
	/// keeps URL in its "link" attribute; the tab strip's script loads it when the tab opens.
	/// </summary>
	public class CustomPage : UserControl
	{
		private string url = string.Empty;
		private bool bindImmediately = true;
		private string iframeId = null;

		public string URL
		{
			get { return url; }
			set { url = value; }
		}

		public bool BindImmediately
		{
			get { return bindImmediately; }
			set { bindImmediately = value; }
		}

		public string IframeId
		{
			get { return iframeId; }
			set { iframeId = value; }
		}

		protected override void Render(HtmlTextWriter writer)
		{
			if (iframeId != null)
				writer.AddAttribute(HtmlTextWriterAttribute.Id, iframeId);
			writer.AddAttribute("link", ResolveUrl(url));
			if (bindImmediately)
				writer.AddAttribute(HtmlTextWriterAttribute.Src, ResolveUrl(url));
			writer.AddAttribute(HtmlTextWriterAttribute.Width, "100%");
			writer.AddAttribute(HtmlTextWriterAttribute.Height, "500");
			writer.AddAttribute("frameborder", "0");
			writer.RenderBeginTag("iframe");
			writer.RenderEndTag();
		}
	}
}
