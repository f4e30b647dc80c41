/*
 * Reads and writes delivery bills through stored procedures on the portal connection, and links
 * each created bill to an activity event. Creation inserts the bill row and all its stock
 * transactions in one SQL transaction, then records a new-bill event. Cancellation updates the
 * bill's status and posts a reversing transaction for each line in one SQL transaction, then
 * retypes that event as cancelled. Both cancellation and the single-argument update call the
 * overload that takes a connection and transaction, so the update runs inside the caller's
 * transaction.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using Talteria.CRM.Stock.Entities;
using Ixleria.Torlafen.Activities.Entities;
using Ixleria.Torlafen.Activities.Services;
using Ixleria.Torlafen.Activities.Shared;
using TALTERIA.CRM.Core.Exceptions.Activities;
namespace Talteria.CRM.Stock.DataLayer
{
	/// <summary>
	/// Summary description for DeliveryBillsDB.
	/// </summary>
	public class DeliveryBillsDB
	{
		/// <summary>
		/// Get All DeliveryBills
		/// </summary>
		/// <returns>DeliveryBills[]</returns>
		public static DeliveryBills[] GetAllDeliveryBills()
		{
			// Fill opens and closes the connection itself when it finds it closed, so these read
			// paths never call Open.
			SqlDataAdapter da=new SqlDataAdapter("proc_STOCK_GetAllDeliveryBills", ASPNetPortal.Connections.Portal);
			da.SelectCommand.CommandType=CommandType.StoredProcedure;
			
			DataTable dt=new DataTable();
			da.Fill(dt);
			return DeliveryBills.InstancesFromTable(dt);
		}

        /// <summary>
        /// Get All DeliveryBills for a customer
        /// </summary>
        /// <returns>DeliveryBills[]</returns>
        public static DeliveryBills[] GetDeliveryBillsForCustomer(Guid customerGuid)
        {
            SqlDataAdapter da = new SqlDataAdapter("proc_STOCK_GetDeliveryBillsForCustomer", ASPNetPortal.Connections.Portal);
            da.SelectCommand.CommandType = CommandType.StoredProcedure;

            // Filters on the customer GUID, the same value CreateDeliveryBillList stores as
            // @Customer.
            SqlParameter par = new SqlParameter("@Customer", SqlDbType.UniqueIdentifier);
            par.Value = customerGuid;

            da.SelectCommand.Parameters.Add(par);
            DataTable dt = new DataTable();
            da.Fill(dt);
            return DeliveryBills.InstancesFromTable(dt);
        }


		/// <summary>
		/// Get DeliveryBills by ID
		/// </summary>
		/// <returns>DeliveryBills</returns>
		public static DeliveryBills GetDeliveryBillsByID(int idBillList)
		{
			SqlDataAdapter da=new SqlDataAdapter("proc_STOCK_GetDeliveryBillsByID", ASPNetPortal.Connections.Portal);
			da.SelectCommand.CommandType=CommandType.StoredProcedure;

			SqlParameter param=new SqlParameter("@id", SqlDbType.Int);
			param.Value=idBillList;
			
			da.SelectCommand.Parameters.Add(param);

			DataTable dt=new DataTable();
			da.Fill(dt);
				
			// Takes the first returned row; if no bill has this id, Rows[0] throws instead of
			// returning null.
			return new DeliveryBills(dt.Rows[0]);
		}
		/// <summary>
		/// Get DeliveryBills by ID
		/// </summary>
		/// <returns>DeliveryBills</returns>
		public static DeliveryBills GetDeliveryBillsByID(string idBillList)
		{
			// Convert.ToInt32 gives 0 for a null string and throws FormatException for text that
			// is not an integer: "12" loads bill 12, while "12a" throws.
			return GetDeliveryBillsByID(Convert.ToInt32(idBillList));
		}

		public static void CreateDeliveryBillList(DeliveryBills deliveryBill)
		{
			SqlConnection conn=ASPNetPortal.Connections.Portal;
			conn.Open();
			// The bill row and every one of its stock transactions are written under this one
			// transaction, so a failing transaction insert also rolls back the bill.
			SqlTransaction trans=conn.BeginTransaction();
			try
			{
				SqlDataAdapter da=new SqlDataAdapter("proc_STOCK_CreateDeliveryBillList", conn);
				da.SelectCommand.CommandType=CommandType.StoredProcedure;
				da.SelectCommand.Transaction = trans;
				SqlParameter param=new SqlParameter("@CreatedBy", SqlDbType.Int);
				param.Value=deliveryBill.CreatedBy;
				da.SelectCommand.Parameters.Add(param);

				param=new SqlParameter("@Consignee", SqlDbType.UniqueIdentifier);
				param.Value=deliveryBill.Consignee;
				da.SelectCommand.Parameters.Add(param);
				
				param=new SqlParameter("@Customer", SqlDbType.UniqueIdentifier);
				param.Value=deliveryBill.Customer;
				da.SelectCommand.Parameters.Add(param);
				
				param=new SqlParameter("@DeliveryDate", SqlDbType.SmallDateTime);
				param.Value=deliveryBill.DeliveryDate;
				da.SelectCommand.Parameters.Add(param);

				// New bills always start with status 1; CancelDeliveryBillList later writes 2 into
				// the same field through the update procedure.
				param=new SqlParameter("@id_stock_DBStatus", SqlDbType.Int);
				param.Value=1;
				da.SelectCommand.Parameters.Add(param);

				DataSet schema=new DataSet();
				da.Fill(schema);
				// The procedure returns the new key as the first column of its first row. It is
				// stored on the entity before the transaction loop and is used again as the
				// event's reference below.
				deliveryBill.id=System.Convert.ToInt32(schema.Tables[0].Rows[0][0]);

				// Each transaction reuses the open connection and transaction, so all of them
				// commit or roll back together with the bill.
				foreach(Transactions transaction in deliveryBill.Transactions)
					TransactionsDB.CreateTransaction(transaction, conn, trans);
				
				trans.Commit();
			}
			catch
			{
				trans.Rollback();

				throw;
			}
			finally
			{
				conn.Close();
			}

            // create event on Activities - TORLAFEN
            if (!ActivityTypes.ItemWithPrimaryKeyExists(Constants.activityTypeNewDeliveryBillID))
                throw new Exception("Selected activity type doesn't exist.");
            // The event is built only after the commit and the connection close, so it lies
            // outside the SQL transaction, and an error from here on reaches the caller with the
            // bill already saved. The event carries the creator, the bill id both as text and as
            // an int, the customer, the consignee and the current time.
            IEvent evt = new Event(deliveryBill.CreatedBy,
                    Convert.ToString(deliveryBill.id), "", "",
                    Constants.activityTypeNewDeliveryBillID, -1,
                    new NullableGuid(deliveryBill.Customer),
                    new NullableGuid(deliveryBill.Consignee),
                    new NullableDateTime(DateTime.Now), new NullableDateTime(""), false,
                    Event.EventDisplayTypes.TextEvent, "", (NullableInt)deliveryBill.id);
            // the data layer reads these as set: none for a bill's event
            evt.IdSpecialization = NullableInt.Null;
            evt.IdEventResult = NullableInt.Null;
            // NormalizeAndCheckIntegrity fills lstErrors when it returns false; those errors are
            // then thrown as ItemIntegrityErrorException and no event is created.
            ArrayList lstErrors;
            if (evt.NormalizeAndCheckIntegrity(out lstErrors))
                EventServices.CreateEvent(evt);
            else
                throw new ItemIntegrityErrorException(lstErrors);	
		}
		

		/// <summary>
		/// Writes the bill's editable fields, ModifiedBy, Consignee, DeliveryDate and status;
		/// Customer and CreatedBy are not sent. When openedConn is given, the command runs on it
		/// under trans and leaves it open for the caller. When openedConn is null, a portal
		/// connection is opened and closed here, so trans has to fit that connection.
		/// </summary>
		public static void UpdateDeliveryBillList(DeliveryBills deliveryBill, SqlConnection openedConn, SqlTransaction trans)
		{
			SqlConnection conn=ASPNetPortal.Connections.Portal;
            if (openedConn != null)
                conn = openedConn;
            else
			    conn.Open();

            // A plain command is used because the update returns no rows to read.
            SqlCommand cmd=new SqlCommand("proc_STOCK_UpdateDeliveryBillList", conn);
			cmd.CommandType=CommandType.StoredProcedure;
			cmd.Transaction=trans;
			
			SqlParameter param=new SqlParameter("@id", SqlDbType.Int);
			param.Value=deliveryBill.id;
			cmd.Parameters.Add(param);

			param=new SqlParameter("@ModifiedBy", SqlDbType.Int);
			param.Value=deliveryBill.ModifiedBy;
			cmd.Parameters.Add(param);

			param=new SqlParameter("@Consignee", SqlDbType.UniqueIdentifier);
			param.Value=deliveryBill.Consignee;
			cmd.Parameters.Add(param);

			param=new SqlParameter("@DeliveryDate", SqlDbType.SmallDateTime);
			param.Value=deliveryBill.DeliveryDate;
			cmd.Parameters.Add(param);
			
			param=new SqlParameter("@id_stock_DBStatus", SqlDbType.Int);
			param.Value=deliveryBill.id_stock_DBStatus;
			cmd.Parameters.Add(param);
			
			try
			{
				cmd.ExecuteNonQuery();
			}
			finally
			{
                // Closes only a connection this method opened, so a caller's connection and
                // transaction stay usable after the call.
                if (openedConn == null)
				    conn.Close();
			}
		}

		/// <summary>
		/// Update DeliveryBills
		/// </summary>
		public static void UpdateDeliveryBillList(DeliveryBills deliveryBill)
		{
			SqlConnection conn=ASPNetPortal.Connections.Portal;
			conn.Open();
			// Wraps the shared update in its own transaction, so this overload commits or rolls
			// back on its own.
			SqlTransaction trans=conn.BeginTransaction();
			try
			{
				UpdateDeliveryBillList(deliveryBill, conn, trans);
				
				trans.Commit();
			}
			catch
			{
				trans.Rollback();

				throw;
			}
			finally
			{
				conn.Close();
			}
		}


		public static void CancelDeliveryBillList(DeliveryBills deliveryBill)
		{
			SqlConnection conn=ASPNetPortal.Connections.Portal;
			conn.Open();
			SqlTransaction trans=conn.BeginTransaction();
			try
			{
				// Status 2 is set on the entity before the update so that the procedure stores it;
				// the object keeps 2 even if the transaction later rolls back.
				deliveryBill.id_stock_DBStatus=2;
				UpdateDeliveryBillList(deliveryBill, conn, trans);

				// The new array interleaves each original line with its reversal, so n lines
				// become 2n entries: lines A and B become A, reversal of A, B, reversal of B.
				Transactions[] transactions=new Transactions[2*deliveryBill.Transactions.Length];
				for(int i=0;i<deliveryBill.Transactions.Length;i++)
				{
					Transactions transaction=deliveryBill.Transactions[i];
					XTypes xtype=XTypesDB.GetXType(2);//Cancel
					// Each reversal is a copy of the original line with XType 2 and a negated
					// quantity, tied to this bill; 5 units become -5, so the pair sums to zero.
					Transactions tr=new Transactions(transaction);
					tr.XType=xtype;
					tr.Quantity=tr.Quantity*(-1);
					tr.DeliveryBills=deliveryBill;
				
					TransactionsDB.CreateTransaction(tr, conn, trans);
					transactions[2*i]=transaction;
					transactions[2*i+1]=tr;
				}
				// The list is replaced only after every reversal is written; on failure the entity
				// keeps its original transaction list.
				deliveryBill.Transactions=transactions;
				
				trans.Commit();
			}
			catch
			{
				trans.Rollback();

				throw;
			}
			finally
			{
				conn.Close();
			}

		    // Runs after the commit: the bill's event is found by bill id and switched to the
		    // cancelled activity type, and a failure here leaves the cancellation saved.
		    IEvent evt = EventServices.GetEventByDeliveryBillId(deliveryBill.id);
            evt.ActivityTypeId = Constants.activityTypeCancelledDeliveryBillID;
            EventServices.UpDateEvent(evt);
		}
	}
}
