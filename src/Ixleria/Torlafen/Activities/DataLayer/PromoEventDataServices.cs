/*
 * Wraps the promotional-event stored procedures in static methods for a criteria search, a type
 * list, a single lookup, saving and deleting. Each method takes its own connection from
 * ASPNetPortal.Connections.Portal inside a using block, so no state is shared between calls. The
 * three reads use SqlDataAdapter.Fill, which opens and closes the connection itself. The two
 * writes open the connection explicitly and run ExecuteNonQuery. PromoEvent's sentinel values,
 * NullDateTime and NullInt, mark missing inputs and are translated before they reach SQL.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ASPNetPortal;
using Ixleria.Torlafen.Contacts.DataLayer;
using Ixleria.Torlafen.Activities.Entities;
using Ixleria.Torlafen.Activities.Shared;

namespace Ixleria.Torlafen.Activities.DataLayer
{
	public class PromoEventDataServices
	{
		#region GetPromoEventsByCriteria
		/// <summary>
		/// Returns the matching events as a DataTable. Any exception inside the try ends in a null
		/// return instead of being thrown, so callers must test for null as well as for zero rows.
		/// </summary>
		public static DataTable GetPromoEventsByCriteria(bool onlyNonDeleted, Guid[] countries, DateTime startDateFrom, DateTime startDateTo)
		{
			try
			{
				using(SqlConnection conn = ASPNetPortal.Connections.Portal)
				{
					SqlDataAdapter ad = new SqlDataAdapter("proc_ACT_GetPromoEventsByCriteria",conn);
					ad.SelectCommand.CommandType = CommandType.StoredProcedure;

					SqlParameter par;

					par = ad.SelectCommand.Parameters.Add("@OnlyNonDeleted", SqlDbType.Bit);
					par.Value = onlyNonDeleted ? 1 : 0;

					// The country ids go as a single NText value of XML built by
					// ContactsDB.CreateXMLForSQLParamValue, keyed by Id_Country, so any number of
					// countries fits in one parameter.
					par = ad.SelectCommand.Parameters.Add("@Countries", SqlDbType.NText);
					par.Value = ContactsDB.CreateXMLForSQLParamValue(countries, "Id_Country");

					par = ad.SelectCommand.Parameters.Add("@StartDateFrom", SqlDbType.DateTime);
					// PromoEvent.NullDateTime marks an unset bound and is sent as DBNull instead
					// of a date; StartDateTo below follows the same rule.
					if(startDateFrom != PromoEvent.NullDateTime)
                        par.Value = startDateFrom;
					else
						par.Value = System.DBNull.Value;

					par = ad.SelectCommand.Parameters.Add("@StartDateTo", SqlDbType.DateTime);
					if(startDateTo != PromoEvent.NullDateTime)
                        par.Value = startDateTo;
					else
						par.Value = System.DBNull.Value;


					DataTable dt = new DataTable();
					ad.Fill(dt);

					return dt;
				}
			}
			catch(Exception ex)
			{
				string err = ex.Message;
				return null;
			}
		}
		#endregion

		#region GetPromoEventTypes
		public static DataTable GetPromoEventTypes(NullableBoolean isActive)
		{
			using(SqlConnection conn = ASPNetPortal.Connections.Portal)
			{
				SqlDataAdapter ad = new SqlDataAdapter("proc_ACT_GetPromoEventTypes", conn);
				ad.SelectCommand.CommandType = CommandType.StoredProcedure;
				// With a null isActive the @IsActive parameter is left out entirely rather than
				// sent as DBNull; otherwise the boolean is sent as a bit.
				if(! isActive.IsNull)
					ad.SelectCommand.Parameters.Add("@IsActive", SqlDbType.Bit).Value =
						isActive.ToBoolean();
				DataSet ds = new DataSet();
				ad.Fill(ds); 
				return ds.Tables[0];
			}
		}
		#endregion

		#region GetPromoEventById
		public static DataRow GetPromoEventById(int promoEventId)
		{
			using(SqlConnection conn = ASPNetPortal.Connections.Portal)
			{
				SqlDataAdapter ad = new SqlDataAdapter("proc_ACT_GetPromoEventById", conn);
				ad.SelectCommand.CommandType = CommandType.StoredProcedure;
				SqlParameter par = ad.SelectCommand.Parameters.Add("@id_PromoEvent", SqlDbType.Int);
				par.Value = promoEventId;
				DataTable dt = new DataTable();
				ad.Fill(dt);
				// Only the first row is returned, and an id with no match gives null.
				if(dt != null && dt.Rows.Count > 0)
					return dt.Rows[0];
				else
					return null;
			}
		}
		#endregion

		#region SavePromoEvent
		public static int SavePromoEvent(PromoEvent promoEvent, out int promoEventId)
		{
			using(SqlConnection conn = ASPNetPortal.Connections.Portal)
			{
				SqlDataAdapter ad = new SqlDataAdapter("proc_ACT_SavePromoEvent", conn);
				ad.SelectCommand.CommandType = CommandType.StoredProcedure;
				SqlParameter par;

				// Only a positive PrimaryKey is sent as @id_PromoEvent; for zero or below the
				// parameter is omitted.
				if(promoEvent.PrimaryKey > 0)
				{
					par = ad.SelectCommand.Parameters.Add("@id_PromoEvent", SqlDbType.Int);
					par.Value = promoEvent.PrimaryKey;
				}

				// The procedure fills this output parameter, and it is read back into promoEventId
				// after execution.
				SqlParameter idPar = ad.SelectCommand.Parameters.Add("@PromoEventId", SqlDbType.Int);
				idPar.Direction = ParameterDirection.Output;


				par = ad.SelectCommand.Parameters.Add("@id_PromoEventType", SqlDbType.Int);
				par.Value = promoEvent.Id_PromoEventType;

				par = ad.SelectCommand.Parameters.Add("@Name", SqlDbType.NVarChar, 100);
				par.Value = promoEvent.Name;

				par = ad.SelectCommand.Parameters.Add("@Budget", SqlDbType.Int);
				par.Value = promoEvent.Budget;

				par = ad.SelectCommand.Parameters.Add("@Participants", SqlDbType.Int);
				// The NullInt sentinel becomes 0, so an unset participant count is stored as zero
				// rather than null.
				par.Value = promoEvent.Participants == PromoEvent.NullInt ? 0 : promoEvent.Participants;

				par = ad.SelectCommand.Parameters.Add("@Rating", SqlDbType.NVarChar, 10);
				// Concatenating with an empty string sends a null Rating as an empty string and
				// any other value as its text.
				par.Value = "" + promoEvent.Rating;

				par = ad.SelectCommand.Parameters.Add("@StartDate", SqlDbType.DateTime);
				par.Value = promoEvent.StartDate;

				par = ad.SelectCommand.Parameters.Add("@FinishDate", SqlDbType.DateTime);
				par.Value = promoEvent.FinishDate;

				par = ad.SelectCommand.Parameters.Add("@idResponsibleUser", SqlDbType.Int);
				par.Value = promoEvent.IdResponsibleUser;

				par = ad.SelectCommand.Parameters.Add("@idBudgetOwner", SqlDbType.Int);
				par.Value = promoEvent.IdBudgetOwner;

				par = ad.SelectCommand.Parameters.Add("@ProductIdList", SqlDbType.VarChar, 2000);
				par.Value = promoEvent.ProductIdList;

				par = ad.SelectCommand.Parameters.Add("@id_Country", SqlDbType.UniqueIdentifier);
				par.Value = promoEvent.Id_Country;

				par = ad.SelectCommand.Parameters.Add("@city", SqlDbType.NVarChar, 50);
				par.Value = promoEvent.City;

				int result = 0;
				// Fill opens the connection on its own, but ExecuteNonQuery needs it opened first.
				conn.Open();
				// result is the row count reported by ExecuteNonQuery, which is -1 when the
				// procedure turns off row counting.
				result = ad.SelectCommand.ExecuteNonQuery();
				ad.SelectCommand.Dispose();
				// If the output parameter comes back as DBNull, its text is empty and int.Parse
				// throws FormatException.
				promoEventId = int.Parse(idPar.Value.ToString());

				return result;
			}
		}
        #endregion

		#region DeletePromoEvent
		/// <summary>
		/// Passes the event id and the acting user's id to the delete procedure and returns the
		/// ExecuteNonQuery row count. The connection is opened explicitly for the same reason as in
		/// SavePromoEvent.
		/// </summary>
		public static int DeletePromoEvent(int promoEventId, int userId)
		{
			using(SqlConnection conn = ASPNetPortal.Connections.Portal)
			{
				SqlDataAdapter ad = new SqlDataAdapter("proc_ACT_DeletePromoEvent", conn);
				ad.SelectCommand.CommandType = CommandType.StoredProcedure;
				SqlParameter par;

				par = ad.SelectCommand.Parameters.Add("@IdPromoEvent", SqlDbType.Int);
				par.Value = promoEventId;

				par = ad.SelectCommand.Parameters.Add("@user", SqlDbType.Int);
				par.Value = userId;

				int result = 0;
				conn.Open();
				result = ad.SelectCommand.ExecuteNonQuery();
				ad.SelectCommand.Dispose();
				return result;
			}
		}
		#endregion
	}
}
