// Stand-in for the Toolbar of the IE WebControls add-on (Microsoft.Web.UI.WebControls): Toolbar with
// ToolbarButton and ToolbarSeparator children, rendered as a one-row table. In the browser the toolbar
// element gets numItems, getItem(i) and createDropDownListAt(i), and its items take handlers through
// setAttribute("onclick", function), as the HTML editor's script uses them.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Microsoft.Web.UI.WebControls
{
	[ParseChildren(false), PersistChildren(true)]
	public class Toolbar : WebControl
	{
		private const string Script = @"
function __tbItem(c){if(!c.__tb){c.__tb=1;var s=c.setAttribute,g=c.getAttribute;
c.setAttribute=function(n,v){if(typeof(v)=='function'||v==null)this[n.toLowerCase()]=v;else s.call(this,n,v);};
c.getAttribute=function(n){return (n in this)?this[n]:g.call(this,n);};
c.getOptions=function(){return this.options;};}return c;}
function __tbInit(t){var e=document.getElementById(t);if(!e)return;var r=e.rows[0];__tbItem(e);e.numItems=r.cells.length;
e.getItem=function(i){var c=r.cells[i],l=c.getElementsByTagName('select');return __tbItem(l.length?l[0]:c);};
e.createDropDownListAt=function(i){var c=r.insertCell(parseInt(i)),d=document.createElement('select');c.appendChild(d);e.numItems=r.cells.length;return __tbItem(d);};}
";

		public Toolbar() : base(HtmlTextWriterTag.Table)
		{
		}

		/// <summary>Only toolbar items are kept from the markup (not the white space between them).</summary>
		protected override void AddParsedSubObject(object obj)
		{
			if (obj is ToolbarItem)
				base.AddParsedSubObject(obj);
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			Page.ClientScript.RegisterClientScriptBlock(typeof(Toolbar), "Toolbar", Script, true);
			Page.ClientScript.RegisterStartupScript(typeof(Toolbar), ClientID, "__tbInit('" + ClientID + "');", true);
		}

		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
			base.AddAttributesToRender(writer);
			if (ID == null)
				writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
			writer.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "1");
			writer.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "0");
			writer.AddAttribute(HtmlTextWriterAttribute.Border, "0");
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			writer.RenderBeginTag(HtmlTextWriterTag.Tr);
			base.RenderContents(writer);
			writer.RenderEndTag();
		}
	}

	/// <summary>One cell of a Toolbar.</summary>
	public abstract class ToolbarItem : WebControl
	{
		protected ToolbarItem() : base(HtmlTextWriterTag.Td)
		{
		}
	}

	public class ToolbarButton : ToolbarItem
	{
		public string ImageUrl
		{
			get { string s = (string) ViewState["ImageUrl"]; return s == null ? "" : s; }
			set { ViewState["ImageUrl"] = value; }
		}

		public string Text
		{
			get { string s = (string) ViewState["Text"]; return s == null ? "" : s; }
			set { ViewState["Text"] = value; }
		}

		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
			base.AddAttributesToRender(writer);
			writer.AddStyleAttribute(HtmlTextWriterStyle.Cursor, "pointer");
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			if (ImageUrl.Length > 0)
			{
				writer.AddAttribute(HtmlTextWriterAttribute.Src, ResolveUrl(ImageUrl));
				writer.AddAttribute(HtmlTextWriterAttribute.Alt, ToolTip.Length > 0 ? ToolTip : Text);
				writer.AddAttribute(HtmlTextWriterAttribute.Border, "0");
				writer.RenderBeginTag(HtmlTextWriterTag.Img);
				writer.RenderEndTag();
			}
			writer.Write(System.Web.HttpUtility.HtmlEncode(Text));
		}
	}

	public class ToolbarSeparator : ToolbarItem
	{
		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
			base.AddAttributesToRender(writer);
			writer.AddStyleAttribute(HtmlTextWriterStyle.Width, "2px");
			writer.AddStyleAttribute("border-left", "1px solid #808080");
		}
	}
}
