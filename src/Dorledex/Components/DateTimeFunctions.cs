/*
 * Builds SelectedDatesCollection values, the selection type of the web Calendar control, for a
 * seven-day span or a single day.
 */
using System;
using System.Collections;
using System.Web.UI.WebControls;

namespace Dorledex.Components 
{
	public class DateTimeFunctions
	{
		/// <summary>
		/// FirstDay need not start a week: the result is FirstDay and the six following days, each
		/// keeping FirstDay's time of day, so a Wednesday gives Wednesday through Tuesday.
		/// </summary>
		static public SelectedDatesCollection GetWeekInDateCollection(DateTime FirstDay)
		{
			ArrayList alWeek = new ArrayList();
			alWeek.Add(FirstDay);
			alWeek.Add(FirstDay.AddDays(1));
			alWeek.Add(FirstDay.AddDays(2));
			alWeek.Add(FirstDay.AddDays(3));
			alWeek.Add(FirstDay.AddDays(4));
			alWeek.Add(FirstDay.AddDays(5));
			alWeek.Add(FirstDay.AddDays(6));
			return new SelectedDatesCollection(alWeek);
		}


		static public SelectedDatesCollection GetDayInDateCollection(DateTime Day)
		{
			ArrayList alWeek = new ArrayList();
			alWeek.Add(Day);
			return new SelectedDatesCollection(alWeek);
		}
	}
}
