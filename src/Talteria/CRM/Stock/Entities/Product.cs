using System;
using System.Data;
using Talteria.CRM.Core.Localization;

namespace Talteria.CRM.Stock.Entities
{
	/// <summary>
	/// A stock product. Its name is stored as a localization key (L_Name, made by ProductDB through
	/// the Translator) and read in the current culture.
	/// </summary>
	[Serializable]
	public class Product
	{
		private int _id;
		private string _l_Name;
		private string _description;
		private string _pCode;
		private decimal _price;
		private int _id_MeasurementUnits;
		private int _id_stock_ProductStatus;
		private int _id_stock_ProductHierarchy;

		public Product(DataRow data)
		{
			this._id = (int)data["id"];
			// A NULL L_Name makes this cast throw, while Description and PCode go through
			// Convert.ToString, which turns a NULL into an empty string.
			this._l_Name = (string)data["L_Name"];
			this._description = Convert.ToString(data["Description"]);
			this._pCode = Convert.ToString(data["PCode"]);
			// Convert.ToDecimal throws on a NULL price, so every row must carry one.
			this._price = Convert.ToDecimal(data["Price"]);
			this._id_MeasurementUnits = (int)data["id_MeasurementUnits"];
			this._id_stock_ProductStatus = (int)data["id_stock_ProductStatus"];
			this._id_stock_ProductHierarchy = (int)data["id_stock_ProductHierarchy"];
		}

		public int id
		{
			get { return _id; }
		}

		public string L_Name
		{
			get { return _l_Name; }
		}

		public string Name
		{
			// Translated on every read, so the text follows the culture current at the time of the
			// call.
			get { return Translator.ReturnLocString(_l_Name); }
		}

		public string Description
		{
			get { return _description; }
		}

		public string PCode
		{
			get { return _pCode; }
		}

		public decimal Price
		{
			get { return _price; }
		}

		public int id_MeasurementUnits
		{
			get { return _id_MeasurementUnits; }
		}

		public int id_stock_ProductStatus
		{
			get { return _id_stock_ProductStatus; }
		}

		public int id_stock_ProductHierarchy
		{
			get { return _id_stock_ProductHierarchy; }
		}

		/// <summary>
		/// One Product per row, in table order; an empty table gives an empty array.
		/// </summary>
		public static Product[] InstancesFromTable(DataTable data)
		{
			Product[] instances = new Product[data.Rows.Count];
			for (int i = 0; i < instances.Length; i++)
				instances[i] = new Product(data.Rows[i]);
			return instances;
		}
	}
}
