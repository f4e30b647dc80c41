// Stand-in for the TreeView of the IE WebControls add-on (Microsoft.Web.UI.WebControls): TreeView,
// TreeNode, TreeNodeCollection, ExpandableValue, the select/click event arguments and delegates.
// Renders nested <div>s with plain script; the nodes, the selected node and the expanded nodes are
// kept in view state and posted back in one hidden field.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Microsoft.Web.UI.WebControls
{
	public enum ExpandableValue
	{
		Auto,
		Always
	}

	public delegate void SelectEventHandler(object sender, TreeViewSelectEventArgs e);

	public delegate void ClickEventHandler(object sender, TreeViewClickEventArgs e);

	public class TreeViewSelectEventArgs : EventArgs
	{
		private string oldNode;
		private string newNode;

		public TreeViewSelectEventArgs(string oldNode, string newNode)
		{
			this.oldNode = oldNode;
			this.newNode = newNode;
		}

		public string OldNode { get { return oldNode; } }
		public string NewNode { get { return newNode; } }
	}

	public class TreeViewClickEventArgs : EventArgs
	{
		private string node;

		public TreeViewClickEventArgs(string node)
		{
			this.node = node;
		}

		/// <summary>Index of the clicked node ("0.2.1").</summary>
		public string Node { get { return node; } }
	}

	public class TreeNodeCollection : CollectionBase
	{
		private object owner;

		public TreeNodeCollection(object owner)
		{
			this.owner = owner;
		}

		public TreeNode this[int index]
		{
			get { return (TreeNode) List[index]; }
		}

		public void Add(TreeNode node)
		{
			List.Add(node);
		}

		public int IndexOf(TreeNode node)
		{
			return List.IndexOf(node);
		}

		protected override void OnInsertComplete(int index, object value)
		{
			((TreeNode) value).parent = owner;
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			((TreeNode) value).parent = null;
		}

		protected override void OnClear()
		{
			foreach (TreeNode node in InnerList)
				node.parent = null;
		}
	}

	[ParseChildren(true, "Nodes")]
	public class TreeNode
	{
		internal object parent;
		private TreeNodeCollection nodes;
		private string text = "", navigateUrl = "", target = "", imageUrl = "", expandedImageUrl = "", nodeData = "";
		private bool expanded, isChecked;
		private ExpandableValue expandable = ExpandableValue.Auto;
		private CssCollection defaultStyle = new CssCollection(), hoverStyle = new CssCollection(), selectedStyle = new CssCollection();

		public TreeNode()
		{
			nodes = new TreeNodeCollection(this);
		}

		[PersistenceMode(PersistenceMode.InnerDefaultProperty)]
		public TreeNodeCollection Nodes { get { return nodes; } }

		/// <summary>The parent TreeNode, or the TreeView for a top-level node.</summary>
		public object Parent { get { return parent; } }

		/// <summary>Shown as HTML.</summary>
		public string Text { get { return text; } set { text = value; } }
		public string NavigateUrl { get { return navigateUrl; } set { navigateUrl = value; } }
		public string Target { get { return target; } set { target = value; } }
		public string ImageUrl { get { return imageUrl; } set { imageUrl = value; } }
		public string ExpandedImageUrl { get { return expandedImageUrl; } set { expandedImageUrl = value; } }
		public string NodeData { get { return nodeData; } set { nodeData = value; } }
		public bool Expanded { get { return expanded; } set { expanded = value; } }
		public bool Checked { get { return isChecked; } set { isChecked = value; } }
		public ExpandableValue Expandable { get { return expandable; } set { expandable = value; } }

		/// <summary>Each node keeps its own copy of an assigned style.</summary>
		public CssCollection DefaultStyle { get { return defaultStyle; } set { defaultStyle = Copy(value); } }
		public CssCollection HoverStyle { get { return hoverStyle; } set { hoverStyle = Copy(value); } }
		public CssCollection SelectedStyle { get { return selectedStyle; } set { selectedStyle = Copy(value); } }

		private static CssCollection Copy(CssCollection style)
		{
			CssCollection copy = new CssCollection();
			copy.Merge(style, true);
			return copy;
		}

		/// <summary>Position in the tree: indexes from the top level down, joined by dots ("0.2.1").</summary>
		public string GetNodeIndex()
		{
			TreeNode parentNode = parent as TreeNode;
			if (parentNode != null)
				return parentNode.GetNodeIndex() + "." + parentNode.Nodes.IndexOf(this);
			return ((TreeView) parent).Nodes.IndexOf(this).ToString();
		}

		internal object[] SaveState()
		{
			return new object[] { text, navigateUrl, target, imageUrl, expandedImageUrl, nodeData, expanded, isChecked, (int) expandable,
				defaultStyle.CssText, hoverStyle.CssText, selectedStyle.CssText, TreeView.SaveNodes(nodes) };
		}

		internal static TreeNode FromState(object[] state)
		{
			TreeNode node = new TreeNode();
			node.text = (string) state[0];
			node.navigateUrl = (string) state[1];
			node.target = (string) state[2];
			node.imageUrl = (string) state[3];
			node.expandedImageUrl = (string) state[4];
			node.nodeData = (string) state[5];
			node.expanded = (bool) state[6];
			node.isChecked = (bool) state[7];
			node.expandable = (ExpandableValue) (int) state[8];
			node.defaultStyle = new CssCollection((string) state[9]);
			node.hoverStyle = new CssCollection((string) state[10]);
			node.selectedStyle = new CssCollection((string) state[11]);
			TreeView.LoadNodes(node.nodes, (object[]) state[12]);
			return node;
		}
	}

	[ParseChildren(true, "Nodes"), PersistChildren(false)]
	public class TreeView : WebControl, IPostBackDataHandler
	{
		private const string Script = @"
function __tvNode(t,i){return document.getElementById(t+'_n'+String(i).replace(/\./g,'_'));}
function __tvState(t){return document.getElementById(t+'_State');}
function __tvPaint(t,i){var a=document.getElementById(t+'_n'+i.replace(/\./g,'_')+'_a');if(a)a.style.cssText=a.getAttribute(__tvState(t).value.split('|')[0]==i?'sstyle':'dstyle');}
function __tvSelect(t,i){var h=__tvState(t),p=h.value.split('|');h.value=i+'|'+p[1];__tvPaint(t,p[0]);__tvPaint(t,i);}
function __tvToggle(t,i){var id=t+'_n'+i.replace(/\./g,'_'),c=document.getElementById(id+'_c'),m=document.getElementById(id+'_i'),h=__tvState(t),p=h.value.split('|'),l=p[1]?p[1].split(','):[],k=l.indexOf(i),open=c.style.display=='none';
c.style.display=open?'':'none';document.getElementById(id+'_p').innerHTML=open?'-':'+';if(open&&k<0)l.push(i);if(!open&&k>=0)l.splice(k,1);h.value=p[0]+'|'+l.join(',');
if(m&&m.getAttribute('eimg'))m.src=m.getAttribute(open?'eimg':'img');}
function __tvInit(t){var e=document.getElementById(t);if(!e)return;e.getTreeNode=function(i){return __tvNode(t,i);};var d=e.getElementsByTagName('div');
for(var k=0;k<d.length;k++)if(d[k].getAttribute('index')!=null)d[k].getParent=function(){var i=this.getAttribute('index'),p=i.lastIndexOf('.');return p<0?null:__tvNode(t,i.substring(0,p));};}
";

		private TreeNodeCollection nodes;
		private string oldSelected;
		private ArrayList expandedNow = new ArrayList(), collapsedNow = new ArrayList();

		public TreeView() : base(HtmlTextWriterTag.Div)
		{
			nodes = new TreeNodeCollection(this);
		}

		/// <summary>Raised on postback when the user selected another node.</summary>
		public event SelectEventHandler SelectedIndexChange;
		/// <summary>Raised on postback for each node the user opened or closed.</summary>
		public event ClickEventHandler Expand;
		public event ClickEventHandler Collapse;

		[PersistenceMode(PersistenceMode.InnerDefaultProperty)]
		public TreeNodeCollection Nodes { get { return nodes; } }

		/// <summary>Selecting a node without a NavigateUrl posts the page back.</summary>
		public bool AutoPostBack
		{
			get { object o = ViewState["AutoPostBack"]; return o == null ? false : (bool) o; }
			set { ViewState["AutoPostBack"] = value; }
		}

		/// <summary>Shows the +/- toggles.</summary>
		public bool ShowPlus
		{
			get { object o = ViewState["ShowPlus"]; return o == null ? true : (bool) o; }
			set { ViewState["ShowPlus"] = value; }
		}

		/// <summary>Draws a line left of each child level.</summary>
		public bool ShowLines
		{
			get { object o = ViewState["ShowLines"]; return o == null ? true : (bool) o; }
			set { ViewState["ShowLines"] = value; }
		}

		/// <summary>Index of the selected node ("0.2.1"), the first node by default.</summary>
		public string SelectedNodeIndex
		{
			get { string s = (string) ViewState["SelectedNodeIndex"]; return s == null ? "0" : s; }
			set { ViewState["SelectedNodeIndex"] = value; }
		}

		public TreeNode GetNodeFromIndex(string index)
		{
			TreeNodeCollection level = nodes;
			TreeNode node = null;
			foreach (string part in index.Split('.'))
			{
				node = level[int.Parse(part)];
				level = node.Nodes;
			}
			return node;
		}

		internal static object[] SaveNodes(TreeNodeCollection list)
		{
			object[] state = new object[list.Count];
			for (int i = 0; i < list.Count; i++)
				state[i] = list[i].SaveState();
			return state;
		}

		internal static void LoadNodes(TreeNodeCollection list, object[] state)
		{
			foreach (object[] nodeState in state)
				list.Add(TreeNode.FromState(nodeState));
		}

		protected override object SaveViewState()
		{
			return new Pair(base.SaveViewState(), SaveNodes(nodes));
		}

		protected override void LoadViewState(object savedState)
		{
			Pair state = (Pair) savedState;
			base.LoadViewState(state.First);
			nodes.Clear();
			LoadNodes(nodes, (object[]) state.Second);
		}

		/// <summary>The hidden field holds "selected index|expanded index,expanded index,...".</summary>
		bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
		{
			string posted = postCollection[postDataKey];
			if (posted == null || posted.IndexOf('|') < 0)
				return false;
			string[] parts = posted.Split('|');
			MarkExpanded(nodes, new ArrayList(parts[1].Split(',')));
			if (parts[0] != SelectedNodeIndex)
			{
				oldSelected = SelectedNodeIndex;
				SelectedNodeIndex = parts[0];
			}
			return oldSelected != null || expandedNow.Count > 0 || collapsedNow.Count > 0;
		}

		private void MarkExpanded(TreeNodeCollection list, ArrayList open)
		{
			foreach (TreeNode node in list)
			{
				string index = node.GetNodeIndex();
				bool isOpen = open.Contains(index);
				if (isOpen != node.Expanded)
				{
					node.Expanded = isOpen;
					if (isOpen)
						expandedNow.Add(index);
					else
						collapsedNow.Add(index);
				}
				MarkExpanded(node.Nodes, open);
			}
		}

		void IPostBackDataHandler.RaisePostDataChangedEvent()
		{
			foreach (string index in expandedNow)
				if (Expand != null)
					Expand(this, new TreeViewClickEventArgs(index));
			foreach (string index in collapsedNow)
				if (Collapse != null)
					Collapse(this, new TreeViewClickEventArgs(index));
			if (oldSelected != null && SelectedIndexChange != null)
				SelectedIndexChange(this, new TreeViewSelectEventArgs(oldSelected, SelectedNodeIndex));
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			Page.ClientScript.RegisterClientScriptBlock(typeof(TreeView), "TreeView", Script, true);
			Page.ClientScript.RegisterStartupScript(typeof(TreeView), ClientID, "__tvInit('" + ClientID + "');", true);
		}

		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
			base.AddAttributesToRender(writer);
			if (ID == null)
				writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			ArrayList open = new ArrayList();
			RenderNodes(writer, nodes, open);
			writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
			writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
			writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID + "_State");
			writer.AddAttribute(HtmlTextWriterAttribute.Value, SelectedNodeIndex + "|" + string.Join(",", (string[]) open.ToArray(typeof(string))));
			writer.RenderBeginTag(HtmlTextWriterTag.Input);
			writer.RenderEndTag();
		}

		private void RenderNodes(HtmlTextWriter writer, TreeNodeCollection list, ArrayList open)
		{
			foreach (TreeNode node in list)
			{
				string index = node.GetNodeIndex();
				string id = ClientID + "_n" + index.Replace('.', '_');
				bool canOpen = node.Nodes.Count > 0 || node.Expandable == ExpandableValue.Always;
				if (node.Expanded)
					open.Add(index);

				writer.AddAttribute(HtmlTextWriterAttribute.Id, id);
				writer.AddAttribute("index", index);
				writer.AddAttribute("NodeData", node.NodeData);
				writer.RenderBeginTag(HtmlTextWriterTag.Div);

				if (ShowPlus)
				{
					writer.AddAttribute(HtmlTextWriterAttribute.Id, id + "_p");
					writer.AddAttribute(HtmlTextWriterAttribute.Style, "cursor:pointer;font-family:monospace;");
					if (canOpen)
						writer.AddAttribute(HtmlTextWriterAttribute.Onclick, "__tvToggle('" + ClientID + "','" + index + "')");
					writer.RenderBeginTag(HtmlTextWriterTag.Span);
					writer.Write(canOpen ? (node.Expanded ? "-" : "+") : "&nbsp;");
					writer.RenderEndTag();
				}

				if (node.ImageUrl.Length > 0)
				{
					string image = ResolveUrl(node.ImageUrl);
					string expandedImage = node.ExpandedImageUrl.Length > 0 ? ResolveUrl(node.ExpandedImageUrl) : image;
					writer.AddAttribute(HtmlTextWriterAttribute.Id, id + "_i");
					writer.AddAttribute(HtmlTextWriterAttribute.Src, node.Expanded ? expandedImage : image);
					writer.AddAttribute("img", image);
					writer.AddAttribute("eimg", expandedImage);
					writer.AddAttribute(HtmlTextWriterAttribute.Border, "0");
					writer.RenderBeginTag(HtmlTextWriterTag.Img);
					writer.RenderEndTag();
				}

				CssCollection selected = new CssCollection(node.DefaultStyle.CssText);
				selected.Merge(node.SelectedStyle, true);
				CssCollection hover = new CssCollection(node.DefaultStyle.CssText);
				hover.Merge(node.HoverStyle, true);
				string onclick = "__tvSelect('" + ClientID + "','" + index + "');";
				if (node.NavigateUrl.Length == 0 && AutoPostBack)
					onclick += Page.ClientScript.GetPostBackEventReference(this, "");
				writer.AddAttribute(HtmlTextWriterAttribute.Id, id + "_a");
				writer.AddAttribute(HtmlTextWriterAttribute.Href, node.NavigateUrl.Length > 0 ? ResolveUrl(node.NavigateUrl) : "javascript:void(0)");
				if (node.Target.Length > 0)
					writer.AddAttribute(HtmlTextWriterAttribute.Target, node.Target);
				writer.AddAttribute(HtmlTextWriterAttribute.Onclick, onclick);
				writer.AddAttribute("dstyle", node.DefaultStyle.CssText);
				writer.AddAttribute("sstyle", selected.CssText);
				writer.AddAttribute("hstyle", hover.CssText);
				writer.AddAttribute("onmouseover", "this.style.cssText=this.getAttribute('hstyle')");
				writer.AddAttribute("onmouseout", "__tvPaint('" + ClientID + "','" + index + "')");
				writer.AddAttribute(HtmlTextWriterAttribute.Style, index == SelectedNodeIndex ? selected.CssText : node.DefaultStyle.CssText);
				writer.RenderBeginTag(HtmlTextWriterTag.A);
				writer.Write(node.Text);
				writer.RenderEndTag();

				writer.AddAttribute(HtmlTextWriterAttribute.Id, id + "_c");
				writer.AddAttribute(HtmlTextWriterAttribute.Style, "padding-left:16px;" + (ShowLines ? "border-left:1px dotted #808080;" : "") + (node.Expanded ? "" : "display:none;"));
				writer.RenderBeginTag(HtmlTextWriterTag.Div);
				RenderNodes(writer, node.Nodes, open);
				writer.RenderEndTag();

				writer.RenderEndTag();
			}
		}
	}
}
