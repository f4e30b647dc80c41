using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Ixleria.Torlafen.Contacts.Support;
using Pharma.Entities;
using Talteria.CRM.Core.DataLayer;

namespace Pharma.DataLayer
{
	/// <summary>
	/// Stored-procedure access for the representatives' stock of promotional material and its
	/// movements.
	/// </summary>
	public class StockDataLayer
	{
		/// <summary>
		/// The users' stock items; the user keys go as a comma list.
		/// </summary>
		public static DataTable GetStockForUsers(int[] userIDs)
		{
			StringBuilder keys = new StringBuilder();
			foreach (int key in userIDs)
				keys.Append(keys.Length > 0 ? "," : "").Append(key);
			return Fill("proc_PHARMA_GetStockForUsers", "@UserIds", keys.ToString());
		}

		/// <summary>
		/// The active materials a user can hand out at a visit, with his pieces of each.
		/// </summary>
		public static DataTable GetStockForUserOnEvent(int userID)
		{
			return Fill("proc_PHARMA_GetStockForUserOnEvent", "@id_User", userID);
		}

		public static DataRow GetStockItemByID(Guid stockItemId)
		{
			DataTable dt = Fill("proc_PHARMA_GetStockItemByID", "@id_StockItem", stockItemId);
			// Null when the item is not found.
			return dt.Rows.Count > 0 ? dt.Rows[0] : null;
		}

		public static DataTable GetItemsNotInUsersStock(int userID, NullableBool isActive)
		{
			// An unset isActive is sent as DBNull instead of a bool.
			return Fill("proc_PHARMA_GetMaterialNotInUsersStock", "@id_User", userID, "@IsActive", isActive.IsNull ? null : (object)isActive._Bool);
		}

		/// <summary>
		/// Adds the movement's pieces to the user's stock of its material.
		/// </summary>
		public static void ChangeUsersStock(StockMovement movement)
		{
			// Material must be set, because its key is read before any database call.
			Execute("proc_PHARMA_ChangeUsersStock", "@id_User", movement.UserId, "@id_Material", movement.Material.PrimaryKey,
				"@ItemsCount", movement.ItemsCount);
		}

		public static void SaveMovement(StockMovement movement)
		{
			Execute("proc_PHARMA_SaveStockMovement", "@id_StockMovement", movement.PrimaryKey, "@id_User", movement.UserId,
				"@id_Material", movement.Material.PrimaryKey, "@id_Activity", movement.EventId == Research.NullInt ? null : (object)movement.EventId,
				"@ItemsCount", movement.ItemsCount, "@MovementDate", movement.MovementDate);
		}

		public static void RemoveMovement(StockMovement movement)
		{
			Execute("proc_PHARMA_RemoveStockMovement", "@id_StockMovement", movement.PrimaryKey);
		}

		public static DataTable GetRegisteredMaterial(NullableBool isActive, NullableBool isItemsAmountTracked)
		{
			return Fill("proc_PHARMA_GetRegisteredMaterial", "@IsActive", isActive.IsNull ? null : (object)isActive._Bool,
				"@TrackAmount", isItemsAmountTracked.IsNull ? null : (object)isItemsAmountTracked._Bool);
		}

		public static DataTable GetMaterialByPrimaryKey(Guid primaryKey)
		{
			return Fill("proc_PHARMA_GetMaterialByPrimaryKey", "@id_Material", primaryKey);
		}

		public static DataTable GetMovementsForEvent(int eventId)
		{
			return Fill("proc_PHARMA_GetStockMovementsForEvent", "@id_Activity", eventId);
		}

		private static void AddParameters(SqlCommand command, object[] nameValues)
		{
			// The pairs work as in ResearchDataServices: a trailing name with no value is skipped,
			// and null is sent as DBNull.
			for (int i = 0; i + 1 < nameValues.Length; i += 2)
				command.Parameters.AddWithValue((string)nameValues[i], nameValues[i + 1] == null ? DBNull.Value : nameValues[i + 1]);
		}

		private static DataTable Fill(string procedure, params object[] nameValues)
		{
			try
			{
				SqlConnection conn;
				SqlDataAdapter adapter;
				DataLayerService.GetConnectionAndAdapterForStoredProcedure(procedure, out conn, out adapter);
				AddParameters(adapter.SelectCommand, nameValues);
				DataTable dt = new DataTable();
				adapter.Fill(dt);
				return dt;
			}
			catch (SqlException ex)
			{
				throw new DataLayerException(ex);
			}
		}

		private static void Execute(string procedure, params object[] nameValues)
		{
			SqlConnection conn;
			SqlCommand cmd;
			DataLayerService.GetConnectionAndCommandForStoredProcedure(procedure, out conn, out cmd);
			AddParameters(cmd, nameValues);
			try
			{
				conn.Open();
				// The row count is discarded, so callers cannot tell whether a row changed.
				cmd.ExecuteNonQuery();
			}
			catch (SqlException ex)
			{
				throw new DataLayerException(ex);
			}
			finally
			{
				// Closes the connection whether or not the call failed.
				conn.Close();
			}
		}
	}
}
