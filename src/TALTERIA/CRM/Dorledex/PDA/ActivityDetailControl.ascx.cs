namespace TALTERIA.CRM.Dorledex.PDA
{
	using System;
	using System.Web.UI.WebControls;
	using Ixleria.Torlafen.Activities.Entities;
	using Ixleria.Torlafen.Activities.Services;

	/// <summary>
	/// The task given by TaskId, for the PDA: subject, type, customer, deadline, priority, percent
	/// done and note.
	/// </summary>
	public class ActivityDetailControl : System.Web.UI.UserControl
	{
		protected Label lblText;
		protected Label lblType;
		protected Label lblCustomer;
		protected Label lblFinishDate;
		protected Label lblPriority;
		protected Label lblPercentCompleted;
		protected Label lblPublicNote;

		/// <summary>
		/// -1 means no task. OnPreRender leaves the labels untouched for any negative id.
		/// </summary>
		private int taskId = -1;

		public int TaskId
		{
			get { return taskId; }
			set { taskId = value; }
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			if (taskId < 0)
				return;
			// A missing activity, or one that is not a task, also leaves the labels untouched.
			ITask task = ActivityServices.GetActivityByPrimaryKey(taskId) as ITask;
			if (task == null)
				return;
			// Free text is HTML-encoded before it reaches the labels. The date and the numbers are
			// not encoded.
			lblText.Text = Server.HtmlEncode(task.Text);
			lblType.Text = Server.HtmlEncode(task.ActivityType.Name);
			lblCustomer.Text = Server.HtmlEncode(task.CustomerName);
			// A null deadline shows as an empty label.
			lblFinishDate.Text = task.FinishDate.IsNull ? "" : task.FinishDate.GetDateTime.ToShortDateString();
			lblPriority.Text = task.Priority.ToString();
			lblPercentCompleted.Text = task.PercentCompleted + " %";
			lblPublicNote.Text = Server.HtmlEncode(task.PublicNote);
		}
	}
}
