namespace Ixleria.Torlafen.Activities.Web
{
	using System;
	using System.Web.UI.WebControls;

	/// <summary>
	/// The Class used by the <see cref="Ixleria.Torlafen.Activities.Web.CalendarDateSelector"/> class
	/// defines the SelectedDates property with information about the currently selected date.
	/// </summary>
	public class CalendarDateSelectorSelectionChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Both fields are read-only and set only in the constructor, so the event data cannot
		/// change after it is raised.
		/// </summary>
		private readonly DateTime _SelectedDate;
		private readonly SelectedDatesCollection _SelectedDates;

		/// <summary>
		///     <para>
		///         Gets the currently selected date.
		///     </para>
		/// </summary>
		public DateTime SelectedDate { get { return(this._SelectedDate); } }

		/// <summary>
		///     <para>
		///         Gets the SelectedCollection corresponding to 
		///         the currently selected days.
		///     </para>
		/// </summary>
		public SelectedDatesCollection SelectedDates { get { return(this._SelectedDates); } }

		/// <summary>
		///     <para>
		///         Requires the currently selected SelectedDatesCollection as
		///         a parameter.
		///     </para>
		/// </summary>
		/// <param name="SelectedDates">
		///     <para>
		///         A SelectedCollection that represents the currently selected dates.
		///     </para>
		/// </param>
		public CalendarDateSelectorSelectionChangedEventArgs(DateTime SelectedDate, SelectedDatesCollection SelectedDates)
		{
			// The collection reference is stored as given, so the args share the caller's
			// collection and later changes to it show through here.
			this._SelectedDate = SelectedDate;
			this._SelectedDates = SelectedDates;
		}
	}
}

namespace Ixleria.Torlafen.Activities.Web
{
	using System;

	/// <summary>
	/// The data of the EventRepeatSettings control's checked-changed event.
	/// </summary>
	public class EventRepeatSettingsCheckedChangedEventArgs : EventArgs
	{
	}

	/// <summary>
	/// The data of the UserList control's user-select event.
	/// </summary>
	public class UserListUserSelectEventArgs : EventArgs
	{
	}
}
