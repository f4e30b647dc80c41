using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Xml;

using Talteria.CRM.Core.DataLayer;
using Ixleria.Torlafen.Activities.Shared;
using Ixleria.Torlafen.Activities.Entities;
using ASPNetPortal;

namespace Ixleria.Torlafen.Activities.DataLayer
{
	/// <summary>
	/// Exposes data services for Event objects: the calendar lists, event creation and update,
	/// the Outlook synchronization look-ups.
	/// </summary>
	public class EventDataServices : DataLayerService
	{
		private const string className = "Ixleria.Torlafen.Activities.DataLayer.EventDataServices";

		/// <summary>
		/// Moves an event to a new start and finish (drag and drop in the calendar).
		/// </summary>
		public static void MoveEvent(int idEvent, DateTime startDate, DateTime finishDate)
		{
			SqlConnection connection;
			SqlCommand command;
			GetConnectionAndCommandForStoredProcedure("proc_ACT_MoveEvent", out connection, out command);
			command.Parameters.Add(new SqlParameter("@IdEvent", SqlDbType.Int)).Value = idEvent;
			command.Parameters.Add(new SqlParameter("@StartDate", SqlDbType.DateTime)).Value = startDate;
			command.Parameters.Add(new SqlParameter("@FinishDate", SqlDbType.DateTime)).Value = finishDate;
			// Close in the finally also runs when Open itself throws.
			try
			{
				connection.Open();
				command.ExecuteNonQuery();
			}
			finally
			{
				connection.Close();
			}
		}

		/// <summary>
		/// The working hours of the day (0 for a day off).
		/// </summary>
		public static int GetWorkingHoursForDay(DateTime date)
		{
			SqlConnection connection;
			SqlCommand command;
			GetConnectionAndCommandForStoredProcedure("proc_ACT_GetWorkingHoursForDay", out connection, out command);
			// Only the day is sent, so any time on the same date gives the same answer.
			command.Parameters.Add(new SqlParameter("@Date", SqlDbType.DateTime)).Value = date.Date;
			try
			{
				connection.Open();
				object hours = command.ExecuteScalar();
				// ExecuteScalar gives null when there is no row and DBNull when the value is NULL;
				// both count as a day off (0).
				return (hours == null || hours == DBNull.Value) ? 0 : Convert.ToInt32(hours);
			}
			finally
			{
				connection.Close();
			}
		}

		public static DataSet GetAllEventsForSynchronization(bool includeWithExternalId, int maxAge, int idOwner)
		{
			SqlDataAdapter adapter = NewAdapter("proc_ACT_GetAllEventsForSynchronization");
			adapter.SelectCommand.Parameters.Add("@IncludeWithExternalId", SqlDbType.Bit).Value = includeWithExternalId;
			adapter.SelectCommand.Parameters.Add("@MaxAge", SqlDbType.Int).Value = maxAge;
			adapter.SelectCommand.Parameters.Add("@Id_Owner", SqlDbType.Int).Value = idOwner;
			return Fill(adapter);
		}

		public static DataRow GetEventByPrimaryKey(int primaryKey)
		{
			// The className category groups this class's trace lines.
			Trace.Write("Processing the GetEventByPrimaryKey(" + primaryKey + ") data service.", className);
			SqlDataAdapter adapter = NewAdapter("proc_ACT_GetEventByPrimaryKey");
			adapter.SelectCommand.Parameters.Add("@IdEvent", SqlDbType.Int).Value = primaryKey;
			// The procedure's result is the first table of the filled set.
			DataTable table = Fill(adapter).Tables[0];
			if (table.Rows.Count == 0)
				throw new EventNotFoundException(primaryKey);
			return table.Rows[0];
		}

		public static DataSet GetEventByExternalId(string externalId)
		{
			SqlDataAdapter adapter = NewAdapter("proc_ACT_GetEventByExternalId");
			adapter.SelectCommand.Parameters.Add("@ExternalId", SqlDbType.VarChar, 1000).Value = externalId;
			return Fill(adapter);
		}

		public static DataSet GetEventByDeliveryBillId(int deliveryBillId)
		{
			SqlDataAdapter adapter = NewAdapter("proc_ACT_GetEventByDeliveryBillId");
			adapter.SelectCommand.Parameters.Add("@id_DeliveryBill", SqlDbType.Int).Value = deliveryBillId;
			return Fill(adapter);
		}

		public static DataSet GetEventByExternalIdAndContactId(string externalId, Guid contactId)
		{
			SqlDataAdapter adapter = NewAdapter("proc_ACT_GetEventByExternalIdAndContactId");
			adapter.SelectCommand.Parameters.Add("@ExternalId", SqlDbType.VarChar, 1000).Value = externalId;
			adapter.SelectCommand.Parameters.Add("@IdContact", SqlDbType.UniqueIdentifier).Value = contactId;
			return Fill(adapter);
		}

		/// <summary>
		/// The events of the owner that touch the interval.
		/// </summary>
		public static DataTable ListEventsForUserAndInterval(int ownerId, DateTime startDate, DateTime endDate)
		{
			// An empty array sends no type filter.
			return ListEventsForUserAndInterval(ownerId, startDate, endDate, new string[0]);
		}

		/// <summary>
		/// The events of the owner that touch the interval, of the selected activity types only
		/// (sent as &lt;Root&gt;&lt;Item Id=".."/&gt;..&lt;/Root&gt;; none selected = all types).
		/// </summary>
		public static DataTable ListEventsForUserAndInterval(int ownerId, DateTime startDate, DateTime endDate, string[] selectedActTypes)
		{
			Trace.Write("Processing the ListEventsForUserAndInterval(" + ownerId + ") data service.", className);
			SqlDataAdapter adapter = NewAdapter("proc_ACT_GetEventsForUserAndInterval");
			adapter.SelectCommand.Parameters.Add("@IdOwner", SqlDbType.Int).Value = ownerId;
			adapter.SelectCommand.Parameters.Add("@StartDate", SqlDbType.DateTime).Value = startDate;
			adapter.SelectCommand.Parameters.Add("@EndDate", SqlDbType.DateTime).Value = endDate;
			// With no selected types, DBNull is sent rather than an empty Root element.
			adapter.SelectCommand.Parameters.Add("@SelectedTypes", SqlDbType.Text).Value = selectedActTypes.Length > 0 ? (object)IdsToXml(selectedActTypes) : DBNull.Value;
			return Fill(adapter).Tables[0];
		}

		/// <summary>
		/// The events of the owner in the interval for the calendar, with or without the e-mails
		/// kept as events.
		/// </summary>
		public static DataTable ListEventsForUserAndIntervalInCalendar(int ownerId, DateTime startDate, DateTime endDate, bool includeEmails)
		{
			SqlDataAdapter adapter = NewAdapter("proc_ACT_GetEventsForUserAndIntervalInCalendar");
			adapter.SelectCommand.Parameters.Add("@IdOwner", SqlDbType.Int).Value = ownerId;
			adapter.SelectCommand.Parameters.Add("@StartDate", SqlDbType.DateTime).Value = startDate;
			adapter.SelectCommand.Parameters.Add("@EndDate", SqlDbType.DateTime).Value = endDate;
			adapter.SelectCommand.Parameters.Add("@IncludeEmails", SqlDbType.Bit).Value = includeEmails;
			return Fill(adapter).Tables[0];
		}

		/// <summary>
		/// The busy intervals (start, finish, display type) of the user in the interval.
		/// </summary>
		public static DataTable GetDateIntervalsForUserInInterval(int idUser, DateTime dateFrom, DateTime dateTo)
		{
			SqlDataAdapter adapter = NewAdapter("proc_ACT_GetDateIntervalsForUserInInterval");
			adapter.SelectCommand.Parameters.Add("@IdUser", SqlDbType.Int).Value = idUser;
			adapter.SelectCommand.Parameters.Add("@DateFrom", SqlDbType.DateTime).Value = dateFrom;
			adapter.SelectCommand.Parameters.Add("@DateTo", SqlDbType.DateTime).Value = dateTo;
			return Fill(adapter).Tables[0];
		}

		/// <summary>
		/// Creates a new event; returns the inserted row.
		/// </summary>
		public static DataRow CreateEvent(IEvent createdEventData)
		{
			// No firms and campaign -1, so neither @AssignedFirmsId nor the campaign argument is
			// sent.
			return CreateEvent(createdEventData, new Guid[0], -1);
		}

		/// <summary>
		/// Creates a new event, for each of the assigned firms when some are given (a mass event of
		/// the campaign); returns the inserted row.
		/// </summary>
		public static DataRow CreateEvent(IEvent createdEventData, Guid[] assignedFirms, int campaignId)
		{
			Trace.Write("Processing the CreateEvent() data service.", className);
			SqlDataAdapter adapter = NewAdapter("proc_ACT_InsertEvent");
			// The current portal user's id is passed on to the shared activity parameters.
			FillAdapterWithEventData(createdEventData, adapter, PortalSecurity.UserId);
			if (assignedFirms.Length > 0)
			{
				// The firm Guids are written as strings into the XML list, one Item per firm.
				string[] ids = new string[assignedFirms.Length];
				for (int i = 0; i < ids.Length; i++)
					ids[i] = assignedFirms[i].ToString();
				adapter.SelectCommand.Parameters.Add("@AssignedFirmsId", SqlDbType.Text).Value = IdsToXml(ids);
			}
			// The argument is used only when the event has no campaign of its own.
			// FillAdapterWithEventData already adds @id_Campaign for that case, and this check
			// keeps the parameter from being added twice.
			if (campaignId > 0 && createdEventData.IdCampaign <= 0)
				adapter.SelectCommand.Parameters.Add("@id_Campaign", SqlDbType.Int).Value = campaignId;
			DataTable table = Fill(adapter).Tables[0];
			// No key exists yet for a failed insert, so -1 is reported.
			if (table.Rows.Count == 0)
				throw new EventNotFoundException(-1);
			return table.Rows[0];
		}

		/// <summary>
		/// Updates the event; returns the updated row.
		/// </summary>
		public static DataRow UpDateEvent(IEvent updatedEventData)
		{
			Trace.Write("Processing the UpDateEvent() data service.", className);
			SqlDataAdapter adapter = NewAdapter("proc_ACT_UpDateEvent");
			FillAdapterWithEventData(updatedEventData, adapter, PortalSecurity.UserId);
			// Parameters are bound by name, so these can follow the shared ones.
			adapter.SelectCommand.Parameters.Add("@ActivityId", SqlDbType.Int).Value = updatedEventData.PrimaryKey;
			adapter.SelectCommand.Parameters.Add("@IdModifiedBy", SqlDbType.Int).Value = updatedEventData.ModifiedById;
			DataTable table = Fill(adapter).Tables[0];
			if (table.Rows.Count == 0)
				throw new EventNotFoundException(updatedEventData.PrimaryKey);
			return table.Rows[0];
		}

		/// <summary>
		/// The activity parameters and the event's own ones (the columns the Event reads back).
		/// </summary>
		public static void FillAdapterWithEventData(IEvent eventData, SqlDataAdapter adapter, int userId)
		{
			// The activity parameters come first; the event's own ones are added after them.
			ActivityDataServices.FillAdapterWithActivityData(eventData, adapter, userId);
			adapter.SelectCommand.Parameters.Add("@IsWholeDayEvent", SqlDbType.Bit).Value = eventData.IsWholeDayEvent;
			adapter.SelectCommand.Parameters.Add("@EventDisplayType", SqlDbType.TinyInt).Value = (byte)eventData.DisplayType;
			adapter.SelectCommand.Parameters.Add("@EventLocation", SqlDbType.NVarChar, 512).Value = BusinessToDatabaseTypesConverter.GetStringValue(eventData.Location);
			// A null reference and a Null value both leave the parameter out.
			if (eventData.IdSpecialization != null && !eventData.IdSpecialization.IsNull)
				adapter.SelectCommand.Parameters.Add("@id_Specialization", SqlDbType.Int).Value = eventData.IdSpecialization.ToInt();
			if (eventData.IdEventResult != null && !eventData.IdEventResult.IsNull)
				adapter.SelectCommand.Parameters.Add("@id_ActivityResult", SqlDbType.Int).Value = eventData.IdEventResult.ToInt();
			if (eventData.Id_DeliveryBill != null && !eventData.Id_DeliveryBill.IsNull)
				adapter.SelectCommand.Parameters.Add("@id_DeliveryBill", SqlDbType.Int).Value = eventData.Id_DeliveryBill.ToInt();
			// An IdCampaign of 0 or less means no campaign, and no parameter is sent.
			if (eventData.IdCampaign > 0)
				adapter.SelectCommand.Parameters.Add("@id_Campaign", SqlDbType.Int).Value = eventData.IdCampaign;
		}

		private static SqlDataAdapter NewAdapter(string storedProcedureName)
		{
			SqlConnection connection;
			SqlDataAdapter adapter;
			// The connection is not kept here; Fill reaches it again through the adapter's
			// SelectCommand.
			GetConnectionAndAdapterForStoredProcedure(storedProcedureName, out connection, out adapter);
			return adapter;
		}

		/// <summary>
		/// Runs the adapter's procedure; database errors come as DataLayerException.
		/// </summary>
		private static DataSet Fill(SqlDataAdapter adapter)
		{
			try
			{
				DataSet dataSet = new DataSet();
				// Fill opens a closed connection and closes it when done, even on failure. The
				// explicit Close covers a connection that was already open.
				adapter.Fill(dataSet);
				adapter.SelectCommand.Connection.Close();
				return dataSet;
			}
			catch (SystemException se)
			{
				throw new DataLayerException(se);
			}
		}

		/// <summary>
		/// For ids {"3","7"} this gives &lt;Root&gt;&lt;Item Id="3" /&gt;&lt;Item Id="7"
		/// /&gt;&lt;/Root&gt;, with no XML declaration. Attribute values are escaped, so any id
		/// text stays well-formed.
		/// </summary>
		private static string IdsToXml(string[] ids)
		{
			StringWriter stringWriter = new StringWriter();
			XmlTextWriter xmlTextWriter = new XmlTextWriter(stringWriter);
			xmlTextWriter.WriteStartElement("Root");
			foreach (string id in ids)
			{
				xmlTextWriter.WriteStartElement("Item");
				xmlTextWriter.WriteAttributeString("Id", id);
				xmlTextWriter.WriteEndElement();
			}
			xmlTextWriter.WriteEndElement();
			// Close flushes the writer; the string is complete only after it.
			xmlTextWriter.Close();
			return stringWriter.ToString();
		}
	}
}
