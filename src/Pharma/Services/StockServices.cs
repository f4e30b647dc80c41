/*
 * Service layer for users' material stock. It reads stock rows, registered material and event
 * movements from StockDataLayer. Applying a movement takes two data-layer steps, changing the
 * user's stock and then recording the movement. Removing one reverses the stock change by applying
 * the negated count, then deletes the record. Most reads return the data layer's DataTable
 * unchanged, while some wrap rows in StockItem, RegisteredMaterial or StockMovement entities.
 */
using System;
using System.Collections;

using System.Data;

using ASPNetPortal;

using Pharma.Entities;
using Pharma.DataLayer;

using Ixleria.Torlafen.Contacts.Support;

namespace Pharma.Services
{
    public class StockServices
    {
        public static DataTable GetStockForUsers(int[] userIDs)
        {
            return StockDataLayer.GetStockForUsers(userIDs);
        }

        public static StockItem[] GetStockForUser(int userID)
        {
            // Wraps the single id in an int[] so the multi-user query also serves one user; for
            // example, 42 becomes {42}.
            ArrayList userIds = new ArrayList();
            userIds.Add(userID);
            int[] ids = (int[])userIds.ToArray(typeof(int));
            DataTable stockData = GetStockForUsers(ids);

            return StockItem.InstancesFromTable(stockData);
        }

        public static DataTable GetStockForUserOnEvent(int userID)
        {
            return StockDataLayer.GetStockForUserOnEvent(userID);
        }

        public static StockItem GetStockItemByID(Guid stockItemId)
        {
            DataRow stockItemData = StockDataLayer.GetStockItemByID(stockItemId);
            StockItem result = null;

            // No row gives null rather than an empty item.
            if (stockItemData != null)
                result = new StockItem(stockItemData);

            return result;
        }

        public static DataTable GetMaterialNotInUsersStock(int userID,
            NullableBool isActive)
        {
            return StockDataLayer.GetItemsNotInUsersStock(userID, isActive);
        }

        public static void ChangeUsersStock(StockMovement movement,
            StockItem stockItem)
        {
            // Refuses a movement that would leave negative stock. With no existing item, any
            // negative count throws; with one, ActualAmount + ItemsCount must stay at zero or
            // above. For example, 5 and -5 give 0 and pass, while 5 and -7 give -2 and throw.
            if ((stockItem == null && movement.ItemsCount < 0)
                    || (stockItem != null && stockItem.ActualAmount + movement.ItemsCount < 0))
                throw new InvalidStockMovementException();

            // Stock changes before the movement is saved, so if this call throws, no movement
            // record is written.
            StockDataLayer.ChangeUsersStock(movement);
            StockDataLayer.SaveMovement(movement);
        }

        public static void ChangeUsersStock(StockMovement movement)
        {
            // Only materials with TrackAmount get their stock amount changed, and no
            // negative-stock check is made here; the movement itself is always saved.
            if (movement.Material.TrackAmount)
                StockDataLayer.ChangeUsersStock(movement);

            StockDataLayer.SaveMovement(movement);
        }

        public static DataTable GetRegisteredMaterial(NullableBool isActive,
                                                      NullableBool isItemsAmountTracked)
        {
            return StockDataLayer.GetRegisteredMaterial(isActive, isItemsAmountTracked);
        }

        public static RegisteredMaterial GetMaterialByPrimaryKey(Guid primaryKey)
        {
            DataTable result = StockDataLayer.GetMaterialByPrimaryKey(primaryKey);

            // Exactly one row is required; zero or several rows give null.
            if (result.Rows.Count == 1)
                return new RegisteredMaterial(result.Rows[0]);

            return null;
        }

        public static StockMovement[] GetMovementsForEvent(int eventId)
        {
            DataTable result = StockDataLayer.GetMovementsForEvent(eventId);
            return StockMovement.InstancesFromTable(result);
        }

        public static void RemoveStockMovement(StockMovement movement)
        {
            StockMovement returnMovement = movement;
            // Negating the count reverses the original change before its record is removed; for
            // example, a movement of +3 is applied as -3.
            returnMovement.ItemsCount = -movement.ItemsCount;

            StockDataLayer.ChangeUsersStock(returnMovement);
            StockDataLayer.RemoveMovement(movement);
        }
    }
}
