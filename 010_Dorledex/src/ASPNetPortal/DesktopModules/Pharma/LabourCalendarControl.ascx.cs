using System;
using System.Web.UI.WebControls;

using Pharma.Services;

namespace ASPNetPortal.DesktopModules.Pharma
{
	/// <summary>
	/// Working hours tab of the person detail: the doctor's (ContactId) hours Monday to Friday at
	/// each workplace.
	/// </summary>
	public class LabourCalendarControl : System.Web.UI.UserControl
	{
		protected DataGrid dgCalendar;

		private Guid contactId = Guid.Empty;
		public Guid ContactId
		{
			get { return contactId; }
			set { contactId = value; }
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			dgCalendar.Columns[0].HeaderText = ASPNetPortal._.__["PHARMA_LabourCalendar_Workplace"];
			for (int i = 1; i < 6; i++)
				dgCalendar.Columns[i].HeaderText = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetDayName((DayOfWeek)i);
			dgCalendar.DataSource = LabourHoursServices.GetCalendarForPerson(ContactId);
			dgCalendar.DataBind();
		}
	}
}
