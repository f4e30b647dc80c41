namespace ASPNetPortal.DesktopModules.Documents
{
	using System;
	using System.Data;
	using System.Web.UI;
	using Microsoft.Web.UI.WebControls;

	/// <summary>
	///		The tree of the document folders; a click on a folder posts back and makes it the
	///		chosen folder.
	/// </summary>
	public class Folders : UserControl
	{
		protected TreeView FolderTree;

		/// <summary>
		/// The chosen folder, -1 when there is none.
		/// </summary>
		public int folderId
		{
			get
			{
				if (FolderTree.Nodes.Count == 0)
					return -1;
				return int.Parse(FolderTree.GetNodeFromIndex(FolderTree.SelectedNodeIndex).NodeData);
			}
		}

		public void RebindFolders()
		{
			FolderDB folderDB = new FolderDB();
			FolderTree.Nodes.Clear();
			AddFolders(FolderTree.Nodes, folderDB.GetRootFolders(), folderDB);
			FolderTree.SelectedNodeIndex = "0";
		}

		private void AddFolders(TreeNodeCollection nodes, DataRowCollection rows, FolderDB folderDB)
		{
			foreach (DataRow row in rows)
			{
				Folder folder = new Folder(row);
				TreeNode node = new TreeNode();
				node.Text = Server.HtmlEncode(folder.FolderName);
				node.NodeData = folder.FolderId.ToString();
				node.Expanded = true;
				nodes.Add(node);
				AddFolders(node.Nodes, folderDB.GetSubfolders(folder.FolderId), folderDB);
			}
		}
	}
}
