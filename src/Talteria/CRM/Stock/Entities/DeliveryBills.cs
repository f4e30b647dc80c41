using System;
using System.Data;
using Talteria.CRM.Stock.DataLayer;

namespace Talteria.CRM.Stock.Entities
{
	/// <summary>
	/// A delivery bill: the goods (its stock movements, Transactions) delivered to a consignee (a
	/// person) of a customer (a firm). A read bill loads its movements when they are first asked for.
	/// </summary>
	[Serializable]
	public class DeliveryBills
	{
		private int _id;
		private int _createdBy;
		private int _modifiedBy;
		private Guid _consignee;
		private Guid _customer;
		private DateTime _deliveryDate;
		private int _id_stock_DBStatus;
		private Transactions[] _transactions;

		/// <summary>
		/// A new bill of the user createdBy, with its movements; DeliveryBillsDB.CreateDeliveryBillList stores it.
		/// </summary>
		public DeliveryBills(int createdBy, Guid consignee, Guid customer, DateTime deliveryDate, Transactions[] transactions)
		{
			this._createdBy = createdBy;
			this._consignee = consignee;
			this._customer = customer;
			this._deliveryDate = deliveryDate;
			this._id_stock_DBStatus = 1;
			this._transactions = transactions;
		}

		public DeliveryBills(DataRow data)
		{
			this._id = (int)data["id"];
			this._createdBy = (int)data["CreatedBy"];
			if (data["ModifiedBy"] != DBNull.Value)
				this._modifiedBy = (int)data["ModifiedBy"];
			this._consignee = (Guid)data["Consignee"];
			this._customer = (Guid)data["Customer"];
			this._deliveryDate = (DateTime)data["DeliveryDate"];
			this._id_stock_DBStatus = (int)data["id_stock_DBStatus"];
		}

		public int id
		{
			get { return _id; }
			set { _id = value; }
		}

		public int CreatedBy
		{
			get { return _createdBy; }
		}

		public int ModifiedBy
		{
			get { return _modifiedBy; }
			set { _modifiedBy = value; }
		}

		public Guid Consignee
		{
			get { return _consignee; }
			set { _consignee = value; }
		}

		public Guid Customer
		{
			get { return _customer; }
		}

		public DateTime DeliveryDate
		{
			get { return _deliveryDate; }
			set { _deliveryDate = value; }
		}

		public int id_stock_DBStatus
		{
			get { return _id_stock_DBStatus; }
			set { _id_stock_DBStatus = value; }
		}

		public Transactions[] Transactions
		{
			get
			{
				if (_transactions == null)
					_transactions = TransactionsDB.GetTransactionsForDeliveryBill(this);
				return _transactions;
			}
			set { _transactions = value; }
		}

		public static DeliveryBills[] InstancesFromTable(DataTable data)
		{
			DeliveryBills[] instances = new DeliveryBills[data.Rows.Count];
			for (int i = 0; i < instances.Length; i++)
				instances[i] = new DeliveryBills(data.Rows[i]);
			return instances;
		}
	}
}
