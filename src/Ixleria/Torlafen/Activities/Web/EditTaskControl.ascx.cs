namespace Ixleria.Torlafen.Activities.Web
{
	using System;
	using System.Collections;
	using System.Web.UI.WebControls;
	using Ixleria.Torlafen.Activities.Entities;
	using Ixleria.Torlafen.Activities.Services;
	using Ixleria.Torlafen.Activities.Shared;

	/// <summary>
	/// Edits a task (IdTask in the query) or creates one (IdTaskType, idCustomer, idContactPerson,
	/// IdBusinessOpportunity in the query): subject, type, planned finish, priority, % done, note.
	/// Saving goes back, or shows the saved task when there is no way back.
	/// </summary>
	public abstract class EditTaskControl : ActivityBaseWebUserControl
	{
		protected TextBox txtSubject;
		protected DropDownList lbTaskType;
		protected TextBox txtFinishDate;
		protected DropDownList lbPriority;
		protected TextBox txtPercentCompleted;
		protected TextBox txtPublicNote;
		protected Button ButtonSave;

		private ITask editedTask;
		private bool editable = true;
		private string contextString;
		private bool isForMassContacts;

		public bool Editable
		{
			get { return editable; }
			set { editable = value; }
		}

		/// <summary>The context ("mid=..&amp;tabID=..") the page was opened in.</summary>
		public string GetContextString
		{
			get { return contextString; }
			set { contextString = value; }
		}

		public bool IsForMassContacts
		{
			get { return isForMassContacts; }
			set { isForMassContacts = value; }
		}

		private int IdTask
		{
			// A missing or non-integer IdTask gives 0, which means a new task.
			get { return ASPNetPortal.Functions.IsConvertibleToInt32(Request["IdTask"]) ? int.Parse(Request["IdTask"]) : 0; }
		}

		public ITask EditedTask
		{
			get
			{
				// Loaded once per request and cached. It stays null for a new task.
				if (editedTask == null && IdTask > 0) editedTask = (ITask)ActivityServices.GetActivityByPrimaryKey(IdTask);
				return editedTask;
			}
		}

		/// <summary>The opportunity of the edited task, -1 when none (or for a new task).</summary>
		public int IdBusinessOpportunity
		{
			get { return EditedTask == null ? -1 : ((IActivity)EditedTask).BusinessOpportunityId; }
		}

		public void SetFocusToFirst()
		{
			txtSubject.Focus();
		}

		private void Page_Load(object sender, EventArgs e)
		{
			if (IsPostBack) return;

			lbTaskType.DataSource = ActivityTypeServices.ListActiveActivityTypesByKind(Activity.Kinds.Task);
			lbTaskType.DataTextField = "Name";
			lbTaskType.DataValueField = "PrimaryKey";
			lbTaskType.DataBind();
			ITask t = EditedTask;
			// The type comes from the task, or else from IdTaskType in the query. It is selected
			// only if it is among the active task types.
			string type = t != null ? ((IActivity)t).ActivityTypeId.ToString() : Request["IdTaskType"];
			if (type != null && lbTaskType.Items.FindByValue(type) != null) lbTaskType.SelectedValue = type;
			// A new task defaults to Medium priority.
			lbPriority.SelectedValue = ((int)(t != null ? t.Priority : Task.Priorities.Medium)).ToString();
			if (t == null) return;
			txtSubject.Text = ((IActivity)t).Text;
			txtPublicNote.Text = ((IActivity)t).PublicNote;
			txtPercentCompleted.Text = t.PercentCompleted.ToString();
			if (!t.PlanedFinishDate.IsNull) txtFinishDate.Text = t.PlanedFinishDate.GetDateTime.ToShortDateString();
		}

		private void ButtonSave_Click(object sender, EventArgs e)
		{
			ITask t = EditedTask;
			IActivity a = (IActivity)t;
			if (t == null)
			{
				t = new Task(Ixleria.Torlafen.Activities.Shared.Context.LoggedUserId);
				a = (IActivity)t;
				// Only a new task takes its customer, contact person and opportunity from the
				// query. An edited task keeps its links.
				a.CustomerId = new NullableGuid(Request["idCustomer"]);
				a.ContactPersonId = new NullableGuid(Request["idContactPerson"]);
				if (ASPNetPortal.Functions.IsConvertibleToInt32(Request["IdBusinessOpportunity"]))
					a.BusinessOpportunityId = int.Parse(Request["IdBusinessOpportunity"]);
			}
			a.Text = txtSubject.Text;
			a.PublicNote = txtPublicNote.Text;
			a.ActivityTypeId = Convert.ToInt32(lbTaskType.SelectedValue);
			t.Priority = (Task.Priorities)Convert.ToInt32(lbPriority.SelectedValue);
			// Empty input becomes 0. Text, or a value over 255 (e.g. "300" becomes "0300"),
			// throws.
			t.PercentCompleted = Convert.ToByte("0" + txtPercentCompleted.Text.Trim());
			t.PlanedFinishDate = new NullableDateTime(txtFinishDate.Text.Trim());
			// IdTask decides the path. An existing task goes through UpDateTask and its rights and
			// editability checks.
			t = IdTask > 0 ? TaskServices.UpDateTask(t) : TaskServices.CreateTask(t);

			if (Request["GoBackUrl"] != null)
				GoBack();
			else
				Response.Redirect(ASPNetPortal.Portal.GetPageUrl(typeof(EditTask)) + "?IdTask=" + ((IActivity)t).PrimaryKey
					+ (contextString == null ? "" : "&" + contextString));
		}

		protected override void OnPreRender(EventArgs e)
		{
			// Only saving is blocked when the control is read-only; the inputs stay enabled.
			ButtonSave.Enabled = editable;
			base.OnPreRender(e);
		}

		public static void Redirect(ASPNetPortal.PortalModuleControl control, Hashtable contextParams)
		{
			EditTask.Redirect(control, contextParams);
		}

		override protected void OnInit(EventArgs e)
		{
			this.Load += new EventHandler(this.Page_Load);
			ButtonSave.Click += new EventHandler(this.ButtonSave_Click);
			base.OnInit(e);
		}
	}
}
