// Stand-in for the TabStrip of the IE WebControls add-on (Microsoft.Web.UI.WebControls): TabStrip,
// TabItem, Tab, TabSeparator, TabItemCollection. Renders a one-row table; a click selects a tab in
// the browser, shows the matching PageView of the MultiPage named by TargetID, calls the element's
// onselectedindexchange handler and keeps the index in a hidden field that is read back on postback.
// The items (text, tool tip, styles ...) are kept in view state; on postback the page's own items take theirs back.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Microsoft.Web.UI.WebControls
{
	public class TabItem
	{
		private string id = "", text = "", toolTip = "";
		private bool enabled = true;
		private CssCollection defaultStyle = new CssCollection(), hoverStyle = new CssCollection(), selectedStyle = new CssCollection();

		public string ID { get { return id; } set { id = value; } }
		public string Text { get { return text; } set { text = value; } }
		public string ToolTip { get { return toolTip; } set { toolTip = value; } }
		/// <summary>A disabled item cannot be selected.</summary>
		public bool Enabled { get { return enabled; } set { enabled = value; } }
		public CssCollection DefaultStyle { get { return defaultStyle; } set { defaultStyle = new CssCollection(value.CssText); } }
		public CssCollection HoverStyle { get { return hoverStyle; } set { hoverStyle = new CssCollection(value.CssText); } }
		public CssCollection SelectedStyle { get { return selectedStyle; } set { selectedStyle = new CssCollection(value.CssText); } }

		internal virtual object[] SaveState()
		{
			return new object[] { this is TabSeparator, id, text, toolTip, enabled, defaultStyle.CssText, hoverStyle.CssText, selectedStyle.CssText, true };
		}

		internal static TabItem FromState(object[] state)
		{
			TabItem item = (bool) state[0] ? (TabItem) new TabSeparator() : new Tab();
			item.LoadState(state);
			return item;
		}

		internal void LoadState(object[] state)
		{
			id = (string) state[1];
			text = (string) state[2];
			toolTip = (string) state[3];
			enabled = (bool) state[4];
			defaultStyle = new CssCollection((string) state[5]);
			hoverStyle = new CssCollection((string) state[6]);
			selectedStyle = new CssCollection((string) state[7]);
			if (this is Tab)
				((Tab) this).IsDisplayed = (bool) state[8];
		}
	}

	public class Tab : TabItem
	{
		private bool isDisplayed = true;

		/// <summary>A tab not displayed is rendered hidden but keeps its index.</summary>
		public bool IsDisplayed { get { return isDisplayed; } set { isDisplayed = value; } }

		internal override object[] SaveState()
		{
			object[] state = base.SaveState();
			state[8] = isDisplayed;
			return state;
		}
	}

	public class TabSeparator : TabItem
	{
	}

	public class TabItemCollection : CollectionBase
	{
		public TabItem this[int index]
		{
			get { return (TabItem) List[index]; }
		}

		public void Add(TabItem item)
		{
			List.Add(item);
		}

		public void AddAt(int index, TabItem item)
		{
			List.Insert(index, item);
		}

		public void Remove(TabItem item)
		{
			List.Remove(item);
		}

		public int IndexOf(TabItem item)
		{
			return List.IndexOf(item);
		}
	}

	[ParseChildren(true, "Items"), PersistChildren(false)]
	public class TabStrip : WebControl, IPostBackDataHandler
	{
		private const string Script = @"
function __tsPaint(t){var e=document.getElementById(t),c=e.rows[0].cells,s=e.selectedIndex;
for(var k=0;k<c.length;k++){var i=c[k].getAttribute('tab');if(i!=null){c[k].style.cssText=c[k].getAttribute(i==s?'sstyle':'dstyle')+(c[k].getAttribute('nodisplay')?'display:none;':'');continue;}
var n=(k>0&&c[k-1].getAttribute('tab')==s)||(k<c.length-1&&c[k+1].getAttribute('tab')==s),m=c[k].getElementsByTagName('img')[0];if(m)m.src=m.getAttribute(n?'simg':'dimg');}
var p=e.getAttribute('target')?document.getElementById(e.getAttribute('target')):null;
if(p){var v=0;for(var k=0;k<p.childNodes.length;k++){var d=p.childNodes[k];if(d.getAttribute&&d.getAttribute('pageview')){d.style.display=v==s?'':'none';v++;}}}}
function __tsSelect(t,i){var e=document.getElementById(t);if(e.disabled)return;e.selectedIndex=i;document.getElementById(t+'_State').value=i;__tsPaint(t);
if(typeof(e.onselectedindexchange)=='function')e.onselectedindexchange();}
function __tsInit(t,i){document.getElementById(t).selectedIndex=i;}
";

		private TabItemCollection items = new TabItemCollection();

		public TabStrip() : base(HtmlTextWriterTag.Table)
		{
		}

		[PersistenceMode(PersistenceMode.InnerDefaultProperty)]
		public TabItemCollection Items { get { return items; } }

		/// <summary>Index of the selected tab, counting Tab items only (separators are skipped).</summary>
		public int SelectedIndex
		{
			get { object o = ViewState["SelectedIndex"]; return o == null ? 0 : (int) o; }
			set
			{
				int count = TabCount;
				if (value < 0 || (count > 0 && value >= count))
					throw new ArgumentOutOfRangeException("value", value, "No tab has this index.");
				ViewState["SelectedIndex"] = value;
			}
		}

		/// <summary>ID of the MultiPage whose page views follow the tabs.</summary>
		public string TargetID
		{
			get { string s = (string) ViewState["TargetID"]; return s == null ? "" : s; }
			set { ViewState["TargetID"] = value; }
		}

		public string SepDefaultImageUrl
		{
			get { string s = (string) ViewState["SepDefaultImageUrl"]; return s == null ? "" : s; }
			set { ViewState["SepDefaultImageUrl"] = value; }
		}

		public string SepHoverImageUrl
		{
			get { string s = (string) ViewState["SepHoverImageUrl"]; return s == null ? "" : s; }
			set { ViewState["SepHoverImageUrl"] = value; }
		}

		/// <summary>Image of the separators beside the selected tab.</summary>
		public string SepSelectedImageUrl
		{
			get { string s = (string) ViewState["SepSelectedImageUrl"]; return s == null ? "" : s; }
			set { ViewState["SepSelectedImageUrl"] = value; }
		}

		private int TabCount
		{
			get
			{
				int count = 0;
				foreach (TabItem item in items)
					if (!(item is TabSeparator))
						count++;
				return count;
			}
		}

		private MultiPage Target
		{
			get { return TargetID.Length == 0 ? null : NamingContainer.FindControl(TargetID) as MultiPage; }
		}

		protected override object SaveViewState()
		{
			object[] state = new object[items.Count];
			for (int i = 0; i < items.Count; i++)
				state[i] = items[i].SaveState();
			return new Pair(base.SaveViewState(), state);
		}

		/// <summary>The saved items, in their saved order, replace those of the markup; an item the page holds
		/// (of the same ID) takes its saved state and stays, so that the page's fields still name the items shown.</summary>
		protected override void LoadViewState(object savedState)
		{
			Pair state = (Pair) savedState;
			base.LoadViewState(state.First);
			ArrayList held = new ArrayList(items);
			items.Clear();
			foreach (object[] itemState in (object[]) state.Second)
			{
				TabItem item = null;
				foreach (TabItem heldItem in held)
					if (heldItem.ID.Length > 0 && heldItem.ID == (string) itemState[1] && (heldItem is TabSeparator) == (bool) itemState[0])
						item = heldItem;
				if (item == null)
					item = TabItem.FromState(itemState);
				else
					item.LoadState(itemState);
				items.Add(item);
			}
		}

		bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
		{
			string posted = postCollection[postDataKey];
			int index;
			if (posted != null && int.TryParse(posted, out index) && index >= 0 && index < TabCount)
				SelectedIndex = index;
			return false;
		}

		void IPostBackDataHandler.RaisePostDataChangedEvent()
		{
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			MultiPage target = Target;
			if (target != null)
				target.SelectedIndex = SelectedIndex;
			Page.ClientScript.RegisterClientScriptBlock(typeof(TabStrip), "TabStrip", Script, true);
			Page.ClientScript.RegisterStartupScript(typeof(TabStrip), ClientID, "__tsInit('" + ClientID + "'," + SelectedIndex + ");", true);
		}

		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
			base.AddAttributesToRender(writer);
			if (ID == null)
				writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
			writer.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "0");
			writer.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "0");
			writer.AddAttribute(HtmlTextWriterAttribute.Border, "0");
			MultiPage target = Target;
			if (target != null)
				writer.AddAttribute("target", target.ClientID);
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			writer.RenderBeginTag(HtmlTextWriterTag.Tr);
			int selected = SelectedIndex;
			int tab = 0;
			for (int i = 0; i < items.Count; i++)
			{
				TabItem item = items[i];
				if (item is TabSeparator)
				{
					bool besideSelected = (i > 0 && TabIndexOf(i - 1) == selected) || (i < items.Count - 1 && TabIndexOf(i + 1) == selected);
					writer.RenderBeginTag(HtmlTextWriterTag.Td);
					if (SepDefaultImageUrl.Length > 0)
					{
						string selectedImage = SepSelectedImageUrl.Length > 0 ? ResolveUrl(SepSelectedImageUrl) : ResolveUrl(SepDefaultImageUrl);
						writer.AddAttribute(HtmlTextWriterAttribute.Src, besideSelected ? selectedImage : ResolveUrl(SepDefaultImageUrl));
						writer.AddAttribute("dimg", ResolveUrl(SepDefaultImageUrl));
						writer.AddAttribute("simg", selectedImage);
						if (SepHoverImageUrl.Length > 0)
						{
							writer.AddAttribute("onmouseover", "this.src='" + ResolveUrl(SepHoverImageUrl) + "'");
							writer.AddAttribute("onmouseout", "__tsPaint('" + ClientID + "')");
						}
						writer.RenderBeginTag(HtmlTextWriterTag.Img);
						writer.RenderEndTag();
					}
					writer.RenderEndTag();
					continue;
				}
				bool hidden = item is Tab && !((Tab) item).IsDisplayed;
				CssCollection selectedStyle = new CssCollection(item.DefaultStyle.CssText);
				selectedStyle.Merge(item.SelectedStyle, true);
				CssCollection hoverStyle = new CssCollection(item.DefaultStyle.CssText);
				hoverStyle.Merge(item.HoverStyle, true);
				writer.AddAttribute("tab", tab.ToString());
				if (item.ID.Length > 0)
					writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID + "_" + item.ID);
				if (item.ToolTip.Length > 0)
					writer.AddAttribute(HtmlTextWriterAttribute.Title, item.ToolTip);
				writer.AddAttribute("dstyle", item.DefaultStyle.CssText);
				writer.AddAttribute("sstyle", selectedStyle.CssText);
				if (hidden)
					writer.AddAttribute("nodisplay", "1");
				writer.AddAttribute(HtmlTextWriterAttribute.Style, (tab == selected ? selectedStyle.CssText : item.DefaultStyle.CssText) + (hidden ? "display:none;" : ""));
				if (item.Enabled)
				{
					writer.AddAttribute(HtmlTextWriterAttribute.Onclick, "__tsSelect('" + ClientID + "'," + tab + ")");
					writer.AddAttribute("onmouseover", "if(this.getAttribute('tab')!=document.getElementById('" + ClientID + "').selectedIndex)this.style.cssText=this.getAttribute('hstyle')");
					writer.AddAttribute("hstyle", hoverStyle.CssText);
					writer.AddAttribute("onmouseout", "__tsPaint('" + ClientID + "')");
				}
				writer.RenderBeginTag(HtmlTextWriterTag.Td);
				writer.Write(item.Text);
				writer.RenderEndTag();
				tab++;
			}
			writer.RenderEndTag();
		}

		/// <summary>Tab index of the item at itemIndex, -1 for a separator.</summary>
		private int TabIndexOf(int itemIndex)
		{
			if (items[itemIndex] is TabSeparator)
				return -1;
			int tab = 0;
			for (int i = 0; i < itemIndex; i++)
				if (!(items[i] is TabSeparator))
					tab++;
			return tab;
		}

		/// <summary>The hidden field with the selected index follows the table.</summary>
		public override void RenderEndTag(HtmlTextWriter writer)
		{
			base.RenderEndTag(writer);
			writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
			writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
			writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID + "_State");
			writer.AddAttribute(HtmlTextWriterAttribute.Value, SelectedIndex.ToString());
			writer.RenderBeginTag(HtmlTextWriterTag.Input);
			writer.RenderEndTag();
		}
	}
}
