namespace Ixleria.Torlafen.Activities.Web
{
  using System;

  /// <summary>
  /// The date chooser of the calendar: the week buttons move the chosen date by a week, Today sets
  /// it to today and the day/week buttons take the date as typed.
  /// </summary>
  public partial class CalendarDateSelector
  {
    private DateTime ChoosenDate
    {
      get
      {
        DateTime date;
        return DateTime.TryParse(tb_ChoosenDate.Text, out date) ? date.Date : DateTime.Today;
      }
      set { tb_ChoosenDate.Text = value.ToShortDateString(); }
    }

    private void AddDays_Click(object sender, EventArgs e)
    {
      ChoosenDate = ChoosenDate.AddDays(sender == PreviousWeek ? -7 : 7);
    }

    private void ChangeDate_Click(object sender, EventArgs e)
    {
      ChoosenDate = sender == Today ? DateTime.Today : ChoosenDate;
    }
  }
}
