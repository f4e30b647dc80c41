using System;
using System.Data;

namespace Talteria.CRM.Stock.Entities
{
	/// <summary>
	/// A stock movement of a delivery bill: a quantity of a product, of a kind (XType).
	/// </summary>
	[Serializable]
	public class Transactions
	{
		private int _id;
		private DeliveryBills _deliveryBills;
		private int _id_stock_Product;
		private decimal _quantity;
		private XTypes _xType;

		public Transactions(DeliveryBills deliveryBills, int id_stock_Product, decimal quantity, XTypes xType)
		{
			this._deliveryBills = deliveryBills;
			this._id_stock_Product = id_stock_Product;
			this._quantity = quantity;
			this._xType = xType;
		}

		/// <summary>
		/// A new movement like the given one (the reversal of a cancelled bill starts as its copy).
		/// </summary>
		public Transactions(Transactions transaction)
			: this(transaction._deliveryBills, transaction._id_stock_Product, transaction._quantity, transaction._xType)
		{
		}

		public Transactions(DataRow data, DeliveryBills deliveryBills, XTypes xType)
		{
			this._id = (int)data["id"];
			this._deliveryBills = deliveryBills;
			this._id_stock_Product = (int)data["id_stock_Product"];
			this._quantity = Convert.ToDecimal(data["Quantity"]);
			this._xType = xType;
		}

		public int id
		{
			get { return _id; }
		}

		public DeliveryBills DeliveryBills
		{
			get { return _deliveryBills; }
			set { _deliveryBills = value; }
		}

		public int id_stock_Product
		{
			get { return _id_stock_Product; }
		}

		public decimal Quantity
		{
			get { return _quantity; }
			set { _quantity = value; }
		}

		public XTypes XType
		{
			get { return _xType; }
			set { _xType = value; }
		}
	}
}
