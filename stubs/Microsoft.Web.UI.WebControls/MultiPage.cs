// Stand-in for the MultiPage and PageView of the IE WebControls add-on (Microsoft.Web.UI.WebControls):
// a <div> holding one <div> per page view, only the selected one shown. The TabStrip whose TargetID
// names the MultiPage sets SelectedIndex and switches the page views in the browser. Neither is a
// naming container, so the controls inside keep the IDs of the page they sit in. The page views' view
// state goes by their IDs, so that pages may remove page views (licence-gated tabs) after loading it.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Microsoft.Web.UI.WebControls
{
	[ParseChildren(false), PersistChildren(true), ViewStateModeById]
	public class MultiPage : WebControl
	{
		public MultiPage() : base(HtmlTextWriterTag.Div)
		{
		}

		/// <summary>Index of the page view shown, counting PageView children only.</summary>
		public int SelectedIndex
		{
			get { object o = ViewState["SelectedIndex"]; return o == null ? 0 : (int) o; }
			set { ViewState["SelectedIndex"] = value; }
		}

		/// <summary>Only page views are kept from the markup (not the white space between them).</summary>
		protected override void AddParsedSubObject(object obj)
		{
			if (obj is PageView)
				base.AddParsedSubObject(obj);
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			int index = 0;
			foreach (Control child in Controls)
			{
				PageView view = child as PageView;
				if (view != null)
				{
					view.Shown = index == SelectedIndex;
					index++;
				}
				child.RenderControl(writer);
			}
		}
	}

	[ParseChildren(false), PersistChildren(true)]
	public class PageView : WebControl
	{
		internal bool Shown = true;

		public PageView() : base(HtmlTextWriterTag.Div)
		{
		}

		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
			base.AddAttributesToRender(writer);
			writer.AddAttribute("pageview", "1");
			if (!Shown)
				writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
		}
	}
}
