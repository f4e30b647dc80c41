using System;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using ASPNetPortal.Components;

namespace ASPNetPortal.DesktopModules
{
	/// <summary>
	/// Adds a node under ParentNodeID (empty: a top node) to the menu menuId, or renames, points
	/// elsewhere or deletes the node NodeId; editors of the menu module (Mid) only.
	/// </summary>
	public class EditMenuNode : Portal
	{
		protected TextBox NameField;
		protected TextBox UrlField;
		protected TextBox TabIdField;
		protected Button updateButton;
		protected Button deleteButton;
		protected LinkButton cancelButton;

		private int moduleId = 0;
		/// <summary>
		/// -1 means a new node is being added.
		/// </summary>
		private int nodeId = -1;
		private MenuSupport menuSupport = new MenuSupport();

		protected override int GetModuleInstanceId()
		{
			return moduleId;
		}

		private void Page_Load(object sender, EventArgs e)
		{
			// A missing Mid gives 0.
			moduleId = Convert.ToInt32(Request.Params["Mid"]);
			if (Functions.IsConvertibleToInt32(Request.Params["NodeId"]))
				nodeId = Convert.ToInt32(Request.Params["NodeId"]);
			// An unknown Mid has no module settings, so this line throws.
			if (!PortalSecurity.IsInRoles(PortalSettings.GetModuleById(moduleId).AuthorizedEditRoles))
				Response.Redirect("~/Admin/AccessDenied.aspx");
			deleteButton.Visible = nodeId != -1;
			// Fields are filled only on the first request for an existing node, so posted edits
			// are kept.
			if (IsPostBack || nodeId == -1)
				return;
			SqlDataReader node = menuSupport.GetMenuNode(nodeId);
			if (node.Read())
			{
				NameField.Text = node["DisplayName"].ToString();
				UrlField.Text = node["Url"].ToString();
				TabIdField.Text = node["TabID"].ToString();
			}
			// The reader is closed even when no row came back.
			node.Close();
		}

		private void updateButton_Click(object sender, EventArgs e)
		{
			// An empty or non-numeric tab id is stored as -1.
			int tabId = Functions.IsConvertibleToInt32(TabIdField.Text) ? Convert.ToInt32(TabIdField.Text) : -1;
			if (nodeId == -1)
			{
				string parent = Request.Params["ParentNodeID"];
				// A missing or non-numeric ParentNodeID gives -1, which makes a top node.
				menuSupport.AddMenuNode(Convert.ToInt32(Request.Params["menuId"]), NameField.Text, tabId, false, UrlField.Text,
					Functions.IsConvertibleToInt32(parent) ? Convert.ToInt32(parent) : -1, "", "", "", "", -1, -1, -1);
			}
			else
				menuSupport.EditMenuNode(nodeId, NameField.Text, tabId, false, UrlField.Text, "", "", "", "", -1, -1, -1);
			GoBack();
		}

		private void deleteButton_Click(object sender, EventArgs e)
		{
			menuSupport.DeleteMenuNode(nodeId);
			GoBack();
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			GoBack();
		}

		private void GoBack()
		{
			// Returns to the module's tab with its site-map modules shown.
			Response.Redirect("~/ShowTabs.aspx?tabId=" + PortalSettings.GetModuleById(moduleId).TabId + "&ShowSiteMapModules=true");
		}

		override protected void OnInit(EventArgs e)
		{
			this.Load += new EventHandler(this.Page_Load);
			this.updateButton.Click += new EventHandler(this.updateButton_Click);
			this.deleteButton.Click += new EventHandler(this.deleteButton_Click);
			this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
			base.OnInit(e);
		}
	}
}
