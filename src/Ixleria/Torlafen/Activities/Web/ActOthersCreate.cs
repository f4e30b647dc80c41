using System;
using System.Web.UI.WebControls;
using Ixleria.Torlafen.Activities.Entities;
using Ixleria.Torlafen.Activities.Services;

namespace Ixleria.Torlafen.Activities.Web
{
	/// <summary>
	/// Base of the "create another activity" boxes: the active event and task types to choose from
	/// and a button for each; the derived box wires the buttons to its handlers, which open the
	/// event or task editor for the chosen type.
	/// </summary>
	public abstract class ActOthersCreate : ActivityBaseWebUserControl
	{
		protected Button btnGoEvent;
		protected Button btnGoTask;
		protected ListBox lbEventType;
		protected ListBox lbTaskType;

		protected abstract void btnGoEvent_Click(object sender, EventArgs e);

		protected abstract void btnGoTask_Click(object sender, EventArgs e);

		private void Fill(ListBox list, Activity.Kinds kind)
		{
			list.DataSource = ActivityTypeServices.ListActiveActivityTypesByKind(kind);
			list.DataTextField = "Name";
			list.DataValueField = "PrimaryKey";
			list.DataBind();
			if (list.Items.Count > 0)
				list.SelectedIndex = 0;
		}

		private void ActOthersCreate_Load(object sender, EventArgs e)
		{
			if (IsPostBack)
				return;
			Fill(lbEventType, Activity.Kinds.Event);
			Fill(lbTaskType, Activity.Kinds.Task);
		}

		override protected void OnInit(EventArgs e)
		{
			this.Load += new EventHandler(this.ActOthersCreate_Load);
			base.OnInit(e);
		}
	}

	/// <summary>
	/// The contact detail pages as the activity pages name their tabs.
	/// </summary>
	public class ContactDetailsPage
	{
		public enum BookmarkIndex
		{
			/// <summary>The contact persons tab of the firm detail.</summary>
			People = 1
		}
	}
}
