using System;
using System.Data.SqlClient;
using System.Web.UI.WebControls;

namespace ASPNetPortal
{
	/// <summary>
	/// Adds (no ItemID) or edits a link of a links module (mid); editors of the module only.
	/// </summary>
	public class EditLinks : Portal
	{
		protected TextBox TitleField;
		protected TextBox UrlField;
		protected TextBox DescriptionField;
		protected TextBox ViewOrderField;
		protected TextBox UserNameField;
		protected TextBox UserPasswordField;
		protected DropDownList TargetField;
		protected Button updateButton;
		protected Button deleteButton;
		protected LinkButton cancelButton;

		private int moduleId = 0;
		/// <summary>
		/// 0 means a new link is being added.
		/// </summary>
		private int itemId = 0;
		private LinkDB linkDB = new LinkDB();

		protected override int GetModuleInstanceId()
		{
			return moduleId;
		}

		private void Page_Load(object sender, EventArgs e)
		{
			moduleId = Convert.ToInt32(Request.Params["mid"]);
			// An ItemID that is present but not numeric throws FormatException.
			if (Request.Params["ItemID"] != null)
				itemId = Convert.ToInt32(Request.Params["ItemID"]);
			if (!PortalSecurity.IsInRoles(PortalSettings.GetModuleById(moduleId).AuthorizedEditRoles))
				Response.Redirect("~/Admin/AccessDenied.aspx");
			if (IsPostBack)
				return;
			// Targets are loaded only on the first request. View state keeps them, so the posted
			// choice survives.
			SqlDataReader targets = linkDB.GetTargets();
			while (targets.Read())
				TargetField.Items.Add(new ListItem(targets["Description"].ToString(), targets["Target"].ToString()));
			targets.Close();
			deleteButton.Visible = itemId != 0;
			if (itemId == 0)
			{
				// A new link goes after the last one of this module and culture: a top order of 5
				// gives 6.
				ViewOrderField.Text = (linkDB.GetTopOrder(moduleId, CulturesDB.SetCultureInfoFromSession().Name) + 1).ToString();
				return;
			}
			SqlDataReader link = linkDB.GetSingleLink(itemId);
			if (link.Read())
			{
				TitleField.Text = link["Title"].ToString();
				UrlField.Text = link["Url"].ToString();
				DescriptionField.Text = link["Description"].ToString();
				ViewOrderField.Text = link["ViewOrder"].ToString();
				UserNameField.Text = link["UserName"].ToString();
				UserPasswordField.Text = link["UserPassword"].ToString();
				// A stored target that is not in the list leaves the first item selected.
				ListItem target = TargetField.Items.FindByValue(link["Target"].ToString());
				if (target != null)
					target.Selected = true;
			}
			link.Close();
		}

		private void updateButton_Click(object sender, EventArgs e)
		{
			// The link is saved under the session's culture, the same one the top order is read
			// for.
			string culture = CulturesDB.SetCultureInfoFromSession().Name;
			// An empty or non-numeric order is saved as 0.
			int viewOrder = Functions.IsConvertibleToInt32(ViewOrderField.Text) ? Convert.ToInt32(ViewOrderField.Text) : 0;
			if (itemId == 0)
				linkDB.AddLink(moduleId, Context.User.Identity.Name, TitleField.Text, UrlField.Text, "", viewOrder, DescriptionField.Text,
					"", TargetField.SelectedValue, UserNameField.Text, UserPasswordField.Text, culture);
			else
				linkDB.UpdateLink(moduleId, itemId, Context.User.Identity.Name, TitleField.Text, UrlField.Text, "", viewOrder,
					DescriptionField.Text, "", TargetField.SelectedValue, UserNameField.Text, UserPasswordField.Text, culture);
			GoBack();
		}

		private void deleteButton_Click(object sender, EventArgs e)
		{
			linkDB.DeleteLink(itemId);
			GoBack();
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			GoBack();
		}

		private void GoBack()
		{
			Response.Redirect("~/ShowTabs.aspx?tabId=" + PortalSettings.GetModuleById(moduleId).TabId);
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
