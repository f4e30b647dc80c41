namespace ASPNetPortal.Components.UserControls
{
	using System;
	using System.Web.UI.WebControls;
	using Ixleria.Torlafen.Contacts.Support;

	/// <summary>
	/// Date field: a LabelEdit with the date in the user's culture and a button that opens a
	/// calendar (CalendarOpen is raised so the page can close the other calendars).
	/// </summary>
	public abstract class DaySelector : System.Web.UI.UserControl
	{
		public LabelEdit txtDate;
		protected ImageButton ImageButtonOpenCalendar;
		protected Calendar CalendarDate;

		public event EventHandler CalendarOpen;

		/// <summary>The date entered; Null when the field is empty or holds no date.</summary>
		public NullableDateTime SelectedDate
		{
			get
			{
				DateTime date;
				// Parsed in the thread's current culture, the same one ToShortDateString writes
				// in, so a set value reads back as the same day.
				if (DateTime.TryParse(txtDate.Text.Trim(), System.Threading.Thread.CurrentThread.CurrentCulture, System.Globalization.DateTimeStyles.None, out date))
					return new NullableDateTime(date);
				return NullableDateTime.Null;
			}
			set
			{
				// Null clears the text but leaves the calendar's selection and visible month as
				// they were.
				txtDate.Text = value == null || value.IsNull ? string.Empty : value.GetDateTime.ToShortDateString();
				if (value != null && !value.IsNull)
					CalendarDate.SelectedDate = CalendarDate.VisibleDate = value.GetDateTime.Date;
			}
		}

		public NullableDateTime SelectedDateNullableDateTimeContacts
		{
			get { return SelectedDate; }
			set { SelectedDate = value; }
		}

		public string Text
		{
			get { return txtDate.Text; }
			set { txtDate.Text = value; }
		}

		public Label AttachedLabel
		{
			get { return txtDate.AttachedLabel; }
			set { txtDate.AttachedLabel = value; }
		}

		public bool Enabled
		{
			get { return txtDate.Enabled; }
			// Disables the box and the calendar button; a calendar that is already open stays
			// open.
			set { txtDate.Enabled = ImageButtonOpenCalendar.Enabled = value; }
		}

		public void CloseCalendar()
		{
			CalendarDate.Visible = false;
		}

		public override void DataBind()
		{
			txtDate.DataBind();
		}

		protected override void OnInit(EventArgs e)
		{
			ImageButtonOpenCalendar.Click += new System.Web.UI.ImageClickEventHandler(ImageButtonOpenCalendar_Click);
			CalendarDate.SelectionChanged += new EventHandler(CalendarDate_SelectionChanged);
			base.OnInit(e);
		}

		private void ImageButtonOpenCalendar_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The button toggles: a second click closes the open calendar.
			if (CalendarDate.Visible)
			{
				CloseCalendar();
				return;
			}
			NullableDateTime date = SelectedDate;
			if (!date.IsNull)
				CalendarDate.SelectedDate = CalendarDate.VisibleDate = date.GetDateTime.Date;
			CalendarDate.Visible = true;
			// CalendarOpen is raised only when the calendar opens, not when it closes.
			if (CalendarOpen != null)
				CalendarOpen(this, EventArgs.Empty);
		}

		private void CalendarDate_SelectionChanged(object sender, EventArgs e)
		{
			// Picking a day writes it to the box and closes the calendar.
			SelectedDate = new NullableDateTime(CalendarDate.SelectedDate);
			CloseCalendar();
		}
	}
}
