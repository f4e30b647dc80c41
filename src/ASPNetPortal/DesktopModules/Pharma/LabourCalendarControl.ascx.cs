using System;
using System.Web.UI.WebControls;

using Ixleria.Core.Types;
using Ixleria.Torlafen.Contacts.PublicEntities;
using Ixleria.Torlafen.Contacts.Support;
using Pharma.Entities;
using Pharma.Services;

namespace ASPNetPortal.DesktopModules.Pharma
{
	/// <summary>
	/// Working hours tab of the person detail: the doctor's (ContactId) hours Monday to Friday at
	/// each workplace; the hours without a workplace or at his primary firm are entered per day
	/// (two shifts and the best time for a visit, "H:mm") and saved.
	/// </summary>
	public class LabourCalendarControl : System.Web.UI.UserControl
	{
		protected DataGrid dgCalendar;
		protected DropDownList DropDownListWorkplace;
		protected Repeater repDays;
		protected Button ButtonSave;

		/// <summary>
		/// Text() reads these by index 0 to 5: first shift from/to, second shift from/to, best
		/// visit time from/to.
		/// </summary>
		private static readonly string[] Boxes = { "TextBoxFrom1", "TextBoxTo1", "TextBoxFrom2", "TextBoxTo2", "TextBoxOptimalFrom", "TextBoxOptimalTo" };

		private Guid contactId = Guid.Empty;
		public Guid ContactId
		{
			get { return contactId; }
			set { contactId = value; }
		}

		private NullableGuid Workplace
		{
			// The empty value of the first item stands for no workplace.
			get { return DropDownListWorkplace.SelectedValue.Length == 0 ? NullableGuid.Null : new NullableGuid(new Guid(DropDownListWorkplace.SelectedValue)); }
		}

		private static TimeInterval Interval(string from, string to)
		{
			// A half-filled pair counts as no interval at all.
			if (from.Trim().Length == 0 || to.Trim().Length == 0)
				return TimeInterval.Empty;
			// The date is there only so DateTime.Parse can read "H:mm"; "7:30" gives 07:30.
			// Parsing follows the current culture, and unreadable text throws FormatException.
			return new TimeInterval(new Time(DateTime.Parse("2000-01-01 " + from.Trim())), new Time(DateTime.Parse("2000-01-01 " + to.Trim())));
		}

		private string Text(RepeaterItem item, int box)
		{
			return ((TextBox)item.FindControl(Boxes[box])).Text;
		}

		private void ButtonSave_Click(object sender, EventArgs e)
		{
			LabourHours hours = new LabourHours();
			foreach (RepeaterItem item in repDays.Items)
			{
				// Repeater row i fills hours.Days[i]. The rows run Monday to Friday, as OnInit
				// builds them.
				DayLabourHours day = hours.Days[item.ItemIndex];
				day.Hours1 = Interval(Text(item, 0), Text(item, 1));
				day.Hours2 = Interval(Text(item, 2), Text(item, 3));
				day.OptimalHours = Interval(Text(item, 4), Text(item, 5));
			}
			SubordinatedDoctorServices.SaveLabourHours(ContactId, Workplace, hours);
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			dgCalendar.Columns[0].HeaderText = ASPNetPortal._.__["PHARMA_LabourCalendar_Workplace"];
			for (int i = 1; i < 6; i++)
				dgCalendar.Columns[i].HeaderText = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetDayName((DayOfWeek)i);
			dgCalendar.DataSource = LabourHoursServices.GetCalendarForPerson(ContactId);
			dgCalendar.DataBind();
			ButtonSave.Text = ASPNetPortal._.__["PHARMA_LabourCalendar_Save"];
			// The workplace items are added only once; view state keeps them on postbacks.
			if (DropDownListWorkplace.Items.Count > 0)
				return;
			DropDownListWorkplace.Items.Add(new ListItem(ASPNetPortal._.__["PHARMA_LabourCalendar_NoWorkplace"], string.Empty));
			// Without a contact id, only the no-workplace item is offered.
			IBasicContact person = ContactId == Guid.Empty ? null : Ixleria.Torlafen.Contacts.Services.Contacts.GetBasicContactByPrimaryKey(ContactId);
			if (person != null && !person.Id_PrimaryHQ.IsNull)
				DropDownListWorkplace.Items.Add(new ListItem(person.PrimaryHQName, person.Id_PrimaryHQ.ToString()));
		}

		override protected void OnInit(EventArgs e)
		{
			ButtonSave.Click += new EventHandler(ButtonSave_Click);
			base.OnInit(e);
			// the day rows, made on every request before the posted times are read into them
			string[] days = new string[5];
			for (int i = 0; i < days.Length; i++)
				days[i] = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetDayName((DayOfWeek)(i + 1));
			repDays.DataSource = days;
			repDays.DataBind();
		}
	}
}
