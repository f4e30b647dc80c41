using System;
using System.Data;

using Ixleria.Torlafen.Activities.DataLayer;
using Ixleria.Torlafen.Contacts.PublicEntities;

namespace Ixleria.Torlafen.Activities.Services
{
	/// <summary>
	/// The contact persons of an activity (the persons of the contacts library).
	/// </summary>
	public partial class ActivityServices
	{
		public static IBasicPerson[] ListContactPersonsForActivity(int activityId)
		{
			// Only SystemException is wrapped; other exceptions pass through unchanged. An empty
			// table gives an empty array, not null.
			try
			{
				DataTable data = ActivityDataServices.ListContactPersonsForActivity(activityId);
				IBasicPerson[] persons = new IBasicPerson[data.Rows.Count];
				for (int i = 0; i < persons.Length; i++)
					persons[i] = new BasicPerson(data.Rows[i]);
				return persons;
			}
			catch (SystemException exception)
			{
				throw new UnableToListActivitiesException(exception);
			}
		}
	}
}
