/*
 * Builds LabourHoursCalendar objects for one person from the rows the data layer returns, one
 * object per row in table order, after writing a trace message.
 */
using System;
using System.Data;
using System.Diagnostics;

using Pharma.DataLayer;
using Pharma.Entities;

using Talteria.CRM.Core.Shared;
using Talteria.CRM.Core.DataLayer;
using Talteria.CRM.Core.EventArgsClasses;

namespace Pharma.Services
{
	public class LabourHoursServices: DataLayerService
	{
		private const string className = "Ixleria.Torlafen.Contacts.Services.ALDERENPharma.LabourHoursServices";

		public static LabourHoursCalendar[] GetCalendarForPerson(Guid personId)
		{
			Trace.Write("Processing the GetCalendarForPerson() service.", className);

			DataTable dt = LabourHoursDataLayer.GetCalendarForPerson(personId);

			// Sized to the row count, so a person with no rows gets an empty array.
			LabourHoursCalendar[] items = new LabourHoursCalendar[dt.Rows.Count];

			for (int i = 0; i < dt.Rows.Count; i++)
				items[i] = new LabourHoursCalendar( dt.Rows[i] );

			return items;
		}
	}
}
