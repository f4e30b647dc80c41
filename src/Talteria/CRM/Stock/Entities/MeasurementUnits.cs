/*
 * Holds one measurement unit taken from a data row. The id and name are copied once in the
 * constructor and exposed read-only. InstancesFromTable builds one object per table row, in row
 * order.
 */
using System;
using System.Data;

namespace Talteria.CRM.Stock.Entities
{
	/// <summary>
	/// A measurement unit of products, with its name in the current culture.
	/// </summary>
	[Serializable]
	public class MeasurementUnits
	{
		private int _id;
		private string _name;

		public MeasurementUnits(DataRow data)
		{
			this._id = (int)data["id"];
			// A DBNull name becomes an empty string.
			this._name = Convert.ToString(data["Name"]);
		}

		public int id
		{
			get { return _id; }
		}

		public string Name
		{
			get { return _name; }
		}

		public static MeasurementUnits[] InstancesFromTable(DataTable data)
		{
			MeasurementUnits[] instances = new MeasurementUnits[data.Rows.Count];
			for (int i = 0; i < instances.Length; i++)
				instances[i] = new MeasurementUnits(data.Rows[i]);
			return instances;
		}
	}
}
