using System;
using System.Web.UI.WebControls;

using Ixleria.Torlafen.Activities.Entities;
using Ixleria.Torlafen.Activities.Services;
using Ixleria.Torlafen.Activities.Shared;
using Ixleria.Torlafen.Activities.Web;

namespace ASPNetPortal.DesktopModules.Activities
{
	/// <summary>
	/// Edits an event (idEvent in the query) or creates one (type, idCustomer, idContactPerson,
	/// IdBusinessOpportunity in the query): subject, type, day, times or whole day, location, note.
	/// Saving raises EventSave and goes back when the page was given a way back.
	/// </summary>
	public class EditEventControl : ActivityBaseWebUserControl
	{
		protected TextBox txtSubject;
		protected DropDownList lbActivityType;
		protected TextBox txtDate;
		protected TextBox txtStartTime;
		protected TextBox txtFinishTime;
		protected DropDownList lbDuration;
		protected CheckBox checkWholeDay;
		protected Label lblFrom;
		protected TextBox txtLocation;
		protected TextBox txtPublicNote;
		protected Button ButtonSave;
		protected Button ButtonAddPersonsToActivity;

		public event Ixleria.Torlafen.Activities.Web.EventSaveHandler EventSave;

		private IEvent editedEvent;
		private bool editable = true;
		private int createdEventId = -1;

		public bool Editable
		{
			get { return editable; }
			set { editable = value; }
		}

		/// <summary>The edited event, 0 for a new one (kept in the view state once saved).</summary>
		protected int MyEventId
		{
			get
			{
				// The id saved in the view state wins over the query, so later posts after
				// creating an event update it instead of creating another.
				if (ViewState["IdEvent"] != null) return (int)ViewState["IdEvent"];
				// A missing or non-numeric idEvent means a new event.
				return Functions.IsConvertibleToInt32(Request["idEvent"]) ? int.Parse(Request["idEvent"]) : 0;
			}
		}

		/// <summary>The id of the event the last save created or updated.</summary>
		protected int CreatedEventId
		{
			get { return createdEventId; }
		}

		protected bool IsEdit()
		{
			return MyEventId > 0;
		}

		public IEvent EditedEvent
		{
			get
			{
				// Loaded at most once per request; stays null for a new event until it is saved.
				if (editedEvent == null && IsEdit()) editedEvent = EventServices.GetEventByPrimaryKey(MyEventId);
				return editedEvent;
			}
		}

		public void SetFocusToFirst()
		{
			txtSubject.Focus();
		}

		/// <summary>"9:30" (or "9") as a time of day.</summary>
		protected TimeSpan GetTime(string time)
		{
			// Either ':' or '.' separates the parts, so "9.30" equals "9:30". Blank gives
			// midnight. Non-numeric parts throw FormatException. "25:00" gives a span of 1 day 1
			// hour, which day.Add carries into the next day.
			string[] parts = time.Trim().Split(':', '.');
			if (parts[0].Length == 0) return TimeSpan.Zero;
			return new TimeSpan(int.Parse(parts[0]), parts.Length > 1 ? int.Parse(parts[1]) : 0, 0);
		}

		protected virtual void Page_Load(object sender, EventArgs e)
		{
			// Fields are filled only on the first load, so a postback keeps what the user typed.
			if (IsPostBack) return;

			lblFrom.Text = Talteria.CRM.Core.Localization.Translator.ReturnLocString("ACTIVITIES_EditEventControl_Time");
			lbActivityType.DataSource = ActivityTypeServices.ListActiveActivityTypesByKind(Activity.Kinds.Event);
			lbActivityType.DataTextField = "Name";
			lbActivityType.DataValueField = "PrimaryKey";
			lbActivityType.DataBind();
			// A type from the record or query is selected only if it is among the active types;
			// otherwise the first item stays selected.
			string type = IsEdit() ? EditedEvent.ActivityTypeId.ToString() : Request["type"];
			if (type != null && lbActivityType.Items.FindByValue(type) != null)
				lbActivityType.SelectedValue = type;
			if (!IsEdit())
			{
				// A new event starts today, with empty times.
				txtDate.Text = DateTime.Today.ToShortDateString();
				return;
			}
			IEvent ev = EditedEvent;
			txtSubject.Text = ev.Text;
			txtLocation.Text = ev.Location;
			txtPublicNote.Text = ev.PublicNote;
			checkWholeDay.Checked = ev.IsWholeDayEvent;
			if (!ev.StartDate.IsNull)
			{
				txtDate.Text = ev.StartDate.GetDateTime.ToShortDateString();
				txtStartTime.Text = ev.StartDate.GetDateTime.ToString("H:mm");
			}
			if (!ev.FinishDate.IsNull) txtFinishTime.Text = ev.FinishDate.GetDateTime.ToString("H:mm");
			// Setting Checked in code raises no CheckedChanged, so the time fields are enabled or
			// disabled here by hand.
			checkWholeDay_CheckedChanged(checkWholeDay, EventArgs.Empty);
		}

		protected virtual void checkWholeDay_CheckedChanged(object sender, EventArgs e)
		{
			txtStartTime.Enabled = txtFinishTime.Enabled = lbDuration.Enabled = !checkWholeDay.Checked;
		}

		private void ButtonSave_Click(object sender, EventArgs e)
		{
			IEvent ev = EditedEvent;
			if (ev == null)
			{
				ev = new Event(Ixleria.Torlafen.Activities.Shared.Context.LoggedUserId);
				// the data layer reads these as set: none for a new event
				ev.IdSpecialization = Ixleria.Torlafen.Activities.Shared.NullableInt.Null;
				ev.IdEventResult = Ixleria.Torlafen.Activities.Shared.NullableInt.Null;
				ev.Id_DeliveryBill = Ixleria.Torlafen.Activities.Shared.NullableInt.Null;
				ev.CustomerId = new NullableGuid(Request["idCustomer"]);
				ev.ContactPersonId = new NullableGuid(Request["idContactPerson"]);
				if (Functions.IsConvertibleToInt32(Request["IdBusinessOpportunity"]))
					ev.BusinessOpportunityId = int.Parse(Request["IdBusinessOpportunity"]);
			}
			ev.Text = txtSubject.Text;
			ev.ActivityTypeId = Convert.ToInt32(lbActivityType.SelectedValue);
			ev.Location = txtLocation.Text;
			ev.PublicNote = txtPublicNote.Text;
			ev.IsWholeDayEvent = checkWholeDay.Checked;
			// Parsed in the current culture; an unreadable date throws.
			DateTime day = DateTime.Parse(txtDate.Text).Date;
			// A whole-day event starts and finishes at midnight of its day.
			TimeSpan start = checkWholeDay.Checked ? TimeSpan.Zero : GetTime(txtStartTime.Text);
			TimeSpan finish = start;
			// A finish time wins over a duration; with neither, finish equals start. Example:
			// start 9:30 with a duration of 45 gives 10:15.
			if (!checkWholeDay.Checked && txtFinishTime.Text.Trim().Length > 0) finish = GetTime(txtFinishTime.Text);
			else if (!checkWholeDay.Checked && lbDuration.SelectedValue != "") finish = start.Add(new TimeSpan(0, Convert.ToInt32(lbDuration.SelectedValue), 0));
			ev.StartDate = new NullableDateTime(day.Add(start));
			ev.FinishDate = new NullableDateTime(day.Add(finish));

			// The returned event replaces the local one, and its key identifies it from now on.
			ev = IsEdit() ? EventServices.UpDateEvent(ev) : EventServices.CreateEvent(ev);
			createdEventId = ev.PrimaryKey;
			// Stored so that MyEventId, and so IsEdit, point at this event on later posts.
			ViewState["IdEvent"] = createdEventId;
			editedEvent = ev;
			if (EventSave != null) EventSave(this, EventArgs.Empty);
			// The control goes back only when the query holds GoBackUrl; otherwise the form stays
			// open.
			if (Request["GoBackUrl"] != null) GoBack();
		}

		/// <summary>Contact persons are added to a saved event on the assigning page, which comes back here.</summary>
		private void ButtonAddPersonsToActivity_Click(object sender, EventArgs e)
		{
			AssignPersonsToActivity.Redirect(this, MyEventId);
		}

		protected override void OnPreRender(EventArgs e)
		{
			// Applied at PreRender, so a value set after Load still takes effect.
			ButtonSave.Enabled = editable;
			base.OnPreRender(e);
		}

		override protected void OnInit(EventArgs e)
		{
			this.Load += new EventHandler(this.Page_Load);
			ButtonSave.Click += new EventHandler(this.ButtonSave_Click);
			// The button may be absent from the markup, so it is wired only when present.
			if (ButtonAddPersonsToActivity != null)
				ButtonAddPersonsToActivity.Click += new EventHandler(this.ButtonAddPersonsToActivity_Click);
			base.OnInit(e);
		}
	}
}
