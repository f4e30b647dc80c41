using System;
using System.Collections;
using System.Web.UI.WebControls;

namespace ASPNetPortal.DesktopModules
{
	/// <summary>
	/// One result page of the full-text search and the changes watcher: a named grid of the items
	/// found (Title, Description), counting them as it binds.
	/// </summary>
	public abstract class FullTextNodeTabbed : System.Web.UI.UserControl
	{
		protected DataGrid DataGridNode;

		private string nodeName = "";
		private object dataSource = null;

		public string NodeName
		{
			get { return nodeName; }
			set { nodeName = value; }
		}

		public object DataSource
		{
			get { return dataSource; }
			set { dataSource = value; }
		}

		public int NumberOfItems
		{
			get { return DataGridNode.Items.Count; }
		}

		public DataGrid GetSuperListingControlFullTextNode
		{
			get { return DataGridNode; }
		}

		public override void DataBind()
		{
			DataGridNode.DataSource = dataSource;
			DataGridNode.DataBind();
		}
	}
}
