/*
 * Enumerations and handler signatures for the activity calendar: internal tab and subtab indexes,
 * the date selector's day/week modes, and handlers for selector, repeat-settings and user-list
 * events.
 */
namespace Ixleria.Torlafen.Activities.Web
{
  internal enum ActivityCalendarSubtabs
  {
    Day = 0,
    Week = 1
  }

  internal enum ActivityCalendarTabs
  {
    Calendar = 0,
    ToDoList = 1
  }

  public delegate void CalendarDateSelectorSelectionChangedEventHandler(object sender, CalendarDateSelectorSelectionChangedEventArgs e);

  /// <summary>
  /// Day is 1 here but 0 in ActivityCalendarSubtabs, so casting between the two shifts values by
  /// one.
  /// </summary>
  public enum CalendarDateSelectorType
  {
    Day = 1,
    Week = 2
  }

  public delegate void EventRepeatSettingsCheckedChangedEventHandler(object sender, EventRepeatSettingsCheckedChangedEventArgs e);

  public delegate void UserListUserSelectEventHandler(object sender, UserListUserSelectEventArgs e);
}
