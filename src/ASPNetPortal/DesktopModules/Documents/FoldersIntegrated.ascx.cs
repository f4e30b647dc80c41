namespace ASPNetPortal.DesktopModules.Documents
{
	using System;
	using System.Web.UI;
	using Microsoft.Web.UI.WebControls;

	/// <summary>
	///		The folder tree of the document browser: a root node (folder 0) above the folders; a
	///		click on a folder makes it the chosen folder, shows its path in the directory label and
	///		raises SelectedIndexChange.
	/// </summary>
	public class FoldersIntegrated : Folders
	{
		public event SelectEventHandler SelectedIndexChange;
		public System.Web.UI.WebControls.Label DirectoryLabelControl;
		public bool AddBackSlash = true;

		private int ViewStateInt(string key)
		{
			object item = ViewState[key];
			// Returns -1 when the key was never set.
			return item == null ? -1 : (int)item;
		}

		private bool ViewStateBool(string key)
		{
			object item = ViewState[key];
			// A key that was never set counts as false.
			return item != null && (bool)item;
		}

		/// <summary>
		/// The chosen folder (0, the root, at first; the browser keeps a shown document as its
		/// negative id).
		/// </summary>
		public new int folderId
		{
			get { object item = ViewState["folderId"]; return item == null ? 0 : (int)item; }
			set { ViewState["folderId"] = value; }
		}

		public int projectId
		{
			get { return ViewStateInt("projectId"); }
			set { ViewState["projectId"] = value; }
		}

		public int documentTypeId
		{
			get { return ViewStateInt("documentTypeId"); }
			set { ViewState["documentTypeId"] = value; }
		}

		public string ProjectImage
		{
			get { return (string)ViewState["ProjectImage"]; }
			set { ViewState["ProjectImage"] = value; }
		}

		public bool ShowDocumentTypes
		{
			get { return ViewStateBool("ShowDocumentTypes"); }
			set { ViewState["ShowDocumentTypes"] = value; }
		}

		public bool EnableProjectView
		{
			get { return ViewStateBool("EnableProjectView"); }
			set { ViewState["EnableProjectView"] = value; }
		}

		public bool showProjects
		{
			get { return ViewStateBool("showProjects"); }
			set { ViewState["showProjects"] = value; }
		}

		public bool Enabled
		{
			get { return FolderTree.Enabled; }
			set { FolderTree.Enabled = value; }
		}

		public string FoldersSelectedNodeIndex
		{
			get { return FolderTree.SelectedNodeIndex; }
			set { FolderTree.SelectedNodeIndex = value; }
		}

		/// <summary>
		/// Position of the selected node in the tree from the top (the root is 0).
		/// </summary>
		public int SelectedNodeIndex
		{
			// Counts every node in display order, collapsed ones included. Example: root R holds A
			// (with A1 and A2) and then B, so B is 4. Gives -1 when no node is selected.
			get { return Position(FolderTree.Nodes, FolderTree.GetNodeFromIndex(FolderTree.SelectedNodeIndex), 0); }
		}

		/// <summary>
		/// start is the position of the first node in nodes. Returns -1 when selected is not found
		/// below.
		/// </summary>
		private int Position(TreeNodeCollection nodes, TreeNode selected, int start)
		{
			foreach (TreeNode node in nodes)
			{
				if (node == selected)
					return start;
				int found = Position(node.Nodes, selected, start + 1);
				if (found >= 0)
					return found;
				// Steps past this node and its whole subtree.
				start += Count(node);
			}
			return -1;
		}

		/// <summary>
		/// Counts the node itself plus all of its descendants.
		/// </summary>
		private int Count(TreeNode node)
		{
			int count = 1;
			foreach (TreeNode child in node.Nodes)
				count += Count(child);
			return count;
		}

		/// <summary>
		/// The names of the chosen folder and the folders above it, separated by backslashes.
		/// </summary>
		public string treePath
		{
			get { return (string)ViewState["treePath"]; }
			set { ViewState["treePath"] = value; }
		}

		public new void RebindFolders()
		{
			// The base method builds the folders at the top level. They are then moved under the
			// new root node.
			base.RebindFolders();
			TreeNode root = new TreeNode();
			root.Text = ASPNetPortal._.__["DOCUMENTS_TREEVIEW_RootFolderName"];
			root.NodeData = "0";
			root.Expanded = true;
			// Taking index 0 each time keeps the folders in their original order under the root.
			while (FolderTree.Nodes.Count > 0)
			{
				TreeNode node = FolderTree.Nodes[0];
				FolderTree.Nodes.RemoveAt(0);
				root.Nodes.Add(node);
			}
			FolderTree.Nodes.Add(root);
			// A negative folderId (a shown document) selects nothing.
			if (folderId >= 0)
				selectFolderById(folderId);
		}

		public void selectFolderById(int id)
		{
			// The search is depth-first and the first match wins. With no match, the previous
			// selection stays.
			string index = FindIndex(FolderTree.Nodes, id.ToString());
			if (index != null)
				FolderTree.SelectedNodeIndex = index;
		}

		private string FindIndex(TreeNodeCollection nodes, string id)
		{
			foreach (TreeNode node in nodes)
			{
				if (node.NodeData == id)
					return node.GetNodeIndex();
				string found = FindIndex(node.Nodes, id);
				if (found != null)
					return found;
			}
			return null;
		}

		private void FolderTree_SelectedIndexChange(object sender, TreeViewSelectEventArgs e)
		{
			// NodeData holds the folder id as text; the root's is "0".
			folderId = int.Parse(FolderTree.GetNodeFromIndex(e.NewNode).NodeData);
			if (SelectedIndexChange != null)
				SelectedIndexChange(this, e);
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			// The path is built from the selected node up to the root, with each node's text
			// HTML-decoded. Example: R, then Docs, then Plans gives "R\Docs\Plans\" when
			// AddBackSlash is set.
			string path = "";
			if (FolderTree.Nodes.Count > 0)
				for (TreeNode node = FolderTree.GetNodeFromIndex(FolderTree.SelectedNodeIndex); node != null; node = node.Parent as TreeNode)
					path = Server.HtmlDecode(node.Text) + (path.Length > 0 ? "\\" + path : "");
			// With an empty tree the path is just "\" or "".
			treePath = path + (AddBackSlash ? "\\" : "");
			// The label is optional.
			if (DirectoryLabelControl != null)
				DirectoryLabelControl.Text = treePath;
		}

		protected override void OnInit(EventArgs e)
		{
			FolderTree.SelectedIndexChange += new SelectEventHandler(FolderTree_SelectedIndexChange);
			base.OnInit(e);
		}
	}
}
