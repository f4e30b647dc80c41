// Stand-in for obout_ASPTreeView_2_NET.Tree (obout ASP TreeView 2): nodes added by id under a parent
// id, rendered by HTML() as nested lists with a small script. In the browser a click selects a node,
// +/- opens and closes; with EditNodeEnable a double click renames and Insert adds a child
// ("NewNode_n"); with DragAndDropEnable a node dropped on another becomes its child; with
// KeyNavigationEnable the arrow keys move the selection. The tree element (id "obTree") records the
// changes in the forms the department page reads back: addedNodes "newId,parentId:name|",
// movedNodes "parentId,nodeId|", editedNodes "id:name|", selectedNode "id". Each event named in
// EventList (OnNodeSelect, OnNodeEdit, OnNodeAdd, OnNodeDrop) calls the page function of that name.
using System;
using System.Collections;
using System.Text;
using System.Web;

namespace obout_ASPTreeView_2_NET
{
	public class Tree
	{
		private const string Script = @"
var obTreeNew=0;
function obP(n){return n.getElementsByTagName('span')[0];}
function obT(n){return n.getElementsByTagName('span')[2];}
function obTreeEl(){return document.getElementById('obTree');}
function obTreeFire(n,a){var e=obTreeEl();if((','+e.getAttribute('events')+',').indexOf(','+n+',')>=0&&typeof(window[n])=='function')window[n].apply(window,a);}
function obTreeSelect(id){var e=obTreeEl(),o=e.selectedNode?document.getElementById(e.selectedNode):null;if(o)obT(o).style.background='';
var n=document.getElementById(id);obT(n).style.background='#c0d8f0';e.selectedNode=id;obTreeFire('OnNodeSelect',[id]);}
function obTreeToggle(id,open){var n=document.getElementById(id),u=n.lastChild;if(u.tagName!='UL'||!u.firstChild)return;if(open==null)open=u.style.display=='none';
u.style.display=open?'':'none';obP(n).innerHTML=open?'-':'+';}
function obTreeText(n){return obT(n).innerHTML;}
function obTreeVisible(){var r=[],l=obTreeEl().getElementsByTagName('li');for(var k=0;k<l.length;k++)if(l[k].offsetParent!=null)r.push(l[k]);return r;}
function obTreeDblClick(id){var e=obTreeEl();if(e.getAttribute('edit')!='1')return;var n=document.getElementById(id),s=prompt('',obTreeText(n));if(s==null||s=='')return;
obT(n).innerHTML=s.replace(/&/g,'&amp;').replace(/</g,'&lt;');e.editedNodes+=id+':'+s+'|';obTreeFire('OnNodeEdit',[id,s]);}
function obTreeAdd(pid){var s=prompt('','');if(s==null||s=='')return;var e=obTreeEl(),p=document.getElementById(pid),id='NewNode_'+(++obTreeNew),u=p.lastChild;
if(u.tagName!='UL'){u=document.createElement('ul');p.appendChild(u);}var li=document.createElement('li');li.id=id;
li.innerHTML='<span class=""obPlus"">&nbsp;</span> <span></span><span class=""obText""></span><ul></ul>';obT(li).innerText=s;
obTreeHook(li);u.appendChild(li);obTreeToggle(pid,true);obP(p).innerHTML='-';e.addedNodes+=id+','+pid+':'+s+'|';obTreeFire('OnNodeAdd',[pid,id,s]);}
function obTreeHook(li){var t=obT(li),e=obTreeEl();obP(li).onclick=function(){obTreeToggle(li.id);};t.onclick=function(){obTreeSelect(li.id);};
t.ondblclick=function(){obTreeDblClick(li.id);};if(e.getAttribute('drag')=='1'&&li.id!='root'){t.draggable=true;t.ondragstart=function(v){v.dataTransfer.setData('text',li.id);};}
if(e.getAttribute('drag')=='1'){t.ondragover=function(v){v.preventDefault();};t.ondrop=function(v){v.preventDefault();var d=document.getElementById(v.dataTransfer.getData('text'));
if(!d||d==li||d.contains(li))return;var u=li.lastChild;if(u.tagName!='UL'){u=document.createElement('ul');li.appendChild(u);}u.appendChild(d);obP(li).innerHTML='-';u.style.display='';
e.movedNodes+=li.id+','+d.id+'|';obTreeFire('OnNodeDrop',[li.id,d.id]);};}}
function obTreeInit(){var e=obTreeEl();e.addedNodes='';e.movedNodes='';e.editedNodes='';e.selectedNode='';var l=e.getElementsByTagName('li');for(var k=0;k<l.length;k++)obTreeHook(l[k]);
if(e.getAttribute('keys')=='1'){e.tabIndex=0;e.onkeydown=function(v){var s=e.selectedNode,r=obTreeVisible(),k=0;for(;k<r.length;k++)if(r[k].id==s)break;
if(v.keyCode==40&&k<r.length-1)obTreeSelect(r[k+1].id);else if(v.keyCode==38&&k>0&&k<r.length)obTreeSelect(r[k-1].id);else if(v.keyCode==39&&s)obTreeToggle(s,true);
else if(v.keyCode==37&&s)obTreeToggle(s,false);else if(v.keyCode==45&&s&&e.getAttribute('edit')=='1')obTreeAdd(s);else if(v.keyCode==113&&s)obTreeDblClick(s);else return;v.preventDefault();};}}
";

		private class Node
		{
			public string ParentId, Id, Html, Icon;
			public bool Expanded;
		}

		private ArrayList nodes = new ArrayList();
		private bool dragAndDropEnable, editNodeEnable, keyNavigationEnable;
		private string eventList = "", folderIcons = "", folderStyle = "", width = "";

		public bool DragAndDropEnable { get { return dragAndDropEnable; } set { dragAndDropEnable = value; } }
		public bool EditNodeEnable { get { return editNodeEnable; } set { editNodeEnable = value; } }
		public bool KeyNavigationEnable { get { return keyNavigationEnable; } set { keyNavigationEnable = value; } }
		/// <summary>Comma-separated names of the client events that call page functions.</summary>
		public string EventList { get { return eventList; } set { eventList = value; } }
		/// <summary>URL of the folder with the node icons.</summary>
		public string FolderIcons { get { return folderIcons; } set { folderIcons = value; } }
		/// <summary>URL of the folder with the tree's style sheet (style.css).</summary>
		public string FolderStyle { get { return folderStyle; } set { folderStyle = value; } }
		public string Width { get { return width; } set { width = value; } }

		/// <summary>The top node, id "root"; html is shown as given.</summary>
		public void AddRootNode(string html, string icon)
		{
			Add(null, "root", html, true, icon);
		}

		/// <summary>A node under parentId; html is shown as given.</summary>
		public void Add(string parentId, string id, string html, bool expanded, string icon)
		{
			Node node = new Node();
			node.ParentId = parentId;
			node.Id = id;
			node.Html = html;
			node.Expanded = expanded;
			node.Icon = icon;
			nodes.Add(node);
		}

		public string HTML()
		{
			StringBuilder html = new StringBuilder();
			if (folderStyle.Length > 0)
				html.Append("<link rel=\"stylesheet\" type=\"text/css\" href=\"").Append(HttpUtility.HtmlAttributeEncode(folderStyle + "/style.css")).Append("\" />");
			html.Append("<div id=\"obTree\" class=\"obTree\" events=\"").Append(HttpUtility.HtmlAttributeEncode(eventList))
				.Append("\" edit=\"").Append(editNodeEnable ? "1" : "0").Append("\" drag=\"").Append(dragAndDropEnable ? "1" : "0")
				.Append("\" keys=\"").Append(keyNavigationEnable ? "1" : "0").Append("\" style=\"").Append(width.Length > 0 ? "width:" + HttpUtility.HtmlAttributeEncode(width) + ";" : "")
				.Append("\"><ul>");
			AppendChildren(html, null);
			html.Append("</ul></div><script type=\"text/javascript\">").Append(Script).Append("obTreeInit();</script>");
			return html.ToString();
		}

		private void AppendChildren(StringBuilder html, string parentId)
		{
			foreach (Node node in nodes)
			{
				if (node.ParentId != parentId)
					continue;
				bool hasChildren = false;
				foreach (Node child in nodes)
					if (child.ParentId == node.Id)
						hasChildren = true;
				html.Append("<li id=\"").Append(HttpUtility.HtmlAttributeEncode(node.Id)).Append("\"><span class=\"obPlus\" style=\"cursor:pointer;font-family:monospace\">")
					.Append(hasChildren ? (node.Expanded ? "-" : "+") : "&nbsp;").Append("</span> <span>");
				if (node.Icon != null && node.Icon.Length > 0)
					html.Append("<img src=\"").Append(HttpUtility.HtmlAttributeEncode(folderIcons + "/" + node.Icon)).Append("\" border=\"0\" />");
				html.Append("</span><span class=\"obText\" style=\"cursor:pointer\">").Append(node.Html).Append("</span><ul")
					.Append(node.Expanded ? "" : " style=\"display:none\"").Append(">");
				AppendChildren(html, node.Id);
				html.Append("</ul></li>");
			}
		}
	}
}
